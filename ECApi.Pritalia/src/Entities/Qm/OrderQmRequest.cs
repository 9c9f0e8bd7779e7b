using System;
using System.Collections.Generic;

namespace ECApi.Pritalia.Entities.Qm
{
    /// <summary>
    /// 天猫订单更新
    /// </summary>
    public class TaobaoPosUpdateSalesOrder
    {
        /// <summary>
        /// 01-付款成功 
        /// 02-发货成功 
        /// 07- 已签收 
        /// 08- 交易成功 
        /// 09-交易关闭
        /// POS接口收到状态更新后，将值对应更新到EBSS系统对应的单据状态。 注:交易已付款 状态按天猫业务帮助文档对应:付款成功（01），待沟通（03），待发货（06）
        ///  建议只更新付款成功（01），发货成功（02），已签收（07），交易成功（08），交易关闭（09）
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 对应到POS的渠道单位编码
        /// </summary>
        public string customerid { get; set; }

        /// <summary>
        /// 表头天猫单据编号
        /// </summary>
        public string orderBillCode { get; set; }
    }



    /// <summary>
    /// 天猫订单下发
    /// </summary>
    public class TaobaoPosWeborderSync
    {

        /// <summary>
        /// 表头收货人姓名
        /// N
        /// string(100)
        /// </summary> 
        public string name { get; set; }

        /// <summary>
        /// 表头备注
        /// N
        /// string(255)
        /// 这是一个备注
        /// </summary> 
        public string note { get; set; }

        /// <summary>
        /// 表头天猫单据编号
        /// Y
        /// string(50)
        /// E12211806101151533
        /// </summary> 
        public string orderBillCode { get; set; }

        /// <summary>
        /// Passed through as given. Its name differs from the orderBillCode key above, and any
        /// renaming changes the key.
        /// </summary>
        public string orderWebCod { get; set; }

        /// <summary>
        /// 表头支付方式
        /// Y
        /// string(50)
        /// Alipay
        /// </summary> 
        public string paymethod { get; set; }

        /// <summary>
        /// 表头收货人电话
        /// Y
        /// string(50)
        /// </summary> 
        public string phone { get; set; }

        /// <summary>
        /// 表头订单单号
        /// N
        /// string(50)
        /// D12211806101151533
        /// </summary> 
        public string posOuterCode { get; set; }

        /// <summary>
        /// 表头省份编码
        /// N
        /// string(50)
        /// 330000
        /// </summary> 
        public string province { get; set; }

        /// <summary>
        /// 表头总数量
        /// Y
        /// number
        /// 1
        /// </summary> 
        public System.Nullable<long> quantity { get; set; }

        /// <summary>
        /// 表头实付金额
        /// N
        /// number
        /// 90.00
        /// </summary> 
        public string realMoney { get; set; }

        /// <summary>
        /// 表头销售人工号
        /// N
        /// string(50)
        /// </summary> 
        public string salerEmployeeNo { get; set; }

        /// <summary>
        /// 表头收货地址
        /// Y
        /// string(255)
        /// </summary> 
        public string shippingAddress { get; set; }

        /// <summary>
        /// 表头快递简码
        /// N
        /// string(50)
        /// EMS
        /// </summary> 
        public string shippingCode { get; set; }

        /// <summary>
        /// 表头快递单号
        /// N
        /// string(50)
        /// 1369549874984
        /// </summary> 
        public string shippingSn { get; set; }

        /// <summary>
        /// 表头店铺编码
        /// Y
        /// string(50)
        /// 99
        /// </summary> 
        public string shopCode { get; set; }

        /// <summary>
        /// 表头订单系统
        /// Y
        /// string(50)
        /// TMALL
        /// </summary> 
        public string system { get; set; }

        /// <summary>
        /// 表头标识消费者退货吗（默认值0）
        /// N
        /// string (50)
        /// 0（未退货）   1（退货）
        /// </summary> 
        public string thAct { get; set; }

        /// <summary>
        /// 表头标识消费者换货吗（默认值0）
        /// N
        /// string (50)
        /// 0（未退货）   1（退货）
        /// </summary> 
        public string money { get; set; }

        /// <summary>
        /// 表头来源站点（天猫天猫超市淘宝聚美唯品会国美）
        /// Y
        /// string(50)
        /// 天猫
        /// </summary> 
        public string lyzd_mc { get; set; }

        /// <summary>
        /// 表头网店订单单号
        /// Y
        /// string(50)
        /// 87636161663
        /// </summary> 
        public string lyzd_dm { get; set; }

        /// <summary>
        /// 表头来源平台
        /// N
        /// string(255)
        /// 天猫
        /// </summary> 
        public string lypt { get; set; }

        /// <summary>
        /// 表头完整收货地址
        /// Y
        /// string(255)
        /// </summary> 
        public string addres { get; set; }

