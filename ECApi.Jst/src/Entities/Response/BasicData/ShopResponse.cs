/*
 * One page of shop records. page_index and page_size tell which page this is, has_next tells
 * whether a further page exists, and datas holds the JstShop entries. To collect every shop, query
 * again with a higher page_index while has_next is true. All the shop fields are strings,
 * including the two times.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.BasicData
{
    [Serializable]
    public class ShopResponse : ApiResult
    {
        public int page_index { get; set; }

        public int page_size { get; set; }

        public bool has_next { get; set; }

        /// <summary>
        /// Holds only this page's shops, not all of them.
        /// </summary>
        public List<JstShop> datas { get; set; }
    }

    [Serializable]
    public class JstShop
    {
        /// <summary>
        /// 店铺编号
        /// </summary>
        public string shop_id { get; set; }

        /// <summary>
        /// 店铺名字
        /// </summary>
        public string shop_name { get; set; }

        /// <summary>
        /// 店铺地址
        /// </summary>
        public string shop_site { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string nick { get; set; }

        /// <summary>
        /// 授权过期时间
        /// </summary>
        public string session_expired { get; set; }

        /// <summary>
        /// The creation time, kept as a string like session_expired, so callers parse it
        /// themselves.
        /// </summary>
        public string created { get; set; }
    }


}
