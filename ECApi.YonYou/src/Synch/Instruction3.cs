/*
 * Sends one bill as a return order through RequestUtility.PostGetJson. The first row of the
 * "MainData" table becomes the header, and each "GoodsDetailData" row becomes a detail line. The
 * result succeeds only when the response StatusCode is "200"; otherwise it carries response.Info.
 * Download is not supported.
 */
using System;
using System.Collections.Generic;
using ECApi.Base;
using ECApi.YonYou.Entities.Request;
using ECApi.YonYou.Utilities;
using ECApi.YonYou.Entities.Response;
using ComradeSoft.Common;
using System.Data;

namespace ECApi.YonYou.Synch
{
    public class Instruction3 : ISynch
    {

        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();
            DataTable dtBillData = synchRequest.GetData<DataTable>("MainData");
            // Only Rows[0] of the main table is used; a missing or empty table stops the upload
            // before any request is built.
            if (dtBillData == null || dtBillData.Rows.Count == 0) throw new Exception("找不到单据信息");
            DataTable dtBodyData = synchRequest.GetData<DataTable>("GoodsDetailData");
            DataRow billRow = dtBillData.Rows[0];

            SaveIntermediate saveData = new SaveIntermediate();
            saveData.cdlcode = DataConverter.ToString(billRow["InstructionId"]);
            saveData.ccuscode = DataConverter.ToString(billRow["AccountCode"]);
            saveData.cdepcode = DataConverter.ToString(billRow["CustomItem7"]);
            // The department code from CustomItem7 is required; an empty value throws before
            // anything is sent.
            if (saveData.cdepcode == null || saveData.cdepcode == "") throw new Exception("找不到有效的部门编号");
            saveData.cpersoncode = DataConverter.ToString(billRow["CustomItem8"]);
            saveData.cstcode = "";
            saveData.cvouchtype = "";
            saveData.ddate = DataConverter.ToDateNoNull(billRow["InstructionDate"].ToString());
            saveData.breturnflag = true;
            saveData.cDefine1 = DataConverter.ToString(billRow["CustomItem9"]);
            saveData.cDefine2 = DataConverter.ToString(billRow["CustomItem12"]);
            saveData.cDefine3 = DataConverter.ToString(billRow["CustomItem10"]);
            saveData.cDefine10 = DataConverter.ToString(billRow["CustomItem11"]);
            saveData.cDefine11 = DataConverter.ToString(billRow["CustomItem14"]);
            saveData.cDefine12 = "";
            saveData.cDefine13 = DataConverter.ToString(billRow["CustomItem13"]);
            saveData.detail = new List<SaveIntermediateDetail>();
            for (int i = 0; i < dtBodyData.Rows.Count; i++)
            {
                DataRow goodsRow = dtBodyData.Rows[i];
                SaveIntermediateDetail saveIntermediateDetail = new SaveIntermediateDetail();
                // Warehouse and sales item codes come from the header row, so every detail line
                // carries the same values.
                saveIntermediateDetail.cwhcode = DataConverter.ToString(billRow["gyWareCode"]);
                saveIntermediateDetail.cinvcode = DataConverter.ToString(goodsRow["GoodsNo"]);
                // The quantity and isum are sent negated because the order is flagged as a return;
                // for example 3 becomes -3 and isum -3 × price.
                saveIntermediateDetail.iquantity = DataConverter.ToDecimal(goodsRow["Quantity"]) * -1;
                saveIntermediateDetail.iquotedprice = DataConverter.ToDecimal(goodsRow["OutPrice"]);
                saveIntermediateDetail.iTaxUnitPrice = 0;
                saveIntermediateDetail.KL = 0;
                saveIntermediateDetail.iDisCount = 0;
                // Quantity is multiplied by OutPrice before negating, so 3 at 20 gives -60, while
                // iquotedprice keeps the positive 20.
                saveIntermediateDetail.isum = DataConverter.ToDecimal(goodsRow["Quantity"]) * DataConverter.ToDecimal(goodsRow["OutPrice"]) * -1;
                saveIntermediateDetail.itaxrate = 0;
                saveIntermediateDetail.citemcode = DataConverter.ToString(billRow["SalesItemCode"]);
                // pid is the zero-based row index with "1" appended as text, so rows 0, 1 and 12
                // get "01", "11" and "121".
                saveIntermediateDetail.pid = i.ToString() + "1";
                saveData.detail.Add(saveIntermediateDetail);
            }

            GetSaveIntermediateRequest request = new GetSaveIntermediateRequest();
            request.BranchId = synchRequest.BranchId;
            request.BillId = synchRequest.BillId;
            request.jsonObject = saveData;
            GetSaveIntermediateResponse response = RequestUtility.PostGetJson<GetSaveIntermediateResponse>(request);
            // Any status other than "200" counts as failure, and the response Info text becomes
            // the error description.
            if (response.StatusCode == "200")
            {
                result.IsSuccess = true;
                result.errorDesc = "";
            }
            else
            {
                result.IsSuccess = false;
                result.errorDesc = response.Info;
            }

            return result;
        }
    }
}
