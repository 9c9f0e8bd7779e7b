namespace ECApi.Pritalia.Entities.Response.BasicData
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Reply to the category list request.
    /// </summary>
    public class CatListGetResponse
    {
        public PageItem page { get; set; }

        public List<CatListItem> catListGet { get; set; }
    }

    /// <summary>
    /// Category record; the parent code links categories into a tree.
    /// </summary>
    public class CatListItem
    {
        /// <summary>
        /// 类别编码
        /// </summary>
        public string catCode { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string catName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string catNote { get; set; }

        /// <summary>
        /// 父级类别编码
        /// </summary>
        public string pcatCode { get; set; }

        /// <summary>
        /// 父级类别名称
        /// </summary>
        public string pcatName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? modified { get; set; }
    }
}
