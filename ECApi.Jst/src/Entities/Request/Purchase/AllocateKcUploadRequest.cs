/*
 * A transfer request for allocate.kc.upload holding a list of AllocateKcUploadItem entries. Each
 * item holds so_id, date, price, source and destination ids, a remark and price-free SKU lines.
 * Both warehouse properties are read-only and always return 1, so only go_co_id and link_co_id
 * differ from item to item.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Request.Purchase
{
    /// <summary>
    /// 调拨上传
    /// </summary>
    [Serializable]
    public class AllocateKcUploadRequest : ApiRequest
    {
        public AllocateKcUploadRequest() 
        {
            method = "allocate.kc.upload";
        }

        /// <summary>
        /// The constructor sets only method, so this stays null until the caller assigns a list.
        /// </summary>
        public List<AllocateKcUploadItem> NoNameData { get; set; }

    }

    [Serializable]
    public class AllocateKcUploadItem
    {
        public string so_id { get; set; }
        public string io_date { get; set; }

        public decimal price { get; set; }

        public int go_co_id { get; set; }
        //调入仓库系统编号
        public int link_co_id { get; set; }

        //调出仓库代码
        public int warehouse { get { return 1; } }

        //调入仓库代码
        public int link_warehouse { get { return 1; } }

        public string remark { get; set; }

        public List<JstSkuNoPriceItem> items { get; set; }
    }


}
