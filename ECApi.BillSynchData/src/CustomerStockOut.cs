/*
 * Collects one customer outbound bill for synchronisation: the header with the customer's mapped
 * code, and the goods lines merged per goods, colour, size and spec with barcode and item mapping.
 * Both queries use the bill id, share one SQLHelper and honour the optional SynchPlatform value.
 * The two tables are returned together in a SynchData.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 客户出库
    /// </summary>
    public class CustomerStockOut : IBillSynchData
    {
        public  SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string strPlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            var dal = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

            strSql.Length = 0;
            strSql.AppendLine("SELECT A.CustOutboundId,A.CustOutboundDate,GC.GYCode gyCustCode,A.BranchId,A.CreateTime,A.CreateUserName,A.Remark");
            strSql.AppendLine(",A.CustomerId");
            strSql.AppendLine("FROM ErpCustOutbound A");
            strSql.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            // The platform condition belongs to the LEFT JOIN above, so an unmapped customer still
            // yields the header row with gyCustCode NULL.
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GC.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.CustOutboundId = @CustOutboundId");
         

            var param = new SqlParameterList();
            param.Add("CustOutboundId", BillId);
            // PlatformType is added under the same test as the SQL line, so the parameter exists
            // exactly when @PlatformType appears in the text.
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtInfo = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);


            strSql.Length = 0;
            // Detail quantities are summed per SKU, so lines of 6 and 4 give 10. MAX collapses
            // price and remark to one value per SKU.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Price) Price,MAX(A.Remark) Remark");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpCustOutboundGoods A");
            strSql.AppendLine("JOIN dbo.ErpCustOutboundGoodsDetail B ON A.CustOutboundGoodsId = B.CustOutboundGoodsId");
            strSql.AppendLine("WHERE A.CustOutboundId = @CustOutboundId");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            // This runs in the same batch as the SELECT INTO so the temp table is visible; only
            // this statement produces rows.
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            param = new SqlParameterList();
            param.Add("CustOutboundId", BillId);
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
