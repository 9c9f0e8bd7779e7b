/*
 * Holds one goods line of a receipt into stock. ReceiptGoodsId is the key, ReceiptId ties it to
 * its ErpReceipt header, and GoodsDetails carries the colour, size and spec quantities whose
 * ReceiptGoodsId matches. A line can cite the source it came from through the optional PurchaseID,
 * DeliveryId, ReturnId, InstructionId and ReceiptNoticeId. Besides the required UnitPrice, Price
 * and Discount, it stores optional settlement and cost figures: JUnitPrice, JDiscount, CostPrice,
 * ReferCostPrice and ReferCostAmount. None of these is computed in this class.
 */
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    ///<summary>
    ///入库单货品表
    ///</summary>
    [PK("ReceiptGoodsId")]
    public class ErpReceiptGoods
    {
        #region Porperty

        /// <summary>
        ///货品表编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "货品表编号")]
        public  string ReceiptGoodsId { get; set; }

        /// <summary>
        ///入库单号
        /// </summary>
        [Field(true,IsRequired = true, Description = "入库单号")]
        public  string ReceiptId { get; set; }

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
        ///入库数量
        /// </summary>
        [Field(true,IsRequired = true, Description = "入库数量")]
        public  decimal Quantity { get; set; }

        /// <summary>
        ///折扣
        /// </summary>
        [Field(true,IsRequired = true, Description = "折扣")]
        public  decimal Discount { get; set; }

        /// <summary>
        ///备注
        /// </summary>
        [Field(true)]
        public  string Remark { get; set; }

        /// <summary>
        ///采购单编号
        /// </summary>
        [Field(true, Description = "采购单编号")]
        public  string PurchaseID { get; set; }

        /// <summary>
        ///出货单号
        /// </summary>
        [Field(true, Description = "出货单号")]
        public  string DeliveryId { get; set; }

        /// <summary>
        ///店铺退货单号
        /// </summary>
        [Field(true, Description = "店铺退货单号")]
        public  string ReturnId { get; set; }

        /// <summary>
        ///渠道退货指令单号
        /// </summary>
        [Field(true, Description = "渠道退货指令单号")]
        public  string InstructionId { get; set; }

        /// <summary>
        /// Receipt notice number this line came from. Its Field attribute has no Description, and
        /// the string is null when the line has none.
        /// </summary>
        [Field(true)]
        public  string ReceiptNoticeId { get; set; }

        /// <summary>
        /// Cost price of the line. It is nullable, so an unset cost reads as null and not zero.
        /// </summary>
        [Field(true)]
        public  decimal? CostPrice { get; set; }

        /// <summary>
        ///结算基准价
        /// </summary>
        [Field(true, Description = "结算基准价")]
        public  decimal? JUnitPrice { get; set; }

        /// <summary>
        ///结算基准折扣
        /// </summary>
        [Field(true, Description = "结算基准折扣")]
        public  decimal? JDiscount { get; set; }

        /// <summary>
        ///参考成本
        /// </summary>
        [Field(true, Description = "参考成本")]
        public  decimal? ReferCostPrice { get; set; }

        /// <summary>
        ///参考成本金额
        /// </summary>
        [Field(true, Description = "参考成本金额")]
        public  decimal? ReferCostAmount { get; set; }

        /// <summary>
        /// Detail rows for this line. Unlike the lists in the purchase classes, this one carries a
        /// Field attribute, as does Goodss on ErpReceipt. It is still null until assigned, and
        /// nothing checks that each detail's ReceiptGoodsId matches this line.
        /// </summary>
        [Field(true)]
        public  List<ErpReceiptGoodsDetail> GoodsDetails { get; set; }
        #endregion
    }
}
