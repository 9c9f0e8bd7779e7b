/*
 * Describes one supplier record as a flat set of auto-properties, each tagged with a Field
 * attribute, with the class tagged by a PK attribute that names SupplyId. The type holds no logic
 * of its own: it carries values between the code that reads these attributes and the rest of the
 * program, so every rule about keys and required values sits in the attribute arguments rather
 * than in code here. The properties fall into identity, contact, region, audit, bank, invoice and
 * return-address groups, plus one hundred generic CustomItem strings. No setter validates a value
 * or links it to another.
 */
using ComradeSoft.SqlClient;
using System;
using System.Data.SqlTypes;

namespace ECApi.Base.SqlEntity
{
    /// <summary>
    /// PK names SupplyId as a plain string literal rather than with nameof, so renaming that
    /// property without changing this argument leaves the attribute naming a member the class no
    /// longer has, and the compiler will not report it.
    /// </summary>
    [PK("SupplyId")]
    public class ErpSupply
    {
        /// <summary>
        /// The key property is a string, so it is null on a new instance. IsRequired is set in the
        /// attribute, but nothing in this class stops a caller from leaving it null or empty; any
        /// check depends on whatever reads the attribute.
        /// </summary>
        [Field(true, Description = "供应商编码", IsRequired = true)]
        public string SupplyId
        {
            get;
            set;
        }

        /// <summary>
        /// SupplyCode is independent of SupplyId: the two are separate strings with no code tying
        /// them together, so one can change while the other stays the same.
        /// </summary>
        [Field(true, Description = "供应商编号", IsRequired = true)]
        public string SupplyCode
        {
            get;
            set;
        }

        /// <summary>
        /// SupplyName is required like the id fields. SupplyOtherName further down holds a second
        /// name that has no link to this value.
        /// </summary>
        [Field(true, Description = "供应商名称", IsRequired = true)]
        public string SupplyName
        {
            get;
            set;
        }

        /// <summary>
        /// Tel, Contact and Fax are optional free-text strings. None of them is parsed or
        /// normalized here, so any format rule belongs to the callers.
        /// </summary>
        [Field(true, Description = "联系电话")]
        public string Tel
        {
            get;
            set;
        }

        [Field(true, Description = "联系人")]
        public string Contact
        {
            get;
            set;
        }

        [Field(true, Description = "传真")]
        public string Fax
        {
            get;
            set;
        }

        /// <summary>
        /// ShutOut is a non-nullable bool marked required, so an object built without setting it
        /// reads as false. That cannot be told apart from a supplier deliberately left open,
        /// whereas the nullable flags below, such as IsHeadquarters, can hold null for "not set".
        /// </summary>
        [Field(true, Description = "是否关闭", IsRequired = true)]
        public bool ShutOut
        {
            get;
            set;
        }

        [Field(true, Description = "邮政编码")]
        public string ZipCode
        {
            get;
            set;
        }

        /// <summary>
        /// The region, and the state, city and district levels below it, are stored both as a
        /// nullable id and as a name string. Nothing here keeps each pair in step: setting StateId
        /// does not change State, so a caller that edits one must also edit the other.
        /// </summary>
        [Field(true, Description = "区域")]
        public long? RegionId
        {
            get;
            set;
        }

        /// <summary>
        /// StateId and State carry the same Description text, as do CityId and City, so only the
        /// property type (long? versus string) tells each pair apart when the attribute is read.
        /// </summary>
        [Field(true, Description = "省")]
        public long? StateId
        {
            get;
            set;
        }

        [Field(true, Description = "省")]
        public string State
        {
            get;
            set;
        }

        [Field(true, Description = "市")]
        public long? CityId
        {
            get;
            set;
        }

        [Field(true, Description = "市")]
        public string City
        {
            get;
            set;
        }

        [Field(true, Description = "区或县")]
        public long? DistrictId
        {
            get;
            set;
        }

        [Field(true, Description = "区或县")]
        public string District
        {
            get;
            set;
        }

        [Field(true, Description = "地址")]
        public string Address
        {
            get;
            set;
        }

        /// <summary>
        /// RoleCategoryId and BranchId are plain long values marked required. Left unset they read
        /// as 0, and the class cannot tell that apart from a real id of 0.
        /// </summary>
        [Field(true, Description = "权限分类", IsRequired = true)]
        public long RoleCategoryId
        {
            get;
            set;
        }

        [Field(true, Description = "所属机构", IsRequired = true)]
        public long BranchId
        {
            get;
            set;
        }

        /// <summary>
        /// In the audit block, CreateTime and UpdateTime are non-nullable DateTime, so an unset
        /// value reads as DateTime.MinValue. The user id fields default to 0 and the user name
        /// fields to null. All six are marked required, yet nothing here fills them, so the writer
        /// of the record must set them.
        /// </summary>
        [Field(true, Description = "创建时间", IsRequired = true)]
        public DateTime CreateTime
        {
            get;
            set;
        }

