/*
 * Holds the item code, SKU code and barcode for one barcode-add call, with the operation name
 * fixed at construction.
 */
using System;

namespace ECApi.CalneLia.Entities.Request.Goods
{
    [Serializable]
    public class BarCodeAddRequest:GyJsonRequest
    {
        public BarCodeAddRequest()
        {
            // Set in the constructor, so a new instance already names its call.
            method = "gy.erp.item.barcode.add";
        }
        /// <summary>
        /// 商品编码
        /// </summary>
        public string item_code { get; set; }

        /// <summary>
        /// 规格编码
        /// </summary>
        public string sku_code { get; set; }

   
        /// <summary>
        /// 商品条码
        /// </summary>
        public string barcode { get; set; }
    }
}
