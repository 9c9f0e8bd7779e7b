/*
 * Collects one e-commerce trade's order header, its goods lines adjusted by the trade's returns,
 * and its payment rows, and returns them in a SynchData keyed by the trade id. Three commands run
 * in order on one SQLHelper, with the StringBuilder cleared between them. The middle command
 * builds two temp tables and updates them in a fixed order before its final select. Return state
 * follows the outbound-bill rules, except that open or agreed returns set rQuantity without
 * changing Quantity.
 */
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 订单推送(自动转单)
    /// </summary>
    public class TradeOrders : IBillSynchData
    {
        /// <summary>
        /// Builds the order bundle for one trade: header in MainData, lines with return state in
        /// GoodsDetailData, payments in PayData. The platform code from "SynchPlatform" narrows only the
        /// mapping joins, never which rows are read.
        /// </summary>
        public SynchData GetSynchData( string BillId , Dictionary<string , string> dicWhere)
        {
            string s_PlatformCode = DataHelper.GetWhereData( dicWhere , "SynchPlatform" );
            SQLHelper bm_Help = new SQLHelper();
            StringBuilder sbSql = new StringBuilder();
            sbSql.Length = 0;
            // VIP columns come from a LEFT JOIN, so a trade without a VIP record is still
            // returned, with those columns NULL.
            sbSql.AppendLine(@"SELECT A.TradeId,A.TradeTime,A.PayTime,A.BranchId,A.SellerRemark,A.VipNo,V.Tel1 VipTel1,V.Name VipName,A.CreateTime");
            sbSql.AppendLine(@",A.ReceiverName,A.ReceiverPhone,A.ReceiverState,A.ReceiverCity,A.ReceiverDistrict,A.Address");
            sbSql.AppendLine( @",gc.GYCode gyCustCode,A.PostFee,A.TotalAmount,A.LogisticsID,A.CustomerId" );
            sbSql.AppendLine(@"FROM dbo.EcTrade A ");
            // With a platform code, only that platform's customer code matches; without one, any
            // mapping row for the customer matches.
            sbSql.AppendLine(@"LEFT JOIN dbo.GYAPICustomer gc ON A.CustomerId = gc.CustomerId");
            if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
                sbSql.AppendLine( @" AND gc.PlatformType = @PlatformType" );


            sbSql.AppendLine(@"LEFT JOIN dbo.ErpVip V ON A.VipNo = V.VipNo ");
            sbSql.AppendLine(@"WHERE A.TradeId = @TradeId");
            SqlParameterList Spl_Where = new SqlParameterList();
            Spl_Where.Add( "TradeId" , BillId );
            if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
                Spl_Where.Add( "PlatformType" , s_PlatformCode );

            DataTable dtSource1 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString(), Spl_Where);

            #region 转换规则和退货一致,处理退货单变更条件
            sbSql.Length = 0;
            // Return lines are also grouped by status, so the same goods in an open return and a
            // closed return stay in separate rows for the two updates below.
            sbSql.AppendLine( @"SELECT B.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) AS Quantity,MAX(A.ReturnId) ReturnId,A.Status" );
            sbSql.AppendLine( ",B.DiscountPrice,B.Discount,B.SaleSceneId,CAST(0 AS INT) rState" );
            sbSql.AppendLine( "INTO #ECReturn" );
            sbSql.AppendLine( "FROM dbo.ECReturn A" );
            sbSql.AppendLine( "JOIN dbo.ECReturnDetail B ON B.ReturnId = A.ReturnId" );
            sbSql.AppendLine( "WHERE A.TradeId = @TradeId" );
            sbSql.AppendLine( "GROUP BY B.GoodsId,B.ColorId,B.SizeId,B.SpecId,B.DiscountPrice,B.Discount,B.SaleSceneId,A.Status" );

            // ReturnId starts NULL and rState starts at 0; rQuantity copies Quantity only until
            // the reset below.
            sbSql.AppendLine(@"SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity,CAST(NULL AS NVARCHAR(50)) AS ReturnId");
            sbSql.AppendLine( ",A.DiscountPrice,A.RetailPrice,A.Discount,A.SaleSceneId,CAST(0 AS INT) rState,SUM(A.Quantity) AS rQuantity,A.UnitPrice" );
            sbSql.AppendLine( @"INTO #EcTradeDetail");
            sbSql.AppendLine( @"FROM dbo.EcTradeDetail A ");
            sbSql.AppendLine(@"WHERE A.TradeId = @TradeId");
            sbSql.AppendLine(@"GROUP BY A.GoodsId,A.DiscountPrice,A.ColorId,A.SizeId,A.SpecId,A.RetailPrice,A.Discount,A.SaleSceneId,A.UnitPrice");

            // Clearing rQuantity here leaves 0 on every line with no return.
            sbSql.AppendLine( @"UPDATE #EcTradeDetail SET rQuantity = 0" );
            // Open or agreed returns (已发起, 同意退货) record the returned quantity in rQuantity but
            // leave Quantity as sold. A NULL DiscountPrice on the return side matches any price.
            sbSql.AppendLine(@"UPDATE #EcTradeDetail SET rQuantity = B.Quantity, ReturnId = B.ReturnId");
            sbSql.AppendLine(@"FROM #EcTradeDetail A");
            sbSql.AppendLine(@"JOIN (SELECT GoodsId,ColorId,SizeId,SpecId,DiscountPrice,SUM(Quantity) AS Quantity,MAX(ReturnId) AS ReturnId FROM #ECReturn");
            sbSql.AppendLine(@"WHERE Status IN ('已发起','同意退货') GROUP BY GoodsId,ColorId,SizeId,SpecId,DiscountPrice) B");
            sbSql.AppendLine(@"ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId AND A.SizeId = B.SizeId AND A.SpecId = B.SpecId AND (B.DiscountPrice IS NULL OR A.DiscountPrice = B.DiscountPrice)");

            // All other statuses also add the return quantity to Quantity: for example, Quantity 3
            // with returns summing to -1 gives Quantity 2 and rQuantity -1. Because this update
            // runs after the open-status one, it overwrites rQuantity and ReturnId on a line that
            // matches both.
            sbSql.AppendLine( @"UPDATE #EcTradeDetail SET rQuantity = B.Quantity, Quantity = A.Quantity + B.Quantity,ReturnId = B.ReturnId" );
            sbSql.AppendLine(@"FROM #EcTradeDetail A");
            sbSql.AppendLine(@"JOIN (SELECT GoodsId,ColorId,SizeId,SpecId,DiscountPrice,SUM(Quantity) AS Quantity,MAX(ReturnId) AS ReturnId FROM #ECReturn");
            sbSql.AppendLine( @"WHERE Status NOT IN ('已发起','同意退货') GROUP BY GoodsId,ColorId,SizeId,SpecId,DiscountPrice) B" );
            sbSql.AppendLine(@"ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId AND A.SizeId = B.SizeId AND A.SpecId = B.SpecId AND (B.DiscountPrice IS NULL OR A.DiscountPrice = B.DiscountPrice)");

            // The order matches the outbound bill: 已发起 gives 2, other statuses give 1, and then
            // 拒绝申请 or 交易关闭 become 3. All three updates join the ECReturn table on ReturnId, and
            // lines without a return keep 0.
            sbSql.AppendLine(@"UPDATE #EcTradeDetail SET rState = 2");//处理中
            sbSql.AppendLine(@"FROM #EcTradeDetail A");
            sbSql.AppendLine(@"JOIN ECReturn B ON A.ReturnId = B.ReturnId");
            sbSql.AppendLine(@"WHERE B.Status IN ('已发起')");

            sbSql.AppendLine(@"UPDATE #EcTradeDetail SET rState = 1");//已完成
            sbSql.AppendLine(@"FROM #EcTradeDetail A");
            sbSql.AppendLine(@"JOIN ECReturn B ON A.ReturnId = B.ReturnId");
            sbSql.AppendLine(@"WHERE B.Status NOT IN ('已发起')");

            sbSql.AppendLine(@"UPDATE #EcTradeDetail SET rState = 3");//拒绝申请
            sbSql.AppendLine(@"FROM #EcTradeDetail A");
            sbSql.AppendLine(@"JOIN ECReturn B ON A.ReturnId = B.ReturnId");
            sbSql.AppendLine(@"WHERE B.Status IN ('拒绝申请','交易关闭')");

            // A line whose adjusted Quantity is below zero is dropped; a line at zero stays.
            sbSql.AppendLine( @"DELETE FROM #EcTradeDetail WHERE Quantity < 0" );
            #endregion

            sbSql.AppendLine( @"SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,TA.rQuantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode" );
            sbSql.AppendLine( ",TA.DiscountPrice,TA.RetailPrice,TA.Discount,TA.UnitPrice" );
            sbSql.AppendLine( ",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId,TA.rState,G.GoodsType,TA.SaleSceneId" );
            // dId numbers the remaining lines from 1 in goods, colour, size, spec and
            // discount-price order.
            sbSql.AppendLine(@",ROW_NUMBER() OVER(ORDER BY TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId,TA.DiscountPrice) dId");
            sbSql.AppendLine( @"FROM #EcTradeDetail TA" );
            sbSql.AppendLine(@"LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
                sbSql.AppendLine( @" AND GBC.PlatformType = @PlatformType" );
            sbSql.AppendLine(@"LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId");

            Spl_Where = new SqlParameterList();
            Spl_Where.Add("TradeId", BillId);
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                Spl_Where.Add("PlatformType", s_PlatformCode);

            DataTable dtSource2 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString(), Spl_Where);

            sbSql.Length = 0;
            // Payments are read without any platform filter and with every ECTradePay column. A
            // trade with no payments gives an empty table.
            sbSql.AppendLine( @"SELECT * FROM ECTradePay WHERE TradeId = @TradeId" );
            Spl_Where = new SqlParameterList();
            Spl_Where.Add( "TradeId" , BillId );
            DataTable dtSource3 = bm_Help.ExecuteDataTableUnCommitted( sbSql.ToString() , Spl_Where );

            return new SynchData( BillId, new { MainData = dtSource1 ,GoodsDetailData = dtSource2 ,PayData = dtSource3 });
        }
    }
}
