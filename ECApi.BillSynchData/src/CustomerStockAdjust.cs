/*
 * Reads one customer stock-adjustment bill for synchronisation. A header query fetches the
 * customer's mapped code, and a goods query merges detail rows per SKU; both are keyed by the bill
 * id and share one SQLHelper. The optional SynchPlatform value narrows the mapping joins to one
 * platform. The two tables are returned as MainData and GoodsDetailData.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 客户库存调整
    /// </summary>
    public class CustomerStockAdjust : IBillSynchData
    {
        public  SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string strPlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            var dal = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.StockAdjustID,A.AdjustDate,A.BranchId,A.CodingCodeText,GC.GYCode gyCustCode,A.CreateTime,A.CreateUserName,A.Remark");
            strSql.AppendLine(",A.CustomerId");
            strSql.AppendLine("FROM dbo.ErpCustStockAdjust A");
            strSql.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            // Placed in the LEFT JOIN's ON clause, the platform test keeps the header row even
            // without a matching mapping; only gyCustCode turns NULL.
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GC.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE StockAdjustID = @StockAdjustID");

            var param = new SqlParameterList();
            param.Add("StockAdjustID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtInfo = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);

            strSql.Length = 0;
            // No price is carried for adjustments. Quantities are summed per goods, colour, size
            // and spec, so detail rows of 2 and 5 for one SKU give 7, and MAX keeps a single
            // remark.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Remark) Remark");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpCustStockAdjustGoods A");
            strSql.AppendLine("JOIN dbo.ErpCustStockAdjustGoodsDetail B ON A.StockAdjustGoodsID = B.StockAdjustGoodsID");
            strSql.AppendLine("WHERE A.StockAdjustID = @StockAdjustID");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            // The temp table filled above is read in the same batch. SELECT INTO itself returns no
            // rows, so this SELECT alone supplies the goods table.
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            // A fresh parameter list carries the same bill id. It also carries the platform, but
            // only when the SQL refers to it.
            param = new SqlParameterList();
            param.Add("StockAdjustID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtGoodsDetail = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);

            return new SynchData(BillId, new
            {
                MainData = dtInfo,
                GoodsDetailData = dtGoodsDetail,
            }); ;
        }
    }
}
