/*
 * Pushes one sorting bill to the YonYou middle layer. Upload first screens the first MainData row
 * with BillVerifyHelper. It then maps that row and every GoodsDetailData row into a
 * SaveIntermediate header with detail lines, and posts it through RequestUtility.PostGetJson,
 * which also writes the call to the API log. A response whose StatusCode is the string "200"
 * counts as success; any other response's Info becomes the error text. Download is not offered and
 * throws.
 */
using ComradeSoft.Common;
using ECApi.YonYou.Entities.Request;
using ECApi.YonYou.Utilities;
using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;

namespace ECApi.YonYou.Synch
{
    /// <summary>
    /// 创建调拨单
    /// </summary>
    public class CustomerSorting : ISynch
    {
        /// <summary>
        /// Downloading is not offered for this bill type; every call throws NotSupportedException.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            throw new NotSupportedException();
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();

            // Only the first MainData row is read below. A missing or empty table throws rather
            // than returning a failed result.
            var dtMainData = synchRequest.GetData<DataTable>("MainData");
            if (dtMainData == null || dtMainData.Rows.Count == 0) throw new Exception("找不到单据信息");
            // The warehouse column name is passed as empty, so that check runs only if MainData
            // has a column of that name. The customer check and the e-commerce source check still
            // apply, and any non-blank reason means the bill is skipped.
            string skipReason = Utilities.BillVerifyHelper.CheckMainInfo(dtMainData, "", "gyCustCode", "BillSource");

            if (!string.IsNullOrWhiteSpace(skipReason))
            {
                // A skipped bill returns a failed result carrying the reason, and nothing is sent.
                SynchResult sr = new SynchResult();
                sr.IsSuccess = false;
                sr.errorDesc = skipReason;
                return sr;
            }



            // Each GoodsDetailData row becomes one detail line; a table with no rows gives a
            // header with an empty detail list.
            var dtGoodsDetailData = synchRequest.GetData<DataTable>("GoodsDetailData");

            var drData = dtMainData.Rows[0];

            // Header values come from the first main row. Voucher type, send/receive category and
            // print count are sent as empty strings, and the return flag is always false.
            SaveIntermediate sali = new SaveIntermediate()
            {
                cdlcode = DataConverter.ToString(drData["SortingID"]),//上架单号
                ccuscode = DataConverter.ToString(drData["AccountCode"]),//客户编码
                cdepcode = DataConverter.ToString(drData["CustomItem7"]),//部门编码
                cpersoncode = DataConverter.ToString(drData["CustomItem8"]),//业务员编码
                cstcode = "",//收发类别
                cvouchtype = "",//单据类型
                ddate = DataConverter.ToDateNoNull(drData["SortingDate"].ToString()),//单据日期
                breturnflag = false,//退货标识
                cDefine1 = DataConverter.ToString(drData["CustomItem9"]),//来源单号
                cDefine2 = DataConverter.ToString(drData["CustomItem12"]),//制单人
                cDefine3 = DataConverter.ToString(drData["CustomItem10"]),//审核人
                cDefine10 = DataConverter.ToString(drData["CustomItem11"]),//审核时间
                cDefine11 = DataConverter.ToString(drData["CustomItem14"]),//摘要
                cDefine12 = "",//打印次数
                cDefine13 = DataConverter.ToString(drData["CustomItem13"]),//制单时间

                detail = new List<SaveIntermediateDetail>()
            };
            // The department code is required: a null or empty CustomItem7 throws before any
            // detail line is built.
            if (sali.cdepcode == null || sali.cdepcode == "") throw new Exception("找不到有效的部门编号");
            #region 处理单据明细
            for (int index = 0; index < dtGoodsDetailData.Rows.Count; index++)
            {
                var goodsRow = dtGoodsDetailData.Rows[index];

                // Warehouse and sales item come from the header row, so every line shares them.
                // Worked example: Discount 0.85 gives KL 85. UnitPrice 100, Price 85 and Quantity
                // 2 give a discount amount of (100 - 85) × 2 = 30 and a total of 2 × 85 = 170. The
                // tax rate is fixed at 13.
                SaveIntermediateDetail sald = new SaveIntermediateDetail()
                {
                    cwhcode = DataConverter.ToString(drData["gyWareCode"]),//仓库编码
                    cinvcode = DataConverter.ToString(goodsRow["GoodsNo"]),//存货编码
                    iquantity = DataConverter.ToDecimal(goodsRow["Quantity"]),//数量
                    iquotedprice = DataConverter.ToDecimal(goodsRow["UnitPrice"]),//无税单价
                    iTaxUnitPrice = DataConverter.ToDecimal(goodsRow["Price"]),//含单价
                    KL = DataConverter.ToDecimal(goodsRow["Discount"]) * 100,//折扣
                    iDisCount = (DataConverter.ToDecimal(goodsRow["UnitPrice"]) - DataConverter.ToDecimal(goodsRow["Price"])) * DataConverter.ToDecimal(goodsRow["Quantity"]),//折扣金额
                    isum = DataConverter.ToDecimal(goodsRow["Quantity"]) * DataConverter.ToDecimal(goodsRow["Price"]),//价税合计
                    itaxrate = 13,//税率
                    citemcode = DataConverter.ToString(drData["SalesItemCode"]), //销售项目
                    pid = index.ToString() + 1

                };

                // Rounding happens after the derived amounts were computed from the unrounded
                // inputs, so iDisCount and isum are not recalculated from the rounded values.
                // Math.Round on decimals sends midpoints to even, e.g. 2.345 becomes 2.34.
                sald.iquantity = Math.Round(sald.iquantity, 2);
                sald.iquotedprice = Math.Round(sald.iquotedprice, 2);
                sald.iTaxUnitPrice = Math.Round(sald.iTaxUnitPrice, 2);
                sald.iDisCount = Math.Round(sald.iDisCount, 2);
                sald.KL = Math.Round(sald.KL, 2);
                sald.isum = Math.Round(sald.isum, 2);

                sali.detail.Add(sald);
            }

            #endregion

            // BranchId selects the API base URL through GetApiInfo, and BillId is stored with the
            // request log entry.
            GetSaveIntermediateRequest gsa = new GetSaveIntermediateRequest();
            gsa.BranchId = synchRequest.BranchId;
            gsa.BillId = synchRequest.BillId;
            gsa.jsonObject = sali;

            // Transport errors, error HTTP statuses and timeouts throw inside PostGetJson and
            // leave Upload as exceptions; only a deserialized body reaches the status check.
            var obj = ECApi.YonYou.Utilities.RequestUtility.PostGetJson<Entities.Response.GetSaveIntermediateResponse>(gsa);

            // Success is judged only by the StatusCode text inside the response body.
            if (obj.StatusCode == "200")
            {
                result.IsSuccess = true;
                result.errorDesc = "";
            }
            else
            {
                result.IsSuccess = false;
                result.errorDesc = obj.Info;
            }

            return result;
        }
    }
}
