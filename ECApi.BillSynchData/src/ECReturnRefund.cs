/*
 * Loads one EcReturn for synchronisation as three tables: a header, its goods lines and the
 * customer's GYVipCode. The header is first selected into #EcReturn with placeholder columns.
 * Later UPDATE statements in the same batch fill the return unit's GYCode and the ManualNo before
 * the final SELECT reads it out. The detail batch works the same way through #EcReturnDetail,
 * filling xxCode from the trade's lines. The optional SynchPlatform entry adds platform conditions
 * to the mapped joins and decides whether @PlatformType is sent.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using ComradeSoft.SqlClient;
using System.Data;
using ComradeSoft.Common;

namespace ECApi.BillSynchData
{
    public class ECReturnRefund : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            string synchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();

            StringBuilder sb = new StringBuilder();
            sb.Length = 0;

            sb.AppendLine("SELECT A.ReturnId,A.TradeId,A.ReturnTime,A.Remark,TC.BranchId,TC.VipNo,V.Name VipName,A.CreateTime,A.QuoteSaleSendBillId");
            sb.AppendLine(",A.ReceiverName,A.ReceiverPhone,A.ReceiverState,A.ReceiverCity,A.ReceiverDistrict,A.[ReceiverAddress]");
            sb.AppendLine(",gc.GYCode gyCustCode,A.ReturnAmount,A.LogisticsID,A.[Type],TC.CustomerId,A.Status,RR.Reason");
            // GyReturnUnitCode starts as an empty NVARCHAR(50) so the UPDATEs below have a column
            // to fill. A return whose unit type is not 0, 1 or 2, or whose unit has no mapping,
            // keeps the empty string.
            sb.AppendLine(",A.ReturnUnitId,A.ReturnUnitType,CAST('' AS NVARCHAR(50)) AS GyReturnUnitCode,TC.ManualNo");
            sb.AppendLine("INTO #EcReturn");
            sb.AppendLine("FROM dbo.EcReturn A ");
            sb.AppendLine("LEFT JOIN dbo.ECTrade TC ON TC.TradeId = A.TradeId");
            sb.AppendLine("LEFT JOIN dbo.GYAPICustomer gc ON TC.CustomerId = gc.CustomerId ");
            // Filtering inside the LEFT JOIN keeps the return row even when its customer has no
            // mapping for the platform; gyCustCode is then null.
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND gc.PlatformType = @PlatformType");
            sb.AppendLine("LEFT JOIN dbo.ErpVip V ON TC.VipNo = V.VipNo ");
            sb.AppendLine("LEFT JOIN dbo.ECReturnReason RR ON RR.ReasonId = A.ReasonId");
            sb.AppendLine("WHERE A.ReturnId = @ReturnId");

            //根据退货单位类型，去对应表里面取code
            //仓库
            sb.AppendLine("UPDATE #EcReturn SET GyReturnUnitCode = B.GYCode");
            sb.AppendLine("FROM #EcReturn A");
            sb.AppendLine("JOIN dbo.GYAPIWarehouse B ON A.ReturnUnitId = B.WarehouseId");
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND B.PlatformType = @PlatformType");
            // Each UPDATE touches only rows of its own ReturnUnitType, so at most one of the three
            // sets the code for a given return.
            sb.AppendLine("WHERE A.ReturnUnitType = 0");
            //客户
            sb.AppendLine("UPDATE #EcReturn SET GyReturnUnitCode = B.GYCode");
            sb.AppendLine("FROM #EcReturn A");
            sb.AppendLine("JOIN dbo.GYAPICustomer B ON A.ReturnUnitId = B.CustomerId");
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND B.PlatformType = @PlatformType");
            sb.AppendLine("WHERE A.ReturnUnitType = 1");
            //供应商
            sb.AppendLine("UPDATE #EcReturn SET GyReturnUnitCode = B.GYCode");
            sb.AppendLine("FROM #EcReturn A");
            sb.AppendLine("JOIN dbo.GYAPISupply B ON A.ReturnUnitId = B.SupplyId");
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND B.PlatformType = @PlatformType");
            sb.AppendLine("WHERE A.ReturnUnitType = 2");

            ///补开单未回传，需要取原单的ManualNo,匹配规格
            sb.AppendLine("UPDATE #EcReturn SET ManualNo = C.ManualNo");
            // Rows with no send bill of the same trade holding a line of the same goods keep the
            // ManualNo taken from ECTrade. Send bills with status TRADE_CLOSED are skipped, and
            // when several match, the statement does not fix which ManualNo is kept.
            sb.AppendLine("FROM #EcReturn A");
            sb.AppendLine("JOIN dbo.EcReturnDetail B ON A.ReturnId = B.ReturnId");
            sb.AppendLine("JOIN dbo.ErpNetSaleSendBill C ON A.TradeId = C.TradeId");
            sb.AppendLine("JOIN dbo.ErpNetSaleSendBillDetail D ON C.SaleSendBillId = D.SaleSendBillId AND D.GoodsId = B.GoodsId");
            sb.AppendLine("WHERE C.[Status] <> 'TRADE_CLOSED'");

            // SELECT INTO and UPDATE produce no result sets, so this SELECT is the only one the
            // batch returns.
            sb.AppendLine("SELECT * FROM #EcReturn");

            SqlParameterList paraList = new SqlParameterList();
            paraList.Add("ReturnId", BillId);
            if (!string.IsNullOrWhiteSpace(synchPlatform)) paraList.Add("PlatformType", synchPlatform);

            DataTable dtMainData = sql.ExecuteDataTableUnCommitted(sb.ToString(), paraList);

            sb.Length = 0;

            //获取明细
            sb.AppendLine("SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity,A.DiscountPrice,A.UnitPrice,A.Discount,CAST('' AS NVARCHAR(100)) AS xxCode,B.TradeId");
            // Grouping also by DiscountPrice, UnitPrice, Discount and TradeId means one SKU
            // returned at two discount prices stays as two rows, each with its own summed
            // Quantity.
            sb.AppendLine("INTO #EcReturnDetail");
            sb.AppendLine("FROM dbo.EcReturnDetail A ");
            sb.AppendLine("JOIN dbo.EcReturn B ON A.ReturnId = B.ReturnId");
            sb.AppendLine("WHERE A.ReturnId = @ReturnId");
            sb.AppendLine("GROUP BY A.GoodsId,A.DiscountPrice,A.ColorId,A.SizeId,A.SpecId,A.Discount,B.TradeId,A.UnitPrice");

            // xxCode is copied from the trade line with the same goods, color, size, spec and
            // trade. ISNULL turns a null source into '', and lines with no match keep the empty
            // placeholder.
            sb.AppendLine("UPDATE #ECReturnDetail SET xxCode = ISNULL(B.xxCode,'')");
            sb.AppendLine("FROM #ECReturnDetail A");
            sb.AppendLine("JOIN ECTradeDetail B ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId AND A.SizeId = B.SizeId AND A.SpecId = B.SpecId AND A.TradeId = B.TradeId");

            sb.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.DiscountPrice,TA.UnitPrice,TA.Discount,GBC.GYBarcode");
            sb.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId,TA.xxCode,G.GoodsType");
            sb.AppendLine("FROM #EcReturnDetail TA");
            sb.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            // With no platform given, each barcode mapping row of a SKU joins, one output row
            // each.
            if (!string.IsNullOrWhiteSpace(synchPlatform)) sb.AppendLine(" AND GBC.PlatformType = @PlatformType");
            sb.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            sb.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            sb.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");


            paraList = new SqlParameterList();
            paraList.Add("ReturnId", BillId);
            if (!string.IsNullOrWhiteSpace(synchPlatform)) paraList.Add("PlatformType", synchPlatform);

            DataTable dtDetailData = sql.ExecuteDataTableUnCommitted(sb.ToString(), paraList);
            // The platform member code of the trade's customer (read when orders go to the member shop).
            DataTable dtEcVip = sql.ExecuteDataTableUnCommitted("SELECT gv.GYVipCode FROM dbo.EcReturn A JOIN dbo.ECTrade TC ON TC.TradeId = A.TradeId JOIN dbo.GYAPICustomerVip gv ON TC.CustomerId = gv.CustomerId AND gv.PlatformType = @PlatformType WHERE A.ReturnId = @ReturnId", new { ReturnId = BillId, PlatformType = synchPlatform });
            // All three tables travel alongside the bill id in one anonymous object under these
            // property names.
            return new SynchData(BillId, new { MainData = dtMainData, GoodsDetailData = dtDetailData, EcVipData = dtEcVip });
        }
    }
}
