/*
 * Reports that a trade has shipped. Once the main row passes CheckMainInfo and the detail rows
 * pass CheckGoodsInfo, it sends a DeliverysUpdateRequest with the TradeId, the LogisticsID as
 * express_code and the ExpressNo as mail_no, then copies the reply onto a SynchResult. A trade
 * whose TradeFrom is not "管易" raises an exception instead of a failed result.
 */
using ComradeSoft.Common;
using ECApi.Base;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request.Trade;
using ECApi.CalneLia.Utilities;
using System;
using System.Collections.Generic;
using System.Data;

namespace ECApi.CalneLia.Synch
{
    /// <summary>
    /// 订单发货
    /// </summary>
    public class TradeOrdersSend : ISynch
    {
        /// <summary>
        /// Every call throws NotSupportedException, because this sync only uploads.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }


        public SynchResult Upload(SynchUpload synchRequest)
        {
            var result = new SynchResult();
            var mainTable = synchRequest.GetData<DataTable>("MainData");
            var message= BillVerifyHelper.CheckMainInfo(mainTable, "", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(message))
            {
                var checkResult = new SynchResult();
                checkResult.IsSuccess = false;
                checkResult.errorDesc = message;
                return checkResult;
            }
            var dr = mainTable.Rows[0];
            var goodsDetailData = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsDetailData);
            var tradeFrom = DataConverter.ToString(dr["TradeFrom"]);
            // This check comes after validation, so a bill that fails CheckMainInfo returns a
            // failed result before this exception can be thrown.
            if (tradeFrom != "管易")
                throw new Exception("单据来源不为-管易-不推送");
            var request = new DeliverysUpdateRequest();
            // BranchId comes from the SynchUpload itself here, not from the main row as in the
            // other uploads.
            request.BranchId = synchRequest.BranchId;
            request.code = DataConverter.ToString(dr["TradeId"]);
            request.express_code = DataConverter.ToString(dr["LogisticsID"]);
            request.mail_no = DataConverter.ToString(dr["ExpressNo"]);
            // The two state entries, with area_id 0 and 1, share the same SendDate, operator and
            // note.
            var ls = new List<state_param>();
            var p1 = new state_param()
            {
                area_id = 0,
                Operator = "线下同步",
                operator_date = DataConverter.ToDateNoNull(dr["SendDate"].ToString()),
                note = "外部系统",
            };
            ls.Add(p1);
            var p2 = new state_param()
            {
                area_id = 1,
                Operator = "线下同步",
                operator_date = DataConverter.ToDateNoNull(dr["SendDate"].ToString()),
                note = "外部系统",
            };
            ls.Add(p2);
            request.deliverys_state_paramlist = ls.ToArray();

            var apiResult = RequestUtility.PostGetJson<GyJsonResult>(request);
            // code is copied on failure too, so a caller can see a code together with IsSuccess
            // false.
            if (apiResult.success)
            {
                result.code = apiResult.code;
                result.IsSuccess = true;
                result.errorDesc = "操作成功";
            }
            else
            {
                result.code = apiResult.code;
                result.IsSuccess = false;
                result.errorDesc = apiResult.errorDesc;
            }
            return result;
        }
    }
}
