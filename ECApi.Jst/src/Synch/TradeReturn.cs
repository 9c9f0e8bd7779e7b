/*
 * Downloads return records from the order platform, either through its JSON API (Download) or
 * through a Qimen request (QimenDownload), and turns each one into a local return bill through
 * CreadeDownloadBill. A GYAPIBillDownloadLog row keyed by ModuleId TradeReturn and the record's
 * as_id tracks each record, so one already marked successful is skipped and a failed one is tried
 * again on a later download. When outer_as_id names an existing ECReturn the record is only linked
 * to it; otherwise CreadeGYAPIElectricityReturn inserts a GYAPIElectricityReturn with its items.
 * Each download returns a table of yBillId, billType and billId rows plus HasNext.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.Entity;
using ECApi.Base.SqlEntity;
using ECApi.Jst.Entities.Request.Order;
using ECApi.Jst.Entities.Response.Order;
using ECApi.Jst.Utilities;
using Newtonsoft.Json;
using QimenCloud.Api;
using QimenCloud.Api.scenea1q40taq0j.Request;
using QimenCloud.Api.scenea1q40taq0j.Response;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ECApi.Jst.Synch
{
    public partial class TradeReturn : ISynch, ICreadeDownloadBill, IQiMenSynch
    {

        /// <summary>
        /// Turns one return record into a local bill and reports it in a one-row BillData table.
        /// The record comes from objData when set, else from objJson, and a record without as_id
        /// fails before any keyed log row is touched. Exceptions from the lookups or the bill
        /// insert are caught and reported in errorDesc. Once the record is parsed, they are also
        /// written to its log row with IsSuccee false, so the next download tries again.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            DataTable resultBill = new DataTable();
            resultBill.Columns.Add("yBillId", typeof(long));
            resultBill.Columns.Add("billType", typeof(string));
            resultBill.Columns.Add("billId", typeof(string));

            SQLHelper Helper = new SQLHelper();
            SynchResult result = new SynchResult();
            RefundSingleQueryResponseItem refundSingleQueryData = null;
            try
            {
                // objData must be a RefundSingleQueryResponseItem; any other type becomes null
                // through the as cast and ends in the parse-failure branch below.
                if (billData.objData != null)
                    refundSingleQueryData = billData.objData as RefundSingleQueryResponseItem;
                else
                    refundSingleQueryData = JsonConvert.DeserializeObject<ECApi.Jst.Entities.Response.Order.RefundSingleQueryResponseItem>(billData.objJson);

                //去掉无效字段
                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(refundSingleQueryData);

                // Without a record or an as_id there is no key for the log. So when the caller
                // gave no ModuleCode, the raw JSON is logged under a timestamp code instead, and
                // the call fails.
                if (refundSingleQueryData == null || string.IsNullOrWhiteSpace(refundSingleQueryData.as_id))
                {
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog entity = new GYAPIBillDownloadLog();
                        entity.ModuleId = "TradeReturn";
                        entity.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        entity.ModuleBody = billData.objJson;
                        entity.DownloadTime = DateTime.Now;
                        entity.PlatformType = EcPlatformType.淘宝.ToString();

                        EntityHelper.InsertByEntity(entity);
                    }

                    result.IsSuccess = false;
                    result.errorDesc = "数据解析失败";
                    return result;
                }

                //下载记录日志
                GYAPIBillDownloadLog entityDownLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                        new
                        {
                            ModuleId = "TradeReturn",
                            ModuleCode = refundSingleQueryData.as_id
                        });

                // The first download of an as_id creates its log row here, before the updates
                // further down that select the row by ModuleId and ModuleCode.
                if (entityDownLog == null)
                {
                    entityDownLog = new GYAPIBillDownloadLog();
                    entityDownLog.ModuleId = "TradeReturn";
                    entityDownLog.ModuleCode = refundSingleQueryData.as_id;
                    entityDownLog.ModuleBody = billData.objJson;
                    entityDownLog.DownloadTime = DateTime.Now;
                    entityDownLog.PlatformType = EcPlatformType.淘宝.ToString();

                    EntityHelper.InsertByEntity(entityDownLog);
                }

                //无需重复操作
                if (entityDownLog.IsSuccee)
                {
                    // A record already handled returns success with no BillData, so the download
                    // loops add no row for it.
                    result.IsSuccess = true;
                    result.errorDesc = "单据已操作";
                    return result;
                }

                // A non-empty outer_as_id is looked up as an ERP ReturnId. Only when such a return
                // exists is the record linked to it instead of creating a new bill.
                bool isHPOS = !string.IsNullOrWhiteSpace(refundSingleQueryData.outer_as_id);
                if (isHPOS)
                {
                    //找到ERP退货单据直接返回接收，不重复产生电商退货单
                    ECApi.Base.SqlEntity.ECReturn erpReturnBill = EntityHelper.GetEntityByWhere_NoLock<ECApi.Base.SqlEntity.ECReturn>("WHERE ReturnId = @ReturnId",
                           new
                           {
                               ReturnId = refundSingleQueryData.outer_as_id.ToString()
                           });

                    if (erpReturnBill != null)
                    {
                        //更新本地退货单信息    
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(
                        new
                        {
                            IsSuccee = true,
                            BillType = "ECReturn",
                            BillSummary = "网售退货单",
                            BillId = erpReturnBill.ReturnId,
                            ExceptionMsg = "单据已生成，未审结"
                        },
                        "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                        new
                        {
                            ModuleId = "TradeReturn",
                            ModuleCode = refundSingleQueryData.as_id.ToString()
                        });

                        // yBillId holds the as_id and billId the ERP ReturnId, so callers can tell
                        // which local bill covers the record.
                        resultBill.Rows.Add(new object[] { refundSingleQueryData.as_id.ToString(), "ECReturn", erpReturnBill.ReturnId });

                        result.IsSuccess = true;
                        result.errorDesc = "已找到退货单据";
                        result.AddDatas(new { BillData = resultBill });
                        return result;
                    }
                }

                //创建电商订单,异常跳出
                CreadeGYAPIElectricityReturn(refundSingleQueryData);

                //更新本地下载信息    
                EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(
                new
                {
                    IsSuccee = true,
                    BillType = "GYAPIElectricityReturn",
                    BillSummary = "电商退货单",
                    BillId = refundSingleQueryData.as_id.ToString(),
                    ExceptionMsg = ""
                },
                "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                new
                {
                    ModuleId = "TradeReturn",
                    ModuleCode = refundSingleQueryData.as_id.ToString()
                });

                // The log update above runs only after the insert returned, because a throwing
                // insert jumps straight to the catch block. On this path yBillId and billId both
                // carry the as_id, which is also the code of the inserted GYAPIElectricityReturn.
                resultBill.Rows.Add(new object[] { refundSingleQueryData.as_id.ToString(), "GYAPIElectricityReturn", refundSingleQueryData.as_id.ToString() });

                result.IsSuccess = true;
                result.errorDesc = "已生成电商退货单";
                result.AddDatas(new { BillData = resultBill });
                return result;
            }
            catch (Exception ex)
            {
                // errorDesc carries the exception message to the caller, which records it as an
                // ErrorBill row.
                result.IsSuccess = false;
                result.errorDesc = ex.Message;

                // When parsing itself failed there is no as_id to key the log on, so only the
                // result reports the error.
                if (refundSingleQueryData != null)
                {
                    //更新本地下载信息    
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(
                            new
                            {
                                IsSuccee = false,
                                ExceptionMsg = ex.Message
                            },
                            "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode",
                            new
                            {
                                ModuleId = "TradeReturn",
                                ModuleCode = refundSingleQueryData.as_id.ToString()
                            });
                }
                return result;
            }
        }

        /// <summary>
        /// Queries one page of returns using the optional filters in synchDownload and feeds each
        /// qualifying record to CreadeDownloadBill, collecting the rows it reports. Unlike the shop
        /// and warehouse downloads, the page size is sent unchanged.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            DataTable resultBill = new DataTable();
            resultBill.Columns.Add("yBillId", typeof(long));
            resultBill.Columns.Add("billType", typeof(string));
            resultBill.Columns.Add("billId", typeof(string));

            RefundSingleQueryRequest refundSingleQueryRequest = new RefundSingleQueryRequest();
            refundSingleQueryRequest.BranchId = synchDownload.BranchId;
            refundSingleQueryRequest.page_index = synchDownload.PageIndex;
            refundSingleQueryRequest.page_size = synchDownload.PageSize;

            if (synchDownload.ContainsKey("BeginModifiedTime"))
                refundSingleQueryRequest.modified_begin = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                refundSingleQueryRequest.modified_end = synchDownload.GetWhereItem_Date("EndModifiedTime");
            // BillId and VipNo may list several values separated by commas, so "A1,A2" becomes two
            // so_ids.
            if (synchDownload.ContainsKey("BillId"))
                refundSingleQueryRequest.so_ids = synchDownload.GetWhereItem_String("BillId").Split(',').ToList();
            if (synchDownload.ContainsKey("VipNo"))
                refundSingleQueryRequest.shop_buyer_ids = synchDownload.GetWhereItem_String("VipNo").Split(new char[] { ',' }).ToList();
            if (synchDownload.ContainsKey("CustomerCode"))
                refundSingleQueryRequest.shop_id = synchDownload.GetWhereItem_String("CustomerCode");

            SynchResult synchResult = new SynchResult();
            RefundSingleQueryResponse response = RequestUtility.PostGetJson<RefundSingleQueryResponse>(refundSingleQueryRequest);
            // A non-zero code fails the whole page with the platform's code and message, and no
            // records are processed.
            if (response.code != 0)
            {
                synchResult.IsSuccess = false;
                synchResult.errorCode = response.code.ToString();
                synchResult.errorDesc = response.msg;
                return synchResult;
            }
            else
            {
                synchResult.IsSuccess = true;
                // An empty page is a success without BillData or HasNext.
                if (response.datas == null || response.datas.Count == 0)
                    return synchResult;

                foreach (RefundSingleQueryResponseItem refundSingleQueryData in response.datas)
                {
                    //经销商下载确认退货
                    if (refundSingleQueryData.status == "Confirmed" && refundSingleQueryData.type == "普通退货")
                    {
                        // Only records with status Confirmed and the type value checked above
                        // reach this point; others are skipped without a row. The record is passed
                        // both as an object and as JSON, so CreadeDownloadBill needs no parse and
                        // its log keeps the body.
                        DBillData billData = new DBillData();
                        billData.BranchId = synchDownload.BranchId;
                        billData.objData = refundSingleQueryData;
                        billData.objJson = JsonConvert.SerializeObject(refundSingleQueryData);

                        SynchResult result = CreadeDownloadBill(billData);
                        if (result.IsSuccess)
                        {
                            // A record CreadeDownloadBill reports as already handled carries no
                            // BillData, so nothing is copied for it.
                            DataTable itemDatas = result.GetData<DataTable>("BillData");
                            if (itemDatas != null && itemDatas.Rows.Count > 0)
                            {
                                foreach (DataRow itemRow in itemDatas.Rows)
                                {
                                    resultBill.Rows.Add(new object[] { itemRow["yBillId"], itemRow["billType"], itemRow["billId"] });
                                }
                            }
                        }
                        else
                        {
                            // Failures do not stop the page: each one becomes an ErrorBill row
                            // with the as_id, and the error text goes in billId.
                            resultBill.Rows.Add(new object[] { refundSingleQueryData.as_id, "ErrorBill", result.errorDesc });
                        }
                    }
                }
                synchResult.AddDatas(new { HasNext = response.has_next, BillData = resultBill });
                return synchResult;
            }
        }

        /// <summary>
        /// Builds and inserts an ErpReceipt for a return bill from the record's warehouse and SKU
        /// lines. It returns the new ReceiptId and passes the receipt type out through BillType. It
        /// throws before anything is inserted when the warehouse (matched by GyCode against wh_id)
        /// or any SKU has no local mapping.
        /// </summary>
        private string CreadeReceipt(RefundSingleQueryResponseItem refundSingleQueryData,ErpReturn returnBill,out int BillType)
        {
            #region 获取仓库信息
            GYAPIWarehouse gYAPIWarehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", refundSingleQueryData.wh_id);
            if (gYAPIWarehouse == null)
                throw new Exception("找不到对应的仓库单位:" + refundSingleQueryData.wh_id);
            #endregion

            // The customer's account type picks both the receipt type and the approval workflow
            // below.
            string accountType = ECApiUtils.GetAccountType(returnBill.CustomerId);

            //创建入库单
            //明细数据
            List<RefundSingleQuerySkuItem> skuItems = refundSingleQueryData.items;
            // All SKU ids are fetched in one query, and each line is then matched against this
            // table by GYSku_code.
            string skuCodeStr = skuItems.Comrade_Join<RefundSingleQuerySkuItem>("sku_id", ",",true);
            DataTable skuItemInfos = ECApiUtils.GetGoodsInfoBySkus(skuCodeStr);

            // The receipt number is drawn before any line is built, because line ids are derived
            // from it and the row index.
            string ReceiptId = SingletonUtils.GetInstance().GetNo("ErpReceipt", returnBill.BranchId);
            ErpReceipt tempReceipt = new ErpReceipt()
            {
                ReceiptId = ReceiptId,
                ManualNo = refundSingleQueryData.as_id.ToString(),
                WarehouseId = gYAPIWarehouse.WarehouseId,
                ReceiptDate = returnBill.ReturnDate,
                BillSource = "电商",
                CustomerId = returnBill.CustomerId,
                ReturnId = returnBill.ReturnID,
                Remark = DataConverter.ToString(returnBill.Remark),
                BranchId = returnBill.BranchId,
                CodingCode = "StartNode1",
                CodingCodeText = "未提交",
                CreateTime = DateTime.Now,
                CreateUserName = "聚水潭下载",
                UpdateTime = DateTime.Now,
                UpdateUserName = "聚水潭下载"
            };

            // One account type value selects the shop-return type and workflow; every other value,
            // empty included, selects the channel-return ones.
            if(accountType == "自营")
            {
                tempReceipt.Type = (int)ErpReceiptBillType.店铺退货;
                tempReceipt.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("收店铺退货单审核", returnBill.BranchId).WorkflowId;
            }
            else
            {
                tempReceipt.Type = (int)ErpReceiptBillType.渠道退货;
                tempReceipt.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("收渠道退货单审核", returnBill.BranchId).WorkflowId;
            }

            List<ErpReceiptGoods> receiptGoods = new List<ErpReceiptGoods>();
            ErpReceiptGoods goodsTemp;

            int RowIndex = 1;
            foreach (RefundSingleQuerySkuItem item in skuItems)
            {
                // Single quotes in the SKU id are doubled so the id stays inside the quoted
                // DataTable filter literal, and a null id searches for an empty code. When several
                // rows match, the first one is used.
                DataRow[] JstskuItemInfos = skuItemInfos.Select("GYSku_code = '" + (item.sku_id ?? string.Empty).Replace("'", "''") + "'");
                if (JstskuItemInfos == null || JstskuItemInfos.Length == 0)
                    throw new Exception("找不到Sku：" + item.sku_id + "，对应商品信息");

                DataRow skuInfo = JstskuItemInfos[0];
                long GoodsId = DataConverter.ToLong(skuInfo["GoodsId"], 0);
                long ColorId = DataConverter.ToLong(skuInfo["ColorId"], 0);
                long SizeId = DataConverter.ToLong(skuInfo["SizeId"], 0);
                long SpecId = DataConverter.ToLong(skuInfo["SpecId"], 0);

                goodsTemp = skuInfo.Comrade_ToObject<ErpReceiptGoods>();
                goodsTemp.Quantity = DataConverter.ToDecimal(item.qty);

                // Lines are merged by GoodsId. Two SKUs of the same goods with quantities 2 and 3
                // produce one receipt line of 5 carrying the first SKU's price, plus one detail
                // per SKU.
                ErpReceiptGoods joinGoods = receiptGoods.Find(p => p.GoodsId == goodsTemp.GoodsId);
                if (joinGoods == null)
                {
                    // Only new lines consume a row index, so line ids stay consecutive even when
                    // SKUs merge.
                    goodsTemp.ReceiptGoodsId = ECApiUtils.GetBillGoodsId(ReceiptId, RowIndex);
                    goodsTemp.Price = DataConverter.ToDecimal(item.price);
                    goodsTemp.ReturnId = returnBill.ReturnID;
                    // Discount is the return price over the list price, so 80 / 100 = 0.8; a zero
                    // UnitPrice gives 0 instead of a division by zero.
                    if (goodsTemp.UnitPrice == 0)
                        goodsTemp.Discount = 0;
                    else
                        goodsTemp.Discount = goodsTemp.Price / goodsTemp.UnitPrice;
                    goodsTemp.GoodsDetails = new List<ErpReceiptGoodsDetail>();
                    RowIndex++;
                    receiptGoods.Add(goodsTemp);
                }
                else
                {
                    joinGoods.Quantity = goodsTemp.Quantity + joinGoods.Quantity;
                    goodsTemp = joinGoods;
                }

                //明细表
                ErpReceiptGoodsDetail goodsDetailTemp = skuInfo.Comrade_ToObject<ErpReceiptGoodsDetail>();
                goodsDetailTemp.Quantity = DataConverter.ToDecimal(item.qty);
                // The detail points at the line it ended up in, which for a merged SKU is the
                // existing line.
                goodsDetailTemp.ReceiptGoodsId = goodsTemp.ReceiptGoodsId;

                goodsTemp.GoodsDetails.Add(goodsDetailTemp);
            }

            tempReceipt.Goodss = receiptGoods;

            //创建单据
            EntityHelper.InsertByEntity(tempReceipt, true);

            // BillType is assigned only after the insert returned; a failed insert hands the
            // caller the exception instead.
            BillType = DataConverter.ToInt(tempReceipt.Type);
            return ReceiptId;
        }

        /// <summary>
        /// Inserts a GYAPIElectricityReturn whose code is the record's as_id, with one item per
        /// returned SKU, and returns that code. A missing warehouse mapping throws before the
        /// insert, and CreadeDownloadBill turns that into a failed log row.
        /// </summary>
        private  string CreadeGYAPIElectricityReturn(RefundSingleQueryResponseItem refundSingleQueryData)
        {
            string  warehouseInCode = "";
            //如果没有标准的WmsCoId需要从仓库映射查询
            if (string.IsNullOrWhiteSpace(refundSingleQueryData.wms_co_id))
            {
                // With no wms_co_id, the warehouse is found by name in GYAPIWarehouse and its
                // GYCode is used as is.
                GYAPIWarehouse gyWarehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyName", refundSingleQueryData.warehouse);
                if (gyWarehouse == null)
                    throw new Exception("找不到对应的仓库单位:" + refundSingleQueryData.warehouse);

                warehouseInCode = gyWarehouse.GYCode;
            }

            //入伙退货单
            GYAPIElectricityReturn ecReturn = new GYAPIElectricityReturn();
            ecReturn.code = refundSingleQueryData.as_id.ToString();
            // Missing dates fall back in a chain: create_date is modified or now, approve_date
            // copies it, and receive_date is confirm_date or else create_date.
            ecReturn.create_date = refundSingleQueryData.modified ?? DateTime.Now;
            ecReturn.approve_date = ecReturn.create_date;
            ecReturn.receive_date = refundSingleQueryData.confirm_date ?? ecReturn.create_date;
            ecReturn.platform_code = refundSingleQueryData.outer_as_id;
            ecReturn.express_code = refundSingleQueryData.logistics_company;
            ecReturn.express_num = refundSingleQueryData.l_id;
            ecReturn.shop_code = refundSingleQueryData.shop_id.ToString();
            // Otherwise the code is composed as wms_co_id, an underscore and wh_id, so 12 and 2
            // give 12_2, the same form the warehouse download produces.
            ecReturn.warehousein_code = string.IsNullOrWhiteSpace(warehouseInCode) ? refundSingleQueryData.wms_co_id + "_" + refundSingleQueryData.wh_id : warehouseInCode;
            ecReturn.TradeFrom = "聚水潭";
            ecReturn.PlatformType = "聚水潭";

            List<GYAPIElectricityReturnItem> ecReturnItems = new List<GYAPIElectricityReturnItem>();
            foreach (RefundSingleQuerySkuItem item in refundSingleQueryData.items)
            {
                GYAPIElectricityReturnItem returnItem = new GYAPIElectricityReturnItem();
                returnItem.code = ecReturn.code;
                returnItem.sku_code = item.sku_id;
                // item_code is left empty, while both sku_code and item_sku_id carry the SKU id.
                returnItem.item_code = "";
                // qty is the return's qty and real_in its r_qty, the amount received so far. amount
                // is the integer quantity times price, for example 2 × 49.5 = 99.0.
                returnItem.qty = DataConverter.ToInt(item.qty);
                returnItem.real_in = DataConverter.ToInt(item.r_qty);
                returnItem.price = DataConverter.ToDecimal(item.price);
                returnItem.item_sku_id = item.sku_id;
                returnItem.amount = returnItem.qty * returnItem.price;

                ecReturnItems.Add(returnItem);
            }
            ecReturn.Details = ecReturnItems;

            EntityHelper.InsertByEntity(ecReturn, true);
            return refundSingleQueryData.as_id.ToString(); ;
        }

        /// <summary>
        /// Follows the same flow as Download but through a Qimen request configured per branch; a
        /// branch without API info or a URL returns success with no data. Unlike Download, every
        /// record in the page is passed to CreadeDownloadBill regardless of status or type.
        /// </summary>
        public SynchResult QimenDownload(SynchDownload synchDownload)
        {
            DataTable resultBill = new DataTable();
            resultBill.Columns.Add("yBillId", typeof(string));
            resultBill.Columns.Add("billType", typeof(string));
            resultBill.Columns.Add("billId", typeof(string));

            #region 构建请求参数
            JushuitanRefundListQueryRequest request = new JushuitanRefundListQueryRequest();
            request.PageIndex = synchDownload.PageIndex;
            request.PageSize = synchDownload.PageSize;

            // When the date keys are present their values must be set, because Value is read and
            // formatted as yyyy-MM-dd HH:mm:ss.
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                request.StartTime = synchDownload.GetWhereItem_Date("BeginModifiedTime").Value.ToString("yyyy-MM-dd HH:mm:ss");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                request.EndTime = synchDownload.GetWhereItem_Date("EndModifiedTime").Value.ToString("yyyy-MM-dd HH:mm:ss");
            if (synchDownload.ContainsKey("CustomerCode"))
                request.ShopId = synchDownload.GetWhereItem_Long("CustomerCode");
            if (synchDownload.ContainsKey("BillId"))
                request.SoIds = synchDownload.GetWhereItem_String("BillId").Split(new char[] { ',' }).ToList();
            #endregion

            SynchResult synchResult = new SynchResult();

            QimenApiInfo qimenApiInfo = ECApiUtils.GetTaobaoApiInfo(synchDownload.BranchId);
            if (qimenApiInfo == null || string.IsNullOrWhiteSpace(qimenApiInfo.Url))
            {
                synchResult.IsSuccess = true;
                return synchResult;
            }
            // The target customer id and app key come from the branch's API info and are put on
            // the request before QmExecute sends it.
            request.CustomerId = qimenApiInfo.CustomerId;
            request.SetTargetAppKey(qimenApiInfo.TargetAppKey);

            JushuitanRefundListQueryResponse response = QimenUtility.QmExecute(request, synchDownload.BranchId, "",qimenApiInfo);
            // Success here is the string code "1". On failure SubMessage is preferred, with
            // Message as the fallback.
            if (response.Code != "1")
            {
                synchResult.IsSuccess = false;
                synchResult.errorCode = response.Code;
                synchResult.errorDesc = string.IsNullOrWhiteSpace(response.SubMessage) ? response.Message : response.SubMessage;
                return synchResult;
            }

            // The response message is kept in subErrorDesc even on success.
            synchResult.subErrorDesc = response.Message;
            synchResult.IsSuccess = true;

            // An empty page, whether Datas is null or DataCount is zero, is a success without
            // BillData.
            if (response.Datas == null || response.DataCount == 0)
            {
                return synchResult;
            }

            foreach (var refundDomain in response.Datas)
            {
                //数据转换
                RefundSingleQueryResponseItem returnItem = QmToItem(refundDomain);

                // Each record is mapped to the same shape as a direct download and serialised, so
                // CreadeDownloadBill and its log treat both sources alike.
                DBillData billData = new DBillData();
                billData.BranchId = synchDownload.BranchId;
                billData.objData = returnItem;
                billData.objJson = JsonConvert.SerializeObject(returnItem);

                SynchResult result = CreadeDownloadBill(billData);
                if (result.IsSuccess)
                {
                    DataTable itemDatas = result.GetData<DataTable>("BillData");
                    if (itemDatas != null && itemDatas.Rows.Count > 0)
                    {
                        foreach (DataRow itemRow in itemDatas.Rows)
                        {
                            resultBill.Rows.Add(new object[] { itemRow["yBillId"], itemRow["billType"], itemRow["billId"] });
                        }
                    }
                }
                else
                {
                    // Failed rows here carry OId rather than the as_id that Download uses, and
                    // yBillId is a string column in this table.
                    resultBill.Rows.Add(new object[] { refundDomain.OId, "ErrorBill", result.errorDesc });
                }
            }

            synchResult.AddDatas(new { HasNext = response.HasNext, BillData = resultBill });
            return synchResult;
        }

        /// <summary>
        /// Maps one Qimen refund record and its items onto RefundSingleQueryResponseItem,
        /// converting numbers and dates through DataConverter and ids to strings.
        /// </summary>
        private RefundSingleQueryResponseItem QmToItem(JushuitanRefundListQueryResponse.DatasDomain refundDomain)
        {
            RefundSingleQueryResponseItem returnItem = new RefundSingleQueryResponseItem();
            returnItem.o_id = refundDomain.OId ;
            returnItem.so_id = refundDomain.SoId ;
            returnItem.shop_status = refundDomain.ShopStatus ;
            returnItem.refund = DataConverter.ToDecimal(refundDomain.Refund) ;
            // as_date uses ToDateNoNull while confirm_date, created and modified use ToDate;
            // created is also taken from AsDate.
            returnItem.as_date = DataConverter.ToDateNoNull(refundDomain.AsDate) ;
            returnItem.as_id = refundDomain.AsId.ToString() ;
            returnItem.confirm_date = DataConverter.ToDate(refundDomain.ConfirmDate) ;
            returnItem.created = DataConverter.ToDate(refundDomain.AsDate) ;
            returnItem.status = refundDomain.Status ;
            returnItem.remark = refundDomain.Remark ;
            returnItem.shop_buyer_id = refundDomain.ShopBuyerId ;
            returnItem.shop_id = DataConverter.ToInt(refundDomain.ShopId) ;
            returnItem.wh_id = refundDomain.WhId.ToString() ;
            returnItem.wms_co_id = refundDomain.WmsCoId .ToString();
            returnItem.refund = DataConverter.ToDecimal(refundDomain.Refund) ;
            returnItem.type = refundDomain.Type ;
            returnItem.warehouse = refundDomain.Warehouse ;
            returnItem.freight = refundDomain.Freight ;
            returnItem.modified = DataConverter.ToDate(refundDomain.Modified) ;
            returnItem.l_id = refundDomain.LId ;
            returnItem.logistics_company = refundDomain.LogisticsCompany ;
            returnItem.drp_co_id_from = refundDomain.DrpCoIdFrom ;
            // good_status receives the record's Status, the same value as status.
            returnItem.good_status = refundDomain.Status;

            returnItem.items = new List<RefundSingleQuerySkuItem>();

            foreach (JushuitanRefundListQueryResponse.ItemsDomain item in refundDomain.Items)
            {
                RefundSingleQuerySkuItem skuItem = new RefundSingleQuerySkuItem();
                skuItem.sku_id = item.SkuId ;
                skuItem.qty = DataConverter.ToInt(item.Qty) ;
                skuItem.r_qty = DataConverter.ToInt(item.RQty) ;
                skuItem.price = DataConverter.ToDecimal(item.Price) ;
                skuItem.name = item.Name ;
                skuItem.type = item.Type ;
                skuItem.amount = DataConverter.ToDecimal(item.Amount) ;
                skuItem.asi_id = item.AsiId ;
                // Each SKU's as_id receives AsiId, the same value as asi_id.
                skuItem.as_id = item.AsiId;
                skuItem.properties_value = item.PropertiesValue ;


                returnItem.items.Add(skuItem);
            }

            return returnItem;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new System.NotSupportedException();
        }
    }
}
