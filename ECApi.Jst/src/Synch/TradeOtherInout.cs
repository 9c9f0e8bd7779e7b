/*
 * Turns other inbound/outbound documents fetched from the remote stock API into local bills.
 * Download posts a query for one page of confirmed items and calls CreadeDownloadBill for each
 * one. It collects a yBillId/billType/billId row for every bill that was created or found, or an
 * ErrorBill row that carries the error text. All per-item state is keyed on io_id: a
 * GYAPIBillDownloadLog row with ModuleId TradeOtherInout records progress, and an ErpReceipt or
 * ErpStockAdjust whose ManualNo equals io_id stops a second creation. Items whose so_id matches an
 * ErpReturn become receipts; all others become stock adjustments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ECApi.Base;
using ECApi.Jst.Entities.Request.Stock;
using ECApi.Jst.Entities.Response.Stock;
using ECApi.Jst.Entities;
using ECApi.Jst.Utilities;
using ComradeSoft.SqlClient;
using ComradeSoft.Common;
using ECApi.Base.SqlEntity;
using System.Data;

namespace ECApi.Jst.Synch
{
	/// <summary>
	/// Implements both sync interfaces, but Upload returns null, so only the download path produces
	/// data.
	/// </summary>
	public class TradeOtherInout : ISynch, ICreadeDownloadBill
    {
		/// <summary>
		/// Processes one item and returns a SynchResult whose BillData table lists the bill made or
		/// found for it. The steps run in a fixed order: parse, log lookup, the duplicate check on
		/// ErpReceipt, the duplicate check on ErpStockAdjust, then creation. Each duplicate check
		/// returns early, so a rerun with the same io_id does not create a second bill. Any
		/// exception becomes IsSuccess false with its message.
		/// </summary>
		public SynchResult CreadeDownloadBill(DBillData billData)
		{
			DataTable BillTable = new DataTable();
			BillTable.Columns.Add("yBillId", typeof(Int64));
			BillTable.Columns.Add("billType", typeof(string));
			BillTable.Columns.Add("billId", typeof(string));

			SQLHelper sqlHelper = new SQLHelper();
			SynchResult synchResult = new SynchResult();
			OtherInoutQueryResponseItem otherInoutQueryItem = null;
			GYAPIBillDownloadLog bizLog;
			ErpReceipt entBill;
			ErpStockAdjust entBillAdjust;
			ErpReturn returnBill;
			try
			{
				// objData is used when the caller already holds the parsed object, as Download
				// does; otherwise objJson is parsed. An objData of another type makes the as-cast
				// yield null, and the item is then rejected below.
				if (billData.objData != null)
					otherInoutQueryItem = billData.objData as OtherInoutQueryResponseItem;
				else otherInoutQueryItem = JsonConvert.DeserializeObject<OtherInoutQueryResponseItem>(billData.objJson);

				//判断原始数据是否为空，如果为空进行转码
				if (string.IsNullOrWhiteSpace(billData.objJson))
					billData.objJson = JsonConvert.SerializeObject(otherInoutQueryItem);

				// io_id 0 is treated as a parse failure because every later lookup and log key is
				// built from io_id.
				if (otherInoutQueryItem == null || otherInoutQueryItem.io_id == 0)
				{
					//插入下载失败日志
					if (string.IsNullOrWhiteSpace(billData.ModuleCode))
					{
						// The failure log row is written only when the caller supplied no
						// ModuleCode. Its ModuleCode is a timestamp because there is no io_id to
						// key it on.
						GYAPIBillDownloadLog bizLog2 = new GYAPIBillDownloadLog();
						bizLog2.ModuleId = "TradeOtherInout";
						bizLog2.ModuleCode = System.DateTime.Now.ToString("yyyyMMddHHmmsss");
						bizLog2.ModuleBody = billData.objJson;
						bizLog2.DownloadTime = System.DateTime.Now;
						bizLog2.PlatformType = EcPlatformType.聚水潭.ToString();
						EntityHelper.InsertByEntity(bizLog2);
					}

					synchResult.IsSuccess = false;
					synchResult.errorDesc = "数据解析失败";
					return synchResult;
				}

				//缓存操作日志
				bizLog = EntityHelper.GetEntityByWhere_NoLock<GYAPIBillDownloadLog>("WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
							, new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);
				// On the first sight of this io_id the log row is created, so the later
				// UpdateEntity calls keyed on ModuleId and ModuleCode have a row to change.
				if (bizLog == null)
				{
					bizLog = new GYAPIBillDownloadLog();
					bizLog.ModuleId = "TradeOtherInout";
					bizLog.ModuleCode = otherInoutQueryItem.io_id.ToString();
					bizLog.ModuleBody = billData.objJson;
					bizLog.DownloadTime = System.DateTime.Now;
					bizLog.PlatformType = EcPlatformType.聚水潭.ToString();
					EntityHelper.InsertByEntity(bizLog);
				}

				// IsSuccee is set true only on the stock-adjustment paths, so an adjusted item
				// stops here with success on every later run.
				if (bizLog.IsSuccee)
				{
					synchResult.IsSuccess = true;
					synchResult.errorDesc = "单据已操作";
					return synchResult;
				}


				//查找以前的单据
				entBill = EntityHelper.GetEntityByWhere_NoLock<ErpReceipt>("WHERE ManualNo = @ManualNo"
							, new { ManualNo = otherInoutQueryItem.io_id.ToString() }, null);
				// A receipt already exists for this io_id. The log keeps IsSuccee false with the
				// receipt id, so reruns land here again and report the receipt instead of
				// recreating it. A receipt Type other than the two handled here adds no row to the
				// table.
				if (entBill != null)
				{
					if (entBill.Type == (int)ErpReceiptBillType.店铺退货)
					{
						EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpReceipt_4", BillSummary = "收店铺退货单", BillId = entBill.ReceiptId, ExceptionMsg = "单据已生成，未审结" }
									, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
									, new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);

						// Table rows use the code ErpReceipt4 while the log uses ErpReceipt_4;
						// code reading either one must match its own form.
						BillTable.Rows.Add(new object[] { otherInoutQueryItem.io_id, "ErpReceipt4", entBill.ReceiptId });
					}
					else if (entBill.Type == (int)ErpReceiptBillType.渠道退货)
					{
						EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpReceipt_3", BillSummary = "收渠道退货单", BillId = entBill.ReceiptId, ExceptionMsg = "单据已生成，未审结" }
									, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
									, new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);

						BillTable.Rows.Add(new object[] { otherInoutQueryItem.io_id, "ErpReceipt3", entBill.ReceiptId });
					}
					synchResult.IsSuccess = true;
					synchResult.errorDesc = "单据已生成,请检查数据";
					synchResult.AddDatas(new { BillData = BillTable });
					return synchResult;
				}

				//查找调整单是否存在
				entBillAdjust = EntityHelper.GetEntityByWhere_NoLock<ErpStockAdjust>("WHERE ManualNo = @ManualNo"
							, new { ManualNo = otherInoutQueryItem.io_id.ToString() }, null);
				// An existing adjustment marks the log successful, so later runs stop at the
				// IsSuccee check before reaching this lookup.
				if (entBillAdjust != null)
				{
					EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpStockAdjust", BillSummary = "库存调整单", BillId = entBillAdjust.StockAdjustID }
								, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
								, new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);

					synchResult.IsSuccess = true;
					synchResult.errorDesc = "单据已生成,请检查数据";
					BillTable.Rows.Add(new object[] { otherInoutQueryItem.io_id, "ErpStockAdjust", entBillAdjust.StockAdjustID });
					synchResult.AddDatas(new { BillData = BillTable });
					return synchResult;
				}


				// returnBill stays null when so_id is blank or matches no ErpReturn, and that null
				// routes the item to a stock adjustment below.
				returnBill = null;
				if (!string.IsNullOrWhiteSpace(otherInoutQueryItem.so_id))
				{
					returnBill = EntityHelper.GetEntityByWhere_NoLock<ErpReturn>("WHERE ReturnID = @ReturnID"
							, new { ReturnID = otherInoutQueryItem.so_id.ToString() }, null);
					if (returnBill != null)
					{
						int billType;
						// billType is the receipt Type chosen inside CreadeReceipt. Values 4 and 3
						// each get their own log text and table code; any other value gets
						// neither, yet the method still reports success.
						string BillId = CreadeReceipt(otherInoutQueryItem, returnBill, out billType);
						if (billType == 4)
						{
							EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpReceipt_4", BillSummary = "收店铺退货单", BillId = BillId, ExceptionMsg = "单据已生成，未审结" }
										, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
										, new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);

							BillTable.Rows.Add(new object[] { otherInoutQueryItem.io_id, "ErpReceipt4", BillId });
						}
						else if (billType == 3)
						{
							EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = false, BillType = "ErpReceipt_3", BillSummary = "收渠道退货单", BillId = BillId, ExceptionMsg = "单据已生成，未审结" }
										, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
										, new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);

							BillTable.Rows.Add(new object[] { otherInoutQueryItem.io_id, "ErpReceipt3", BillId });
						}

					}
				}

				if (returnBill == null)
				{
					// Throws if the warehouse or any sku can't be matched. The catch block then
					// records the message, and the log is not marked successful.
					string stockAdjustId = CreadeStockAdjust(otherInoutQueryItem, billData.BranchId);

					BillTable.Rows.Add(new object[] { otherInoutQueryItem.io_id, "ErpStockAdjust", stockAdjustId });
					// Only the adjustment row is in the table at this point, so ids is that single
					// StockAdjustID.
					string ids = BillTable.Comrade_Join("billId", ",");
					//成功修改日志
					EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(new { IsSuccee = true, BillType = "ErpStockAdjust", BillSummary = "库存调整单", BillId = ids }
								, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode"
								, new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);

				}


				synchResult.IsSuccess = true;
				synchResult.errorDesc = "操作成功";
				synchResult.AddDatas(new { BillData = BillTable });
				return synchResult;
			}
			catch (Exception ex)
			{
				synchResult.IsSuccess = false;
				synchResult.errorDesc = ex.Message;
				// The log row is updated only when io_id is known from parsing; an exception
				// thrown before that is reported in the result alone.
				if (otherInoutQueryItem != null)
				{
					var mm = new { IsSuccee = false, ExceptionMsg = ex.Message };
					EntityHelper.UpdateEntity<GYAPIBillDownloadLog>(mm, "WHERE ModuleId = @ModuleId AND ModuleCode = @ModuleCode", new { ModuleId = "TradeOtherInout", ModuleCode = otherInoutQueryItem.io_id.ToString() }, null);
				}
				return synchResult;
			}
		}


		/// <summary>
		/// Builds and inserts an ErpStockAdjust with its goods lines and detail lines, and returns
		/// the id obtained from GetNo. The warehouse is looked up by a GyCode formed as wms_co_id,
		/// "_" and wh_id; for example, wms_co_id 10 and wh_id 2 give 10_2.
		/// </summary>
		string CreadeStockAdjust(OtherInoutQueryResponseItem otherInoutQueryItem, long branchId)
		{
			string gyWareCode = otherInoutQueryItem.wms_co_id.ToString();
			gyWareCode += "_" + otherInoutQueryItem.wh_id.ToString();
			GYAPIWarehouse GyWarehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", gyWareCode);
			if (GyWarehouse == null || string.IsNullOrWhiteSpace(GyWarehouse.WarehouseId))
			{
				throw new Exception("找不到对应的仓库单位:" + otherInoutQueryItem.warehouse);
			}

			List<OtherInoutQueryResponseSkuItem> skuItems = otherInoutQueryItem.items;
			// All sku ids are fetched in one query, and each item is then matched against this
			// table in memory.
			string skuCodes = skuItems.Comrade_Join("sku_id", ",", true);
			DataTable dtGoodsInfo = ECApiUtils.GetGoodsInfoBySkus(skuCodes);


			string StockAdjustID = SingletonUtils.GetInstance().GetNo("ErpStockAdjust", branchId);

			ErpStockAdjust erp = new ErpStockAdjust();
			erp.StockAdjustID = StockAdjustID;
			erp.WarehouseId = GyWarehouse.WarehouseId;
			erp.AdjustDate = otherInoutQueryItem.io_date.ToDateNoNull();
			erp.ManualNo = otherInoutQueryItem.io_id.ToString();
			erp.BranchId = branchId;
			erp.BillSource = "电商";
			erp.CodingCode = "StartNode1";
			erp.CodingCodeText = "未提交";
			erp.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("库存调整单审核", branchId).WorkflowId;
			erp.CreateTime = System.DateTime.Now;
			erp.CreateUserId = 0;
			erp.CreateUserName = "聚水潭下载";
			erp.UpdateTime = System.DateTime.Now;
			erp.UpdateUserId = 0;
			erp.UpdateUserName = "聚水潭下载";

			List<ErpStockAdjustGoods> goodsList = new List<ErpStockAdjustGoods>();
			int Number = 1;
			foreach (OtherInoutQueryResponseSkuItem itemGoods in skuItems)
			{
				// An item matches on either the sku code column or the barcode column, and only
				// the first matching row is used.
				DataRow[] goodDrs = dtGoodsInfo.Select("GYSku_code = '" + EscapeFilterValue(itemGoods.sku_id) + "' OR GYBarcode = '" + EscapeFilterValue(itemGoods.sku_id) + "'");
				if (goodDrs == null || goodDrs.Length == 0)
					throw new Exception("找不到Sku：" + itemGoods.sku_id + "，对应商品信息");
				DataRow goodsTempDr = goodDrs[0];

				ErpStockAdjustGoods goodsTemp = goodsTempDr.Comrade_ToObject<ErpStockAdjustGoods>();
				// The quantity is negated for every type except the two inbound ones, so qty 5 on
				// an outbound type becomes -5.
				goodsTemp.Quantity = itemGoods.qty.ToDecimal();
				//退入 进仓是入	，其他 出仓 	盘亏 都是出仓
				if (otherInoutQueryItem.type != "其它退货" && otherInoutQueryItem.type != "其它进仓")
					goodsTemp.Quantity *= -1;
				// Items with the same GoodsId merge into one goods line whose quantities add; for
				// example, qty 2 and qty 3 give 5. Each item still adds its own detail line under
				// that goods line. Number grows only when a new goods line is created, so
				// goods-line ids stay consecutive.
				ErpStockAdjustGoods goodsTemp1 = goodsList.Find(p => p.GoodsId == goodsTemp.GoodsId);
				if (goodsTemp1 == null)
				{
					goodsTemp.StockAdjustGoodsID = ECApiUtils.GetBillGoodsId(StockAdjustID, Number);
					goodsTemp.GoodsDetails = new List<ErpStockAdjustGoodsDetail>();
					Number++;
					goodsList.Add(goodsTemp);
				}
				else
				{
					goodsTemp1.Quantity = goodsTemp.Quantity + goodsTemp1.Quantity;
					goodsTemp = goodsTemp1;
				}

				ErpStockAdjustGoodsDetail goodDetailTemp = goodsTempDr.Comrade_ToObject<ErpStockAdjustGoodsDetail>();
				// The detail quantity follows the same sign rule, so the detail lines sum to their
				// goods line.
				goodDetailTemp.Quantity = itemGoods.qty.ToDecimal();
				//退入 进仓是入	，其他 出仓 	盘亏 都是出仓
				if (otherInoutQueryItem.type != "其它退货" && otherInoutQueryItem.type != "其它进仓")
					goodDetailTemp.Quantity *= -1;
				goodDetailTemp.StockAdjustGoodsID = goodsTemp.StockAdjustGoodsID;
				goodsTemp.GoodsDetails.Add(goodDetailTemp);
			}
			erp.Goodss = goodsList;

			EntityHelper.InsertByEntity(erp, true);

			string returnId = StockAdjustID;

			return returnId;
		}


		/// <summary>
		/// Builds and inserts an ErpReceipt for a return, taking the date, customer, remark and
		/// branch from the ErpReturn, and passes the chosen Type out through BillType. Unlike the
		/// adjustment, quantities keep their sign and only the sku code column is matched.
		/// </summary>
		string CreadeReceipt(OtherInoutQueryResponseItem otherInoutQueryItem, ErpReturn returnBill, out int BillType)
		{
			string gyWareCode = otherInoutQueryItem.wms_co_id.ToString();
			gyWareCode += "_" + otherInoutQueryItem.wh_id.ToString();
			GYAPIWarehouse GyWarehouse = EntityHelper.GetEntityByField<GYAPIWarehouse>("GyCode", gyWareCode);
			if (GyWarehouse == null || string.IsNullOrWhiteSpace(GyWarehouse.WarehouseId))
			{
				throw new Exception("找不到对应的仓库单位:" + otherInoutQueryItem.warehouse);
			}

			string accountType = ECApiUtils.GetAccountType(returnBill.CustomerId);
			List<OtherInoutQueryResponseSkuItem> skuItems = otherInoutQueryItem.items;
			string skuCodes = skuItems.Comrade_Join("sku_id", ",", true);
			DataTable dtGoodsInfo = ECApiUtils.GetGoodsInfoBySkus(skuCodes);

			string receiptID = SingletonUtils.GetInstance().GetNo("ErpReceipt", returnBill.BranchId);

			ErpReceipt erp = new ErpReceipt();
			erp.ReceiptId = receiptID;
			erp.ManualNo = otherInoutQueryItem.io_id.ToString();
			erp.WarehouseId = GyWarehouse.WarehouseId;
			erp.ReceiptDate = returnBill.ReturnDate;
			// A customer whose account type is exactly 自营 gets the shop-return type and workflow;
			// any other account type gets the channel-return type and workflow.
			if (accountType == "自营")
			{
				erp.Type = (int)ErpReceiptBillType.店铺退货;
				erp.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("收店铺退货单审核", returnBill.BranchId).WorkflowId;
			}
			else
			{
				erp.Type = (int)ErpReceiptBillType.渠道退货;
				erp.WorkflowId = SingletonUtils.GetInstance().GetEntWorkflow("收渠道退货单审核", returnBill.BranchId).WorkflowId;
			}
			erp.BillSource = "电商";
			erp.CustomerId = returnBill.CustomerId;
			erp.ReturnId = returnBill.ReturnID;
			erp.Remark = DataConverter.ToString(returnBill.Remark);
			erp.BranchId = returnBill.BranchId;
			erp.CodingCode = "StartNode1";
			erp.CodingCodeText = "未提交";
			erp.CreateTime = System.DateTime.Now;
			erp.CreateUserName = "聚水潭下载";
			erp.UpdateTime = System.DateTime.Now;
			erp.UpdateUserName = "聚水潭下载";

			List<ErpReceiptGoods> goodsList = new List<ErpReceiptGoods>();
			int Number = 1;
			foreach (OtherInoutQueryResponseSkuItem itemGoods in skuItems)
			{
				DataRow[] goodDrs = dtGoodsInfo.Select("GYSku_code = '" + EscapeFilterValue(itemGoods.sku_id) + "'");
				if (goodDrs == null || goodDrs.Length == 0)
					throw new Exception("找不到Sku：" + itemGoods.sku_id + "，对应商品信息");
				DataRow goodsTempDr = goodDrs[0];

				ErpReceiptGoods goodsTemp = goodsTempDr.Comrade_ToObject<ErpReceiptGoods>();
				goodsTemp.Quantity = itemGoods.qty.ToDecimal();
				// Price, ReturnId and Discount are set only when a goods line is first created. A
				// later item with the same GoodsId adds its quantity, but its sale_price is not
				// used.
				ErpReceiptGoods goodsTemp1 = goodsList.Find(p => p.GoodsId == goodsTemp.GoodsId);
				if (goodsTemp1 == null)
				{
					goodsTemp.ReceiptGoodsId = ECApiUtils.GetBillGoodsId(receiptID, Number);
					goodsTemp.Price = itemGoods.sale_price.ToDecimal();
					goodsTemp.ReturnId = returnBill.ReturnID;
					// Discount is Price divided by UnitPrice; for example, a sale price of 80 over
					// a unit price of 100 gives 0.8. A zero UnitPrice gives a discount of 0, so no
					// division by zero occurs.
					if (goodsTemp.UnitPrice == 0)
					{
						goodsTemp.Discount = 0;
					}
					else
					{
						goodsTemp.Discount = goodsTemp.Price / goodsTemp.UnitPrice;
					}
					goodsTemp.GoodsDetails = new List<ErpReceiptGoodsDetail>();
					Number++;
					goodsList.Add(goodsTemp);
				}
				else
				{
					goodsTemp1.Quantity = goodsTemp.Quantity + goodsTemp1.Quantity;
					goodsTemp = goodsTemp1;
				}

				ErpReceiptGoodsDetail goodDetailTemp = goodsTempDr.Comrade_ToObject<ErpReceiptGoodsDetail>();
				goodDetailTemp.Quantity = itemGoods.qty.ToDecimal();
				goodDetailTemp.ReceiptGoodsId = goodsTemp.ReceiptGoodsId;
				goodsTemp.GoodsDetails.Add(goodDetailTemp);
			}
			erp.Goodss = goodsList;
			EntityHelper.InsertByEntity(erp, true);

			BillType = erp.Type;

			string returnId = receiptID;

			return returnId;
		}

		/// <summary>
		/// Doubles single quotes so that a sku id containing one stays a single literal inside the
		/// DataTable.Select filter syntax; a null value is returned as null.
		/// </summary>
		static string EscapeFilterValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 下载，将聚水潭的单据下载到GY
		/// </summary>
		/// <param name="synchDownload"></param>
		/// <returns></returns>
		public SynchResult Download(SynchDownload synchDownload)
		{
			// dtBillData gathers rows from every item on the page, so one result lists created
			// bills and failures together.
			DataTable dtBillData = new DataTable();
			dtBillData.Columns.Add("yBillId", typeof(Int64));
			dtBillData.Columns.Add("billType", typeof(string));
			dtBillData.Columns.Add("billId", typeof(string));

			OtherInoutQueryRequest requestModel = new OtherInoutQueryRequest();
			requestModel.BranchId = synchDownload.BranchId;
			requestModel.page_index = synchDownload.PageIndex;
			requestModel.page_size = synchDownload.PageSize;
			// Optional filters come from SynchDownload keys. BillId is a comma-separated list sent
			// as so_ids, and status is always Confirmed.
			if (synchDownload.ContainsKey("BeginModifiedTime"))
				requestModel.modified_begin = synchDownload.GetWhereItem_Date("BeginModifiedTime", null);
			if (synchDownload.ContainsKey("EndModifiedTime"))
				requestModel.modified_end = synchDownload.GetWhereItem_Date("EndModifiedTime", null);
			if (synchDownload.ContainsKey("BillId"))
				requestModel.so_ids = synchDownload.GetWhereItem_String("BillId", "").Split(',').ToList();
			requestModel.status = "Confirmed";

			OtherInoutQueryResponse result = RequestUtility.PostGetJson<OtherInoutQueryResponse>(requestModel);
			SynchResult synchResult = new SynchResult();
			synchResult.subErrorDesc = result.msg;
			// A non-zero API code fails the whole page before any item is processed.
			if (result.code != 0)
			{
				synchResult.IsSuccess = false;
				synchResult.errorCode = result.code.ToString();
				synchResult.errorDesc = result.msg;
				return synchResult;
			}
			else
			{
				synchResult.IsSuccess = true;
				if (result.datas == null || result.datas.Count == 0) //没有数据，也返回
					return synchResult;

				// Each item is handled separately. A failure adds an ErrorBill row holding io_id,
				// with the error text in the billId column, and the loop continues.
				foreach (OtherInoutQueryResponseItem otherInoutQueryItem in result.datas)
				{
					DBillData billData = new DBillData();
					billData.BranchId = synchDownload.BranchId;
					billData.objData = otherInoutQueryItem;
					billData.objJson = JsonConvert.SerializeObject(otherInoutQueryItem);

					SynchResult downloadResult = CreadeDownloadBill(billData);
					if (downloadResult.IsSuccess)
					{
						DataTable childTable = downloadResult.GetData<DataTable>("BillData");
						if (childTable != null && childTable.Rows.Count > 0)
						{
							foreach (DataRow dr in childTable.Rows)
							{
								dtBillData.Rows.Add(new object[]
								{
									dr["yBillId"],
									dr["billType"],
									dr["billId"]
								});
							}
						}
					}
					else
					{
						dtBillData.Rows.Add(new object[]
						{
							otherInoutQueryItem.io_id,
							"ErrorBill",
							downloadResult.errorDesc
						});
					}
				}
				// has_next is passed through so the caller can decide whether to request the next
				// page.
				synchResult.AddDatas(new { has_next = result.has_next, BillData = dtBillData });

				return synchResult;
			}
		}

		/// <summary>
		/// 上传，将GY的单据上传到聚水潭
		/// </summary>
		/// <param name="synchRequest"></param>
		/// <returns></returns>
		public SynchResult Upload(SynchUpload synchRequest)
		{
			//无上传
			return null;
		}
	}
}
