/*
 * One page of supplier records with the same paging fields as the shop and warehouse results. Each
 * JstSupplier has an id, a code, a name and a nullable modification time.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.BasicData
{
    [Serializable]
    public class SupplierResponse : ApiResult
    {
        public int page_index { get; set; }

        public int page_size { get; set; }

        public bool has_next { get; set; }

        public List<JstSupplier> datas { get; set; }
    }

    [Serializable]
    public class JstSupplier
    {
        /// <summary>
        /// 供应商编号
        /// </summary>
        public string supplier_id { get; set; }

        /// <summary>
        /// 供应商元名称
        /// </summary>
        public string supplier_code { get; set; }

        /// <summary>
        /// 供应商自定义名字
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// Nullable, so a record with no modification time can still be held.
        /// </summary>
        public DateTime? modified { get; set; }
    }
}
