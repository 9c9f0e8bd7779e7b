namespace ECApi.Jst.Utilities
{
    /// <summary>
    /// 上传数据(SynchUpload.Datas)的表名
    /// </summary>
    public enum BillDataSetEnum
    {
        MainData,
        GoodsDetailData
    }

    /// <summary>
    /// 主表校验字段 (BillVerifyHelper.CheckMainInfo)
    /// </summary>
    public enum BillDataSetMainFieldEnum
    {
        gyWareCode,
        gyCustCode,
        BillSource
    }

    /// <summary>
    /// ErpReceipt.Type of the return receipts
    /// </summary>
    public enum ErpReceiptBillType
    {
        渠道退货 = 3,
        店铺退货 = 4
    }
}