        /// <summary>
        /// 表头采购单据的能正常提交的业务日期
        /// Y
        /// string(50)
        /// 2012-06-05
        /// </summary> 
        public string billTime { get; set; }

        /// <summary>
        /// 表头市编码
        /// N
        /// string(50)
        /// NULL
        /// </summary> 
        public string city { get; set; }

        /// <summary>
        /// 表头制单人编码
        /// N
        /// string(50)
        /// NULL
        /// </summary> 
        public string creater { get; set; }

        /// <summary>
        /// 表头制单时间
        /// N
        /// string(50)
        /// 2012-05-24
        /// </summary> 
        public string creationDate { get; set; }

        /// <summary>
        /// 表头淘宝优惠码汇总优惠码
        /// N
        /// string(50)
        /// 239867216763
        /// </summary> 
        public string xdzdDm { get; set; }

        /// <summary>
        /// 表头订单总优惠金额
        /// N
        /// number
        /// 100.00
        /// </summary> 
        public string discount { get; set; }

        /// <summary>
        /// 表头渠道单位编码，销售订单必须 渠道Code不能为空
        /// Y
        /// string(50)
        /// </summary>
        public string customerid { get; set; }

        /// <summary>
        /// 表头扩展字段，对应发货人信息、配送时间等
        ///（详情描述可查看下面的例子）
        /// N
        /// string(255)
        /// </summary> 
        public string extendProps { get; set; }

        /// <summary>
        /// 表头POS前台淘宝单据类型的来源-天猫单据的订单渠道：TMALL、TMCS、MOGUJIE（跳转蘑菇街）
        /// Y
        /// string(50)
        /// TMALL
        /// </summary> 
        public string gkly { get; set; }

        /// <summary>
        /// 表头天猫天猫门店用于抓取发货（1抓取   0或为空不抓取）
        /// N
        /// string（50）
        /// 1
        /// </summary> 
        public string kfbz { get; set; }

        /// <summary>
        /// 表头渠道来源组织Code，渠道来源单位，必须传值， 否则POS提交失败
        /// string(50)
        /// TMD123
        /// </summary>
        public string lyorgDm { get; set; }

        /// <summary>
        /// 表头渠道组织名称， 如天猫官方旗舰店，结合lyorgDm确认渠道销售的组织
        /// string
        /// 天猫官方旗舰店
        /// </summary>
        public string lyorgMc { get; set; }

        /// <summary>
        /// 表头区编码
        /// N
        /// string（50）
        /// NULL
        /// </summary> 
        public string district { get; set; }

        /// <summary>
        /// 明细
        /// </summary> 
        public List<TaobaoPosWeborderSyncDetailItem> item { get; set; }
    }

    /// <summary>
    /// 天猫订单下发明细
    /// </summary>
    public class TaobaoPosWeborderSyncDetailItem
    {
        /// <summary>
        /// 应付金额
        /// 必要:否
        /// 格式:number
        /// 范例:110.00
        /// </summary>
        public string amount { get; set; }
       
        /// <summary>
        /// 颜色编码
        /// 必要:否
        /// 格式:string(50)
        /// 范例:BK
        /// </summary>
        public string colorCode { get; set; }

        /// <summary>
        /// 商品优惠总金额
        /// 必要:否
        /// 格式:number
        /// 范例:10.00
        /// </summary>
        public string discount { get; set; }

        /// <summary>
        /// 货号
        /// 必要:否
        /// 格式:string(50)
        /// 范例:TEST0001
        /// </summary>
        public string goodsCode { get; set; }


        /// <summary>
        /// 实际金额
        /// 必要:否
        /// 格式:number
        /// 范例:99.50
        /// </summary>
        public string price { get; set; }

        /// <summary>
        /// 数量
        /// 必要:否
        /// 格式:number
        /// 范例:1
        /// </summary>
        public string quantity { get; set; }

        /// <summary>
        /// 折前商品总金额
        /// 必要:否
        /// 格式:number
        /// 范例:100.00
        /// </summary>
        public string referenceAmount { get; set; }

        /// <summary>
        /// 折前价格
        /// 必要:否
        /// 格式:number
        /// 范例:99.50
        /// </summary>
        public string referencePrice { get; set; }

        /// <summary>
        /// 尺码编码
        /// 必要:否
        /// 格式:string(50)
        /// 范例:S2XL
        /// </summary>
        public string sizeCode { get; set; }

        /// <summary>
        /// SKU编码
        /// 必要:是
        /// 格式:string(50)
        /// 范例:BlSM1302XSG
        /// </summary>
        public string skuCode { get; set; }

        /// <summary>
        /// 商品状态
        /// 必要:否
        /// 格式:string(50)
        /// 范例:Y
        /// </summary>
        public string status { get; set; }
    }

}
