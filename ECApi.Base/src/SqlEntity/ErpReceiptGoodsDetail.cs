using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    ///<summary>
    ///入库单货品明细
    ///</summary>
    [PK("AutoID", true)]
    public class ErpReceiptGoodsDetail
    {
        #region Porperty
        /// <summary>
        ///自编号
        /// </summary>
        [Field(true,IsRequired = true,IsIdentity=true, Description = "自编号")]
        public  long AutoID { get; set; }

        /// <summary>
        ///货品表编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "货品表编号")]
        public  string ReceiptGoodsId { get; set; }

        /// <summary>
        ///颜色编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "颜色编号")]
        public  long ColorId { get; set; }

        /// <summary>
        ///尺码编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "尺码编号")]
        public  long SizeId { get; set; }

        /// <summary>
        ///规格编号
        /// </summary>
        [Field(true,IsRequired = true, Description = "规格编号")]
        public  long SpecId { get; set; }

        /// <summary>
        ///数量
        /// </summary>
        [Field(true,IsRequired = true, Description = "数量")]
        public  decimal Quantity { get; set; }
        #endregion
    }
}
