using System;
using ComradeSoft.SqlClient;             

     
namespace ECApi.Base.SqlEntity 
{ 
   /// <summary>
   /// 会员
   ///</summary>
   [PK("VIPNo")]
   public class ErpVIP
   {
     /// <summary>
     /// 会员编号
     ///</summary>
     [Field(true,Description="会员编号",IsRequired=true)]
     public  string  VIPNo{get;set;}
     /// <summary>
     /// 会员名称
     ///</summary>
     [Field(true,Description="会员名称",IsRequired=true)]
     public  string  Name{get;set;}
     /// <summary>
     /// 英文名
     ///</summary>
     [Field(true,Description="英文名")]
     public  string  EnglishName{get;set;}
     /// <summary>
     /// 机构编号
     ///</summary>
     [Field(true,Description="机构编号",IsRequired=true)]
     public  long  BranchId{get;set;}
     /// <summary>
     /// 店铺编号
     ///</summary>
     [Field(true,Description="店铺编号",IsRequired=true)]
     public  string  CustomerID{get;set;}
     /// <summary>
     /// 店铺名称
     ///</summary>
     [Field(true,Description="店铺名称",IsRequired=true)]
     public  string  CustomerName{get;set;}
     /// <summary>
     /// 发卡人
     ///</summary>
     [Field(true,Description="发卡人")]
     public  string  Sender{get;set;}
     /// <summary>
     /// 密码
     ///</summary>
     [Field(true,Description="密码")]
     public  string  Password{get;set;}
     /// <summary>
     /// 状态
     ///</summary>
     [Field(true,Description="状态",IsRequired=true)]
     public  string  Status{get;set;}
     /// <summary>
     /// 会员等级
     ///</summary>
     [Field(true,Description="会员等级",IsRequired=true)]
     public  string  VipGrade{get;set;}
     /// <summary>
     /// 会员照片
     ///</summary>
     [Field(true,Description="会员照片")]
     public  string  VIPPhotos{get;set;}
     /// <summary>
     /// 注册日期
     ///</summary>
     [Field(true,Description="注册日期")]
     public  DateTime?  RegisterDate{get;set;}
     /// <summary>
     /// 手机1
     ///</summary>
     [Field(true,Description="手机1")]
     public  string  Tel1{get;set;}
     /// <summary>
     /// 手机2
     ///</summary>
     [Field(true,Description="手机2")]
     public  string  Tel2{get;set;}
     /// <summary>
     /// 年龄
     ///</summary>
     [Field(true,Description="年龄")]
     public  int?  Age{get;set;}
     /// <summary>
     /// 身份证号
     ///</summary>
     [Field(true,Description="身份证号")]
     public  string  IDCard{get;set;}
     /// <summary>
     /// 性别
     ///</summary>
     [Field(true,Description="性别")]
     public  string  Sex{get;set;}
     /// <summary>
     /// 出生日期
     ///</summary>
     [Field(true,Description="出生日期")]
     public  DateTime?  BirthDate{get;set;}
     /// <summary>
     /// 国籍
     ///</summary>
     [Field(true,Description="国籍")]
     public  string  Nationality{get;set;}
     /// <summary>
     /// 省
     ///</summary>
     [Field(true,Description="省")]
     public  string  Province{get;set;}
     /// <summary>
     /// 市
     ///</summary>
     [Field(true,Description="市")]
     public  string  City{get;set;}
     /// <summary>
     /// 区县
     ///</summary>
     [Field(true,Description="区县")]
     public  string  District{get;set;}
     /// <summary>
     /// 地址
     ///</summary>
     [Field(true,Description="地址")]
     public  string  Address{get;set;}
     /// <summary>
     /// 邮编
     ///</summary>
     [Field(true,Description="邮编")]
     public  string  ZipCode{get;set;}
     /// <summary>
     /// Email
     ///</summary>
     [Field(true,Description="Email")]
     public  string  Email{get;set;}
     /// <summary>
     /// QQ号
     ///</summary>
     [Field(true,Description="QQ号")]
     public  string  QQ{get;set;}
     /// <summary>
     /// 微信
     ///</summary>
     [Field(true,Description="微信")]
     public  string  WeChat{get;set;}
     /// <summary>
     /// 微博
     ///</summary>
     [Field(true,Description="微博")]
     public  string  WeiBo{get;set;}
     /// <summary>
     /// 备注
     ///</summary>
     [Field(true,Description="备注")]
     public  string  Remark{get;set;}
     /// <summary>
     /// 身高
     ///</summary>
     [Field(true,Description="身高")]
     public  string  Height{get;set;}
     /// <summary>
     /// 体重
     ///</summary>
     [Field(true,Description="体重")]
     public  string  Weight{get;set;}
     /// <summary>
     /// 鞋码
     ///</summary>
     [Field(true,Description="鞋码")]
     public  string  ShoeSize{get;set;}
     /// <summary>
     /// 腰围
     ///</summary>
     [Field(true,Description="腰围")]
     public  string  Waistline{get;set;}
     /// <summary>
     /// 收入水平
     ///</summary>
     [Field(true,Description="收入水平")]
     public  string  IncomeLevel{get;set;}
     /// <summary>
     /// 上衣尺寸
     ///</summary>
     [Field(true,Description="上衣尺寸")]
     public  string  CoatSize{get;set;}
     /// <summary>
     /// 下衣尺寸
     ///</summary>
     [Field(true,Description="下衣尺寸")]
     public  string  UnderSize{get;set;}
     /// <summary>
     /// 认跟人
     ///</summary>
     [Field(true,Description="认跟人")]
     public  string  Rengen{get;set;}
     /// <summary>
     /// 营业员
     ///</summary>
     [Field(true,Description="营业员")]
     public  string  SalesmanID{get;set;}
     /// <summary>
     /// 拓展营业员
     ///</summary>
     [Field(true,Description="拓展营业员")]
     public  string  DevSalesmanID{get;set;}
     /// <summary>
     /// 维护营业员
     ///</summary>
     [Field(true,Description="维护营业员")]
     public  string  MaiSalesmanID{get;set;}
     /// <summary>
     /// 换卡时间
     ///</summary>
     [Field(true,Description="换卡时间")]
     public  DateTime?  ChangeCardDate{get;set;}
     /// <summary>
     /// 旧卡卡号
     ///</summary>
     [Field(true,Description="旧卡卡号")]
     public  string  OldVIPNo{get;set;}
     /// <summary>
     /// 爱好
     ///</summary>
     [Field(true,Description="爱好")]
     public  string  Hobby{get;set;}
     /// <summary>
     /// 喜好品牌
     ///</summary>
     [Field(true,Description="喜好品牌")]
     public  string  LikeBrand{get;set;}
     /// <summary>
     /// 推荐人卡号
     ///</summary>
     [Field(true,Description="推荐人卡号")]
     public  string  RefereesVipNo{get;set;}
     /// <summary>
     /// 袖长
     ///</summary>
     [Field(true,Description="袖长")]
     public  string  SleeveSize{get;set;}
     /// <summary>
     /// 肩宽
     ///</summary>
     [Field(true,Description="肩宽")]
     public  string  ShoulderSize{get;set;}
     /// <summary>
     /// 领围
     ///</summary>
     [Field(true,Description="领围")]
     public  string  CollarSize{get;set;}
     /// <summary>
     /// 胸围
     ///</summary>
     [Field(true,Description="胸围")]
     public  string  BustSize{get;set;}
     /// <summary>
     /// 创建时间
     ///</summary>
     [Field(true,Description="创建时间",IsRequired=true)]
     public  DateTime  CreateTime{get;set;}
     /// <summary>
     /// 创建人编号
     ///</summary>
     [Field(true,Description="创建人编号",IsRequired=true)]
     public  long  CreateUserId{get;set;}
     /// <summary>
     /// 创建人名称
     ///</summary>
     [Field(true,Description="创建人名称",IsRequired=true)]
     public  string  CreateUserName{get;set;}
     /// <summary>
     /// 更新时间
     ///</summary>
     [Field(true,Description="更新时间",IsRequired=true)]
     public  DateTime  UpdateTime{get;set;}
     /// <summary>
     /// 更新人编号
     ///</summary>
     [Field(true,Description="更新人编号",IsRequired=true)]
     public  long  UpdateUserId{get;set;}
     /// <summary>
     /// 更新人
     ///</summary>
     [Field(true,Description="更新人",IsRequired=true)]
     public  string  UpdateUserName{get;set;}
     /// <summary>
     /// 版本
     ///</summary>
     [Field(true,Description="版本",IsRequired=true)]
     public  byte[]  Version{get;set;}
     /// <summary>
     /// Unlike most members, OpenId carries no Description and no IsRequired flag, so anything that
     /// lists columns by Description shows nothing for it. The column is optional and may stay
     /// null.
     /// </summary>
     [Field(true)]
     public  string  OpenId{get;set;}
     /// <summary>
     /// 合伙人
     ///</summary>
     [Field(true,Description="合伙人",IsRequired=true)]
     public  int  Partner{get;set;}
     /// <summary>
     /// Optional and nullable, so null means no login time has been recorded for this member. It
     /// has no Description, like OpenId.
     /// </summary>
     [Field(true)]
     public  DateTime?  LastLoginTime{get;set;}
     /// <summary>
     /// Optional string with no Description. It is stored as given, separate from CustomerID, which
     /// holds the shop number and is required.
     /// </summary>
     [Field(true)]
     public  string  ServiceCustomerId{get;set;}
     /// <summary>
     /// 淘宝状态
     ///</summary>
     [Field(true,Description="淘宝状态",IsRequired=true)]
     public  int  TaoBaoStatue{get;set;}
     /// <summary>
     /// 淘宝昵称
     ///</summary>
     [Field(true,Description="淘宝昵称")]
     public  string  taobao_nick{get;set;}
     /// <summary>
     /// 加密手机号
     ///</summary>
     [Field(true,Description="加密手机号")]
     public  string  MixMobile{get;set;}
     /// <summary>
     /// 店拍档
     ///</summary>
     [Field(true,Description="店拍档")]
     public  string  CustPartner{get;set;}
     /// <summary>
     /// 发送总数
     ///</summary>
     [Field(true,Description="发送总数")]
     public  long?  MsgCount{get;set;}
     /// <summary>
     /// 发送成功总数
     ///</summary>
     [Field(true,Description="发送成功总数")]
     public  long?  SuccessMsgCount{get;set;}
     /// <summary>
     /// 自定义字段一
     ///</summary>
     [Field(true)]
     public  string  CustomItem1{get;set;}
     /// <summary>
     /// 自定义字段二
     ///</summary>
     [Field(true)]
     public  string  CustomItem2{get;set;}
     /// <summary>
     /// 自定义字段三
     ///</summary>
     [Field(true)]
     public  string  CustomItem3{get;set;}
     /// <summary>
     /// 自定义字段四
     ///</summary>
     [Field(true)]
     public  string  CustomItem4{get;set;}
     /// <summary>
     /// 自定义字段五
     ///</summary>
     [Field(true)]
     public  string  CustomItem5{get;set;}
     /// <summary>
     /// 自定义字段六
     ///</summary>
     [Field(true)]
     public  string  CustomItem6{get;set;}
     /// <summary>
     /// 自定义字段七
     ///</summary>
     [Field(true)]
     public  string  CustomItem7{get;set;}
     /// <summary>
     /// 自定义字段八
     ///</summary>
     [Field(true)]
     public  string  CustomItem8{get;set;}
     /// <summary>
     /// 自定义字段九
     ///</summary>
     [Field(true)]
     public  string  CustomItem9{get;set;}
     /// <summary>
     /// 自定义字段十
     ///</summary>
     [Field(true)]
     public  string  CustomItem10{get;set;}
     /// <summary>
     /// 自定义字段十一
     ///</summary>
     [Field(true)]
     public  string  CustomItem11{get;set;}
     /// <summary>
     /// 自定义字段十二
     ///</summary>
     [Field(true)]
     public  string  CustomItem12{get;set;}
     /// <summary>
     /// 自定义字段十三
     ///</summary>
     [Field(true)]
     public  string  CustomItem13{get;set;}
     /// <summary>
     /// 自定义字段十四
     ///</summary>
     [Field(true)]
     public  string  CustomItem14{get;set;}
     /// <summary>
     /// 自定义字段十五
     ///</summary>
     [Field(true)]
     public  string  CustomItem15{get;set;}
     /// <summary>
     /// 自定义字段十六
     ///</summary>
     [Field(true)]
     public  string  CustomItem16{get;set;}
     /// <summary>
     /// 自定义字段十七
     ///</summary>
     [Field(true)]
     public  string  CustomItem17{get;set;}
     /// <summary>
     /// 自定义字段十八
     ///</summary>
     [Field(true)]
     public  string  CustomItem18{get;set;}
     /// <summary>
     /// 自定义字段十九
     ///</summary>
     [Field(true)]
     public  string  CustomItem19{get;set;}
     /// <summary>
     /// 自定义字段二十
     ///</summary>
     [Field(true)]
     public  string  CustomItem20{get;set;}
     /// <summary>
     /// 自定义字段二十一
     ///</summary>
     [Field(true)]
     public  string  CustomItem21{get;set;}
     /// <summary>
     /// 自定义字段二十二
     ///</summary>
     [Field(true)]
     public  string  CustomItem22{get;set;}
     /// <summary>
     /// 自定义字段二十三
     ///</summary>
     [Field(true)]
     public  string  CustomItem23{get;set;}
     /// <summary>
     /// 自定义字段二十四
     ///</summary>
     [Field(true)]
     public  string  CustomItem24{get;set;}
     /// <summary>
     /// 自定义字段二十五
     ///</summary>
     [Field(true)]
     public  string  CustomItem25{get;set;}
     /// <summary>
     /// 自定义字段二十六
     ///</summary>
     [Field(true)]
     public  string  CustomItem26{get;set;}
     /// <summary>
     /// 自定义字段二十七
     ///</summary>
     [Field(true)]
     public  string  CustomItem27{get;set;}
     /// <summary>
     /// 自定义字段二十八
     ///</summary>
     [Field(true)]
     public  string  CustomItem28{get;set;}
     /// <summary>
     /// 自定义字段二十九
     ///</summary>
     [Field(true)]
     public  string  CustomItem29{get;set;}
     /// <summary>
     /// 自定义字段三十
     ///</summary>
     [Field(true)]
     public  string  CustomItem30{get;set;}
     /// <summary>
     /// UnionId
     ///</summary>
     [Field(true,Description="UnionId")]
     public  string  UnionId{get;set;}
     /// <summary>
     /// 会员店铺名称
     ///</summary>
     [Field(true,Description="会员店铺名称")]
     public  string  VipCustomerName{get;set;}
     /// <summary>
     /// 消费次数
     ///</summary>
     [Field(true,Description="消费次数",IsRequired=true)]
     public  int  PurchaseNum{get;set;}
     /// <summary>
     /// 失效日期
     ///</summary>
     [Field(true,Description="失效日期")]
     public  DateTime?  ExpireTime{get;set;}
     /// <summary>
     /// 会员邀请码
     ///</summary>
     [Field(true,Description="会员邀请码")]
     public  string  InvitationCode{get;set;}
     /// <summary>
     /// 街道
     ///</summary>
     [Field(true,Description="街道")]
     public  string  Street{get;set;}
     /// <summary>
     /// 备注名称
     ///</summary>
     [Field(true,Description="备注名称")]
     public  string  RemarkName{get;set;}
     /// <summary>
     /// 备注名称2
     ///</summary>
     [Field(true,Description="备注名称2")]
     public  string  RemarkName2{get;set;}
     /// <summary>
     /// 总间接会员数量
     ///</summary>
     [Field(true,Description="总间接会员数量")]
     public  long?  AllIndirectVipNum{get;set;}
     /// <summary>
     /// 昨天新增间接会员数量
     ///</summary>
     [Field(true,Description="昨天新增间接会员数量")]
     public  long?  YdayAddIndirectVipNum{get;set;}
     /// <summary>
     /// 微信领卡时间
     ///</summary>
     [Field(true,Description="微信领卡时间")]
     public  DateTime?  WxCollectCardTime{get;set;}
     /// <summary>
     /// 绑定推荐人改变时间
     ///</summary>
     [Field(true,Description="绑定推荐人改变时间")]
     public  DateTime?  ChangeRefereesTime{get;set;}
    
   }
}
