using System;

namespace ECApi.CalneLia.Entities.Request.Goods
{
    /// <summary>
    /// 商品修改请求试卷
    /// </summary>
    [Serializable]
    public class GoodsUpdateRequest : GyJsonRequest
    {
        /// <summary>
        /// Sets only the method name. It has the same fields as GoodsAddRequest plus id, but lacks
        /// item_add_attribute and the brand fields.
        /// </summary>
        public GoodsUpdateRequest()
        {
            // The service method for updating an item.
            method = "gy.erp.item.update";
        }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string id { get; set; }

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
        /// sku数组
        /// </summary>
        public GoodsSku[] skus { get; set; }
    }
}
