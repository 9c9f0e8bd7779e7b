/*
 * Reply for "pfxhd.list.get": a page of bill headers in pfxhdListGet, each with detail lines in
 * mx_list. It is a plain class rather than an ApiResult, so it has no status, message or data
 * fields.
 */
namespace ECApi.Pritalia.Entities.Response.StockData
{
    using System.Collections.Generic;

    public class PfxhdListGetResponse
    {
        public PageItem page { get; set; }

        public List<PfxhdListItem> pfxhdListGet { get; set; }
    }

    /// <summary>
    /// Every header field is either nullable or a reference type, so absent values stay null rather
    /// than becoming 0.
    /// </summary>
    public class PfxhdListItem
    {
        /// <summary>
        /// 单据编号
        /// </summary>
        public string djbh { get; set; }

        public int? id { get; set; }

        public string po_no { get; set; }

        public string ghs_id { get; set; }

        /// <summary>
        /// rq is a nullable long here and zdrq is a string, the reverse of the pfthd header.
        /// </summary>
        public long? rq { get; set; }

        public string ydjh { get; set; }

        public string zdy_sn { get; set; }

        public string pftzd_djbh { get; set; }

        /// <summary>
        /// qd_id and kh_id are numeric ids, while qd_code and kh_code further down carry the codes
        /// as text.
        /// </summary>
        public int? qd_id { get; set; }

        public int? kh_id { get; set; }

        public int? is_js { get; set; }

        public decimal? zk { get; set; }

        public int? jgsd { get; set; }

        public int? sl { get; set; }

        public int? sl1 { get; set; }

        public int? sl2 { get; set; }

        public int? sl3 { get; set; }

        public decimal? bjz { get; set; }

        public decimal? dj { get; set; }

        public decimal? je { get; set; }

        public decimal? je1 { get; set; }

        public string zdr { get; set; }

        public string zdrq { get; set; }

        public int? qr { get; set; }

        public string qrr { get; set; }

        public int? ys { get; set; }

        public string ysr { get; set; }

        public string pick_no { get; set; }

        public string ck_code { get; set; }

        public string ck_name { get; set; }

        public string kh_code { get; set; }

        public string kh_name { get; set; }

        public string bz { get; set; }

        /// <summary>
        /// The detail lines of this bill. It stays null when the reply omits them.
        /// </summary>
        public List<PfxhdDetailItem> mx_list { get; set; }
    }

    public class PfxhdDetailItem
    {
        public string goods_sn { get; set; }

        public string sku { get; set; }

        public string color_code { get; set; }

        public string size_code { get; set; }

        public string box_no { get; set; }

        public int? sl { get; set; }

        public int? sl1 { get; set; }

        /// <summary>
        /// Unlike the pfthd detail lines, these include sl2, giving sl through sl4. All of them are
        /// nullable.
        /// </summary>
        public int? sl2 { get; set; }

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
