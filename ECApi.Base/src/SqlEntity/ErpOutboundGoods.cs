/*
 * Maps one goods row of an outbound bill, keyed by the string OutboundGoodsId named in the PK
 * attribute and linked to the bill through OutboundId. It records the goods id, retail unit price,
 * price, quantity, discount, an optional transfer instruction id and a cost price. It also holds
 * its own GoodsDetails list.
 */
using ComradeSoft.SqlClient;
using System;
using System.Collections.Generic;

namespace ECApi.Base.SqlEntity
{
    [PK("OutboundGoodsId")]
    public class ErpOutboundGoods
    {
        [Field(true, IsRequired = true, Description = "货品表编号")]
        public String OutboundGoodsId { get; set; }

        [Field(true, IsRequired = true, Description = "出库单号")]
        public String OutboundId { get; set; }

        [Field(true, IsRequired = true)]
        public Int64 GoodsId { get; set; }

        [Field(true, IsRequired = true, Description = "零售价")]
        public Decimal UnitPrice { get; set; }

        [Field(true, IsRequired = true, Description = "价格")]
        public Decimal Price { get; set; }

        [Field(true, IsRequired = true, Description = "数量")]
        public Decimal Quantity { get; set; }

        [Field(true, IsRequired = true, Description = "折扣")]
        public Decimal Discount { get; set; }

        [Field(true, Description = "备注")]
        public String Remark { get; set; }

        [Field(true, Description = "调拨单号")]
        public String InstructionId { get; set; }

        /// <summary>
        /// The only nullable amount in this class; like GoodsId, it has no Description.
        /// </summary>
        [Field(true)]
        public Decimal? CostPrice { get; set; }

        /// <summary>
        /// Has no Field attribute, the same as the Goodss list on the outbound bill.
        /// </summary>
        public List<ErpOutboundGoodsDetail> GoodsDetails { get; set; }
    }
}
