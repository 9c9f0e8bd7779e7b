/*
 * Collects a type-3 instruction for synchronisation as two tables. The header table holds
 * customer, warehouse, settlement account, sales item and customer custom fields, and the goods
 * table sums quantities per SKU with barcode codes. OrderCancelInfo, in the same file, gathers the
 * bills listed under a reversal id and gives each one an AccountType. Each GetSynchData builds its
 * SQL in one StringBuilder, runs it through SQLHelper's uncommitted read and wraps the resulting
 * tables in SynchData keyed by BillId.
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
    /// 标准出库信息
    /// </summary>
    public class Instruction3 : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            string platformType = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper sql = new SQLHelper();
            StringBuilder str = new StringBuilder();
            str.Length = 0;
            str.AppendLine("SELECT A.InstructionId,A.InstructionDate,A.BranchId,A.Type,GC.GYCode gyCustCode,GW.GYCode gyWareCode,W.IsVirtual");
            // OutItemId is exposed as CustomerId and InItemId as WarehouseId, so the customer
            // joins below key on OutItemId and the warehouse joins key on InItemId.
            str.AppendLine(",A.CreateUserName,A.CreateTime,A.Remark,A.OutItemId CustomerId,A.InItemId WarehouseId");
            str.AppendLine(",FSA.AccountCode,FSA.AccountName,BS.SalesItemCode");
            str.AppendLine(",CU.CustomItem7,CU.CustomItem8,CU.CustomItem9,CU.CustomItem10,CU.CustomItem11,CU.CustomItem12,CU.CustomItem13,CU.CustomItem14");
            str.AppendLine("FROM dbo.ErpInstruction A");
            str.AppendLine("LEFT JOIN ErpWarehouse W WITH(NOLOCK)  ON A.InItemId = W.WarehouseId");
            str.AppendLine("LEFT JOIN GYAPICustomer GC ON A.OutItemId = GC.CustomerId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GC.PlatformType = @PlatformType");
            // The ErpCustomer, settlement account and sales item joins carry no platform
            // condition, so those fields are filled whatever SynchPlatform holds; only the two
            // GYAPI mapping joins narrow by platform.
            str.AppendLine("LEFT JOIN ErpCustomer CU ON A.OutItemId= CU.CustomerId");
            str.AppendLine("LEFT JOIN ErpFnSettlementAccount FSA ON CU.AccountId = FSA.AccountId");
            str.AppendLine("LEFT JOIN ErpBaseSalesItem BS ON A.SalesItemId = BS.SalesItemId");
            str.AppendLine("LEFT JOIN GYAPIWarehouse GW ON A.InItemId = GW.WarehouseId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GW.PlatformType = @PlatformType");
            str.AppendLine("WHERE A.InstructionId = @InstructionId AND Type = 3");

            SqlParameterList param = new SqlParameterList();
            param.Add("InstructionId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dt1 = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            str.Length = 0;
            str.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.OutPrice) OutPrice,MAX(A.InPrice) InPrice,MAX(A.Remark) Remark");
            str.AppendLine("INTO #BillDetailInfo");
            str.AppendLine("FROM dbo.ErpInstructionGoods A");
            str.AppendLine("JOIN dbo.ErpInstructionGoodsDetail B ON A.InstructionGoodsId = B.InstructionGoodsId");
            str.AppendLine("WHERE A.InstructionId = @InstructionId");
            // Rows sharing GoodsId, ColorId, SizeId and SpecId collapse into one. Detail
            // quantities 2 and 4 become 6, and OutPrice and InPrice take the largest value among
            // the merged goods rows.
            str.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            str.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.OutPrice,TA.InPrice,TA.Remark");
            str.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            str.AppendLine("FROM #BillDetailInfo TA");
            // The LEFT JOIN keeps goods without a barcode mapping, and their BarCode, item codes
            // and SkuCode come back null.
            str.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(platformType)) str.AppendLine(" AND GBC.PlatformType = @PlatformType");
            str.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON TA.ColorId = GC.ColorId");
            str.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON TA.SizeId = GS.SizeId");

            param = new SqlParameterList();
            param.Add("InstructionId", BillId);
            if (!string.IsNullOrWhiteSpace(platformType)) param.Add("PlatformType", platformType);

            DataTable dtDetail = sql.ExecuteDataTableUnCommitted(str.ToString(), param);

            return new SynchData(BillId, new { MainData = dt1, GoodsDetailData = dtDetail }); ;
        }
    }

    public class OrderCancelInfo : IBillSynchData
    {
        public object DataTabe { get;private set; }
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            SQLHelper sql = new SQLHelper();
            StringBuilder str = new StringBuilder();
            str.Length = 0;
            // Only bills of type ErpReturn that have a matching ErpReturn row land here. Because
            // the account join tests the type literal, AccountType is either that literal or,
            // through ISNULL, an empty string.
            str.AppendLine("SELECT A.BillType,BillId, ISNULL(FS.AccountType,'') AccountType");
            str.AppendLine("INTO #BillInfo");
            str.AppendLine("FROM ErpBillReverse A");
            str.AppendLine("INNER JOIN ErpReturn B ON A.BillId = B.ReturnID");
            str.AppendLine("LEFT JOIN ErpCustomer C ON B.CustomerId = C.CustomerId");
            str.AppendLine("LEFT JOIN ErpFnSettlementAccount FS ON C.AccountId = FS.AccountId AND FS.AccountType = '自营'");
            str.AppendLine("WHERE A.ReverseID = @ReverseID AND A.BillType = 'ErpReturn'");
            // The second insert adds the bills of the reversal not already present with an empty AccountType.
            str.AppendLine("INSERT INTO #BillInfo (BillType,BillId,AccountType)");
            str.AppendLine("SELECT BillType,BillId,'' AccountType");
            str.AppendLine("FROM ErpBillReverse A");
            str.AppendLine("WHERE A.ReverseID = @ReverseID");
            // Matching on both BillType and BillId keeps each bill once. For example, a reversal
            // holding return R1 and a bill X1 of another type ends with R1 carrying its account
            // type and X1 carrying an empty one.
            str.AppendLine("AND NOT EXISTS (SELECT 1 FROM #BillInfo T WHERE T.BillType = A.BillType AND T.BillId = A.BillId)");
            str.AppendLine("SELECT * FROM #BillInfo");

            // The anonymous object supplies the single ReverseID parameter, which both SELECTs and
            // the INSERT share.
            DataTable dt1 = sql.ExecuteDataTableUnCommitted(str.ToString(), new
            {
                ReverseID=BillId
            });

            return new SynchData(BillId, new {MainData = dt1});
        }
    }
}
