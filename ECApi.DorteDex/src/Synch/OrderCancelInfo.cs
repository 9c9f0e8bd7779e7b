/*
 * Cancels at the WMS a bill that was pushed earlier, when it is un-approved in the ERP. It maps
 * the bill type to the module name used in GYAPIBillLog and returns a success-marked skip unless
 * that log shows a successful, non-skipped upload; otherwise it posts one or two
 * OrderCancelRequest calls with order type THRK or JYCK. After a successful cancel it renames the
 * log entry's ItemNo with a _反审核 suffix, so a later cancel for the same bill no longer finds the
 * upload. Bill types outside the seven mapped ones always end with a skip.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.OrderData;
using ECApi.DorteDex.Utilities;
using System;
using System.Data;
using System.Linq;

namespace ECApi.DorteDex.Synch
{
    public class OrderCancelInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            // One SQLHelper serves both the log lookup and the later ItemNo update.
            SQLHelper sql = new SQLHelper();
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");
            if (MainData == null || MainData.Rows.Count == 0)
                throw new Exception("找不到单据信息");
            DataRow drMainData = MainData.Rows[0];

            OrderCancelItem item = new OrderCancelItem();
            OrderCancelRequest request = new OrderCancelRequest();

            // warehouseId is always sent empty; only orderType and orderId vary between cancels.
            item.warehouseId = "";
            string BillType = DataConverter.ToString(drMainData["BillType"]);
            string BillId = DataConverter.ToString(drMainData["BillId"]);
            string AccountType = DataConverter.ToString(drMainData["AccountType"]);

            // ModuleId must match the module name the upload was logged under, e.g. ErpReturn maps
            // to CustomerReturn; an unmapped type keeps an empty ModuleId.
            string ModuleId = "";
            if (BillType == "ErpReturn")
                ModuleId = "CustomerReturn";
            if (BillType == "ErpReturnNotice")
                ModuleId = "CustomerReturnNotice";
            if (BillType == "ErpInstruction_3")
                ModuleId = "Instruction3";
            if (BillType == "ErpReceiptNotice")
                ModuleId = "ReceiptNotice";
            if (BillType == "ErpPuReturnNotice")
                ModuleId = "PuReturnNotice";
            if (BillType == "ErpSorting")
                ModuleId = "CustomerSorting";
            if (BillType == "ErpInstruction_1")
                ModuleId = "Instruction1";
            SqlParameterList queryParams = new SqlParameterList();
            queryParams.Add("ModuleId", ModuleId);
            queryParams.Add("ItemNo", BillId);
            // The lookup key is the BillId from the row, not synchRequest.BillId, and the platform
            // is fixed; only the first matching row is read below.
            DataTable dt = sql.ExecuteDataTable("SELECT IsSuccee,ExceptionMsg FROM GYAPIBillLog WHERE ModuleId = @ModuleId AND ItemNo = @ItemNo AND PlatformType = '悦舍WMS'", queryParams);

            // No log row means nothing was uploaded, so the cancel is reported as success without
            // calling the WMS.
            if (dt == null || dt.Rows.Count == 0)
            {
                SynchResult result2 = new SynchResult();
                result2.IsSuccess = true;
                result2.errorDesc = "404系统跳过-单据未上传";
                return result2;
            }
            bool IsSuccee = DataConverter.ToBool(dt.Rows[0]["IsSuccee"]);
            string ExceptionMsg = DataConverter.ToString(dt.Rows[0]["ExceptionMsg"]);

            // A failed upload, or one that logged a 404系统跳过 skip message, also counts as never
            // uploaded and is skipped as success.
            if (!IsSuccee || ExceptionMsg.Contains("404系统跳过"))
            {
                SynchResult result2 = new SynchResult();
                result2.IsSuccess = true;
                result2.errorDesc = "404系统跳过-单据未上传";
                return result2;
            }

            //退货单取消拦截指令
            if (BillType == "ErpReturn" || BillType == "ErpReturnNotice" || BillType == "ErpInstruction_3" || BillType == "ErpReceiptNotice")
            {
                //若是自营店铺退货单
                if (AccountType != "自营" && BillType == "ErpReturn")
                {
                    SynchResult result2 = new SynchResult();
                    result2.IsSuccess = true;
                    result2.errorDesc = "店铺退货单反审核非自营店铺跳过";
                    return result2;
                }

                // THRK is used for the return and inbound types; the two outbound types below use
                // JYCK.
                item.orderType = "THRK";
                item.orderId = BillId;

                request.orderCancelItems = item;
                request.BranchId = synchRequest.BranchId;
                request.billId = synchRequest.BillId;
                SynchResult result = RequestUtility.PostGetJson(request);
                // A failed cancel leaves the log untouched, so the bill can be cancelled again
                // later.
                if (result.IsSuccess)
                {
                    SqlParameterList updateParams = new SqlParameterList();
                    updateParams.Add("ModuleId", ModuleId);
                    updateParams.Add("ItemNo", item.orderId);
                    // Appending the suffix, e.g. R001 becoming R001_反审核, keeps the row but stops
                    // the lookup above from matching it, so a repeated cancel is skipped.
                    sql.ExecuteNonQuery("UPDATE GYAPIBillLog SET ItemNo = ItemNo+'_反审核' WHERE ModuleId = @ModuleId AND ItemNo = @ItemNo AND PlatformType = '悦舍WMS'", updateParams);
                }
                return result;
            }
            //取消统仓出库指令
            else if (BillType == "ErpPuReturnNotice" || BillType == "ErpSorting")
            {
                item.orderType = "JYCK";
                item.orderId = BillId;

                request.orderCancelItems = item;
                request.BranchId = synchRequest.BranchId;
                request.billId = synchRequest.BillId;
                SynchResult result = RequestUtility.PostGetJson(request);
                if (result.IsSuccess)
                {
                    SqlParameterList updateParams = new SqlParameterList();
                    updateParams.Add("ModuleId", ModuleId);
                    updateParams.Add("ItemNo", item.orderId);
                    sql.ExecuteNonQuery("UPDATE GYAPIBillLog SET ItemNo = ItemNo+'_反审核' WHERE ModuleId = @ModuleId AND ItemNo = @ItemNo AND PlatformType = '悦舍WMS'", updateParams);
                }

                return result;
            }
            //取消同仓移库指令
            else if (BillType == "ErpInstruction_1")
            {
                item.orderType = "THRK";
                item.orderId = BillId;

                request.orderCancelItems = item;
                request.BranchId = synchRequest.BranchId;
                request.billId = synchRequest.BillId;
                //先修改指令
                SynchResult firstResult = RequestUtility.PostGetJson(request);
                // If the first cancel fails, the second is not sent and the log keeps its ItemNo;
                // if the first succeeds but the second fails, only the first is done at the WMS.
                if (!firstResult.IsSuccess)
                    return firstResult;

                //再修改出库
                item.orderType = "JYCK";
                item.orderId = BillId;

                request.orderCancelItems = item;
                request.BranchId = synchRequest.BranchId;
                request.billId = synchRequest.BillId;
                SynchResult result = RequestUtility.PostGetJson(request);
                if (result.IsSuccess)
                {
                    SqlParameterList updateParams = new SqlParameterList();
                    updateParams.Add("ModuleId", ModuleId);
                    updateParams.Add("ItemNo", item.orderId);
                    sql.ExecuteNonQuery("UPDATE GYAPIBillLog SET ItemNo = ItemNo+'_反审核' WHERE ModuleId = @ModuleId AND ItemNo = @ItemNo AND PlatformType = '悦舍WMS'", updateParams);
                }
                return result;
            }

            // Reached only for a bill type outside the three branches that still found a
            // successful upload row.
            SynchResult result1 = new SynchResult();
            result1.IsSuccess = true;
            result1.errorDesc = "404系统跳过-不在指令取消范围";
            return result1;
        }
    }
}
