/*
 * Builds an "order.return.add" request. Its ApiData is the JSON of ListData, a list of
 * SellReturnItem entries. Each entry names the external order, transaction number, return
 * warehouse and location, after-sales type (1 return, 2 refund, 3 exchange) and the returned goods
 * lines. SellReturnRecord wraps a single SellReturnItem under the sell_return_record property.
 */
using System.Collections.Generic;

using ComradeSoft.Common;

namespace ECApi.Pritalia.Entities.Request.OrderData
{
    public class OrderReturnAddRequest : ApiRequest
    {
        public override string ApiData
        {
            get
            {
                return JsonHelper.SerializeObject(ListData);
            }
        }
        public OrderReturnAddRequest()
        {
            serviceType = "order.return.add";
        }

        public List<SellReturnItem> ListData { get; set; }
    }

    public class SellReturnRecord
    {
        public SellReturnItem sell_return_record { get; set; }
    }

    public class SellReturnItem
    {
        /// <summary>
        /// 外部订单编号
        /// </summary>
        public string order_sn { get; set; }
        /// <summary>
        /// 交易号
        /// </summary>
        public string deal_code { get; set; }
        /// <summary>
        /// 退货入库仓
        /// </summary>
        public string return_ck_code { get; set; }
        /// <summary>
        /// 退货入库仓库位
        /// </summary>
        public string return_kw_code { get; set; }

        /// <summary>
        /// 售后状态1退货2退款3换货
        /// </summary>
        public int return_type { get; set; }

        /// <summary>
        /// These are the goods lines of the return. Each one gives a sku, a quantity and three
        /// decimal prices.
        /// </summary>
        public List<OrderReturnGoodsItem> order_return_goods { get; set; }

    }

    public class OrderReturnGoodsItem
    {
        public string sku { get; set; }
        public int goods_number { get; set; }
        public decimal market_price { get; set; }
        public decimal shop_price { get; set; }
        public decimal goods_price { get; set; }
       
    }
}
