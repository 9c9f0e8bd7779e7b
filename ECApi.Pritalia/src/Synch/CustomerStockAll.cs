/*
 * Pushes a customer-level stock adjustment. Upload checks the bill header, turns each goods-detail
 * row into a SKU and quantity pair, and sends them all in one SyncKcRequest keyed by the header's
 * customer code through RequestUtility.PostGetJson, returning that result unchanged. Download is
 * not offered and throws.
 */
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Pritalia.Entities.Request.GoodsData;
using ECApi.Pritalia.Entities.Request.StockData;
using ECApi.Pritalia.Entities.Response.BasicData;
using ECApi.Pritalia.Entities.Response.OrderData;
using ECApi.Pritalia.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Pritalia.Entities.Response.StockData;

namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 调整货主库存(接口)
    /// </summary>
    public class CustomerStockAll : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            // Callers can only use Upload; any download attempt fails with NotSupportedException.
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult synchResult = new SynchResult();
            DataTable MainData = synchRequest.GetData<DataTable>("MainData");

            // The empty second argument leaves the warehouse code unchecked, so only the customer
            // code and bill source are validated; a non-empty message rejects the bill before any
            // detail is read.
            string checkInfo = BillVerifyHelper.CheckMainInfo(MainData, "", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(checkInfo))
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = checkInfo;
                return synchResult;
            }

            DataTable dtGoodsDetail = synchRequest.GetData<DataTable>("GoodsDetailData");
            // A bill without detail rows counts as success, so it is skipped rather than retried,
            // and nothing is posted.
            if (dtGoodsDetail == null || dtGoodsDetail.Rows.Count == 0)
            {
                synchResult.IsSuccess = true;
                synchResult.errorDesc = "404系统跳过:无库存流水";
                return synchResult;
            }

            ECApiUtils.CheckGoodsInfo(dtGoodsDetail);
            // Only the first header row is read; any further rows are ignored.
            DataRow dr = MainData.Rows[0];

            #region KC单
            SyncKcRequest syncKcRequest = new SyncKcRequest();
            // The customer code, not a warehouse code, fills ckdm here.
            syncKcRequest.ckdm = DataConverter.ToString(dr["gyCustCode"]);

            syncKcRequest.kc_data = new List<SyncKcItem>();

            foreach (DataRow arrItem in dtGoodsDetail.Rows)
            {
                // Each detail row yields its own item; rows sharing a SKU are sent separately, not
                // merged.
                string skuCode = DataConverter.ToString(arrItem["SkuCode"]);
                int qty = DataConverter.ToInt(arrItem["Quantity"]);

                SyncKcItem syncKcItem = new SyncKcItem();
                syncKcItem.skuCode = skuCode;
                syncKcItem.sl = qty;
                syncKcRequest.kc_data.Add(syncKcItem);
            }
            syncKcRequest.BranchId = synchRequest.BranchId;
            syncKcRequest.billId = synchRequest.BillId;

            return RequestUtility.PostGetJson(syncKcRequest);
            #endregion

        }
    }
}
