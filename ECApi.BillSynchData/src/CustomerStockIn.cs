/*
 * Loads one customer receipt (stock-in) bill for synchronisation. The header query maps both the
 * warehouse and the customer to their GY codes. The goods query sums detail quantities per SKU and
 * attaches barcode and item mapping. Both are keyed by the bill id and run through one SQLHelper,
 * with an optional SynchPlatform value restricting every mapping join, and the results are
 * returned as MainData and GoodsDetailData.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 客户入库
    /// </summary>
    public class CustomerStockIn : IBillSynchData
    {
        public  SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string strPlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            var dal = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.ReceiptID,A.ReceiptDate,A.BranchId,GW.GYCode gyWareCode,GC.GYCode gyCustCode,A.Remark,A.CreateUserName,A.CreateTime");
            strSql.AppendLine(",A.CustomerId,A.WarehouseId");
            strSql.AppendLine("FROM ErpCustReceipt A");
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.WarehouseId = GW.WarehouseId");
            // Each platform test sits in its own join's ON clause. Because these are LEFT JOINs, a
            // missing warehouse or customer mapping only leaves gyWareCode or gyCustCode NULL
            // rather than dropping the receipt.
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GW.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GC.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.ReceiptID = @ReceiptID");

            var param = new SqlParameterList();
            param.Add("ReceiptID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtInfo = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);


            strSql.Length = 0;
            // MAX keeps one value when the same SKU has several lines with different prices or
            // remarks. For example, prices 10 and 12 give 12, while quantities 3 and 2 give 5.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpCustReceiptGoods A");
            strSql.AppendLine("JOIN dbo.ErpCustReceiptGoodsDetail B ON A.ReceiptGoodsID = B.ReceiptGoodsID");
            strSql.AppendLine("WHERE A.ReceiptID = @ReceiptID");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            // Barcode rows are matched on all four keys, so a SKU with no mapping for the platform
            // comes back with NULL BarCode and item codes.
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            // The second batch gets its own parameter list, whose names must match those used in
            // the SQL text.
            param = new SqlParameterList();
            param.Add("ReceiptID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtGoodsDetail = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);

            return new SynchData(BillId, new
            {
                MainData = dtInfo,
                GoodsDetailData = dtGoodsDetail,
            });
        }
    }
}
