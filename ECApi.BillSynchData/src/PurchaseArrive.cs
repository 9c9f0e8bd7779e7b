/*
 * Builds the synchronisation payload for one purchase-arrival bill held in ErpReceipt: a header
 * table and a goods-detail table, wrapped in a SynchData under the bill id. An optional platform
 * value from the filter dictionary narrows every GYCode mapping join. One SQLHelper and one
 * StringBuilder, cleared between the two batches, serve both queries.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System.Collections.Generic;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 采购到货单
    /// </summary>
    public class PurchaseArrive : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string Platform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sh = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.ReceiptId,A.ReceiptDate,A.BranchId,gw.GYCode gyWareCode,gc.GYCode gySupplyCode,A.Remark,A.CreateUserName");
            strSql.AppendLine(",A.SupplyId,A.WarehouseId");
            strSql.AppendLine("FROM dbo.ErpReceipt A WITH(NOLOCK) ");
            strSql.AppendLine("LEFT JOIN dbo.GYAPIWarehouse gw ON A.WarehouseId = gw.WarehouseId ");
            // Appended right after its LEFT JOIN, the platform test becomes part of the ON clause,
            // so a receipt with no mapping for that platform still returns its header row, with
            // gyWareCode null.
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gw.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.GYAPISupply gc ON A.SupplyId = gc.SupplyId ");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gc.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.ReceiptId = @ReceiptId");

            SqlParameterList parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            // SELECT INTO a temp table returns no rows, so dt2 receives only the final SELECT of
            // this batch, which runs while the temp table still exists.
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpReceiptGoods A ");
            strSql.AppendLine("JOIN dbo.ErpReceiptGoodsDetail B ON A.ReceiptGoodsId = B.ReceiptGoodsId ");
            strSql.AppendLine("WHERE A.ReceiptId = @ReceiptId");
            // Grouping merges detail rows per goods, colour, size and spec: quantities 3 and 5 for
            // the same four keys become one row of 8, carrying the larger price and remark of the
            // two.
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            //明细信息
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");

            parameterList = new SqlParameterList();
            parameterList.Add("ReceiptId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt2 = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dt2 });
        }
    }
}
