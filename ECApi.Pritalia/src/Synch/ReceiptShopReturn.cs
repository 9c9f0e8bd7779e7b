/*
 * Moves wholesale return bills between the remote platform and local receipts in both directions.
 * Download fetches one page of platform return bills and hands each bill to CreadeDownloadBill.
 * That method parses the bill, finds or creates its GYAPIBillDownloadLog row, and skips bills
 * already handled or already present as an ErpReceipt. Otherwise it calls CreadeReceipt to build
 * and insert the receipt with its goods and detail lines. Upload goes the other way, turning a
 * local receipt's main and goods tables into one add request and returning the platform response.
 */
using ComradeSoft.Common;
using ComradeSoft.SqlClient;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Pritalia.Entities.Request;
using ECApi.Pritalia.Entities.Request.OrderData;
using ECApi.Pritalia.Entities.Request.StockData;
using ECApi.Pritalia.Entities.Response.StockData;
using ECApi.Pritalia.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ECApi.Pritalia.Synch
{
    public class ReceiptShopReturn : ISynch, ICreadeDownloadBill
    {
        /// <summary>
        /// Returns success with a one-row BillData table (source bill number, bill type, new
        /// receipt id) when a receipt is created. Returns success without BillData when the bill
        /// was already handled. Any exception is caught here and turned into a failed result with
        /// errorDesc.
        /// </summary>
        public SynchResult CreadeDownloadBill(DBillData billData)
        {
            DataTable dtBillData = new DataTable();
            dtBillData.Columns.Add("yBillId", typeof(string));
            dtBillData.Columns.Add("billType", typeof(string));
            dtBillData.Columns.Add("billId", typeof(string));
            
            SynchResult synchResult = new SynchResult();
            PfthdListItem pfthdListItem = null;
            try
            {
                //step0.解析实体
                if (billData.objData != null)
                    pfthdListItem = billData.objData as PfthdListItem;
                else
                    pfthdListItem = JsonConvert.DeserializeObject<PfthdListItem>(billData.objJson);

                if (string.IsNullOrWhiteSpace(billData.objJson))
                    billData.objJson = JsonConvert.SerializeObject(pfthdListItem);

                // Without a bill number there is no log key. When the caller supplies no
                // ModuleCode, a standalone log row keyed by a timestamp keeps the unparsed body.
                if (pfthdListItem == null || pfthdListItem.djbh == null)
                {
                    //下载记录
                    if (string.IsNullOrWhiteSpace(billData.ModuleCode))
                    {
                        GYAPIBillDownloadLog downloadLog1 = new GYAPIBillDownloadLog();
                        downloadLog1.ModuleId = "ReceiptShopReturn";
                        downloadLog1.ModuleCode = DateTime.Now.ToString("yyyyMMddHHmmsss");
                        downloadLog1.ModuleBody = billData.objJson;
                        downloadLog1.DownloadTime = DateTime.Now;
                        downloadLog1.PlatformType = EcPlatformType.百胜E3.ToString();
                        EntityHelper.InsertByEntity(downloadLog1);
                    }
                    synchResult.IsSuccess = false;
                    synchResult.errorDesc = "数据解析失败";
                    return synchResult;
                }
                //完善下载记录
                GYAPIBillDownloadLog downloadLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptShopReturn", ModuleCode = pfthdListItem.djbh });
                if (downloadLog == null)
                {
                    downloadLog = new GYAPIBillDownloadLog();
                    downloadLog.ModuleId = "ReceiptShopReturn";
                    downloadLog.ModuleCode = pfthdListItem.djbh;
                    downloadLog.ModuleBody = billData.objJson;
                    downloadLog.DownloadTime = DateTime.Now;
                    downloadLog.PlatformType = EcPlatformType.百胜E3.ToString();
                    EntityHelper.InsertByEntity(downloadLog);

                }
                //单据是否已操作成功返回
                if (downloadLog.IsSuccee == true)
                {
                    synchResult.code = pfthdListItem.djbh;
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已操作";
                    return synchResult;
                }

                //检查收货单据是否已经生成
                ErpReceipt erpReceipt = EntityHelper.GetEntityByWhere_NoLock<ErpReceipt>("WHERE ManualNo = @ManualNo", new { ManualNo = pfthdListItem.djbh });
                if (erpReceipt != null)
                {
                    if (erpReceipt.Type == 4)
                    {
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpReceipt_4", BillSummary = "收店铺退货单", BillId = erpReceipt.ReceiptId }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptShopReturn", ModuleCode = pfthdListItem.djbh });
                    }
                    else if (erpReceipt.Type == 3)
                    {
                        EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpReceipt_3", BillSummary = "收渠道退货单", BillId = erpReceipt.ReceiptId }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptShopReturn", ModuleCode = pfthdListItem.djbh });
                    }
                    synchResult.IsSuccess = true;
                    synchResult.errorDesc = "单据已生成,请检查数据";
                    return synchResult;
                }

                // CreadeReceipt reports the receipt Type through billType. Any lookup failure
                // throws into the catch below before the receipt insert at its end.
                int billType = 0;
                var billNo = CreadeReceipt(pfthdListItem, billData.BranchId, out billType);
               
                // For example, Type 4 gives the row type "ErpReceipt4".
                dtBillData.Rows.Add(pfthdListItem.djbh, "ErpReceipt" + billType, billNo);
                
                String billIds = dtBillData.Comrade_Join("billId", ",");
                // The log stays IsSuccee false with a not-finished message. The next pass over the
                // same bill number stops at the ManualNo check above and marks it successful then.
                if (billType == 4)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpReceipt_4", BillSummary = "收店铺退货单", BillId = billIds,ExceptionMsg="单据已生成，未审结" }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptShopReturn", ModuleCode = pfthdListItem.djbh });
                }
                else if (billType == 3)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpReceipt_3", BillSummary = "收渠道退货单", BillId = billIds,ExceptionMsg="单据已生成，未审结" }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptShopReturn", ModuleCode = pfthdListItem.djbh });                    
                }

                synchResult.IsSuccess = true;
                synchResult.errorDesc = "操作成功";
                synchResult.AddDatas(new { BillData = dtBillData });
            }
            catch (Exception ex)
            {
                synchResult.IsSuccess = false;
                synchResult.errorDesc = ex.Message;
                // pfthdListItem is null when deserialization threw, leaving no bill number to
                // locate the log row.
                if (pfthdListItem != null)
                {
                    EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, ExceptionMsg = ex.Message }, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "ReceiptShopReturn", ModuleCode = pfthdListItem.djbh });
                }
            }
            return synchResult;
        }

        /// <summary>
        /// Builds and inserts one ErpReceipt from a platform return bill, returning the generated
        /// receipt id and passing its Type out through BillType. Each line is matched to local
        /// goods by GYSku_code, and lines of the same goods merge into one goods row that holds a
        /// detail per line.
        /// </summary>
        private string CreadeReceipt(PfthdListItem pfthdListItem, long BranchId,out int BillType)
        {

            // GyCode maps the platform customer and warehouse codes to local ids, and a missing
            // mapping aborts the bill with a message naming the code.
            GYAPICustomer customer = EntityHelper.GetEntityByField<GYAPICustomer>("GyCode", pfthdListItem.kh_code);
            GYAPIWarehouse warehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", pfthdListItem.ck_code);
            if (customer == null)
                throw new Exception("找不到对应的发货店铺：" + pfthdListItem.kh_code);
            if (warehouse == null)
                throw new Exception("找不到对应的发货仓库：" + pfthdListItem.ck_code);

            string accounttype = ECApiUtils.GetAccountType(customer.CustomerId);
            List<PfthdDetailItem> items = pfthdListItem.mx_list;

            string skus = items.Comrade_Join("sku", ",", true);
            DataTable dtGoodsInfo = ECApiUtils.GetGoodsInfoBySkus(skus);

            string receiptId = SingletonUtils.GetInstance().GetNo("ErpReceipt", BranchId);
            ErpReceipt receipt = new ErpReceipt();
            receipt.ReceiptId = receiptId;
            receipt.ManualNo = pfthdListItem.djbh;
            receipt.WarehouseId = warehouse.WarehouseId;
            // zdrq is read with .Value, so a bill without it throws InvalidOperationException,
            // which CreadeDownloadBill reports as a failed result.
            receipt.ReceiptDate = DataUtility.ToDateTime(pfthdListItem.zdrq.Value);
            receipt.CustomerId = customer.CustomerId;
            receipt.Remark = "E3批发退货单生成,通知单号：" + pfthdListItem.thtzd_djbh;
            receipt.BillSource = "电商";
            receipt.BranchId = BranchId;
            receipt.CodingCode = "StartNode1";
            receipt.CodingCodeText = "未提交";

            // Account type "自营" gives Type 4 with the shop-return audit workflow; any other value
            // gives Type 3 with the channel-return workflow.
            if (accounttype == "自营")
            {
                receipt.Type = 4;
                receipt.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("收店铺退货单审核", BranchId).WorkflowId;
            }
            else
            {
                receipt.Type = 3;
                receipt.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("收渠道退货单审核", BranchId).WorkflowId;
            }

            receipt.CreateTime = DateTime.Now;
            receipt.CreateUserName = "E3下载";
            receipt.UpdateTime = DateTime.Now;
            receipt.UpdateUserName = "E3下载";

            List<ErpReceiptGoods> receiptGoods = new List<ErpReceiptGoods>();
            int num = 1;
            foreach (PfthdDetailItem item in items)
            {

                // Doubling single quotes keeps the SKU a valid Select literal. Only the first
                // matching row is used, and an unmatched SKU throws before the receipt is
                // inserted.
                DataRow[] rows = dtGoodsInfo.Select("GYSku_code = '" + (item.sku ?? "").Replace("'", "''") + "'");
                if (rows == null || rows.Length == 0)
                    throw new Exception("找不到SKU" + item.sku + "对应商品信息");

                DataRow dr = rows[0];
                long goodsId = DataConverter.ToLong(dr["GoodsId"]);
                long colorId = DataConverter.ToLong(dr["ColorId"]);
                long sizeId = DataConverter.ToLong(dr["SizeId"]);
                long specId = DataConverter.ToLong(dr["SpecId"]);

                //货品处理
                ErpReceiptGoods goodsTemp = dr.Comrade_ToObject<ErpReceiptGoods>();
                goodsTemp.Quantity = DataConverter.ToDecimal(item.sl);

                // Lines merge by GoodsId, not by SKU. For example, goods 10 size M qty 2 and goods
                // 10 size L qty 3 give one goods row with quantity 5 and two details of 2 and 3.
                ErpReceiptGoods existingGoods = receiptGoods.Find(p => p.GoodsId == goodsTemp.GoodsId);

                if (existingGoods == null)
                {
                    // num advances only for new goods, numbering goods rows 1, 2, 3 in order of
                    // first appearance. Price and the discounts come from that first line alone.
                    goodsTemp.ReceiptGoodsId = ECApiUtils.GetBillGoodsId(receiptId, num);                   
                    goodsTemp.Price = DataConverter.ToDecimal(item.dj);



                    // For example, price 80 over UnitPrice 100 gives 0.8. A zero list price gives
                    // 0 instead of dividing by zero, and JDiscount follows the same rule.
                    if (goodsTemp.UnitPrice == 0)
                        goodsTemp.Discount = 0;
                    else
                        goodsTemp.Discount = goodsTemp.Price / goodsTemp.UnitPrice;

                    goodsTemp.JDiscount = goodsTemp.JUnitPrice == 0 ? 0 : goodsTemp.Price / goodsTemp.JUnitPrice;

                    goodsTemp.GoodsDetails = new List<ErpReceiptGoodsDetail>();

                    num++;
                    receiptGoods.Add(goodsTemp);
                }
                else
                {
                    existingGoods.Quantity = goodsTemp.Quantity + existingGoods.Quantity;
                    goodsTemp = existingGoods;
                }
                ErpReceiptGoodsDetail detailTemp = dr.Comrade_ToObject<ErpReceiptGoodsDetail>();
                detailTemp.Quantity = DataConverter.ToDecimal(item.sl);
                detailTemp.ReceiptGoodsId = goodsTemp.ReceiptGoodsId;
                goodsTemp.GoodsDetails.Add(detailTemp);

            }
            receipt.Goodss = receiptGoods;
            BillType = DataConverter.ToInt(receipt.Type);

            EntityHelper.InsertByEntity(receipt, true);
            return receiptId;

        }

        /// <summary>
        /// Fetches one page of return bills for a fixed customer code, filtered by the optional
        /// time range and bill number. Each bill goes through CreadeDownloadBill, and the result
        /// carries HashNext plus a BillData table of created receipts and failed bills.
        /// </summary>
        public SynchResult Download(SynchDownload synchDownload)
        {
            DataTable dtBillData = new DataTable();
            dtBillData.Columns.Add("yBillId", typeof(string));
            dtBillData.Columns.Add("billType", typeof(string));
            dtBillData.Columns.Add("billId", typeof(string));

            PfthdListGetRequest request = new PfthdListGetRequest();
            request.BranchId = synchDownload.BranchId;
            if (synchDownload.ContainsKey("BeginModifiedTime"))
                request.rq_start = synchDownload.GetWhereItem_Date("BeginModifiedTime");
            if (synchDownload.ContainsKey("EndModifiedTime"))
                request.rq_end = synchDownload.GetWhereItem_Date("EndModifiedTime");
            if (synchDownload.ContainsKey("BillId"))
                request.djbh = synchDownload.GetWhereItem_String("BillId");

            request.kh_code = "CGE082";           



            SynchResult synchResult = RequestUtility.PostGetJson(request);
            if (synchResult.IsSuccess)
            {
                PfthdListGetResponse response = synchResult.GetData<PfthdListGetResponse>();
                bool hasNext = true;
                // With pageSize 50 and 120 bills, page 2 gives 100, which is not above 120, so
                // hasNext stays true; page 3 gives 150, so it turns false.
                if (response.page.pageNo * response.page.pageSize > response.page.totalResult)
                    hasNext = false;
                foreach (PfthdListItem item in response.pfthdListGet)
                {
                    DBillData billData = new DBillData();
                    billData.BranchId = synchDownload.BranchId;
                    //处理通知单
                    billData.objData = item;
                    // A failing bill adds an ErrorBill row with its error text in the billId
                    // column, and the loop moves on to the next bill.
                    SynchResult theSynchResult = this.CreadeDownloadBill(billData);
                    if (theSynchResult.IsSuccess)
                    {
                        // Bills already handled or already received return success without
                        // BillData, so they add no row.
                        DataTable dtResult = theSynchResult.GetData<DataTable>("BillData");
                        if (dtResult != null && dtResult.Rows.Count > 0)
                        {
                            foreach (DataRow drItem in dtResult.Rows)
                            {
                                dtBillData.Rows.Add(drItem["yBillId"], drItem["billType"], drItem["billId"]);
                            }
                        }
                    }
                    else
                    {
                        dtBillData.Rows.Add(item.djbh, "ErrorBill", theSynchResult.errorDesc);
                    }
                }
                synchResult.AddDatas(new { HashNext = hasNext, BillData = dtBillData });
            }

            return synchResult;
        }

        /// <summary>
        /// Sends a local receipt to the platform as a wholesale return bill. A non-empty message
        /// from the main-table check becomes a failed result, and only the first main row is read.
        /// </summary>
        public SynchResult Upload(SynchUpload synchRequest)
        {
            DataTable dtMainData = synchRequest.GetData<DataTable>("MainData");
            string mainMsg = BillVerifyHelper.CheckMainInfo(dtMainData, "gyWareCode", "gyCustCode", "BillSource");
            if (!string.IsNullOrWhiteSpace(mainMsg))
            {
                SynchResult erroResult = new SynchResult();
                erroResult.IsSuccess = false;
                erroResult.errorDesc = mainMsg;
                return erroResult;
            }

            DataTable dtGoodsDetailData = synchRequest.GetData<DataTable>("GoodsDetailData");
            ECApiUtils.CheckGoodsInfo(dtGoodsDetailData);

            DataRow drMainInfo = dtMainData.Rows[0];
            
            //调用E3接口写入批发退货单
            PfthdAddRequest pfthdAdd = new PfthdAddRequest();
            // The local ReceiptId becomes the platform bill number, while ckCode, ghsCode, bz and
            // jgsd are fixed values.
            pfthdAdd.djbh = DataConverter.ToString(drMainInfo["ReceiptId"]);
            pfthdAdd.warehouseCode = DataConverter.ToString(drMainInfo["gyWareCode"]);
            pfthdAdd.khCode = DataConverter.ToString(drMainInfo["gyCustCode"]);
            pfthdAdd.rq = DataConverter.ToDate(drMainInfo["ReceiptDate"]);
            pfthdAdd.ckCode = "";
            pfthdAdd.ghsCode = "PfthdAdd";            
            pfthdAdd.bz = "收店铺退货推送";
            pfthdAdd.zdrq = DataConverter.ToDate(drMainInfo["CreateTime"]);
            pfthdAdd.zdr = DataConverter.ToString(drMainInfo["CreateUserName"]);
            pfthdAdd.jgsd = "";
            Dictionary<string, string> dicSku = new Dictionary<string, string>();
            dicSku.Add("SkuCode", "sku");
            dicSku.Add("Price", "dj");
            dicSku.Add("Quantity", "sl");
            pfthdAdd.sku = dtGoodsDetailData.Comrade_ToListObject<PfthdItemDetailItem>(dicSku);

            pfthdAdd.BranchId = synchRequest.BranchId;
            pfthdAdd.billId = synchRequest.BillId;

            // The platform response is returned unchanged, and nothing is written locally on
            // upload.
            return RequestUtility.PostGetJson(pfthdAdd);
        }
        
    }
 }
