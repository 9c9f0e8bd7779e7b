/*
 * Describes one return or refund record as a class of properties tagged with the SqlClient PK and
 * Field attributes, keyed by the string ReturnId and tied to an ECTrade through the string
 * TradeId. Every non-nullable value-type property here, such as Type, ReasonId, ReturnAmount,
 * IsCompleted and WorkflowId, carries IsRequired, while the nullable ones do not, so null in an
 * Int32?, DateTime? or Boolean? property marks a value that has not been set. Its line items live
 * in the Details list of ECReturnDetail, and each of those items repeats ReturnId. Details is the
 * only property here without a Field attribute, and because it has no initialiser it starts as
 * null. The class holds no logic, so no amount or status is derived from another.
 */
using System;
using System.Collections.Generic;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    /// <summary>退货单</summary>
    [PK("ReturnId")]
    public class ECReturn
    {
        /// <summary>退款单号</summary>		
		[Field(true, Description = "退款单号", IsRequired = true)]
        public string ReturnId { get; set; }

        /// <summary>订单编号</summary>		
		[Field(true, Description = "订单编号", IsRequired = true)]
        public string TradeId { get; set; }

        /// <summary>退款时间</summary>		
		[Field(true, Description = "退款时间", IsRequired = true)]
        public DateTime ReturnTime { get; set; }

        /// <summary>退款类型</summary>		
		[Field(true, Description = "退款类型", IsRequired = true)]
        public int Type { get; set; }

        /// <summary>货品状态</summary>		
		[Field(true, Description = "货品状态")]
        public Int32? GoodsStatus { get; set; }

        /// <summary>退款原因</summary>		
		[Field(true, Description = "退款原因", IsRequired = true)]
        public long ReasonId { get; set; }

        /// <summary>退款金额</summary>		
		[Field(true, Description = "退款金额", IsRequired = true)]
        public decimal ReturnAmount { get; set; }

        /// <summary>退款说明</summary>		
		[Field(true, Description = "退款说明")]
        public string Remark { get; set; }

        /// <summary>发件人</summary>		
		[Field(true, Description = "发件人")]
        public string SendName { get; set; }

        /// <summary>发件电话</summary>		
		[Field(true, Description = "发件电话")]
        public string SendPhone { get; set; }

        /// <summary>发件省份</summary>		
		[Field(true, Description = "发件省份")]
        public string SendState { get; set; }

        /// <summary>发件城市</summary>		
		[Field(true, Description = "发件城市")]
        public string SendCity { get; set; }

        /// <summary>发件街道</summary>		
		[Field(true, Description = "发件街道")]
        public string SendDistrict { get; set; }

        /// <summary>发件地址</summary>		
		[Field(true, Description = "发件地址")]
        public string SendAddress { get; set; }

        /// <summary>物流公司</summary>		
		[Field(true, Description = "物流公司")]
        public string LogisticsID { get; set; }

        /// <summary>物流单号</summary>		
		[Field(true, Description = "物流单号")]
        public string ExpressNo { get; set; }

        /// <summary>收货人</summary>		
		[Field(true, Description = "收货人")]
        public string ReceiverName { get; set; }

        /// <summary>收货电话</summary>		
		[Field(true, Description = "收货电话")]
        public string ReceiverPhone { get; set; }

        /// <summary>收货省份</summary>		
		[Field(true, Description = "收货省份")]
        public string ReceiverState { get; set; }

        /// <summary>收货城市</summary>		
		[Field(true, Description = "收货城市")]
        public string ReceiverCity { get; set; }

        /// <summary>收货街道</summary>		
		[Field(true, Description = "收货街道")]
        public string ReceiverDistrict { get; set; }

        /// <summary>收货地址</summary>		
		[Field(true, Description = "收货地址")]
        public string ReceiverAddress { get; set; }

        /// <summary>已完成</summary>		
		[Field(true, Description = "已完成", IsRequired = true)]
        public bool IsCompleted { get; set; }

        /// <summary>流程编码</summary>		
		[Field(true, Description = "流程编码")]
        public string CodingCode { get; set; }

        /// <summary>流程名称</summary>		
		[Field(true, Description = "流程名称")]
        public string CodingCodeText { get; set; }

        /// <summary>工作流编号</summary>		
		[Field(true, Description = "工作流编号", IsRequired = true)]
        public long WorkflowId { get; set; }

        /// <summary>创建时间</summary>		
		[Field(true, Description = "创建时间")]
        public DateTime? CreateTime { get; set; }

        /// <summary>创建人编号</summary>		
		[Field(true, Description = "创建人编号")]
        public long? CreateUserId { get; set; }

        /// <summary>创建人</summary>		
		[Field(true, Description = "创建人")]
        public string CreateUserName { get; set; }

        /// <summary>更新时间</summary>		
		[Field(true, Description = "更新时间")]
        public DateTime? UpdateTime { get; set; }

        /// <summary>更新人编号</summary>		
		[Field(true, Description = "更新人编号")]
        public long? UpdateUserId { get; set; }

        /// <summary>更新人</summary>		
		[Field(true, Description = "更新人")]
        public string UpdateUserName { get; set; }

        /// <summary>时间戳</summary>		
		[Field(true, Description = "时间戳", IsRequired = true)]
        public byte[] Version { get; set; }

        /// <summary>是否拒绝申请</summary>		
		[Field(true, Description = "是否拒绝申请")]
        public Boolean? IsRefuse { get; set; }

		/// <summary>
		/// SendTime is one of several optional times typed DateTime?, along with PostedTime,
		/// InAccountTime, CreateTime and UpdateTime, so a new ECReturn holds null here until a
		/// value is assigned. ReturnTime, by contrast, is a plain DateTime. A freshly constructed
		/// instance therefore holds DateTime.MinValue there instead of null, and code that creates
		/// a return must set it explicitly or that minimum value is what the object carries. Like
		/// the attribute on ReturnOpenId, this one has no Description, unlike its neighbours.
		/// </summary>
		[Field(true)]
        public DateTime? SendTime { get; set; }

        /// <summary>审核时间</summary>		
		[Field(true, Description = "审核时间")]
        public DateTime? PostedTime { get; set; }

        /// <summary>退货单号</summary>		
		[Field(true, Description = "退货单号")]
        public string SaleSendBillId { get; set; }

        /// <summary>收退货单位</summary>		
		[Field(true, Description = "收退货单位")]
        public string ReturnUnitId { get; set; }

        /// <summary>收退货单位类型</summary>		
		[Field(true, Description = "收退货单位类型")]
        public Int32? ReturnUnitType { get; set; }

        /// <summary>处理状态</summary>		
		[Field(true, Description = "处理状态")]
        public string Status { get; set; }

        /// <summary>是否检查指令数量</summary>		
		[Field(true, Description = "是否检查指令数量")]
        public string ReturnNo { get; set; }

        /// <summary>是否接收商家填写运单号</summary>		
		[Field(true, Description = "是否接收商家填写运单号")]
        public Boolean? IsWriteStoreBillNo { get; set; }

        /// <summary>入账时间</summary>		
		[Field(true, Description = "入账时间")]
        public DateTime? InAccountTime { get; set; }

		/// <summary>
		/// ReturnOpenId is an optional string that starts as null, and it carries neither a
		/// Description nor IsRequired. The two amounts below are decimal? and sit beside the
		/// required ReturnAmount, but nothing in this class links them. For example, assigning
		/// ApplyReturnAmount = 120 and AdjustmentReturnAmount = -20 leaves ReturnAmount at whatever
		/// was set on it. Each nullable amount stays null until assigned, which is distinct from 0.
		/// Any rule relating the three amounts has to be kept by the code that fills the object.
		/// </summary>
		[Field(true)]
        public string ReturnOpenId { get; set; }

        /// <summary>申请退款金额</summary>		
		[Field(true, Description = "申请退款金额")]
        public Decimal? ApplyReturnAmount { get; set; }

        /// <summary>调整退款金额</summary>		
		[Field(true, Description = "调整退款金额")]
        public Decimal? AdjustmentReturnAmount { get; set; }

        /// <summary>单货品规格明细</summary>
        public List<ECReturnDetail> Details { get; set; }
    }
}
