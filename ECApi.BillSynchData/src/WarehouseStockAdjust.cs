/*
 * Reads one warehouse stock-adjustment bill for synchronisation, unless the requested platform is
 * the one excluded at the top, in which case an empty payload is returned at once. Otherwise a
 * header query maps the warehouse to its GY code, and a goods query merges detail rows per SKU
 * with barcode and item mapping. Both are keyed by the bill id and returned as MainData and
 * GoodsDetailData.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 仓库调整单
    /// </summary>
    public class WarehouseStockAdjust : IBillSynchData
    {
        public  SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string strPlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            // The comparison is exact and ordinal, so only that precise string triggers the early
            // exit. Any other value, including an empty one, goes on to the queries.
            if (strPlatformType == "金蝶星空云")
            {
                // No database work is done on this path; the SynchData carries the bill id with a
                // null payload instead of tables.
                return new SynchData(BillId, null);
            }

            var dal = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.StockAdjustID,A.AdjustDate,A.BranchId,GW.GYCode gyWareCode,A.CreateTime,A.CreateUserName,A.Remark");
            strSql.AppendLine(",A.WarehouseId");
            strSql.AppendLine("FROM dbo.ErpStockAdjust A");
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.WarehouseId = GW.WarehouseId");
            // Kept in the ON clause of the LEFT JOIN, so the header survives a missing warehouse
            // mapping, with gyWareCode NULL.
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GW.PlatformType = @PlatformType");
            
            strSql.AppendLine("WHERE StockAdjustID = @StockAdjustID");

            var param = new SqlParameterList();
            param.Add("StockAdjustID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtInfo = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);

            strSql.Length = 0;
            // Adjustment lines carry no price. Quantities for the same SKU are added, so 1 and 2
            // give 3, and MAX keeps one remark.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Remark) Remark");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpStockAdjustGoods A");
            strSql.AppendLine("JOIN dbo.ErpStockAdjustGoodsDetail B ON A.StockAdjustGoodsID = B.StockAdjustGoodsID");
            strSql.AppendLine("WHERE A.StockAdjustID = @StockAdjustID");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            // Reads the temp table built by the preceding statement in the same batch; this is the
            // only statement that yields rows.
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");


            param = new SqlParameterList();
            param.Add("StockAdjustID", BillId);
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
