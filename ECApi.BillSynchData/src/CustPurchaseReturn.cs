/*
 * Loads one customer purchase-return bill for synchronisation. A header query and a goods query,
 * both keyed by the bill id, run through one SQLHelper. Their tables are returned in a SynchData
 * as MainData and GoodsDetailData. The optional SynchPlatform value from dicWhere narrows the
 * customer and barcode mapping joins to that platform.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 客户退货单
    /// </summary>
    public class CustPurchaseReturn : IBillSynchData
    {
        public  SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            // An empty or whitespace value switches off every platform condition below. The SQL
            // lines and the parameter use the same IsNullOrWhiteSpace test, so @PlatformType is
            // supplied exactly when the text refers to it.
            string strPlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            var dal = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.CustPurchaseReturnId,A.CustPurchaseReturnDate,GC.GYCode gyCustCode,A.BranchId,A.CreateTime,A.CreateUserName,A.Remark");
            strSql.AppendLine(",A.CustomerId");
            strSql.AppendLine("FROM ErpCustPurchaseReturn A");
            strSql.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            // The condition extends the ON clause of the LEFT JOIN, not the WHERE. The header row
            // is therefore still returned when the customer has no mapping for this platform, and
            // gyCustCode is then NULL.
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GC.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.CustPurchaseReturnId = @CustPurchaseReturnId");

            var param = new SqlParameterList();
            param.Add("CustPurchaseReturnId", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtInfo = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);


            strSql.Length = 0;
            // Detail rows are collapsed per goods, colour, size and spec. Two rows of 3 and 2 for
            // one SKU give Quantity 5, and MAX keeps one price and one remark when they differ.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.Price) Price,MAX(A.Remark) AS Remark");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpCustPurchaseReturnGoods A");
            strSql.AppendLine("JOIN dbo.ErpCustPurchaseReturnGoodsDetail B ON A.CustPurchaseReturnGoodsId = B.CustPurchaseReturnGoodsId");
            strSql.AppendLine("WHERE A.CustPurchaseReturnId = @CustPurchaseReturnId");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            // SELECT INTO returns no result set, so the rows read back come from this statement.
            // It runs in the same batch and so can see the temp table.
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,A.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,A.Price,A.Remark");
            strSql.AppendLine(",A.GoodsId,A.ColorId,A.SizeId,A.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo A");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON A.GoodsId = GBC.GoodsId AND A.ColorId = GBC.ColorId AND A.SizeId = GBC.SizeId AND A.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON A.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON A.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON A.SizeId = GS.SizeId");
            param = new SqlParameterList();
            param.Add("CustPurchaseReturnId", BillId);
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
