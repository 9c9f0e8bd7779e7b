/*
 * Gives the shape of a stock document. The header holds a document number, warehouse code, dates,
 * the maker and remarks, and is followed by KctzdSkuItem lines with sku, quantity, and goods,
 * color and size codes. created and rq are DateTime, while zdrq is a plain string.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Request.StockData
{
    public class KctzdItem
    {
        public string djbh { get; set; }
        public string ckCode { get; set; }
        public DateTime created { get; set; }
        public DateTime rq { get; set; }
        public string zdr { get; set; }
        public string zdrq { get; set; }
        public string bz { get; set; }
        public List<KctzdSkuItem> sku { get; set; }
    }

    public class KctzdSkuItem
    {
        public string sku { get; set; }
        public int number { get; set; }
        public string goods_sn { get; set; }
        public string color_code { get; set; }
        public string size_code { get; set; }
    }
}
