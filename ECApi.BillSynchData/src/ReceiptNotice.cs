/*
 * Fetches a receipt notice and its goods for synchronisation, returning header and detail tables
 * in one SynchData. The header carries the manual number and the platform codes of the notice's
 * warehouse and supplier. The detail sums each SKU's quantities and keeps its ids alongside
 * barcode and item codes. The optional SynchPlatform value narrows each platform mapping join
 * through a shared PlatformType parameter.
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
    /// 收货通知
    /// </summary>
    public class ReceiptNotice : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string platformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();
            StringBuilder str = new StringBuilder();
            str.Length = 0;
            str.AppendLine("SELECT A.ReceiptNoticeId,A.ReceiptNoticeDate,A.ManualNo,A.BranchId,GW.GYCode gyWareCode,GS.GYCode gySupplyCode,A.CreateTime,A.CreateUserName,W.IsVirtual");
            str.AppendLine(",A.Remark,A.WarehouseId,A.SupplyId");
            str.AppendLine("FROM ErpReceiptNotice A");
            str.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.WarehouseId = GW.WarehouseId");
            // Because the condition extends the ON clause, a missing platform mapping leaves
            // gyWareCode null instead of removing the notice row.
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GW.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN ErpWarehouse W ON A.WarehouseId = W.WarehouseId");
            str.AppendLine("LEFT JOIN GYAPISupply GS ON A.SupplyId = GS.SupplyId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GS.PlatformType = @PlatformType");
            // A BillId that matches no notice gives an empty MainData table.
            str.AppendLine("WHERE ReceiptNoticeId = @ReceiptNoticeId");

            SqlParameterList param = new SqlParameterList();
            param.Add("ReceiptNoticeId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dt1 = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            str.Length = 0;
            // Grouping merges several detail rows for one SKU into one. Quantities 4 and 6 give
            // 10, and Price is the highest price among the merged rows.
            str.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Price) Price,MAX(A.Remark) Remark");
            str.AppendLine("INTO #BillDetailInfo");
            str.AppendLine("FROM ErpReceiptNoticeGoods A");
            str.AppendLine("JOIN ErpReceiptNoticeGoodsDetail B ON A.ReceiptNoticeGoodsId = B.ReceiptNoticeGoodsId");
            str.AppendLine("WHERE ReceiptNoticeId = @ReceiptNoticeId");
            str.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            str.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            // The SKU ids are returned with the codes, so a goods row without a barcode mapping
            // can still be identified even though its code columns are null after the LEFT JOIN.
            str.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            str.AppendLine("FROM #BillDetailInfo TA");
            str.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GBC.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            param = new SqlParameterList();
            param.Add("ReceiptNoticeId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            // The temp table is created and read within this one command text, so the SELECT INTO
            // and the final SELECT stay in a single call.
            DataTable dtDetail = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            return new SynchData(BillId, new { MainData = dt1, GoodsDetailData = dtDetail }); ;
        }
    }
}
