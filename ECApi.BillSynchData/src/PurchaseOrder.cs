/*
 * Loads one purchase order for synchronisation as two tables. The first is a header row joined to
 * the GYCode of its receipt warehouse and of its supplier. The second holds goods lines summed per
 * goods, color, size and spec, with their barcode mapping. When SynchPlatform is given, each
 * mapped join gains a platform condition and @PlatformType is added, both keyed off the same test.
 * The tables go back under MainData and GoodsDetailData.
 */
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Data;

namespace ECApi.BillSynchData
{
    public class PurchaseOrder : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string synchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();

            StringBuilder sb = new StringBuilder();
            sb.Length = 0;

            sb.AppendLine("SELECT A.PurchaseId,A.PurchaseDate,A.BranchId,gw.GYCode gyWareCode,gc.GYCode gySupplyCode,A.Remark,A.CreateUserName,A.CreateTime");
            sb.AppendLine(",A.SupplyId,A.ReceiptWareId");
            // WITH(NOLOCK) reads the header without taking shared locks, so it does not wait on
            // rows other sessions are writing.
            sb.AppendLine("FROM dbo.ErpPurchase A WITH(NOLOCK) ");
            sb.AppendLine("LEFT JOIN dbo.GYAPIWarehouse gw ON A.ReceiptWareId = gw.WarehouseId");
            // Both mapping joins are LEFT JOINs filtered in ON, so a missing warehouse or supplier
            // code yields null gyWareCode or gySupplyCode instead of dropping the order.
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND gw.PlatformType = @PlatformType");
            sb.AppendLine("LEFT JOIN dbo.GYAPISupply gc ON A.SupplyId = gc.SupplyId");
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND gc.PlatformType = @PlatformType");
            sb.AppendLine("WHERE A.PurchaseId = @PurchaseId");

            SqlParameterList paraList = new SqlParameterList();
            paraList.Add("PurchaseId", BillId);
            if (!string.IsNullOrWhiteSpace(synchPlatform)) paraList.Add("PlatformType", synchPlatform);

            DataTable dtMainData = sql.ExecuteDataTableUnCommitted(sb.ToString(), paraList);

            sb.Length = 0;

            //获取明细
            sb.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            // Per goods, color, size and spec, Quantity is summed and Price and Remark take the
            // largest value. For example, 4 and 6 units on lines priced 10 and 12 give one row of
            // 10 at 12.
            sb.AppendLine("INTO #BillDetailInfo");
            sb.AppendLine("FROM dbo.ErpPurchaseGoods A ");
            sb.AppendLine("JOIN dbo.ErpPurchaseGoodsDetail B ON A.PurchaseGoodsId = B.PurchaseGoodsId ");
            sb.AppendLine("WHERE A.PurchaseId = @PurchaseId");
            sb.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            sb.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            sb.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            sb.AppendLine("FROM #BillDetailInfo TA");
            sb.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND GBC.PlatformType = @PlatformType");
            sb.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");

            paraList = new SqlParameterList();
            paraList.Add("PurchaseId", BillId);
            if (!string.IsNullOrWhiteSpace(synchPlatform)) paraList.Add("PlatformType", synchPlatform);

            DataTable dtDetailData = sql.ExecuteDataTableUnCommitted(sb.ToString(), paraList);
            return new SynchData(BillId, new { MainData = dtMainData, GoodsDetailData = dtDetailData });

        }
    }
}