        [Field(true, Description = "创建人编号", IsRequired = true)]
        public long CreateUserId
        {
            get;
            set;
        }

        [Field(true, Description = "创建人", IsRequired = true)]
        public string CreateUserName
        {
            get;
            set;
        }

        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime
        {
            get;
            set;
        }

        [Field(true, Description = "更新人编号", IsRequired = true)]
        public long UpdateUserId
        {
            get;
            set;
        }

        [Field(true, Description = "更新人", IsRequired = true)]
        public string UpdateUserName
        {
            get;
            set;
        }

        /// <summary>
        /// Version is a byte array marked required. As a reference type it defaults to null, and
        /// assigning it shares the same array instead of copying it. Changing bytes in place
        /// through one object therefore shows through every object that holds that reference.
        /// </summary>
        [Field(true, Description = "版本", IsRequired = true)]
        public Byte[] Version
        {
            get;
            set;
        }

        /// <summary>
        /// BankID and BankName are an optional id and name pair. As with the region fields, no code
        /// keeps them consistent.
        /// </summary>
        [Field(true, Description = "银行编号")]
        public long? BankID
        {
            get;
            set;
        }

        [Field(true, Description = "银行名称")]
        public string BankName
        {
            get;
            set;
        }

        /// <summary>
        /// IsHeadquarters is nullable, so null can mean "not set". ShutOut, being non-nullable, has
        /// no such state.
        /// </summary>
        [Field(true, Description = "是否总部")]
        public bool? IsHeadquarters
        {
            get;
            set;
        }

        /// <summary>
        /// CorrespondBranchId is a nullable long; when it is null, no branch is linked. Nothing
        /// here checks it against BranchId.
        /// </summary>
        [Field(true, Description = "对应机构")]
        public long? CorrespondBranchId
        {
            get;
            set;
        }

        /// <summary>
        /// SupplyNameLength is a plain string whose Description text names a date. No parsing or
        /// format is applied here, so whatever writes it and whatever reads it must agree on the
        /// text layout.
        /// </summary>
        [Field(true, Description = "审结日期")]
        public string SupplyNameLength
        {
            get;
            set;
        }

        /// <summary>
        /// TaxRate is a nullable decimal with no range or scale set here. This class does not fix
        /// whether it holds a fraction or a percentage, so callers must agree on which.
        /// </summary>
        [Field(true, Description = "税率")]
        public decimal? TaxRate
        {
            get;
            set;
        }

        /// <summary>
        /// Longitude and Dimension form a coordinate pair of nullable decimals; their Description
        /// texts read as longitude and latitude. Either can be null on its own, and no range check,
        /// such as -180 to 180 for longitude, applies here.
        /// </summary>
        [Field(true, Description = "经度")]
        public decimal? Longitude
        {
            get;
            set;
        }

        [Field(true, Description = "纬度")]
        public decimal? Dimension
        {
            get;
            set;
        }

        /// <summary>
        /// The image fields (CusImg, CusCarImg, and later Img and BackgroundImg) are plain strings.
        /// The class stores whatever text it is given and never loads or checks it.
        /// </summary>
        [Field(true, Description = "店铺图片")]
        public string CusImg
        {
            get;
            set;
        }

        [Field(true, Description = "店铺名片")]
        public string CusCarImg
        {
            get;
            set;
        }

        /// <summary>
        /// SaleSceneId is a string rather than a numeric id like most of the other *Id properties,
        /// so its values compare as text. For example, "10" sorts before "9".
        /// </summary>
        [Field(true, Description = "介绍场景")]
        public string SaleSceneId
        {
            get;
            set;
        }

        /// <summary>
        /// CustomItem1 through CustomItem100 are one hundred optional strings. They are the only
        /// Field attributes here without a Description, and this class does not define what each
        /// numbered item stands for.
        /// </summary>
        [Field(true)]
        public string CustomItem1
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem2
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem3
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem4
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem5
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem6
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem7
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem8
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem9
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem10
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem11
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem12
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem13
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem14
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem15
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem16
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem17
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem18
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem19
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem20
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem21
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem22
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem23
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem24
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem25
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem26
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem27
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem28
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem29
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem30
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem31
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem32
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem33
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem34
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem35
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem36
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem37
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem38
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem39
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem40
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem41
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem42
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem43
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem44
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem45
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem46
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem47
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem48
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem49
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem50
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem51
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem52
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem53
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem54
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem55
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem56
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem57
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem58
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem59
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem60
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem61
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem62
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem63
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem64
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem65
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem66
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem67
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem68
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem69
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem70
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem71
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem72
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem73
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem74
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem75
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem76
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem77
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem78
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem79
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem80
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem81
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem82
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem83
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem84
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem85
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem86
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem87
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem88
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem89
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem90
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem91
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem92
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem93
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem94
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem95
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem96
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem97
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem98
        {
            get;
            set;
        }

        [Field(true)]
        public string CustomItem99
        {
            get;
            set;
        }

