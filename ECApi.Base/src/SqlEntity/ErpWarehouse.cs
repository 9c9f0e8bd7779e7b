using System;
using ComradeSoft.SqlClient;             

     
namespace ECApi.Base.SqlEntity 
{ 
   /// <summary>
   /// 仓库
   ///</summary>
   [PK("WarehouseId")]
   public class ErpWarehouse
   {
     /// <summary>
     /// 仓库编码
     ///</summary>
     [Field(true,Description="仓库编码",IsRequired=true)]
     public  string  WarehouseId{get;set;}
     /// <summary>
     /// 仓库编号
     ///</summary>
     [Field(true,Description="仓库编号",IsRequired=true)]
     public  string  WarehouseCode{get;set;}
     /// <summary>
     /// 仓库名称
     ///</summary>
     [Field(true,Description="仓库名称",IsRequired=true)]
     public  string  WarehouseName{get;set;}
     /// <summary>
     /// 联系手机
     ///</summary>
     [Field(true,Description="联系手机")]
     public  string  Tel{get;set;}
     /// <summary>
     /// 联系人
     ///</summary>
     [Field(true,Description="联系人")]
     public  string  Contact{get;set;}
     /// <summary>
     /// 传真号码
     ///</summary>
     [Field(true,Description="传真号码")]
     public  string  Fax{get;set;}
     /// <summary>
     /// 是否关闭
     ///</summary>
     [Field(true,Description="是否关闭",IsRequired=true)]
     public  bool  ShutOut{get;set;}
     /// <summary>
     /// 邮政编码
     ///</summary>
     [Field(true,Description="邮政编码")]
     public  string  ZipCode{get;set;}
     /// <summary>
     /// 区域
     ///</summary>
     [Field(true,Description="区域")]
     public  long?  RegionId{get;set;}
     /// <summary>
     /// 地址
     ///</summary>
     [Field(true,Description="地址")]
     public  string  Address{get;set;}
     /// <summary>
     /// 权限分类
     ///</summary>
     [Field(true,Description="权限分类",IsRequired=true)]
     public  long  RoleCategoryId{get;set;}
     /// <summary>
     /// 所属机构
     ///</summary>
     [Field(true,Description="所属机构",IsRequired=true)]
     public  long  BranchId{get;set;}
     /// <summary>
     /// 允许负库存
     ///</summary>
     [Field(true,Description="允许负库存",IsRequired=true)]
     public  bool  AllowNegativeInventory{get;set;}
     /// <summary>
     /// 是否虚拟仓库
     ///</summary>
     [Field(true,Description="是否虚拟仓库",IsRequired=true)]
     public  bool  Isvirtual{get;set;}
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
     /// 创建人
     ///</summary>
     [Field(true,Description="创建人",IsRequired=true)]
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
     /// 是否返修
     ///</summary>
     [Field(true,Description="是否返修")]
     public  bool?  IsRepair{get;set;}
     /// <summary>
     /// 是否批发仓库
     ///</summary>
     [Field(true,Description="是否批发仓库")]
     public  bool?  IsWholesaler{get;set;}
     /// <summary>
     /// 调出自动收货
     ///</summary>
     [Field(true,Description="调出自动收货",IsRequired=true)]
     public  bool  IsCreateInWare{get;set;}
     /// <summary>
     /// 允许总部发货
     ///</summary>
     [Field(true,Description="允许总部发货")]
     public  bool?  IsHqSendGoods{get;set;}
     /// <summary>
     /// 调入价格
     ///</summary>
     [Field(true,Description="调入价格")]
     public  int?  InPriceId{get;set;}
     /// <summary>
     /// 设置库存上下限
     ///</summary>
     [Field(true,Description="设置库存上下限")]
     public  bool?  IsGoodsPublish{get;set;}
     /// <summary>
     /// 配码录入
     ///</summary>
     [Field(true,Description="配码录入",IsRequired=true)]
     public  bool  IsBoxBarCodeInput{get;set;}
     /// <summary>
     /// 采购入库指令单自动生成采购收货单
     ///</summary>
     [Field(true,Description="采购入库指令单自动生成采购收货单",IsRequired=true)]
     public  bool  IsGenerateReceipt{get;set;}
     /// <summary>
     /// 公司Id
     ///</summary>
     [Field(true,Description="公司Id")]
     public  string  CompanyId{get;set;}
     /// <summary>
     /// 上下架建议单自动完成
     ///</summary>
     [Field(true,Description="上下架建议单自动完成")]
     public  bool?  IsPdaTaskSuggestAutoCompleted{get;set;}
     /// <summary>
     /// 是否同步
     ///</summary>
     [Field(true,Description="是否同步")]
     public  bool?  IsSync{get;set;}
    
   }
}
