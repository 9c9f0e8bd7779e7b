using System;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 分货单货品明细明细
    /// </summary>
    [PKAttribute("AutoID", true)]
    public class ErpSortingGoodsDetail
    {
        /// <summary>
        /// 自编号[PK] [IDENTITY]
        /// </summary>
        [FieldAttribute(true, IsIdentity=true, Description = "自编号", IsRequired = true)]
        public Int64 AutoID { get; set; }
        /// <summary>
        /// 货品表编号[FK:ERP_SortingGoods.[SortingGoodsId]]
        /// </summary>
        [FieldAttribute(true, Description = "货品表编号", IsRequired = true)]
        public string SortingGoodsID { get; set; }
        /// <summary>
        /// 颜色编号[FK:CRM_Color.[ColorID]]
        /// </summary>
        [FieldAttribute(true, Description = "颜色编号", IsRequired = true)]
        public long ColorId { get; set; }
        /// <summary>
        /// 尺码编号[FK:CRM_Size.[SizeID]]
        /// </summary>
        [FieldAttribute(true, Description = "尺码编号", IsRequired = true)]
        public long SizeId { get; set; }
        /// <summary>
        /// 规格编号[FK:CRM_Spec.[SpecID]]
        /// </summary>
        [FieldAttribute(true, Description = "规格编号", IsRequired = true)]
        public long SpecId { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        [FieldAttribute(true, Description = "数量", IsRequired = true)]
        public decimal Quantity { get; set; }
    }
}
