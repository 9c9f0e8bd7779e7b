/*
 * Reads one outbound bill's shipping details for a delivery notice, plus the goods sent on its
 * freight rows, and returns both in a SynchData keyed by the bill id.
 */
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
	/// <summary>
	/// 线上订单通知发货
	/// </summary>
	public class TradeOrdersSend : IBillSynchData
	{
		public SynchData GetSynchData( string BillId, Dictionary<string , string> dicWhere)
		{
			SQLHelper bm_Help = new SQLHelper();
			StringBuilder sbSql = new StringBuilder();
			// Rows are grouped per logistics company and express number, so a bill shipped in
			// several parcels gives one row each, carrying the latest SendDate. The inner join
			// means a bill with no freight rows gives no row.
			sbSql.AppendLine( "SELECT A.SaleSendBillId,A.TradeId,C.PlatformCode,C.TradeFrom,A.ManualNo,B.LogisticsID,L.LogisticsName,B.ExpressNo,A.BranchId,MAX(B.SendDate) SendDate" );
			sbSql.AppendLine( "FROM dbo.ErpNetSaleSendBill A" );
			sbSql.AppendLine( "JOIN dbo.ErpNetSaleSendBillYfDetail B ON B.SaleSendBillId = A.SaleSendBillId" );
            sbSql.AppendLine(@"LEFT JOIN dbo.ECTrade C ON A.TradeId = C.TradeId ");
            sbSql.AppendLine( "LEFT JOIN dbo.ECLogistics L ON L.LogisticsID = B.LogisticsID" );
            sbSql.AppendLine( "WHERE A.SaleSendBillId = @SaleSendBillId" );
			sbSql.AppendLine( "GROUP BY A.SaleSendBillId,A.TradeId,C.PlatformCode,B.LogisticsID,A.ManualNo,C.TradeFrom,L.LogisticsName,B.ExpressNo,A.BranchId" );

			DataTable dtSource1 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString(), new { SaleSendBillId = BillId });

            // The goods sent on the bill's freight rows, with their platform barcode.
            sbSql.Length = 0;
            // There is one row per freight line, not summed, so the same goods can appear more
            // than once.
            sbSql.AppendLine( "SELECT G.GoodsNo,GBC.BarCode,B.GoodsId,B.ColorId,B.SizeId,B.SpecId,B.Quantity" );
            sbSql.AppendLine( "FROM dbo.ErpNetSaleSendBillYfDetail B" );
            // Here the platform test is always part of the join, even when no platform code was
            // given.
            sbSql.AppendLine( "LEFT JOIN dbo.vGyErpBarCode GBC ON B.GoodsId = GBC.GoodsId AND B.ColorId = GBC.ColorId AND B.SizeId = GBC.SizeId AND B.SpecId = GBC.SpecId AND GBC.PlatformType = @PlatformType" );
            sbSql.AppendLine( "LEFT JOIN dbo.ErpGoods G ON B.GoodsId = G.GoodsId" );
            sbSql.AppendLine( "WHERE B.SaleSendBillId = @SaleSendBillId" );
            DataTable dtSource2 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString(), new { SaleSendBillId = BillId, PlatformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform") });

            return new SynchData( BillId, new { MainData = dtSource1, GoodsDetailData = dtSource2 });
        }
    }
}
