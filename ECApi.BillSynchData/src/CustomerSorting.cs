/*
 * Gathers one sorting bill for synchronisation in three queries keyed by the bill id: the
 * customer's VIP mapping, the bill header and the merged goods lines. Whether a VIP row was found
 * decides the BillType column written into the header query, so the VIP query must run first. An
 * optional SynchPlatform value restricts the mapping joins to one platform. The three tables come
 * back in one SynchData as MainData, GoodsDetailData and EcVipData.
 */
using ECApi.Base;
using System.Collections.Generic;
using System.Text;

using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 分拣单
    /// </summary>
    public class CustomerSorting : IBillSynchData
    {
        public  SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string strPlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            var dal = new SQLHelper();
            StringBuilder strSql = new StringBuilder();

            strSql.Length = 0;
            strSql.AppendLine("SELECT gv.GYVipCode,gv.GYVipName,gv.GYExpress_code,gv.GYReceiver_mobile,gv.GYReceiver_address");
            strSql.AppendLine(",gv.GYReceiver_state,gv.GYReceiver_city,gv.GYReceiver_district");
            strSql.AppendLine("FROM dbo.ErpSorting A WITH(NOLOCK) ");
            // This is an inner join, so a platform condition in its ON clause acts as a filter. A
            // customer with no VIP mapping for that platform leaves the table empty.
            strSql.AppendLine("JOIN dbo.GYAPICustomerVip gv WITH(NOLOCK) ON A.CustomerId = gv.CustomerId ");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND gv.PlatformType = @PlatformType");
            
            strSql.AppendLine("WHERE A.SortingID  = @SortingID");

            var param = new SqlParameterList();
            param.Add("SortingID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtCustomerVip = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);

            // BillType is 1 when at least one VIP row was found, and 0 when the table is empty or
            // null.
            var BillType = 0;
            if (dtCustomerVip != null && dtCustomerVip.Rows.Count != 0)
            {
                BillType = 1;
            }

            strSql.Length = 0;

            strSql.AppendLine("SELECT A.SortingID,A.SortingDate,A.BranchId,GW.GYCode gyWareCode,GC.GYCode gyCustCode,A.CreateUserName,W.IsVirtual");
            // The int is spliced into the SQL text as a literal, for example CAST(1 AS INT)
            // BillType, so every header row carries the value decided above.
            strSql.AppendLine(",A.CreateTime,A.Remark,CAST(" + BillType + " AS INT) BillType");
            strSql.AppendLine(",A.[State],A.City,A.District,A.Street,A.[Address],A.[Contact],A.[Tel]");
            strSql.AppendLine(",A.WarehouseId,A.CustomerId,FSA.AccountCode,FSA.AccountName,BS.SalesItemCode");
            strSql.AppendLine(",CU.CustomItem7,CU.CustomItem8,CU.CustomItem9,CU.CustomItem10,CU.CustomItem11,CU.CustomItem12,CU.CustomItem13,CU.CustomItem14");
            strSql.AppendLine("FROM dbo.ErpSorting A WITH(NOLOCK)");
            // Header tables are read WITH(NOLOCK), so uncommitted changes of other transactions
            // may be seen.
            strSql.AppendLine("LEFT JOIN ErpWarehouse W WITH(NOLOCK)  ON A.WarehouseId = W.WarehouseId");
            strSql.AppendLine("LEFT JOIN GYAPIWarehouse GW WITH(NOLOCK) ON A.WarehouseId = GW.WarehouseId");
            // Each platform condition must follow its own JOIN line. The text is plain
            // concatenation, so a condition placed after a later join would attach to that join
            // instead.
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GW.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN ErpCustomer CU ON A.CustomerId = CU.CustomerId");
            // The settlement account is reached through the customer row, so AccountCode and
            // AccountName are NULL when the customer record or its account is missing.
            strSql.AppendLine("LEFT JOIN ErpFnSettlementAccount FSA ON CU.AccountId = FSA.AccountId");
            strSql.AppendLine("LEFT JOIN ErpBaseSalesItem BS ON A.SalesItemId = BS.SalesItemId");

            strSql.AppendLine("WHERE A.SortingID = @SortingID");

            param = new SqlParameterList();
            param.Add("SortingID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtInfo = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);


            strSql.Length = 0;

            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,A.UnitPrice,A.Price,A.Remark,A.Discount");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM dbo.ErpSortingGoods A ");
            strSql.AppendLine("JOIN dbo.ErpSortingGoodsDetail B ON A.SortingGoodsID = B.SortingGoodsID");
            strSql.AppendLine("WHERE A.SortingID = @SortingID");
            // Grouping also by UnitPrice, Price, Remark and Discount keeps lines apart. The same
            // SKU at two prices gives two rows, while two detail rows of 4 and 1 at one price give
            // a single row with Quantity 5.
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId,A.UnitPrice,A.Price,A.Remark,A.Discount");

            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.UnitPrice,TA.Price,TA.Remark,TA.Discount");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            strSql.AppendLine("FROM #BillDetailInfo TA");
            // Goods without a barcode mapping (for this platform, when one is given) still appear,
            // with BarCode and the GY item and SKU fields NULL.
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(strPlatformType)) strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");


            param = new SqlParameterList();
            param.Add("SortingID", BillId);
            if (!string.IsNullOrWhiteSpace(strPlatformType)) param.Add("PlatformType", strPlatformType);
            var dtGoodsDetail = dal.ExecuteDataTableUnCommitted(strSql.ToString(), param);


            return new SynchData(BillId, new
            {
                MainData = dtInfo,
                GoodsDetailData = dtGoodsDetail,
                EcVipData = dtCustomerVip,
            });

        }

        
    }
}
