/*
 * Collects one e-commerce return's header, its summed goods lines and the trade customer's
 * platform member code, and returns them in a SynchData keyed by the return id. The header batch
 * copies the return into a temp table, fills the return-unit code and manual number with follow-up
 * updates, and then selects the result. The line batch works the same way for the spec code. Both
 * batches take @ReturnId, plus @PlatformType when "SynchPlatform" is not blank, while the
 * member-code query always passes the platform code.
 */
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
	/// <summary>
	/// 退货推送
	/// </summary>
	public class ECReturn : IBillSynchData
	{
		/// <summary>
		/// Builds the return bundle: header in MainData and summed lines in GoodsDetailData, with the
		/// return-unit code resolved for the given platform.
		/// </summary>
		public SynchData GetSynchData( string BillId, Dictionary<string, string> dicWhere)
		{
            string s_PlatformCode = DataHelper.GetWhereData(dicWhere, "SynchPlatform");
            SQLHelper bm_Help = new SQLHelper();
			StringBuilder sbSql = new StringBuilder();
			sbSql.Length = 0;
            // BranchId, VipNo, CustomerId and ManualNo come from the linked trade through a LEFT
            // JOIN, so a return with no trade still gives a row with those columns NULL.
            sbSql.AppendLine(@"SELECT A.ReturnId,A.TradeId,A.ReturnTime,TC.BranchId,A.Remark,TC.VipNo,V.Name VipName,A.CreateTime,A.QuoteSaleSendBillId ");
            sbSql.AppendLine( @",A.ReceiverName,A.ReceiverPhone,A.ReceiverState,A.ReceiverCity,A.ReceiverDistrict,A.[ReceiverAddress]" );
            sbSql.AppendLine(@",gc.GYCode gyCustCode,A.ReturnAmount,A.LogisticsID,A.[Type],TC.CustomerId,A.Status,RR.Reason");
            // GyReturnUnitCode starts as an empty string and is filled below; ManualNo starts as
            // the trade's own number.
            sbSql.AppendLine( @",A.ReturnUnitId,A.ReturnUnitType,CAST('' AS NVARCHAR(50)) AS GyReturnUnitCode,TC.ManualNo" );
            sbSql.AppendLine( "INTO #EcReturn" );
            sbSql.AppendLine( @"FROM dbo.EcReturn A " );
            sbSql.AppendLine( "LEFT JOIN dbo.ECTrade TC ON TC.TradeId = A.TradeId" );
            sbSql.AppendLine(@"LEFT JOIN dbo.GYAPICustomer gc ON TC.CustomerId = gc.CustomerId ");
            if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
                sbSql.AppendLine( @" AND gc.PlatformType = @PlatformType" );

            sbSql.AppendLine(@"LEFT JOIN dbo.ErpVip V ON TC.VipNo = V.VipNo ");
            sbSql.AppendLine( "LEFT JOIN dbo.ECReturnReason RR ON RR.ReasonId = A.ReasonId" );
            sbSql.AppendLine(@"WHERE A.ReturnId = @ReturnId");

            // ReturnUnitType selects the mapping table: 0 is warehouse, 1 is customer, 2 is
            // supplier. Each update touches only its own type, so any other type, or a unit with
            // no mapping, keeps the empty code.
            sbSql.AppendLine( "UPDATE #EcReturn SET GyReturnUnitCode = B.GYCode" );
            sbSql.AppendLine( "FROM #EcReturn A" );
            sbSql.AppendLine( "JOIN dbo.GYAPIWarehouse B ON A.ReturnUnitId = B.WarehouseId" );
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND B.PlatformType = @PlatformType");

            sbSql.AppendLine( "WHERE A.ReturnUnitType = 0" );

            sbSql.AppendLine("UPDATE #EcReturn SET GyReturnUnitCode = B.GYCode");
            sbSql.AppendLine("FROM #EcReturn A");
            sbSql.AppendLine("JOIN dbo.GYAPICustomer B ON A.ReturnUnitId = B.CustomerId");
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND B.PlatformType = @PlatformType");
            sbSql.AppendLine("WHERE A.ReturnUnitType = 1");

            sbSql.AppendLine( "UPDATE #EcReturn SET GyReturnUnitCode = B.GYCode" );
            sbSql.AppendLine( "FROM #EcReturn A" );
            sbSql.AppendLine( "JOIN dbo.GYAPISupply B ON A.ReturnUnitId = B.SupplyId" );
            if (!string.IsNullOrWhiteSpace(s_PlatformCode))
                sbSql.AppendLine(@" AND B.PlatformType = @PlatformType");
            sbSql.AppendLine( "WHERE A.ReturnUnitType = 2" );

            #region 出库单出库前作废
            // Replaces ManualNo with the number of an outbound bill for the same trade that is not
            // TRADE_CLOSED and has a line for a goods id on this return. If no bill matches, the
            // trade's number stays.
            sbSql.AppendLine("UPDATE #EcReturn SET ManualNo = C.ManualNo");
            sbSql.AppendLine("FROM #EcReturn A");
            sbSql.AppendLine("JOIN dbo.EcReturnDetail B ON A.ReturnId = B.ReturnId");
            sbSql.AppendLine("JOIN dbo.ErpNetSaleSendBill C ON A.TradeId = C.TradeId");
            sbSql.AppendLine("JOIN dbo.ErpNetSaleSendBillDetail D ON C.SaleSendBillId = D.SaleSendBillId AND D.GoodsId = B.GoodsId");
            sbSql.AppendLine("WHERE C.[Status] <> 'TRADE_CLOSED'");
            #endregion

            // The select runs last so it returns the values after all the updates.
            sbSql.AppendLine( "SELECT * FROM #EcReturn" );

            SqlParameterList Spl_Where = new SqlParameterList();
			Spl_Where.Add( "ReturnId"  , BillId );
			if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
				Spl_Where.Add( "PlatformType" , s_PlatformCode );

            DataTable dtSource1 = bm_Help.ExecuteDataTableUnCommitted( sbSql.ToString() , Spl_Where );

            #region 明细
            sbSql.Length = 0;
			// Lines are summed by goods, colour, size, spec, discount price, discount, unit price
			// and trade, so rows that differ only in price stay separate. xxCode starts empty.
			sbSql.AppendLine(@"SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity,A.DiscountPrice,A.Discount,A.UnitPrice,CAST('' AS NVARCHAR(100)) AS xxCode,B.TradeId");
			sbSql.AppendLine( "INTO #EcReturnDetail" );
			sbSql.AppendLine( "FROM dbo.EcReturnDetail A " );
            sbSql.AppendLine(@"JOIN dbo.EcReturn B ON A.ReturnId = B.ReturnId");
			sbSql.AppendLine(@"WHERE A.ReturnId = @ReturnId");
            sbSql.AppendLine( @"GROUP BY A.GoodsId,A.DiscountPrice,A.ColorId,A.SizeId,A.SpecId,A.Discount,A.UnitPrice,B.TradeId" );
			
			//兼容历史匹配不到规格码的问题
			sbSql.AppendLine("UPDATE #ECReturnDetail SET xxCode = ISNULL(B.xxCode,'')");
			sbSql.AppendLine("FROM #ECReturnDetail A");
			// The join uses the full goods key plus the trade id. A return line with no matching
			// trade line, or with a NULL xxCode there, keeps an empty string.
			sbSql.AppendLine("JOIN ECTradeDetail B ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId AND A.SizeId = B.SizeId AND A.SpecId = B.SpecId AND A.TradeId = B.TradeId");

			sbSql.AppendLine( "SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.UnitPrice,TA.DiscountPrice,TA.Discount" );
            sbSql.AppendLine( ",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId,TA.xxCode,G.GoodsType" );
            sbSql.AppendLine( "FROM #EcReturnDetail TA" );
			// The LEFT joins keep every return line even when no platform barcode or goods record
			// exists; those columns are then NULL.
			sbSql.AppendLine(@"LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
			if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
				sbSql.AppendLine( @" AND GBC.PlatformType = @PlatformType" );
			sbSql.AppendLine(@"LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
			sbSql.AppendLine(@"LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
			sbSql.AppendLine(@"LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

			Spl_Where = new SqlParameterList();
			Spl_Where.Add("ReturnId", BillId);
			if(!string.IsNullOrWhiteSpace( s_PlatformCode ))
				Spl_Where.Add("PlatformType", s_PlatformCode);

			DataTable dtSource2 = bm_Help.ExecuteDataTableUnCommitted(sbSql.ToString(), Spl_Where);
            #endregion

            // The platform member code of the trade's customer (read when orders go to the member shop).
            DataTable dtEcVip = bm_Help.ExecuteDataTableUnCommitted("SELECT gv.GYVipCode FROM dbo.EcReturn A JOIN dbo.ECTrade TC ON TC.TradeId = A.TradeId JOIN dbo.GYAPICustomerVip gv ON TC.CustomerId = gv.CustomerId AND gv.PlatformType = @PlatformType WHERE A.ReturnId = @ReturnId", new { ReturnId = BillId, PlatformType = s_PlatformCode });
            // The member-code query above applies its platform test whether or not a code was
            // given. Its inner joins return no row when the trade or the mapping is missing.
            return new SynchData( BillId, new { MainData = dtSource1, GoodsDetailData = dtSource2, EcVipData = dtEcVip });
		}
	}
}
