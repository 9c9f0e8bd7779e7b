using System;
using System.Collections.Generic;
using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    /// <summary>
    /// Wholesale notice. The service type begins with a capital letter, unlike the others; only
    /// pftzdItems is sent.
    /// </summary>
    public class PftzdAddRequest : ApiRequest
    {
        public PftzdAddRequest()
        {
            serviceType = "Pftzd.add";
        }

        /// <summary>
        /// 总数量，单据明细总数量
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// This list is the whole payload.
        /// </summary>
        public List<PftzdItem> pftzdItems { get; set; }

        /// <summary>
        /// Serialised on each read.
        /// </summary>
        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(pftzdItems);
            }

        }
    }

    /// <summary>
    /// One wholesale notice. created and zdrq are non-nullable and go out as DateTime.MinValue when
    /// unset.
    /// </summary>
    public class PftzdItem
    {
        /// <summary>
        /// 调拨单编号
        /// </summary>
        public string djbh { get; set; }

        /// <summary>
        /// 出库仓
        /// </summary>
        public string ckCode { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string khCode { get; set; }

        /// <summary>
        /// 调拨日期
        /// </summary>
        public DateTime created { get; set; }

        /// <summary>
        /// 制单人
        /// </summary>
        public string zdr { get; set; }

        //制单日期
        public DateTime zdrq { get; set; }

        //备注
        public string bz { get; set; }


        /// <summary>
        /// 收货人
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 收货地址
        /// </summary>
        public string address { get; set; }

        /// <summary>
        /// 物流方式
        /// </summary>
        public string logistics { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string phone { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string tel { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        public string type { get; set; }

        /// <summary>
        /// 出库类型
        /// </summary>
        public string sub_type { get; set; }

        //明细
        public List<PftzdSkuItem> sku { get; set; }

    }

    /// <summary>
    /// Detail line; dj is an int.
    /// </summary>
    public class PftzdSkuItem
    {

        /// <summary>
        /// 商品编码
        /// </summary>
        public string sku { get; set; }

        /// <summary>
        /// 调拨价格
        /// </summary>
        public int dj { get; set; }

        /// <summary>
        /// 调拨数量
        /// </summary>
        public int sl { get; set; }

        /// <summary>
        /// 货号
        /// </summary>
        public string goods_sn { get; set; }

        /// <summary>
        /// 颜色编码
        /// </summary>
        public string color_code { get; set; }

        /// <summary>
        /// 尺码编码
        /// </summary>
        public string size_code { get; set; }
    }
}
