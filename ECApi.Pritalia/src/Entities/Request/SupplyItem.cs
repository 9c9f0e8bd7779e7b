namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;

    /// <summary>
    /// Supplier record; the channel id and code are both strings.
    /// </summary>
    public class SupplyItem
    {
        /// <summary>
        /// 供货商代码
        /// </summary>
        public string ghsdm { get; set; }

        /// <summary>
        /// 供货商名称
        /// </summary>
        public string ghsmc { get; set; }

        /// <summary>
        /// 联系人
        /// </summary>
        public string lxr { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string sj { get; set; }

        /// <summary>
        /// 渠道id
        /// </summary>
        public string qd_id { get; set; }

        /// <summary>
        /// 渠道代码
        /// </summary>
        public string qd_code { get; set; }
    }
}
