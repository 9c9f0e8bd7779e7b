/*
 * Loads one customer return notice as two tables for synchronization. The first is the header row
 * found by the notice id. The second holds the goods lines, summed per goods, color, size and spec
 * and matched to barcode and mapped item and SKU codes. When a SynchPlatform condition is given,
 * both queries narrow their mapping joins to that platform type. The two tables go back in a
 * Tuple, so consumers read Item1 for the header and Item2 for the detail.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base;
using System.Data;
using ComradeSoft.SqlClient;

namespace ECApi.BillSynchData
{
    public class CustomerReturnNotice : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            //条件参数
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            #region 基础数据
            SQLHelper helper = new SQLHelper();
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT A.ReturnNoticeID,A.ReturnNoticeDate,A.BranchId,GC.GYCode gyCustCode,A.CreateUserName");
            strSql.AppendLine(",A.CreateTime,A.Remark,A.WarehouseId,A.CustomerId");
            strSql.AppendLine("FROM dbo.ErpReturnNotice A");
            strSql.AppendLine("LEFT JOIN GYAPICustomer GC ON A.CustomerId = GC.CustomerId");
            // The platform test sits in the LEFT JOIN's ON clause, not in WHERE. A notice whose
            // customer has no mapping for that platform still returns its header row, with
            // gyCustCode null.
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GC.PlatformType = @PlatformType");
            strSql.AppendLine("WHERE A.ReturnNoticeID = @ReturnNoticeID");

            //sql参数
            SqlParameterList sqlParams = new SqlParameterList();
            sqlParams.Add("ReturnNoticeID", BillId);
            // Each @PlatformType added to the SQL is matched by this conditional Add under the
            // same test. Changing one without the other puts the SQL and its parameter list out of
            // step.
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);

            //主表
            DataTable dtMain = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            #region 详细数据
            strSql.Length = 0;
            // Lines are first collapsed into a temp table. Two detail rows with the same goods,
            // color, size and spec and quantities 2 and 3 become one row with Quantity 5, keeping
            // the largest Price and Remark.
            strSql.AppendLine("SELECT A.GoodsId,B.ColorId,B.SizeId,B.SpecId,SUM(B.Quantity) Quantity,MAX(A.Price) Price,MAX(A.Remark) Remark");
            strSql.AppendLine("INTO #BillDetailInfo");
            strSql.AppendLine("FROM ErpReturnNoticeGoods A");
            strSql.AppendLine("JOIN ErpReturnNoticeGoodsDetail B ON A.ReturnNoticeGoodsID = B.ReturnNoticeGoodsID");
            strSql.AppendLine("WHERE A.ReturnNoticeID  = @ReturnNoticeID");
            strSql.AppendLine("GROUP BY A.GoodsId,B.ColorId,B.SizeId,B.SpecId");
            //获取网店款和颜色
            strSql.AppendLine("SELECT G.GoodsNo,GBC.BarCode,TA.Quantity,GBC.GYItem_code,GBC.GYItem_name,GBC.GYSku_code AS SkuCode,TA.Price,TA.Remark");
            strSql.AppendLine(",TA.GoodsId,TA.ColorId,TA.SizeId,TA.SpecId");
            // The SELECT INTO and this read run in one batch, so the temp table exists when it is
            // read; only this final SELECT yields rows.
            strSql.AppendLine("FROM #BillDetailInfo TA");
            // The outer join keeps summed lines that have no barcode row for the platform; their
            // BarCode and mapped codes come back null.
            strSql.AppendLine("LEFT JOIN dbo.vGyErpBarCode GBC ON TA.GoodsId = GBC.GoodsId AND TA.ColorId = GBC.ColorId AND TA.SizeId = GBC.SizeId AND TA.SpecId = GBC.SpecId");
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GBC.PlatformType = @PlatformType");
            strSql.AppendLine("LEFT JOIN dbo.ErpGoods G ON TA.GoodsId=G.GoodsId ");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsColor GC ON  TA.ColorId = GC.ColorId");
            strSql.AppendLine("LEFT JOIN dbo.ErpBaseGoodsSize GS ON  TA.SizeId = GS.SizeId");
            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("ReturnNoticeID", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);
            //明细表
            DataTable dtDetail = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            return new SynchData(BillId, new Tuple<DataTable, DataTable>(dtMain, dtDetail));
        }

    }
}
