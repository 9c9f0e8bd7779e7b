using System;

namespace ECApi.Jst.Entities.Request.BasicData
{
    /// <summary>
    /// 上传供应商
    /// </summary>
    [Serializable]
    public class SupplierUploadRequest : ApiRequest
    {
        /// <summary>
        /// Uploads one supplier per request, because its fields sit directly on the request rather
        /// than in a batch list. enabled is a plain bool, so it is sent as false unless it is set.
        /// </summary>
        public SupplierUploadRequest()
        {
            // Must match the endpoint name exactly; the request is routed by this string.
            method = "supplier.upload";
        }
        /// <summary>
        /// 供应商编码
        /// </summary>
        public string supplier_code { get; set; }
        /// <summary>
        /// 供应商名称
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 地址信息
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// 合作日期
        /// </summary>
        public string begin_date { get; set; }
        /// <summary>
        /// 供应商合作联系人
        /// </summary>
        public string contacts { get; set; }
        /// <summary>
        /// 是否有效
        /// </summary>
        public bool enabled { get; set; }
        /// <summary>
        /// 移动电话
        /// </summary>
        public string mobile { get; set; }
        /// <summary>
        /// 联系电话
        /// </summary>
        public string phone { get; set; }
        /// <summary>
        /// 供应商备注
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// 供应商备注2
        /// </summary>
        public string remark2 { get; set; }
        /// <summary>
        /// 供应商备注3
        /// </summary>
        public string remark3 { get; set; }
        /// <summary>
        /// 开户行
        /// </summary>
        public string depositbank { get; set; }
        /// <summary>
        /// 银行户号账户名称
        /// </summary>
        public string bankacount { get; set; }
        /// <summary>
        /// 银行户号账户号码
        /// </summary>
        public string acountnumber { get; set; }
    }
}
