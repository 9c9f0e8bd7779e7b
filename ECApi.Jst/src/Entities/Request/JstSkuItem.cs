/*
 * SKU line shapes for request bodies: JstSkuItem carries code, quantity, decimal price and remark,
 * and JstSkuNoPriceItem carries only code and quantity. Each upload item below picks one of the
 * two.
 */
using System;

namespace ECApi.Jst.Entities.Request
{
    [Serializable]
    public class JstSkuItem
    {
        //上传SKU编码
        public string sku_id { get; set; }

        //上传SKU商品数量
        public int qty { get; set; }

        //上传SKU商品价格
        public decimal price { get; set; }

        //备注信息
        public string remark { get; set; }
    }

    [Serializable]
    public class JstSkuNoPriceItem
    {
        //上传SKU编码
        public string sku_id { get; set; }

        //上传SKU商品数量
        public int qty { get; set; }
    }
}
