/*
 * Handles cancellation of online-sale delivery bills in both directions. CreadeDownloadBill takes
 * a pushed order update as an object or JSON and accepts only status "3". It keeps one pending
 * GYAPIBillDownloadLog row per order code, closes every open ErpNetSaleSendBill for that order
 * together with its ECTrade unless one has already shipped, and writes the outcome back to that
 * log row. Upload sends a cancellation outward. When no goods line, or every line, is flagged
 * IsOutStock it calls the Qimen order-update API. Otherwise it posts a split request that
 * separates flagged lines from the rest. Download throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ECApi.Base;
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base.SqlEntity;
using Newtonsoft.Json;
using ECApi.Pritalia.Entities.Qm;
using ECApi.Pritalia.Entities.Request.OrderData;
using ECApi.Pritalia.Utilities;
using QimenCloud.Api.sceneqimen.Response;
using QimenCloud.Api.sceneqimen.Request;
using ECApi.Base.Entity;
namespace ECApi.Pritalia.Synch
{
    /// <summary>
    /// 网售发货单取消
    /// </summary>
    public class ECNetSaleSendBillCancel : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Returns success with code set to the comma-joined closed bill ids, success with no code
        /// when nothing is open, or failure with a reason; exceptions become failed results rather
        /// than propagating.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            SynchResult result = new SynchResult();

            TaobaoPosUpdateSalesOrder bill = null;
            try
            {
                // objData wins over objJson; if objData is some other type the cast yields null
                // and the call ends in the parse-failure branch.
                if (billData.objData != null)
                    bill = billData.objData as TaobaoPosUpdateSalesOrder;
                else
                    bill = JsonConvert.DeserializeObject<TaobaoPosUpdateSalesOrder>(billData.objJson);

                // Backfills the JSON from the object so every log row written below stores a body,
                // whichever form the input came in.
                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(bill);

                // With no order code there is no key to log under, so the log row gets a timestamp
                // as ModuleCode; it is written only when the caller supplied no ModuleCode.
                if (bill == null || bill.orderBillCode == null)
                {
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        var gYAPIBillDownloadLog = new GYAPIBillDownloadLog();
                        gYAPIBillDownloadLog.ModuleId = "ECNetSaleSendBillCancel";
                        gYAPIBillDownloadLog.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        gYAPIBillDownloadLog.ModuleBody = billData.objJson;
                        gYAPIBillDownloadLog.DownloadTime = DateTime.Now;
                        gYAPIBillDownloadLog.PlatformType = EcPlatformType.百胜E3.ToString();
                        EntityHelper.InsertByEntity(gYAPIBillDownloadLog);
                    }
                    result.IsSuccess = false;
                    result.errorDesc = "数据解析失败";
                    return result;
                }
                // Only the voided status "3" is processed; any other status fails without touching
                // the log or the database.
                if (bill.status != "3")
                {
                    result.IsSuccess = false;
                    result.errorDesc = "请检查数据信息，推送数据不为已作废";
                    return result;
                }
                // Reuses a still-pending row for the same order so repeated pushes update one row;
                // every later UpdateEntity targets rows through this same ModuleId, ModuleCode and
                // IsSuccee = 0 filter.
                var log = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode AND IsSuccee = 0", new
                {
                    ModuleId = "ECNetSaleSendBillCancel",
                    ModuleCode = bill.orderBillCode
                });
                if (log == null)
                {
                    log = new GYAPIBillDownloadLog();
                    log.ModuleId = "ECNetSaleSendBillCancel";
                    log.ModuleCode = bill.orderBillCode;
                    log.ModuleBody = billData.objJson;
                    log.DownloadTime = DateTime.Now;
                    log.PlatformType = EcPlatformType.百胜E3.ToString();
                    EntityHelper.InsertByEntity(log);
                }

                // Already closed bills are excluded, so pushing the same cancel again after a
                // success finds nothing and takes the skip path below.
                List<ErpNetSaleSendBill> openSendBills = EntityHelper.GetListByWhere_NoLock<ErpNetSaleSendBill>("WHERE ManualNo = @ManualNo AND [Status] <> 'TRADE_CLOSED'", new { ManualNo = bill.orderBillCode });

                // No open bill counts as success, and the pending log row is closed with a skip
                // message.
                if (openSendBills == null || openSendBills.Count == 0)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = true,
                        BillType = "ErpNetSaleSendBill",
                        BillSummary = "网售发货单",
                        BillId = bill.orderBillCode,
                        ExceptionMsg = "订单不存在，跳过"
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode  AND IsSuccee = 0", new
                    {
                        ModuleId = "ECNetSaleSendBillCancel",
                        ModuleCode = bill.orderBillCode
                    });
                    result.IsSuccess = true;
                    result.errorDesc = "单据已关闭";
                    return result;
                }

                var strbillid = "";

                // Ordering by a bool puts true first, so shipped or finished bills come first:
                // with bill A waiting to send and bill B TRADE_FINISHED, B is visited first and A
                // is never closed.
                foreach (var sendBill in openSendBills.OrderByDescending(x => x != null && (x.Status == "WAIT_BUYER_CONFIRM_GOODS" || x.Status == "TRADE_FINISHED" || x.Status == "Part_WAIT_BUYER_CONFIRM_GOODS")))
                {
                    // One shipped or finished order aborts the loop; such orders are visited
                    // first, so nothing is closed before the abort.
                    if (sendBill != null && (sendBill.Status == "WAIT_BUYER_CONFIRM_GOODS" || sendBill.Status == "TRADE_FINISHED" || sendBill.Status == "Part_WAIT_BUYER_CONFIRM_GOODS"))
                    {
                        // IsSuccee stays 0, so the row remains pending and matches the filter on
                        // the next push; the shipped bill's id is recorded.
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                        {
                            IsSuccee = 0,
                            BillType = "ErpNetSaleSendBill",
                            BillSummary = "网售发货单",
                            BillId = sendBill.SaleSendBillId,
                            ExceptionMsg = "单据已发货"
                        }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode AND IsSuccee = 0", new
                        {
                            ModuleId = "ECNetSaleSendBillCancel",
                            ModuleCode = bill.orderBillCode,
                        });

                        result.IsSuccess = false;
                        result.errorDesc = "单据已发货，请检查数据";
                        return result;
                    }

                    // One batch closes the trade, but only when it is an online one ('电商'), and
                    // closes the send bill. Each statement appends a timestamped note to the
                    // existing remark and turns a null remark into an empty string first.
                    String sql_close = " UPDATE dbo.ECTrade SET [Status] = 'TRADE_CLOSED', SellerRemark = ISNULL(SellerRemark, '') + ',E3上传传关闭订单" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TradeId = @TradeId AND TradeFrom = '电商' "
                    + " UPDATE dbo.ErpNetSaleSendBill SET [Status] = 'TRADE_CLOSED', Remark = ISNULL(Remark, '') + ',E3上传关闭订单" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "'  WHERE SaleSendBillId = @SaleSendBillId";
                    new SQLHelper().ExecuteNonQuery(sql_close, new { TradeId = sendBill.TradeId, SaleSendBillId = sendBill.SaleSendBillId });

                    // Collects closed ids as a list, e.g. "S1" then "S1,S2".
                    if (strbillid == "")
                        strbillid = sendBill.SaleSendBillId;
                    else
                        strbillid += "," + sendBill.SaleSendBillId;
                }

                // Marks the pending log row successful and stores the closed ids, so later pushes
                // for this order no longer match it.
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                {
                    IsSuccee = true,
                    BillType = "ErpNetSaleSendBill",
                    BillSummary = "网售发货单",
                    BillId = strbillid,
                    ExceptionMsg = "关闭发货单"
                }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode AND IsSuccee = 0", new
                {
                    ModuleId = "ECNetSaleSendBillCancel",
                    ModuleCode = bill.orderBillCode,
                });
                result.IsSuccess = true;
                result.errorDesc = "单据已关闭";
                result.code = strbillid;
                return result;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.errorDesc = ex.Message;

                // The log row can only be found through the order code, so without a parsed bill
                // only the file log is written.
                if (bill != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new
                    {
                        IsSuccee = false,
                        ExceptionMsg = ex.Message
                    }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode AND IsSuccee = 0", new
                    {
                        ModuleId = "ECNetSaleSendBillCancel",
                        ModuleCode = bill.orderBillCode
                    });
                }
                Log.Instance.WriteLog("ECNetSaleSendBillCancel", ex);
                return result;
            }
        }

        public SynchResult Download(SynchDownload synchRequest)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sends the cancellation to the remote side. The result is a failure carrying the remote
        /// codes, or carrying the exception message when a step throws.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            SynchResult result = new SynchResult();

            DataTable dtMain = synchRequest.GetData<DataTable>("MainData");

            // This check sits outside the try, so missing main data throws to the caller instead
            // of returning a failed result.
            if (dtMain == null || dtMain.Rows.Count == 0)
                throw new Exception("找不到单据信息");

            try
            {
                DataRow dr_bill = dtMain.Rows[0];
                string ManualNo = DataConverter.ToString(dr_bill["ManualNo"]);

                string Remark = DataConverter.ToString(dr_bill["Remark"]);

                string gyWareCode_SendCode = DataConverter.ToString(dr_bill["gyWareCode_SendCode"]);
                string gyCustCode_SendCode = DataConverter.ToString(dr_bill["gyCustCode_SendCode"]);

                DataTable dtItem = synchRequest.GetData<DataTable>("GoodsDetailData");

                DataRow[] drStock = dtItem.Select("IsOutStock = 1");

                // A whole-order cancel is sent when flagging is all or nothing: with 3 lines, 0 or
                // 3 flagged cancels the order, while 1 or 2 flagged goes to the split branch.
                if (drStock == null || drStock.Length == 0 || drStock.Length == dtItem.Rows.Count)
                {
                    var request = new TaobaoPosUpdateWxorderRequest();
                    request.OrderCode = ManualNo;
                    // The cancel type joins a fixed order-closed label with the bill remark.
                    request.CancelType = "订单关闭；" + Remark; //取消类型，如 订单关闭 修改商家编码等, 备注类型

                    // Customer id, target app key and session come from the branch's Qimen
                    // settings.
                    ECApi.Base.Entity.QimenApiInfo info = ECApiUtils.GetTaobaoApiInfo(synchRequest.BranchId);

                    request.Customerid = info.CustomerId;
                    request.SetTargetAppKey(info.TargetAppKey);
                    var tmpResult = RequestUtility.QmExecuteSessionKey(request, synchRequest.BranchId, synchRequest.BillId, info);
                    // Only code "1" counts as success; otherwise code, message and sub-message are
                    // joined with semicolons into the error text.
                    if (tmpResult.Code == "1")
                    {
                        result.IsSuccess = true;
                        result.errorDesc = "同步成功";
                    }
                    else
                    {
                        result.IsSuccess = false;
                        result.errorDesc = tmpResult.Code + ";" + tmpResult.Message + ";" + tmpResult.SubMessage;
                    }
                    return result;
                }
                else
                {
                    // The request carries two groups. The first holds flagged lines with qh = 1
                    // and no shipping location. The second holds the remaining lines with qh = 0
                    // and fhck set to a shipping location.
                    ECApi.Pritalia.Entities.Request.OrderData.OrderSplitInterfaceRequest sp_req = new ECApi.Pritalia.Entities.Request.OrderData.OrderSplitInterfaceRequest();
                    sp_req.billId = synchRequest.BillId;
                    sp_req.BranchId = synchRequest.BranchId;
                    sp_req.order_sn = ManualNo;
                    sp_req.order_goods = new List<OrderSplit>();
                    OrderSplit split_item = new OrderSplit();
                    split_item.split_list = new List<SplitDetailItem>();

                    foreach (DataRow dr in drStock)
                    {
                        string SkuCode = DataConverter.ToString(dr["SkuCode"]);
                        int Quantity = DataConverter.ToInt(dr["Quantity"]);

                        SplitDetailItem d_item = new SplitDetailItem();
                        d_item.sku = SkuCode;
                        d_item.qh = 1;
                        d_item.num = Quantity;
                        split_item.split_list.Add(d_item);
                    }

                    sp_req.order_goods.Add(split_item);

                    drStock = dtItem.Select("IsOutStock = 0");

                    OrderSplit split_not_item = new OrderSplit();
                    // The customer send code is preferred; the warehouse send code is used only
                    // when the customer code is blank.
                    if (string.IsNullOrWhiteSpace(gyCustCode_SendCode))
                        split_not_item.fhck = gyWareCode_SendCode;
                    else
                        split_not_item.fhck = gyCustCode_SendCode;

                    split_not_item.split_list = new List<SplitDetailItem>();

                    foreach (DataRow dr in drStock)
                    {
                        string SkuCode = DataConverter.ToString(dr["SkuCode"]);
                        int Quantity = DataConverter.ToInt(dr["Quantity"]);

                        SplitDetailItem d_item = new SplitDetailItem();
                        d_item.sku = SkuCode;
                        d_item.qh = 0;
                        d_item.num = Quantity;
                        split_not_item.split_list.Add(d_item);
                    }
                    sp_req.order_goods.Add(split_not_item);

                    // The split post's result replaces the local one and is returned as is.
                    result = RequestUtility.PostGetJson(sp_req);
                }

            }
            catch (Exception ex)
            {
                // Failures here, including a missing goods table hitting Select, become a failed
                // result with the exception message and are written to the log.
                result.IsSuccess = false;
                result.errorDesc = ex.Message;
                ComradeSoft.Common.Log.Instance.WriteLog("网售发货取消", ex);
            }
            return result;
        }
    }
}
