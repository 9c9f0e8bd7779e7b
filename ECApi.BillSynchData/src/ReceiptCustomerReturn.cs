/*
 * Builds the synchronisation payload for one customer-return bill stored in ErpReceipt: a header
 * row with the warehouse's and customer's GYCode mappings plus BillSource, and goods lines merged
 * per goods, colour, size and spec. The platform value from dicWhere, when non-blank, narrows each
 * mapping join, and both tables are returned together in a SynchData.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System.Collections.Generic;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 客户退货单
    /// </summary>
    public class ReceiptCustomerReturn : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string Platform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sh = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.ReceiptId,A.ReceiptDate,A.BranchId,gw.GYCode gyWareCode,gc.GYCode gyCustCode,A.Remark,A.CreateUserName,A.CreateTime,A.BillSource");
            strSql.AppendLine(",A.WarehouseId,A.CustomerId");
            // WITH(NOLOCK) lets the header read rows that other transactions have not yet
            // committed, instead of waiting on their locks.
            strSql.AppendLine("FROM dbo.ErpReceipt A WITH(NOLOCK) ");
            strSql.AppendLine("LEFT JOIN dbo.GYAPIWarehouse gw ON A.WarehouseId = gw.WarehouseId ");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GW.PlatformType = @PlatformType");
            // A customer mapping takes the place of the supplier mapping used for purchase bills;
            // its code comes back as gyCustCode and is null when no mapping row matches.
            strSql.AppendLine("LEFT JOIN dbo.GYAPICustomer gc ON A.CustomerId = gc.CustomerId ");
            // With no platform given, every mapping row for the customer joins, so the header can
            // repeat once per matching row.
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gc.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.ReceiptId = @ReceiptId");

            SqlParameterList parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpReceiptGoods A ");
            strSql.AppendLine("JOIN dbo.ErpReceiptGoodsDetail B ON A.ReceiptGoodsId = B.ReceiptGoodsId ");
            strSql.AppendLine("WHERE A.ReceiptId = @ReceiptId");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            //明细信息
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            // Without the platform filter, a goods item with barcode rows for several platforms
            // yields one detail row per matching barcode row, each carrying the same summed
            // quantity.
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId = G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON TA.SizeId = GS.SizeId");

            parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt2 = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dt2 });
        }
    }
}
