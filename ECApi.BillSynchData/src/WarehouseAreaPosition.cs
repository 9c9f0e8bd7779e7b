/*
 * Lists, for one warehouse, which barcodes are assigned to which storage positions. Here BillId is
 * a warehouse id, the header is the warehouse's mapping row, and the detail joins barcode rows to
 * position assignments. Two branch options, read through the warehouse's branch, choose the table
 * set and how closely a barcode must match an assignment. SynchPlatform, when given, narrows both
 * the warehouse mapping and the barcode rows to that platform type. The result is MainData and
 * GoodsDetailData.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace ECApi.BillSynchData
{
    public class WarehouseAreaPosition : IBillSynchData
    {
        public SynchData GetSynchData(string BillId, Dictionary<string, string> dicWhere = null)
        {
            //条件参数
            string SynchPlatform = DataHelper.GetWhereData(dicWhere, "SynchPlatform");

            SQLHelper helper = new SQLHelper();

            // The branch is resolved from the warehouse id, so both option values are read for the
            // warehouse's own branch.
            int BranchId = ECApiUtils.GetBranchIdByWarehouseId(BillId);
            //库区控货款号及SKU出货
            int _StorageLocationSkuSizeControl = ECApiUtils.GetOptionIntByBranchId("_StorageLocationSkuSizeControl", BranchId);
            //库位辅助码增加值设置
            int _PositionToPrintValueControl = ECApiUtils.GetOptionIntByBranchId("_PositionToPrintValueControl", BranchId);

            #region 基础数据
            StringBuilder strSql = new StringBuilder();
            strSql.Length = 0;
            strSql.AppendLine("SELECT GW.WarehouseId,GW.GYCode gyWareCode");
            strSql.AppendLine("FROM  GYAPIWarehouse GW ");
            strSql.AppendLine("WHERE GW.WarehouseId = @WarehouseId");
            // Here the platform condition is in WHERE, so with no mapping for that platform the
            // header table is empty.
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                strSql.AppendLine(" AND GW.PlatformType = @PlatformType");

            //sql参数
            SqlParameterList sqlParams = new SqlParameterList();
            sqlParams.Add("WarehouseId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);

            //主表
            DataTable dtMain = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion
            #region 详细数据
            strSql.Length = 0;
            // Option value 1 reads the area-position tables and returns their PositionCode. Any
            // other value reads storage locations and returns LocationName under the same
            // PositionCode alias, so both branches give the same column names.
            if (_PositionToPrintValueControl == 1)//打印库区货位（三级库位%一级区域名称%二级库区名称%三级库位名称
            {
                strSql.AppendLine("SELECT A.GyBarCode,A.BarCode,A.GYItem_code,A.GYItem_name,A.GYSku_code AS SkuCode,C.PositionCode,A.GoodsNo");
                strSql.AppendLine("FROM dbo.vGyErpBarCode A");

                // Value 1 matches on goods and color, 2 on goods, color, size and spec, and
                // anything else on goods only. With goods-only matching, one assignment row pairs
                // with every barcode row of that goods, so three sizes give three result rows.
                if (_StorageLocationSkuSizeControl == 1)
                    strSql.AppendLine("JOIN ErpBaseWarehouseAreaPositionSku B ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId");
                else if (_StorageLocationSkuSizeControl == 2)
                    strSql.AppendLine("JOIN ErpBaseWarehouseAreaPositionSku B ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId AND A.SizeId = B.SizeId AND A.SpecId = B.SpecId");
                else
                    strSql.AppendLine("JOIN ErpBaseWarehouseAreaPositionSku B ON A.GoodsId = B.GoodsId");

                strSql.AppendLine("JOIN ErpBaseWarehouseAreaPosition C ON C.PositionId = B.PositionId");
                strSql.AppendLine("JOIN ErpBaseWarehouseArea D ON C.AreaId = D.AreaId");
                // In this branch the warehouse is taken from the area, which is reached through
                // the position.
                strSql.AppendLine("WHERE D.WarehouseId = @WarehouseId ");
                // The condition is on the barcode view in WHERE, so only barcode rows of that
                // platform appear.
                if (!string.IsNullOrWhiteSpace(SynchPlatform))
                    strSql.AppendLine(" AND A.PlatformType = @PlatformType");
            }
            else
            {
                strSql.AppendLine("SELECT A.GyBarCode,A.BarCode,A.GYItem_code,A.GYItem_name,A.GYSku_code AS SkuCode,C.LocationName PositionCode,A.GoodsNo");
                strSql.AppendLine("FROM dbo.vGyErpBarCode A");

                if (_StorageLocationSkuSizeControl == 1)
                    strSql.AppendLine("INNER JOIN ErpStorageLocationSku B ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId");
                else if (_StorageLocationSkuSizeControl == 2)
                    strSql.AppendLine("INNER JOIN ErpStorageLocationSku B ON A.GoodsId = B.GoodsId AND A.ColorId = B.ColorId AND A.SizeId = B.SizeId AND A.SpecId = B.SpecId");
                else
                    strSql.AppendLine("INNER JOIN ErpStorageLocationSku B ON A.GoodsId = B.GoodsId");

                strSql.AppendLine("INNER JOIN ErpStorageLocation C ON C.LocationId = B.LocationId");
                strSql.AppendLine("INNER JOIN ErpBaseWarehouseArea D ON C.AreaId = D.AreaId");
                // In this branch the filter uses the location's own WarehouseId. The inner area
                // join still drops locations whose AreaId has no area row.
                strSql.AppendLine("WHERE C.WarehouseId = @WarehouseId ");
                if (!string.IsNullOrWhiteSpace(SynchPlatform))
                    strSql.AppendLine(" AND A.PlatformType = @PlatformType");
            }
            //sql参数
            sqlParams = new SqlParameterList();
            sqlParams.Add("WarehouseId", BillId);
            if (!string.IsNullOrWhiteSpace(SynchPlatform))
                sqlParams.Add("PlatformType", SynchPlatform);
            //明细表
            DataTable dtDetail = helper.ExecuteDataTableUnCommitted(strSql.ToString(), sqlParams);
            #endregion

            return new SynchData(BillId, new { MainData = dtMain, GoodsDetailData = dtDetail });
        }
    }
}
