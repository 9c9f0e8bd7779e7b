/*
 * Paged brand list reply. page carries the paging counters, and brandListGet holds the brands on
 * this page.
 */
namespace ECApi.Pritalia.Entities.Response.BasicData
{
    using System;
    using System.Collections.Generic;

    public class BrandListGetResponse
    {
        public PageItem page { get; set; }

        public List<BrandListItem> brandListGet { get; set; }
    }

    /// <summary>
    /// Each brand has a code, a name and a note. modified is nullable, so a missing value stays
    /// null.
    /// </summary>
    public class BrandListItem
    {
        /// <summary>
        /// 品牌编码
        /// </summary>
        public string brandCode { get; set; }

        /// <summary>
        /// 品牌名称
        /// </summary>
        public string brandName { get; set; }

        /// <summary>
        /// 品牌备注
        /// </summary>
        public string brandNote { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? modified { get; set; }
    }
}
