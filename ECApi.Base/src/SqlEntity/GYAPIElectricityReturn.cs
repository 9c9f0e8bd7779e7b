using System;
using System.Collections.Generic;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// 退货单
    /// </summary>
    [ComradeSoft.SqlClient.PK("code")]
    public class GYAPIElectricityReturn
    {
        /// <summary>
        /// 退货单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退货单号", IsRequired = true)]
        public string code { get; set; }

        /// <summary>
        /// 退货原因
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退货原因")]
        public string reason { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "创建时间")]
        public DateTime? create_date { get; set; }

        /// <summary>
        /// 审核时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "审核时间")]
        public DateTime? approve_date { get; set; }

        /// <summary>
        /// 入库时间
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "入库时间")]
        public DateTime? receive_date { get; set; }

        /// <summary>
        /// 入库状态
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "入库状态")]
        public int? receive { get; set; }

        /// <summary>
        /// 店铺名称
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "店铺名称")]
        public string shop_name { get; set; }

        /// <summary>
        /// 店铺代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "店铺代码")]
        public string shop_code { get; set; }

        /// <summary>
        /// 平台单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "平台单号")]
        public string platform_code { get; set; }

        /// <summary>
        /// 会员代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "会员代码")]
        public string vip_code { get; set; }

        /// <summary>
        /// 退入仓库代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退入仓库代码")]
        public string warehousein_code { get; set; }

        /// <summary>
        /// 退出仓库代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退出仓库代码")]
        public string warehouseout_code { get; set; }

        /// <summary>
        /// 退入快递公司代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退入快递公司代码")]
        public string express_code { get; set; }

        /// <summary>
        /// 退入快递代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退入快递代码")]
        public string express_num { get; set; }

        /// <summary>
        /// 退货人手机
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退货人手机")]
        public string receiver_phone { get; set; }

        /// <summary>
        /// 退货类型代码
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退货类型代码")]
        public string return_type { get; set; }

        /// <summary>
        /// 同意退货状态
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "同意退货状态")]
        public string agree_refuse { get; set; }

        /// <summary>
        /// 销售订单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "销售订单号")]
        public string order_code { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "备注")]
        public string note { get; set; }

        /// <summary>
        /// 加载入库
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "加载入库")]
        public Boolean? IsReceipt { get; set; }

        /// <summary>
        /// 入库单号
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "入库单号")]
        public string ReceiptBillId { get; set; }

        /// <summary>
        /// 收货地址
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "收货地址")]
        public string Receiver_addr { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "来源")]
        public string TradeFrom { get; set; }

        /// <summary>
        /// 平台类型
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "平台类型")]
        public string PlatformType { get; set; }

        /// <summary>
        /// 退货详情
        /// </summary>
        [ComradeSoft.SqlClient.Field(true, Description = "退货详情")]
        public List<GYAPIElectricityReturnItem> Details { get; set; }
    }
}
