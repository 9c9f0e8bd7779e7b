namespace ECApi.BillSynchData
{
    /// <summary>
    /// 电商库存调整单
    /// </summary>
    public class GYAPIWarehouseStockAdjust : WarehouseStockAdjust
    {
    }
}
