/*
 * Reply for "pfthd.list.get": paged bill headers, each with its detail lines. Unlike the pfxhd
 * reply, it derives from ApiResult, so status, message and data sit beside page and pfthdListGet.
 */
namespace ECApi.Pritalia.Entities.Response.StockData
{
    using System.Collections.Generic;

    public class PfthdListGetResponse : ApiResult
    {
        public PageItem page { get; set; }

        public List<PfthdListItem> pfthdListGet { get; set; }
    }

    public class PfthdListItem
    {
        public string djbh { get; set; }

        public int id { get; set; }

        public string po_no { get; set; }

        public string ghs_id { get; set; }

        /// <summary>
        /// rq arrives as text, while zdrq below is a nullable long. The pfxhd reply types these two
        /// the other way round.
        /// </summary>
        public string rq { get; set; }

        public string ydjh { get; set; }

        public string zdy_sn { get; set; }

        public string thtzd_djbh { get; set; }

        public decimal? zk { get; set; }

        public int? jgsd { get; set; }

        /// <summary>
        /// sl is the only non-nullable quantity on the header, so a missing value reads as 0,
        /// whereas sl1 to sl3 stay null.
        /// </summary>
        public int sl { get; set; }

        public int? sl1 { get; set; }

        public int? sl2 { get; set; }

        public int? sl3 { get; set; }

        public decimal? bjz { get; set; }

        public decimal? dj { get; set; }

        public decimal? je { get; set; }

        public decimal? je1 { get; set; }

        public string zdr { get; set; }

        public long? zdrq { get; set; }

        public int? ys { get; set; }

        public string ysr { get; set; }

        public string pick_no { get; set; }

        public string ck_code { get; set; }

        public string ck_name { get; set; }

        public string kh_code { get; set; }

        public string kh_name { get; set; }

        /// <summary>
        /// The detail lines of this bill, each a PfthdDetailItem.
        /// </summary>
        public List<PfthdDetailItem> mx_list { get; set; }
    }

    public class PfthdDetailItem
    {
        public string goods_sn { get; set; }

        public string sku { get; set; }

        public string color_code { get; set; }

        public string size_code { get; set; }

        public string box_no { get; set; }

        /// <summary>
        /// The quantities on these lines are sl, sl1, sl3 and sl4, all nullable. There is no sl2
        /// here.
        /// </summary>
        public int? sl { get; set; }

        public int? sl1 { get; set; }

        public int? sl3 { get; set; }

        public int? sl4 { get; set; }

        public decimal? bzj { get; set; }

        public decimal? cbj { get; set; }

        public decimal? zk { get; set; }

        public decimal? dj { get; set; }

        public decimal? je { get; set; }

        public decimal? je1 { get; set; }

        public decimal? je2 { get; set; }

        public string bz { get; set; }

        public string po_no { get; set; }


    }
}
