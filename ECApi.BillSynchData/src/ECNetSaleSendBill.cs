/*
 * Collects three DataTables for one net-sale outbound bill and returns them in a SynchData keyed
 * by the bill id: the customer's VIP mapping, a header row with line total and freight, and goods
 * lines merged with their modification records. All three reads use one SQLHelper and share one
 * StringBuilder, which is cleared before each new command. Each command gets its own parameter
 * list. When the "SynchPlatform" value is not blank, @PlatformType is added both to the join
 * conditions and to the parameter list, so the two must change together. The temp tables are
 * created and read inside the same command text, so each batch must keep its statements together
 * and in this order.
 */
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 销售出库单(线上自动转出库单)
    /// </summary>
    public class ECNetSaleSendBill : IBillSynchData
    {
        /// <summary>
        /// Builds the outbound bill bundle: the VIP mapping in EcVipData, the header with amount
        /// and postage in MainData, and lines with return state in GoodsDetailData.
        /// </summary>
        public SynchData GetSynchData(string BillId , Dictionary<string , string> dicWhere)
        {
            DataTable dtSource0 = null;
            // A blank or whitespace platform code adds no platform condition below, so every
            // mapping join then matches on its id alone.
            string s_PlatformCode = DataHelper.GetWhereData(dicWhere, "SynchPlatform");
            SQLHelper bm_Help = new SQLHelper();
            StringBuilder sbSql = new StringBuilder();
            //选择VIP
            sbSql.Length = 0;
            sbSql.AppendLine(@"SELECT gv.GYVipCode,gv.GYVipName,gv.GYExpress_code,gv.GYReceiver_mobile,gv.GYReceiver_address");
            sbSql.AppendLine(@",gv.GYReceiver_state,gv.GYReceiver_city,gv.GYReceiver_district");
            sbSql.AppendLine(@"FROM dbo.ErpNetSaleSendBill A WITH(NOLOCK) ");
            // This is an inner join, so a bill whose customer has no VIP mapping gives an empty
            // table. With no platform code, a customer mapped on several platforms gives one row
            // per mapping.
            sbSql.AppendLine(@"JOIN dbo.GYAPICustomerVip gv WITH(NOLOCK) ON A.CustomerId = gv.CustomerId ");
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND gv.PlatformType = @PlatformType");
            sbSql.AppendLine(@"WHERE A.SaleSendBillId  = @SaleSendBillId");

            SqlParameterList Spl_Where = new SqlParameterList();
            Spl_Where.Add("SaleSendBillId", BillId);
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                Spl_Where.Add("PlatformType", s_PlatformCode);

            dtSource0 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString() , Spl_Where);

            sbSql.Length = 0;

            // Line total per bill: for example, lines of 2 × 50.00 and 1 × 30.00 give an Amount of
            // 130.00. PostFee starts as a DECIMAL(12,2) zero so the column exists before freight
            // is known.
            sbSql.AppendLine(@"SELECT A.SaleSendBillId,ISNULL(SUM(A.Quantity * A.DiscountPrice),0) Amount,CAST(0 AS DECIMAL(12,2)) PostFee");
            sbSql.AppendLine( "INTO #BillDetailInfo" );
            sbSql.AppendLine( "FROM ErpNetSaleSendBillDetail A" );
            sbSql.AppendLine( "WHERE A.SaleSendBillId = @SaleSendBillId" );
            sbSql.AppendLine( "GROUP BY A.SaleSendBillId" );

            // Freight is summed from its own table in a separate step, so it is not multiplied by
            // the number of goods lines.
            sbSql.AppendLine( "SELECT A.SaleSendBillId,ISNULL(SUM(A.PostFee),0) PostFee" );
            sbSql.AppendLine( "INTO #BillDetailInfo1" );
            sbSql.AppendLine( "FROM ErpNetSaleSendBillYFDetail A" );
            sbSql.AppendLine( "WHERE A.SaleSendBillId = @SaleSendBillId" );
            sbSql.AppendLine( "GROUP BY A.SaleSendBillId" );

            // Only bills with freight rows are updated; every other bill keeps PostFee 0.
            sbSql.AppendLine( "UPDATE #BillDetailInfo SET PostFee = B.PostFee" );
            sbSql.AppendLine( "FROM #BillDetailInfo A" );
            sbSql.AppendLine( "JOIN #BillDetailInfo1 B ON A.SaleSendBillId = B.SaleSendBillId" );

            sbSql.AppendLine(@"SELECT A.SaleSendBillId,A.SaleSendBillDate,A.BranchId,A.Remark,A.VipNo,A.CreateTime");
            sbSql.AppendLine( ",A.TradeId,A.ReceiverName,A.ReceiverPhone,A.ReceiverState,A.ReceiverCity,A.ReceiverDistrict,A.Address" );
            sbSql.AppendLine( ",gw.GYCode gyWareCode,gwc.GYCode gyCWareCode,A.Status,B.Amount,B.PostFee" );
            sbSql.AppendLine( ",gc.GYCode gyCustCode,gv.GYExpress_code" );
            sbSql.AppendLine( ",A.CustomerId,A.SendWarehouseId,A.SendCustomerId" );
            sbSql.AppendLine( "FROM dbo.ErpNetSaleSendBill A " );
            // Because this is an inner join to the totals, a bill with no detail rows has no
            // #BillDetailInfo row and returns no header row.
            sbSql.AppendLine( "INNER JOIN #BillDetailInfo B ON A.SaleSendBillId = B.SaleSendBillId" );
            // The mapping joins are LEFT joins with the platform test in ON, so a missing mapping
            // leaves its code column NULL instead of dropping the bill.
            sbSql.AppendLine(@"LEFT JOIN dbo.GYAPIWarehouse gw ON A.SendWarehouseId = gw.WarehouseId ");
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND gw.PlatformType = @PlatformType");

            sbSql.AppendLine(@"LEFT JOIN dbo.GYAPIWarehouseCust gwc ON A.SendCustomerId = gwc.CustomerId ");
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND gwc.PlatformType = @PlatformType");

            sbSql.AppendLine(@"LEFT JOIN dbo.GYAPICustomer gc  ON A.CustomerId = gc.CustomerId ");
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND gc.PlatformType = @PlatformType");
            
            sbSql.AppendLine(@"LEFT JOIN dbo.GYAPICustomerVip gv ON A.CustomerId = gv.CustomerId ");
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND gv.PlatformType = @PlatformType");

            sbSql.AppendLine(@"WHERE A.SaleSendBillId = @SaleSendBillId");

            Spl_Where = new SqlParameterList();
            Spl_Where.Add("SaleSendBillId", BillId);
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                Spl_Where.Add("PlatformType", s_PlatformCode);

            DataTable dtSource2 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString(), Spl_Where);

            #region 处理退货单变更条件
            sbSql.Length = 0;
            // Modification records are summed per goods, colour, size, spec and discount price.
            // MAX keeps one ReturnId when several returns share the same key.
            sbSql.AppendLine(@"SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity,MAX(A.ReturnId) ReturnId");
            sbSql.AppendLine(@",A.DiscountPrice,SUM(A.Quantity * A.DiscountPrice) Amount,CAST(1 AS INT) rState");

            sbSql.AppendLine(@"INTO #ECReturn");
            sbSql.AppendLine(@"FROM dbo.ErpNetSaleSendBillModifyRecord A ");
            sbSql.AppendLine(@"WHERE A.SaleSendBillId = @SaleSendBillId");
            sbSql.AppendLine(@"GROUP BY A.GoodsId,A.DiscountPrice,A.ColorId,A.SizeId,A.SpecId");

            // Detail lines are grouped the same way plus RetailPrice. ReturnId starts NULL and
            // rState starts at 0.
            sbSql.AppendLine(@"SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity,CAST(NULL AS NVARCHAR(50)) AS ReturnId");
            sbSql.AppendLine(@",A.DiscountPrice,A.RetailPrice,SUM(A.Quantity * A.DiscountPrice) Amount,CAST(0 AS INT) rState,SUM(A.Quantity) AS rQuantity");
            sbSql.AppendLine(@"INTO #ErpNetSaleSendBillDetail");
            sbSql.AppendLine(@"FROM dbo.ErpNetSaleSendBillDetail A  ");
            sbSql.AppendLine(@"WHERE A.SaleSendBillId = @SaleSendBillId");
            sbSql.AppendLine(@"GROUP BY A.GoodsId,A.DiscountPrice,A.ColorId,A.SizeId,A.SpecId,A.RetailPrice");

            // rQuantity starts as a copy of Quantity. This reset leaves 0 on every line that the
            // next update does not match.
            sbSql.AppendLine(@"UPDATE #ErpNetSaleSendBillDetail SET rQuantity = 0");
            // A match needs all five keys equal, so a NULL in any key never matches. The record
            // quantity is added to the line: for example, Quantity 3 with records summing to -1
            // gives Quantity 2 and rQuantity -1.
            sbSql.AppendLine(@"UPDATE #ErpNetSaleSendBillDetail SET rQuantity = B.Quantity, Quantity = A.Quantity + B.Quantity, ReturnId = B.ReturnId");
            sbSql.AppendLine(@"FROM #ErpNetSaleSendBillDetail A");
            sbSql.AppendLine(@"JOIN #ECReturn B ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId AND A.SizeId = B.SizeId AND A.SpecId = B.SpecId AND A.DiscountPrice = B.DiscountPrice");

            // These three updates join the ECReturn table, not the #ECReturn temp table, and run
            // in order so later ones win. Status 已发起 gives 2, any other status gives 1, and then
            // 拒绝申请 or 交易关闭 overwrite that with 3. Lines without a ReturnId keep 0.
            sbSql.AppendLine(@"UPDATE #ErpNetSaleSendBillDetail SET rState = 2");//处理中
            sbSql.AppendLine(@"FROM #ErpNetSaleSendBillDetail A");
            sbSql.AppendLine(@"JOIN ECReturn B ON A.ReturnId = B.ReturnId");
            sbSql.AppendLine(@"WHERE B.Status IN ('已发起')");

            sbSql.AppendLine(@"UPDATE #ErpNetSaleSendBillDetail SET rState = 1");//已完成
            sbSql.AppendLine(@"FROM #ErpNetSaleSendBillDetail A");
            sbSql.AppendLine(@"JOIN ECReturn B ON A.ReturnId = B.ReturnId");
            sbSql.AppendLine(@"WHERE B.Status NOT IN ('已发起')");

            sbSql.AppendLine(@"UPDATE #ErpNetSaleSendBillDetail SET rState = 3");//拒绝申请
            sbSql.AppendLine(@"FROM #ErpNetSaleSendBillDetail A");
            sbSql.AppendLine(@"JOIN ECReturn B ON A.ReturnId = B.ReturnId");
            sbSql.AppendLine(@"WHERE B.Status IN ('拒绝申请','交易关闭')");

            // This runs after the merge, so a line that the added records push below zero (for
            // example, 2 plus -3) is dropped. A line at exactly 0 is kept.
            sbSql.AppendLine(@"DELETE FROM #ErpNetSaleSendBillDetail WHERE Quantity < 0");
            #endregion

            sbSql.AppendLine( @"SELECT G.GoodsNo,G.GoodsName,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.DiscountPrice,TA.RetailPrice" );
            sbSql.AppendLine( ",TA.DiscountPrice AS Price" );
            sbSql.AppendLine( ",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId,TA.Amount,TA.rState,TA.rQuantity" );
            // dId numbers the remaining lines from 1 in goods, colour, size, spec and
            // discount-price order.
            sbSql.AppendLine(@",ROW_NUMBER() OVER(ORDER BY TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId,TA.DiscountPrice) dId");
            sbSql.AppendLine(@"FROM #ErpNetSaleSendBillDetail TA");
            // These are LEFT joins, so goods without a platform barcode keep their line with NULL
            // code columns.
            sbSql.AppendLine(@"LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
                sbSql.AppendLine( @" AND GBC.PlatformType = @PlatformType" );
            sbSql.AppendLine(@"LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            sbSql.AppendLine(@"LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            sbSql.AppendLine(@"LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            Spl_Where = new SqlParameterList();
            Spl_Where.Add("SaleSendBillId", BillId);
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                Spl_Where.Add("PlatformType", s_PlatformCode);

            DataTable dtSource3 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString() , Spl_Where);

            return new SynchData( BillId, new { MainData = dtSource2 , GoodsDetailData = dtSource3, EcVipData = dtSource0 });
        }
    }
}
