/*
 * Collects one trade for closing as three tables. The first is the trade header with receiver,
 * amounts, customer mapping and member name. The second holds the goods lines, grouped by SKU and
 * pricing and matched to barcode and mapped item codes. The third holds every payment row of the
 * trade. SynchPlatform, when given, narrows the customer and barcode mapping joins to that
 * platform type; the payment query does not use it. The result is an anonymous object with
 * MainData, GoodsDetailData and PayData.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
    public class ECTradeClose : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere)
        {
            //条件参数
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            #region 基础数据
            SQLHelper helper = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.TradeId,A.TradeTime,A.PayTime,A.BranchId,A.SellerRemark,A.VipNo,V.Name VipName,A.CreateTime");
            strSql.AppendLine(",A.ReceiverName,A.ReceiverPhone,A.ReceiverState,A.ReceiverCity,A.ReceiverDistrict,A.Address");
            strSql.AppendLine(",gc.GYCode gyCustCode,A.PostFee,A.TotalAmount,A.LogisticsID,A.CustomerId");
            strSql.AppendLine("FROM dbo.EcTrade A ");
            // Both header joins are outer. A trade with no customer mapping or no matching member
            // still returns its header, with gyCustCode or VipName null.
            strSql.AppendLine("LEFT JOIN dbo.GYAPICustomer gc ON A.CustomerId = gc.CustomerId");
            if(!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND gc.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpVip V ON A.VipNo = V.VipNo ");
            strSql.AppendLine("WHERE A.TradeId = @TradeId");
            
            //sql参数
            SqlParameterList sqlParams = new SqlParameterList();
            sqlParams.Add("TradeId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);

            //主表
            DataTable dtMain = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            #region 详细数据
            strSql.Length = 0;
            // Quantity is summed only within identical DiscountPrice, RetailPrice, Discount and
            // SaleSceneId. One unit at 80 and two at 80 give a row of 3, while a further unit of
            // the same SKU at 70 stays a separate row.
            strSql.AppendLine("SELECT A.GoodsId,A.ColorId,A.SizeId,A.SpecId,SUM(A.Quantity) AS Quantity,A.DiscountPrice,A.RetailPrice,A.Discount,A.SaleSceneId");
            strSql.AppendLine("INTO #EcTradeDetail");
            strSql.AppendLine("FROM dbo.EcTradeDetail A  ");
            strSql.AppendLine("WHERE A.TradeId = @TradeId");
            strSql.AppendLine("GROUP BY A.GoodsId,A.DiscountPrice,A.ColorId,A.SizeId,A.SpecId,A.RetailPrice,A.Discount,A.SaleSceneId");

            //获取网店款和颜色
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.DiscountPrice,TA.RetailPrice,TA.Discount");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            // GoodsType comes from ErpGoods through an outer join, so it is null for goods ids
            // missing there.
            strSql.AppendLine(",G.GoodsType,TA.SaleSceneId");
            strSql.AppendLine("FROM #EcTradeDetail TA");
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");

            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("TradeId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);
            //明细表
            DataTable dtDetail = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            #region 收款单
            strSql.Length = 0;
            // Payments are read with every column and without a platform condition, which is why
            // only TradeId goes into this parameter list.
            strSql.AppendLine("SELECT * FROM ECTradePay WHERE TradeId = @TradeId");
            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("TradeId", BillId);
            //明细表
            DataTable dtTradePay = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            // Consumers find the three tables by these member names, so renaming one changes what
            // they must read.
            return new SynchData(BillId, new { MainData = dtMain, GoodsDetailData = dtDetail, PayData = dtTradePay });
        }
    }
}
