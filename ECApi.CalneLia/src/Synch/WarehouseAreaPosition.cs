/*
 * Uploads a bill's goods-to-location bindings to the warehouse API, sending one request per detail
 * row. Upload checks the main table and reads the warehouse code from its first row. It then posts
 * a LocationAddRequest for each detail row, using that row's PositionCode and GyBarCode. The
 * per-row replies are folded into one result, which reports success only when there is at least
 * one row and every call succeeded. Download is not supported.
 */
using ECApi.Base;
using System;
using ComradeSoft.SqlClient;
using ComradeSoft.Common;
using System.Data;
using ECApi.CalneLia.Entities;
using ECApi.CalneLia.Entities.Request;
using ECApi.CalneLia.Utilities;
using ECApi.CalneLia.Entities.Request.Stock;
using Newtonsoft.Json;
using ECApi.CalneLia.Entities.Response.Trade;


namespace ECApi.CalneLia.Synch
{
  public  class WarehouseAreaPosition : ISynch
    {
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="synchDownload"></param>
        /// <returns></returns>
        public SynchResult Download(SynchDownload synchDownload)
        {
            // Only upload is offered here; a caller asking for a download gets
            // NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// 上载
        /// </summary>
        /// <param name="synchRequest"></param>
        /// <returns></returns>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult synchResult = new SynchResult();
            //单据主表信息
            DataTable mainTable = synchRequest.GetData<DataTable>("MainData");

            //验证单据主表信息，返回错误信息
            string checkHandleResult = BillVerifyHelper.CheckMainInfo(mainTable, "gyWareCode", "", "BillSource");
            // A non-blank message from the main-table check ends the upload with that message, and
            // no request is sent.
            if (!string.IsNullOrWhiteSpace(checkHandleResult))
            {
                SynchResult errorResult = new SynchResult();
                errorResult.IsSuccess = false;
                errorResult.errorDesc = checkHandleResult;
                return errorResult;
            }

            //单据明细表信息
            DataTable goodsDetailTable = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(goodsDetailTable);

            // Rows[0] throws if the main table has no rows; only this first row is read.
            var mainData = mainTable.Rows[0];
            var gyWarehouseCode = DataConverter.ToString(mainData["gyWareCode"]);//管易仓库编码

            // Holds the first failed response, or the last one when every binding succeeds; with no
            // detail rows the default result (success false) is reported.
            GyJsonResult gyJsonResult = new GyJsonResult();
            for (int i = 0; i < goodsDetailTable.Rows.Count; i++)
            {
                DataRow d = goodsDetailTable.Rows[i];

                string gyBarCode = DataConverter.ToString(d["GyBarCode"]);
                string locationCode = DataConverter.ToString(d["PositionCode"]);
                string barCode = DataConverter.ToString(d["BarCode"]);
                string goodsNo = DataConverter.ToString(d["GoodsNo"]);

                // Throwing here abandons the loop, but the rows before this one have already been
                // posted.
                if (string.IsNullOrWhiteSpace(gyBarCode))
                    throw new Exception("找不到管易条码信息，货号[" + goodsNo + "]条码[" + barCode + "]!");

                LocationAddRequest locationAddRequest = new LocationAddRequest();
                locationAddRequest.BillId = synchRequest.BillId;
                // Setting BranchId also fills appkey and sessionkey for that company, so the keys
                // are looked up again for every request.
                locationAddRequest.BranchId = synchRequest.BranchId;
                locationAddRequest.warehouse_code = gyWarehouseCode;
                locationAddRequest.location_code = locationCode;//库位编号
                locationAddRequest.barcode = gyBarCode;
                GyJsonResult rowResult = RequestUtility.PostGetJson<GyJsonResult>(locationAddRequest);
                // Example with replies ok, fail, ok: row 0 takes ok; row 1 replaces it with fail
                // because ok was a success; row 2 is ignored because fail is kept. The upload
                // reports fail. Every row is still posted after a failure.
                if (i == 0 || gyJsonResult.success)
                    gyJsonResult = rowResult;
            }

            // code is copied on both branches; errorDesc is either the fixed success text or the
            // API's own error text.
            if (gyJsonResult.success)
            {
                synchResult.code = gyJsonResult.code;
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
            }
            else
            {
                synchResult.code = gyJsonResult.code;
                synchResult.IsSuccess = false;
                synchResult.errorDesc = gyJsonResult.errorDesc;
            }
            return synchResult;
        }
    }
}
