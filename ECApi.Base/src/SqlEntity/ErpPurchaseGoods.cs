/*
 * Holds one goods line of a purchase order. PurchaseGoodsID is the key named in the PK attribute,
 * PurchaseID points back to the ErpPurchase header, and GoodsDetail carries the colour, size and
 * spec quantities whose PurchaseGoodsID matches this key. The price fields are only stored here,
 * never computed: UnitPrice, Price and Discount are required, while CostPrice, ExchangeRate,
 * TaxRate, fcPrice, NoTaxRatePrice and TrialCostPrice are optional. Any relation among them is
 * kept by the code that fills them. The completion fields IsCompleted, CompletedUserId,
 * CompletedUserName and CompletedTime are all nullable at line level. The header's IsCompleted, by
 * contrast, is a required bool.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    ///<summary>
    ///采购单货品表
    ///</summary>
    [PK("PurchaseGoodsID")]
    public class ErpPurchaseGoods
    {
        #region Porperty

        /// <summary>
        ///货品表编号
        /// </summary>
        [Field(true,IsRequired = true)]
        public  string PurchaseGoodsID { get; set; }

        /// <summary>
        ///采购单号
        /// </summary>
        [Field(true,IsRequired = true, Description = "采购单号")]
        public  string PurchaseID { get; set; }

        /// <summary>
        ///货品编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "货品编号")]
        public  long GoodsId { get; set; }

        /// <summary>
        ///零售价
        /// </summary>
        [Field(true,IsRequired = true, Description = "零售价")]
        public  decimal UnitPrice { get; set; }

        /// <summary>
        ///价格
        /// </summary>
        [Field(true,IsRequired = true, Description = "价格")]
        public  decimal Price { get; set; }

        /// <summary>
        ///数量
        /// </summary>
        [Field(true,IsRequired = true, Description = "数量")]
        public  decimal Quantity { get; set; }

        /// <summary>
        ///折扣
        /// </summary>
        [Field(true,IsRequired = true, Description = "折扣")]
        public  decimal Discount { get; set; }

        /// <summary>
        ///备注说明
        /// </summary>
        [Field(true, Description = "备注说明")]
        public  string Remark { get; set; }

        /// <summary>
        ///订单编号
        /// </summary>
        [Field(true, Description = "订单编号")]
        public  string OrderID { get; set; }

        /// <summary>
        ///交货日期
        /// </summary>
        [Field(true, Description = "交货日期")]
        public  DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// Cost price for the line. Its Field attribute has neither IsRequired nor a Description,
        /// and the nullable type lets the cost stay unset as null rather than zero.
        /// </summary>
        [Field(true)]
        public  decimal? CostPrice { get; set; }

        /// <summary>
        /// 当前交货日期
        /// </summary>
        [Field(true, Description = "当前交货日期")]
        public DateTime? CurrDeliveryDate { get; set; }

        /// <summary>
        /// 汇率
        /// </summary>
        [Field(true, Description = "汇率")]
        public decimal? ExchangeRate { get; set; }

        /// <summary>
        /// 税率
        /// </summary>
        [Field(true, Description = "税率")]
        public decimal? TaxRate { get; set; }

        /// <summary>
        /// 外币货值
        /// </summary>
        [Field(true, Description = "外币货值")]
        public decimal? fcPrice { get; set; }

        /// <summary>
        /// 不含税价
        /// </summary>
        [Field(true, Description = "不含税价")]
        public decimal? NoTaxRatePrice { get; set; }

        /// <summary>
        /// 是否完成
        /// </summary>
        [Field(true, Description = "是否完成")]
        public bool? IsCompleted { get; set; }


        /// <summary>
        /// 标记用户
        /// </summary>
        [Field(true, Description = "标记用户")]
        public long? CompletedUserId { get; set; }

        /// <summary>
        /// 标记用户名
        /// </summary>
        [Field(true, Description = "标记用户名")]
        public string CompletedUserName { get; set; }

        /// <summary>
        /// 标记时间
        /// </summary>
        [Field(true, Description = "标记时间")]
        public DateTime? CompletedTime { get; set; }

        /// <summary>
        /// Trial cost, held apart from CostPrice. It is optional and null until a value is stored.
        /// Nothing in this class derives it from CostPrice or Price.
        /// </summary>
        [Field(true, Description = "试算成本")]
        public decimal? TrialCostPrice { get; set; }

        /// <summary>
        /// Detail rows for this line, each holding ColorId, SizeId, SpecId and Quantity. Unlike the
        /// properties above it has no Field attribute. The list is null until assigned. The class
        /// does not check that each detail's PurchaseGoodsID equals this line's PurchaseGoodsID.
        /// </summary>
        public List<ErpPurchaseGoodsDetail> GoodsDetail { get; set; }

        #endregion
    }
}
