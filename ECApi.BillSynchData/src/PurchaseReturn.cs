/*
 * Builds the synchronisation payload for one purchase-return bill: header fields from
 * ErpPurchaseReturn with warehouse and supplier GYCode mappings, and goods lines summed per goods,
 * colour, size and spec. Both result tables go into a SynchData keyed by the bill id. The header
 * query reads with NOLOCK and the detail query does not.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System.Collections.Generic;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 采购退货单
    /// </summary>
    public class PurchaseReturn : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string Platform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sh = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.PurchaseReturnId,A.PurchaseReturnDate,A.BranchId,gw.GYCode gyWareCode,gc.GYCode gySupplyCode,A.Remark,A.CreateUserName,A.CreateTime");
            strSql.AppendLine(",A.SupplyId,A.WarehouseId");
            strSql.AppendLine("FROM dbo.ErpPurchaseReturn A WITH(NOLOCK) ");
            strSql.AppendLine("LEFT JOIN dbo.GYAPIWarehouse gw ON A.WarehouseId = gw.WarehouseId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gw.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.GYAPISupply gc ON A.SupplyId = gc.SupplyId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND gc.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.PurchaseReturnId = @PurchaseReturnId");

            SqlParameterList parameterList = new SqlParameterList();
            parameterList.Add("PurchaseReturnId", BillId);
            // @PlatformType is added only when the SQL text names it, and both depend on the same
            // Platform check, so the query and its parameters stay in step.
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            // Resetting the length empties the builder; without it the header query would be sent
            // again ahead of the detail batch.
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) AS Price,MAX(A.Remark) AS Remark ");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpPurchaseReturnGoods A ");
            // This is an inner JOIN, so a goods line with no detail rows contributes nothing to
            // the temp table or to GoodsDetailData.
            strSql.AppendLine("JOIN dbo.ErpPurchaseReturnGoodsDetail B ON A.PurchaseReturnGoodsId = B.PurchaseReturnGoodsId ");
            strSql.AppendLine("WHERE A.PurchaseReturnId = @PurchaseReturnId");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            //明细信息
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(Platform)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");

            // The detail batch gets its own parameter list with the same bill id and platform as
            // the header query.
            parameterList = new SqlParameterList();
            parameterList.Add("PurchaseReturnId", BillId);
            if (!string.IsNullOrWhiteSpace(Platform)) parameterList.Add("PlatformType", Platform);
            var dt2 = sh.ExecuteDataTableUnCommitted(strSql.ToString(), parameterList);

            return new SynchData(BillId, new { MainData = dt, GoodsDetailData = dt2 });
        }
    }
}
