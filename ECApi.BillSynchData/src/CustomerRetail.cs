/*
 * Loads one retail bill for synchronisation as two tables. The first is a header row joined to the
 * customer's GYCode and settlement account type. The second holds goods lines summed per goods,
 * color, size and spec, with their barcode mapping. An optional SynchPlatform entry narrows every
 * platform-mapped join, and one test decides both the SQL text and whether @PlatformType is
 * passed, so the two stay in step. Both batches run on one SQLHelper, and the tables go back in an
 * anonymous object under dtBillData and dtDetailData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ComradeSoft.SqlClient;
using System.Data;
using ECApi.Base;

namespace ECApi.BillSynchData
{
    public class CustomerRetail : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string synchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();

            StringBuilder sb = new StringBuilder();
            sb.Length = 0;

            sb.AppendLine("SELECT A.RetailID,A.RetailDate,A.BranchId,GC.GYCode gyCustCode,A.CreateUserName");
            sb.AppendLine(",A.CreateTime,A.Remark,BCM.AccountType,A.CustomerId");
            sb.AppendLine("FROM dbo.ErpRetail A");
            sb.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            // The platform filter sits in the LEFT JOIN's ON clause, so a customer with no mapping
            // for that platform still yields the bill row, with gyCustCode null. With no platform,
            // every mapping row of the customer joins, one result row each.
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND GC.PlatformType = @PlatformType");
            sb.AppendLine("LEFT JOIN ErpCustomer C ON A.CustomerId = C.CustomerId ");
            sb.AppendLine("LEFT JOIN ErpFnSettlementAccount BCM ON C.AccountId = BCM.AccountId");
            sb.AppendLine("WHERE A.RetailID =@RetailID");


            SqlParameterList paraList = new SqlParameterList();
            paraList.Add("RetailID", BillId);
            if (!string.IsNullOrWhiteSpace(synchPlatform)) paraList.Add("PlatformType", synchPlatform);

            DataTable dtMainData = sql.ExecuteDataTableUnCommitted(sb.ToString(), paraList);

            // Clearing the builder keeps the header SQL out of the detail batch.
            sb.Length = 0;

            //获取明细
            sb.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.RetailPrice) Price,MAX(A.Remark) Remark");
            // Lines that share goods, color, size and spec collapse into one row. For example,
            // size rows of 2 and 3 give Quantity 5, and Price is the larger RetailPrice among
            // them.
            sb.AppendLine("INTO #BillDetailInfo");
            sb.AppendLine("FROM ErpRetailGoods A");
            sb.AppendLine("JOIN ErpRetailGoodsDetail B ON A.RetailGoodsID = B.RetailGoodsID");
            sb.AppendLine("WHERE A.RetailID  = @RetailID");
            sb.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");

            sb.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            sb.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            sb.AppendLine("FROM #BillDetailInfo TA");
            sb.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND GBC.PlatformType = @PlatformType");
            sb.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            sb.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            sb.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");



            paraList = new SqlParameterList();
            paraList.Add("RetailID", BillId);
            if (!string.IsNullOrWhiteSpace(synchPlatform)) paraList.Add("PlatformType", synchPlatform);
           DataTable dtDetailData = sql.ExecuteDataTableUnCommitted(sb.ToString(), paraList);


           return new SynchData(BillId, new { dtBillData = dtMainData, dtDetailData = dtDetailData });
        }
    }
}
