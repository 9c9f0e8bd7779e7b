/*
 * One page of category records plus its own issuccess flag. Each JstCategory links to its parent
 * through parent_c_id, so a tree can be built by matching parent_c_id to c_id.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.Goods
{
    [Serializable]
    public class CategoryQueryResponse : ApiResult
    {
        /// <summary>
        /// A flag of this response, kept apart from the base result.
        /// </summary>
        public bool issuccess { get; set; }
        public int page_index { get; set; }
        public int page_size { get; set; }
        public bool has_next { get; set; }
        public List<JstCategory> datas { get; set; }
    }

    [Serializable]
    public class JstCategory 
    {
        /// <summary>
        /// 系统类目编码
        /// </summary>
        public string c_id { get; set; }

        /// <summary>
        /// 父类目编码
        /// </summary>
        public string parent_c_id { get; set; }

        /// <summary>
        /// 类目名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Nullable, so a category with no modification time can still be held.
        /// </summary>
        public DateTime? modified { get; set; }
    }
}
