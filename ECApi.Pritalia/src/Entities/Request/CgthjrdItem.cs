namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Header of a purchase-return inbound bill with its SKU lines.
    /// </summary>
    public class CgthjrdItem
    {
        /// <summary>
        /// 单据编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 退货仓库代码
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 退货归属库位编码
        /// </summary>
        public string kwCode { get; set; }

        /// <summary>
        /// 供货商代码
        /// </summary>
        public string ghsCode { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        public DateTime rq { get; set; }

        /// <summary>
        /// 计工单位:数量=1,重量=2,不计工=3
        /// </summary>
        public string jgsd { get; set; }

        /// <summary>
        /// 折扣
        /// </summary>
        public string zk { get; set; }

        /// <summary>
        /// 退货类型:1普通入库，2采购入库，8盗用指令入库
        /// </summary>
        public string drp_order_type { get; set; }

        /// <summary>
        /// 退货日期
        /// </summary>
        public string thrq { get; set; }

        /// <summary>
        /// 入库品牌编码
        /// </summary>
        public string brand_id { get; set; }

        /// <summary>
        /// 业务员编码
        /// </summary>
        public string ywy_id { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string bz { get; set; }

        /// <summary>
        /// 采购退出入库明细
        /// </summary>
        public List<CgthjrdSkuItem> sku { get; set; }
    }

    /// <summary>
    /// One SKU line of a purchase-return inbound bill.
    /// </summary>
    public class CgthjrdSkuItem
    {
        /// <summary>
        /// 商品SKU编码
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 退货单单据编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// sku零售价
        /// </summary>
        public int dj { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int number { get; set; }
    }
}
