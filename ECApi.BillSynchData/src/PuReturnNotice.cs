/*
 * Reads a return notice by its id for synchronisation. It returns a header row with the warehouse
 * and supplier platform codes, plus the notice's goods summed per SKU with barcode data. Both
 * queries use the same optional PlatformType filter, taken from the SynchPlatform entry of
 * dicWhere, and the two tables are returned together in SynchData.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using ComradeSoft.SqlClient;
using ComradeSoft.Common;
using System.Data;

namespace ECApi.BillSynchData
{
    /// <summary>
    /// 退货厂家通知
    /// </summary>
    public class PuReturnNotice : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string platformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();
            StringBuilder str = new StringBuilder();
            str.Length = 0;
            str.AppendLine("SELECT A.PuReturnNoticeId,A.NoticeDate,A.BranchId,GW.GYCode gyWareCode,GS.GYCode gySupplyCode,A.CreateUserName,W.IsVirtual");
            str.AppendLine(",A.CreateTime,A.Remark,A.SupplyId,A.WarehouseId");
            str.AppendLine("FROM dbo.ErpPuReturnNotice A");
            str.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.WarehouseId = GW.WarehouseId");
            // With the platform test in the join's ON clause, a warehouse without a mapping for
            // that platform still yields the header row, only with a null gyWareCode. The same
            // holds for gySupplyCode below.
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GW.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN ErpWarehouse W ON A.WarehouseId = W.WarehouseId");
            str.AppendLine("LEFT JOIN GYAPISupply GS ON A.SupplyId = GS.SupplyId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GS.PlatformType = @PlatformType");
            str.AppendLine("WHERE A.PuReturnNoticeId = @PuReturnNoticeId");

            SqlParameterList param = new SqlParameterList();
            param.Add("PuReturnNoticeId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dt1 = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            str.Length = 0;
            // Quantity sums the detail rows of one SKU, while Price is the largest Price among
            // them. For example, detail rows of 1 and 2 at prices 50 and 55 give Quantity 3 and
            // Price 55.
            str.AppendLine("SELECT  A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Price) Price,MAX(A.Remark) Remark");
            str.AppendLine("INTO #BillDetailInfo");
            str.AppendLine("FROM dbo.ErpPuReturnNoticeGoods A");
            str.AppendLine("JOIN dbo.ErpPuReturnNoticeGoodsDetail B ON A.PuReturnNoticeGoodsId = B.PuReturnNoticeGoodsId");
            str.AppendLine("WHERE A.PuReturnNoticeId = @PuReturnNoticeId");
            str.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            // This selection returns no GoodsId, ColorId, SizeId or SpecId columns, so a consumer
            // of GoodsDetailData sees only the codes, quantity, price and remark.
            str.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            str.AppendLine("FROM #BillDetailInfo TA");
            str.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GBC.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            // A fresh parameter list is built for this separate call, and PlatformType is added
            // only when the SQL string contains its placeholder.
            param = new SqlParameterList();
            param.Add("PuReturnNoticeId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dtDetail = sql.ExecuteDataTableUnCommitted(str.ToString(), param);
            return new SynchData(BillId, new { MainData = dt1, GoodsDetailData = dtDetail }); ;
        }
    }
}
