/*
 * Pushes a same-warehouse transfer in two WMS calls: first the instruction, then an outbound
 * order, both built from the InstructionId and Type of the first MainData row. A virtual warehouse
 * skips both calls. The outbound order is sent only if the instruction push succeeded, and its
 * result is the one the caller gets.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.OrderData;
using ECApi.DorteDex.Utilities;
using System;
using System.Data;

namespace ECApi.DorteDex.Synch
{
    public class Instruction1 : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");
            // MainData must exist and have a row; otherwise indexing throws before any push.
            DataRow drMainData = MainData.Rows[0];
            bool IsVirtual = DataConverter.ToBool(drMainData["IsVirtual"]);
            if (IsVirtual)
            {
                SynchResult result2 = new SynchResult();
                result2.IsSuccess = false;
                result2.errorDesc = "404系统跳过:虚拟仓库不推送WMS";
                return result2;
            }

            InstructionPushItem instructionPushItems = new InstructionPushItem();
            instructionPushItems.BillId = DataConverter.ToString(drMainData["InstructionId"]);
            instructionPushItems.Type = DataConverter.ToString(drMainData["Type"]);

            //推送拦截指令单
            InstructionPushRequest InstructionRequest = new InstructionPushRequest();
            InstructionRequest.instructionPushItems = instructionPushItems;
            InstructionRequest.BranchId = synchRequest.BranchId;
            InstructionRequest.billId = synchRequest.BillId;

            // A failed instruction push is returned at once; otherwise the outbound push below decides
            // the returned outcome. Both calls are logged.
            SynchResult instructionResult = RequestUtility.PostGetJson(InstructionRequest);
            if (!instructionResult.IsSuccess)
                return instructionResult;

            //推送调拨出库单
            ECApi.DorteDex.Entities.Request.OrderData.OutboundItem outboundItem = new OutboundItem();
            outboundItem.BillId = DataConverter.ToString(drMainData["InstructionId"]);
            outboundItem.Type = DataConverter.ToString(drMainData["Type"]);
            // This check runs after the instruction has already been pushed, so a Type other than
            // "1" throws with the instruction sent and logged but no outbound order.
            if (outboundItem.Type != "1")
                throw new Exception("单据类型不为仓库调拨指令单");

            OutboundPushRequest outboundRequest = new OutboundPushRequest();
            outboundRequest.outboundItems = outboundItem;
            outboundRequest.BranchId = synchRequest.BranchId;
            outboundRequest.billId = synchRequest.BillId;
            // OrderCancelInfo undoes this pair in the same order: the instruction cancel first,
            // then the outbound cancel.
            return RequestUtility.PostGetJson(outboundRequest);
        }
    }
}
