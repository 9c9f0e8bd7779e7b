using System;

namespace ECApi.CalneLia.Entities.Request.Goods
{
    /// <summary>
    /// Adds an item. item_add_attribute is an int, so it goes as 0, the multi-SKU value, unless it
    /// is set to 3.
    /// </summary>
    [Serializable]
    public class GoodsAddRequest:GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. Prices, weights and points are strings, so the caller
        /// controls their number format.
        /// </summary>
        public GoodsAddRequest()
        {
            // The service method for adding an item.
            method = "gy.erp.item.add";
            
        }
        /// <summary>
        /// 编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        public string simple_name { get; set; }

        /// <summary>
        /// 商品分类
        /// </summary>
        public string category_code { get; set; }
        /// <summary>
        /// 供应商
        /// </summary>
        public string supplier_code { get; set; }
        /// <summary>
        ///商品库存状态类型
        ///字符类型：对于需要按批次，生产日期下架的商品系统会按照失效->过期->正常的顺序下架商品，如果批次和生产日期相同，则系统按照入库时间倒序下架，例如入库时间为20150701001，20150702002，则系统会先下架001条码上的商品
        ///*注：有效期策略和先进先出的策略冲突。
        /// </summary>
        public string stock_status_code { get; set; }

        /// <summary>
        /// 重量
        /// </summary>
        public string weight { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string unit_code { get; set; }
        /// <summary>
        /// 销售积分
        /// </summary>
        public string sales_point { get; set; }

        /// <summary>
        /// 包装积分
        /// </summary>
        public string package_point { get; set; }

        /// <summary>
        /// 采购价格
        /// </summary>
        public string purchase_price { get; set; }

        /// <summary>
        /// 会员优惠价
        /// </summary>
        public string sales_price { get; set; }

        /// <summary>
        /// 代理价
        /// </summary>
        public string agent_price { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public string cost_price { get; set; }

        /// <summary>
        /// 外部平台id
        /// </summary>
        public string supplier_outer_id { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string note { get; set; }

        /// <summary>
        /// 普通商品有单一规格时传3，如果商品存在多规格传0
        /// </summary>
        public int item_add_attribute { get; set; }

        /// <summary>
        /// 分销平台商品ID
        /// </summary>
        public string item_brand_id { get; set; }

        /// <summary>
        /// 多规格下的item_brand_id
        /// </summary>
        public string item_brand_code { get; set; }

        /// <summary>
        /// sku数组
        /// </summary>
        public GoodsSku[] skus { get; set; }


    }

    /// <summary>
    /// Sku集合
    /// </summary>
    [Serializable]
    public class GoodsSku
    {
        /// <summary>
        /// Sku编码
        /// </summary>
        public string sku_code { get; set; }

        /// <summary>
        /// sku名称
        /// </summary>
        public string sku_name { get; set; }
        /// <summary>
        /// sku重量
        /// </summary>

        public string sku_weight { get; set; } 
        /// <summary>
        /// Sku采购价
        /// </summary>

        public string sku_purchase_price { get; set; }
        /// <summary>
        /// Sku销售价
        /// </summary>

        public string sku_sales_price { get; set; }
        /// <summary>
        /// Sku代理价
        /// </summary>

        public string sku_agent_price { get; set; } 
        /// <summary>
        /// Sku成本价
        /// </summary>

        public string sku_cost_price { get; set; }

        /// <summary>
        /// Sku包装积分
        /// </summary>

        public string sku_package_point { get; set; }

        /// <summary>
        /// Sku销售积分
        /// </summary>

        public string sku_sales_point { get; set; }

        /// <summary>
        /// sku备注
        /// </summary>
        public string sku_note { get; set; }
    }
}
