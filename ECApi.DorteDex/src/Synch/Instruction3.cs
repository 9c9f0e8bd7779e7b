/*
 * Pushes a pickup instruction bill to the WMS as a single InstructionPushRequest built from the
 * first MainData row's InstructionId and Type, skipping virtual warehouses; Download is not
 * implemented.
 */
using ECApi.Base;
using ECApi.DorteDex.Entities.Request.OrderData;
using ECApi.DorteDex.Utilities;
using System;
using System.Data;
using ComradeSoft.Common;

namespace ECApi.DorteDex.Synch
{
    public class Instruction3 : ISynch
    {
        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");
            DataRow drMainData = MainData.Rows[0];
            bool IsVirtual = DataConverter.ToBool(drMainData["IsVirtual"]);
            if (IsVirtual)
            {
                SynchResult result2 = new SynchResult();
                result2.IsSuccess = false;
                result2.errorDesc = "404系统跳过:虚拟仓库不推送WMS";
                return result2;
            }

            // Unlike Instruction1, Type is not checked here and no outbound order follows the
            // instruction.
            InstructionPushItem instructionPushItems = new InstructionPushItem();
            instructionPushItems.BillId = DataConverter.ToString(drMainData["InstructionId"]);
            instructionPushItems.Type = DataConverter.ToString(drMainData["Type"]);

            InstructionPushRequest InstructionRequest = new InstructionPushRequest();
            //推送拦截指令单
            InstructionRequest.instructionPushItems = instructionPushItems;
            // 推送提货单指令单
            InstructionRequest.BranchId = synchRequest.BranchId;
            InstructionRequest.billId = synchRequest.BillId;
            // The request's billId is the caller's BillId while the body uses InstructionId from
            // the row; the log is keyed by the former.
            return RequestUtility.PostGetJson(InstructionRequest);
        }

        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotImplementedException();
        }
    }
}
