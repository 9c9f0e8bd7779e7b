/*
 * Loads an instruction of type 1 and its goods lines for synchronisation, and returns both as
 * tables inside one SynchData. Two queries run on the same SQLHelper. The first reads the
 * instruction header with the platform codes of its outgoing and incoming warehouses. The second
 * sums the goods detail per goods, colour, size and spec and attaches barcode and SKU codes. When
 * dicWhere holds a SynchPlatform value, one PlatformType parameter narrows every mapping join in
 * both queries.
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
    /// 采购入库到货
    /// </summary>
    public class Instruction1 : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string platformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();
            StringBuilder str = new StringBuilder();
            str.Length = 0;
            str.AppendLine("SELECT A.InstructionId,A.InstructionDate,A.BranchId,A.Type,GW1.GYCode gyWareCodeOut,GW2.GYCode gyWareCodeIn");
            str.AppendLine(",A.CreateUserName,A.CreateTime,A.Remark,A.OutItemId WarehouseId,W.IsVirtual");
            str.AppendLine("FROM dbo.ErpInstruction A");
            str.AppendLine("LEFT JOIN ErpWarehouse W WITH(NOLOCK)  ON A.OutItemId = W.WarehouseId");
            str.AppendLine("LEFT JOIN GYAPIWarehouse GW1 ON A.OutItemId = GW1.WarehouseId");
            // The platform test sits in the ON clause rather than in WHERE, so the LEFT JOIN keeps
            // the instruction row with a null gyWareCodeOut when the outgoing warehouse has no
            // mapping for that platform.
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GW1.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN GYAPIWarehouse GW2 ON A.InItemId = GW2.WarehouseId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GW2.PlatformType = @PlatformType");
            str.AppendLine("WHERE A.InstructionId = @InstructionId AND Type = 1");

            SqlParameterList param = new SqlParameterList();
            param.Add("InstructionId", BillId);
            // PlatformType is added only when the SQL above references it, which keeps
            // placeholders and parameters in step.
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dt1 = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            str.Length = 0;
            str.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.OutPrice) OutPrice,MAX(A.InPrice) InPrice,MAX(A.Remark) Remark");
            // Grouping merges the detail rows of one SKU. Quantities 3 and 5 give 8, while prices
            // 10 and 12 give 12 through MAX.
            str.AppendLine("INTO #BillDetailInfo");
            str.AppendLine("FROM dbo.ErpInstructionGoods A");
            str.AppendLine("JOIN dbo.ErpInstructionGoodsDetail B ON A.InstructionGoodsId = B.InstructionGoodsId");
            str.AppendLine("WHERE A.InstructionId = @InstructionId");
            str.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            str.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.OutPrice,TA.InPrice,TA.Remark");
            str.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            str.AppendLine("FROM #BillDetailInfo TA");
            str.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GBC.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");

            param = new SqlParameterList();
            param.Add("InstructionId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            // The detail query filters only on InstructionId and not on Type, so it can return
            // goods even when the header query found no type-1 row.
            DataTable dtDetail = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            return new SynchData(BillId, new { MainData = dt1, GoodsDetailData = dtDetail }); ;
        }
    }
}
