/*
 * Gathers the data for cancelling a net sale send bill. The header row is joined to its trade and
 * to the mapped codes of the customer, send customer and send warehouse. Goods lines are grouped
 * by SKU and price, given summed quantities and amounts, and matched to barcode and mapped item
 * codes. A SynchPlatform condition, when given, narrows every mapping join to that platform type.
 * Both tables are returned in an anonymous object as MainData and GoodsDetailData.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
    public class ECNetSaleSendBillCancel : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            //条件参数
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            #region 基础数据
            SQLHelper helper = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            // DISTINCT collapses header rows repeated by the joins, for example when a mapping
            // table holds several rows for the same id under the chosen filter.
            strSql.AppendLine("SELECT DISTINCT A.SaleSendBillId,A.TradeId,C.PlatformCode,C.TradeFrom,A.ManualNo,GC.GYCode gyCustCode,A.BranchId,A.Remark");
            strSql.AppendLine(",A.CustomerId,A.SendWarehouseId,A.SendCustomerId,gcs.GYCode gyCustCode_SendCode,gws.GYCode gyWareCode_SendCode");
            strSql.AppendLine("FROM dbo.ErpNetSaleSendBill A");
            strSql.AppendLine("JOIN dbo.ECTrade C ON A.TradeId = C.TradeId ");
            // This customer join is inner. If the bill's customer has no GYAPICustomer row (for
            // the given platform, when one is set), the header table comes back empty. The trade
            // join above behaves the same way when no ECTrade row matches.
            strSql.AppendLine("JOIN dbo.GYAPICustomer gc WITH(NOLOCK) ON A.CustomerId = gc.CustomerId ");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND gc.PlatformType = @PlatformType");
            // The send customer and send warehouse joins are outer. A missing mapping only leaves
            // gyCustCode_SendCode or gyWareCode_SendCode null.
            strSql.AppendLine("LEFT JOIN dbo.GYAPICustomer gcs WITH(NOLOCK) ON A.SendCustomerId = gcs.CustomerId ");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND gcs.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.GYAPIWarehouse gws WITH(NOLOCK) ON A.SendWarehouseId = gws.WarehouseId ");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND gws.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.SaleSendBillId = @SaleSendBillId");
            
            //sql参数
            SqlParameterList sqlParams = new SqlParameterList();
            sqlParams.Add("SaleSendBillId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);

            //主表
            DataTable dtMain = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            #region 详细数据
            strSql.Length = 0;
            // Quantity and Amount are summed per group: rows of 2 and 1 at DiscountPrice 50 give
            // Quantity 3 and Amount 150. A null IsOutStock is reported as 0.
            strSql.AppendLine("SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity,A.DiscountPrice,A.RetailPrice,ISNULL(A.IsOutStock,0) AS IsOutStock,SUM(A.Quantity * A.DiscountPrice) Amount");
            strSql.AppendLine("INTO #ErpNetSaleSendBillDetail");
            strSql.AppendLine("FROM dbo.ErpNetSaleSendBillDetail A  ");
            strSql.AppendLine("WHERE A.SaleSendBillId = @SaleSendBillId");
            // RefundState and IsOutStock are grouping keys even though RefundState is not
            // selected. The same SKU at the same prices therefore splits into one row per distinct
            // RefundState and IsOutStock value.
            strSql.AppendLine("GROUP BY A.GoodsId,A.DiscountPrice,A.ColorId,A.SizeId,A.SpecId,A.RetailPrice,A.RefundState,A.IsOutStock");

            //获取网店款和颜色
            strSql.AppendLine("SELECT G.GoodsNo,G.GoodsName,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code as SkuCode,TA.DiscountPrice,TA.RetailPrice");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId,TA.Amount,TA.IsOutStock");
            strSql.AppendLine("FROM #ErpNetSaleSendBillDetail TA");
            // The outer join keeps lines with no barcode row for the platform; their quantities
            // and amounts stay, with null barcode and codes.
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");
            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("SaleSendBillId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);
            //明细表
            DataTable dtDetail = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            return new SynchData(BillId, new { MainData = dtMain, GoodsDetailData = dtDetail });
        }
    }
}
