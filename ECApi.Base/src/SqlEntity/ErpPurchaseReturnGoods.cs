/*
 * Holds one goods line of a purchase return. PurchaseReturnGoodsId is the key, PurchaseReturnId
 * ties it to its ErpPurchaseReturn header, and GoodsDetails holds the colour, size and spec
 * quantities whose PurchaseReturnGoodsId matches. Besides prices and quantity, the line can cite
 * its source documents: the purchase order, return notice, delivery and shop return numbers. All
 * of these are optional strings that stay null when a line has no such source.
 */
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    ///<summary>
    ///采购退货单货品表
    ///</summary>
    [PK("PurchaseReturnGoodsId")]
    public class ErpPurchaseReturnGoods
    {
        #region Porperty

        /// <summary>
        ///货品表编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "货品表编号")]
        public  string PurchaseReturnGoodsId { get; set; }

        /// <summary>
        ///退货单号
        /// </summary>
        [Field(true,IsRequired = true, Description = "退货单号")]
        public  string PurchaseReturnId { get; set; }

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
        ///备注
        /// </summary>
        [Field(true, Description = "备注")]
        public  string Remark { get; set; }

        /// <summary>
        ///采购单编号
        /// </summary>
        [Field(true, Description = "采购单编号")]
        public  string PurchaseID { get; set; }

        /// <summary>
        ///采购退货通知单
        /// </summary>
        [Field(true, Description = "采购退货通知单")]
        public  string PuReturnNoticeId { get; set; }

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
        /// Cost price for the returned goods. No description or IsRequired flag is given, and null
        /// means no cost has been stored.
        /// </summary>
        [Field(true)]
        public  decimal? CostPrice { get; set; }

        /// <summary>
        /// Detail rows for this line. It has no Field attribute and is null until assigned. Its
        /// name is the plural GoodsDetails, whereas ErpPurchaseGoods uses GoodsDetail, so code
        /// handling both must not assume one name.
        /// </summary>
        public List<ErpPurchaseReturnGoodsDetail> GoodsDetails { get; set; }
        #endregion
    }
}
