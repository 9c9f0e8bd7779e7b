/*
 * Downloads warehouses from the remote API and inserts the code/name pairs not already in
 * ErpWarehouse. Download opens one SQLHelper connection, turns auto-close off and copies the
 * response into a temp table. CreateWarehouse then trims and reads that table on the same
 * connection, and the finally block closes it. The reported BillData lists every distinct pair
 * received, including pairs that already existed.
 */
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.YonYou.Entities.Request;
using ECApi.YonYou.Entities.Response;
using ECApi.YonYou.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace ECApi.YonYou.Synch
{
    public class WarehouseInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            SQLHelper sql = new SQLHelper();
            SynchResult Result = new SynchResult();
            GetWarehouseRequest postData = new GetWarehouseRequest();
            postData.BranchId = synchDownload.BranchId;
            // The API call is made outside the try, so a failure here propagates instead of
            // becoming a failed result.
            List<GetWarehouseResponse> responseList = RequestUtility.JsonGetData<GetWarehouseResponse>(postData);
            try
            {
                sql.Open();
                // Keeps the connection open across calls so the temp table named by ResultTemp
                // stays reachable until CreateWarehouse has run.
                sql.IsAutoClose = false;
                if (responseList != null && responseList.Count > 0)
                {
                    DataTable dtWarehouses = EntityHelper.ConvertToDataTable(responseList);
                    string ResultTemp = sql.DataTableToTempTable(dtWarehouses);
                    // GROUP BY collapses repeated code/name pairs: two rows with code A and name X
                    // become one.
                    DataTable dtDistinctWarehouses = sql.ExecuteDataTableUnCommitted("SELECT cWhcode WarehouseCode,cWhname WarehouseName FROM " + ResultTemp + " GROUP BY cWhcode,cWhname");

                    DataTable dt_GyExcuteResult_Contrast = new DataTable();
                    dt_GyExcuteResult_Contrast.Columns.Add("GyCode", typeof(string));
                    dt_GyExcuteResult_Contrast.Columns.Add("GyName", typeof(string));

                    foreach (DataRow dr in dtDistinctWarehouses.Rows)
                    {

                        dt_GyExcuteResult_Contrast.Rows.Add(
                            dr["WarehouseCode"], dr["WarehouseName"]);
                    }

                    // Replaces Result with CreateWarehouse's result, so its failure text is what
                    // the caller sees.
                    Result = CreateWarehouse(ResultTemp, synchDownload.BranchId, sql);

                    if (Result.IsSuccess)
                    {
                        Result.AddDatas(new { IsCache = false, BillData = dt_GyExcuteResult_Contrast });
                    }
                }
                else {
                    // A null or empty response is reported as a failure, not as an empty success.
                    Result.IsSuccess = false;
                    Result.errorDesc = "解析数据失败";
                }
            }
            catch (Exception ex)
            {
                Result.IsSuccess = false;
                Result.errorDesc = ex.ToString();
            }
            finally
            {
                sql.Close();
            }
            return Result;
        }
        /// <summary>
        /// Requires ResultTemp to exist on the same open sql connection. Rows whose code and name
        /// both match an existing warehouse are removed. A known code with a changed name survives
        /// and is inserted as a new warehouse.
        /// </summary>
        public SynchResult CreateWarehouse(string ResultTemp, long BranchId, SQLHelper sql)
        {
            SynchResult Result = new SynchResult();

            sql.ExecuteDataTableUnCommitted($@"DELETE {ResultTemp} WHERE EXISTS (SELECT 1 FROM ErpWarehouse B WHERE cWhcode = B.WarehouseCode AND cWhname  = B.WarehouseName)");
            DataTable dtNewWarehouses = sql.ExecuteDataTableUnCommitted("SELECT cWhcode WarehouseCode,cWhname WarehouseName FROM " + ResultTemp + " GROUP BY cWhcode,cWhname");
            List<ErpWarehouse> erpWarehouse = EntityHelper.GetListByDataTable<ErpWarehouse>(dtNewWarehouses);

            // Uses the first role category of the branch; if none exists, the method fails before
            // inserting anything.
            DataTable roleInfo = sql.ExecuteDataTableUnCommitted($@"SELECT TOP 1 RoleCategoryId FROM ErpBaseWarehouseRoleCategory WHERE BranchId = '{BranchId}'");
            if (roleInfo == null || roleInfo.Rows.Count == 0)
            {
                Result.IsSuccess = false;
                Result.errorDesc = "仓库权限分类不存在";
                return Result;
            }
            long RoleCategoryId = SqlDataConvert.ToLong(roleInfo.Rows[0][0], 0);
            foreach (var warehouse in erpWarehouse)
            {
                // Each new warehouse gets its own branch-scoped number.
                warehouse.WarehouseId = SingletonUtils.GetInstance().GetNo("ErpWarehouse", BranchId);
                warehouse.RoleCategoryId = RoleCategoryId;
                warehouse.BranchId = BranchId;
                warehouse.Isvirtual = false;
                warehouse.CreateTime = DateTime.Now;
                warehouse.CreateUserName = "YouYou下载";
                warehouse.CreateUserId = 0;
                warehouse.UpdateTime = DateTime.Now;
                warehouse.UpdateUserName = "YouYou下载";
                warehouse.UpdateUserId = 0;
            }
            // One insert for the whole list; when every pair already exists, the list is empty.
            EntityHelper.InsertByEntity(erpWarehouse);
            Result.IsSuccess = true;
            return Result;
        }
        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }
    }
}