        /// <summary>
        /// CustomItem100 is the last custom item. The items are separate properties rather than a
        /// collection, so adding another one means declaring a new property with its own Field
        /// attribute.
        /// </summary>
        [Field(true)]
        public string CustomItem100
        {
            get;
            set;
        }

        /// <summary>
        /// IsCustSupply is another nullable flag, separate from IsHeadquarters and ShutOut. Null
        /// leaves it unset rather than false.
        /// </summary>
        [Field(true, Description = "是否平台商家")]
        public bool? IsCustSupply
        {
            get;
            set;
        }

        /// <summary>
        /// IdentificationCode is a free string. Nothing in this class checks that it is unique or
        /// follows any pattern.
        /// </summary>
        [Field(true, Description = "标识码")]
        public string IdentificationCode
        {
            get;
            set;
        }

        [Field(true, Description = "供应商图片")]
        public string Img
        {
            get;
            set;
        }

        [Field(true, Description = "店招背景图")]
        public string BackgroundImg
        {
            get;
            set;
        }

        [Field(true, Description = "供应商别名")]
        public string SupplyOtherName
        {
            get;
            set;
        }

        /// <summary>
        /// SupplyNature is a nullable int whose values are not named in this class. No enum limits
        /// it, so any int, including a negative one, can be stored.
        /// </summary>
        [Field(true, Description = "供应商性质")]
        public int? SupplyNature
        {
            get;
            set;
        }

        /// <summary>
        /// CurrencyId is a nullable long. Null means no currency is linked, and nothing here checks
        /// the id against a currency list.
        /// </summary>
        [Field(true, Description = "结算货币")]
        public long? CurrencyId
        {
            get;
            set;
        }

        /// <summary>
        /// CompanyId is a string, while BranchId and CorrespondBranchId are long. Comparing a
        /// company value with a branch value therefore needs an explicit conversion.
        /// </summary>
        [Field(true, Description = "公司Id")]
        public string CompanyId
        {
            get;
            set;
        }

        /// <summary>
        /// IsSync is a nullable flag that the class never sets itself, so it stays null until a
        /// caller assigns it.
        /// </summary>
        [Field(true, Description = "是否同步")]
        public bool? IsSync
        {
            get;
            set;
        }

        /// <summary>
        /// The invoice block has six optional strings, from InvoiceItemType to InvoiceBankName.
        /// They are separate from Tel, BankName and the other main fields, so the invoice phone and
        /// bank can differ from the supplier's own.
        /// </summary>
        [Field(true, Description = "发票类型")]
        public string InvoiceItemType
        {
            get;
            set;
        }

        [Field(true, Description = "发票代码")]
        public string InvoiceCode
        {
            get;
            set;
        }

        [Field(true, Description = "银行账号")]
        public string InvoiceBankAccount
        {
            get;
            set;
        }

        [Field(true, Description = "单位名称")]
        public string InvoiceUnit
        {
            get;
            set;
        }

        /// <summary>
        /// InvoicePhone shares its Description text with Tel and ReturnTel, so readers of the
        /// attribute text alone cannot tell these three apart; the property name must be used.
        /// </summary>
        [Field(true, Description = "联系电话")]
        public string InvoicePhone
        {
            get;
            set;
        }

        [Field(true, Description = "开户银行")]
        public string InvoiceBankName
        {
            get;
            set;
        }

        /// <summary>
        /// The Return* fields repeat the address layout for a second address: state, city and
        /// district as id and name pairs, then address, phone and contact. They are independent of
        /// State, City and the rest, so copying the main address to them means setting each field
        /// one by one.
        /// </summary>
        [Field(true, Description = "省Id")]
        public long? ReturnStateId
        {
            get;
            set;
        }

        [Field(true, Description = "省")]
        public string ReturnState
        {
            get;
            set;
        }

        [Field(true, Description = "市Id")]
        public long? ReturnCityId
        {
            get;
            set;
        }

        [Field(true, Description = "市")]
        public string ReturnCity
        {
            get;
            set;
        }

        [Field(true, Description = "区或县Id")]
        public long? ReturnDistrictId
        {
            get;
            set;
        }

        [Field(true, Description = "区或县")]
        public string ReturnDistrict
        {
            get;
            set;
        }

        /// <summary>
        /// ReturnAddress shares the Description text of Address, so only the property name
        /// distinguishes the return address from the main one.
        /// </summary>
        [Field(true, Description = "地址")]
        public string ReturnAddress
        {
            get;
            set;
        }

        [Field(true, Description = "联系电话")]
        public string ReturnTel
        {
            get;
            set;
        }

        [Field(true, Description = "联系人")]
        public string ReturnContact
        {
            get;
            set;
        }

        /// <summary>
        /// IsEc_GetE3Stock is a nullable flag, so null, false and true are three distinct states.
        /// Any code that reads it must decide how to treat an unset value.
        /// </summary>
        [Field(true, Description = "电商获取E3库存")]
        public bool? IsEc_GetE3Stock
        {
            get;
            set;
        }
    }
}
