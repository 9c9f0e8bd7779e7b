/*
 * Holds one shop or customer record as a plain bag of public get/set properties, tagged with field
 * metadata from ComradeSoft.SqlClient; there are no methods, shared state or required call order.
 * Properties marked IsRequired = true are mostly non-nullable value types such as Int64, bool, int
 * and DateTime, while optional ones use nullable forms such as Int64?, bool?, decimal? and
 * DateTime?, so an unset optional value reads as null rather than zero or false. Several places
 * pair a numeric id with a text name, as StateId with State, CityId with City, DistrictId with
 * District, StreetId with Street and TownId with Town, and nothing here keeps each pair in step.
 * One rounding trio (RoundingMode, RoundingType, RoundingUnit) is repeated with a Delivery prefix.
 * Exactly one hundred string slots, CustomItem1 through CustomItem100, plus Longitude, Dimension,
 * ShopownerUserId, ClerkUserId, GroupId and ProgramNo, carry Field(true) with no Description.
 */
using System;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity {
    /// <summary>
    /// Names CustomerId as the key by a plain string, which the compiler does not check against the
    /// property below, so renaming that property means editing this string too. CustomerId is
    /// itself a string and is also flagged IsRequired; it is separate from CustomerCode, which
    /// holds its own required text value.
    /// </summary>
    [PKAttribute("CustomerId")]
    public class ErpCustomer {
        /// <summary>【编辑】店铺编码，店铺编码</summary>
        [Field(true, Description = "店铺编码", IsRequired = true)]
        public string CustomerId { set; get; }
        /// <summary>【编辑】店铺编号，店铺编号</summary>
        [Field(true, Description = "店铺编号", IsRequired = true)]
        public string CustomerCode { set; get; }
        /// <summary>【编辑】店铺名称，店铺名称</summary>
        [Field(true, Description = "店铺名称", IsRequired = true)]
        public string CustomerName { set; get; }
        /// <summary>【编辑】店铺简称，店铺简称</summary>
        [Field(true, Description = "店铺简称")]
        public string Abbrev { set; get; }
        /// <summary>【编辑】店铺地址，店铺地址</summary>
        [Field(true, Description = "店铺地址")]
        public string Address { set; get; }
        /// <summary>【编辑】手机1，手机1</summary>
        [Field(true, Description = "手机1")]
        public string Tel1 { set; get; }
        /// <summary>【编辑】联系方式2，联系方式2</summary>
        [Field(true, Description = "联系方式2")]
        public string Tel2 { set; get; }
        /// <summary>【编辑】邮政编码，邮政编码</summary>
        [Field(true, Description = "邮政编码")]
        public string ZipCode { set; get; }
        /// <summary>【编辑】传真，传真</summary>
        [Field(true, Description = "传真")]
        public string Fax { set; get; }
        /// <summary>【编辑】联系人，联系人</summary>
        [Field(true, Description = "联系人")]
        public string Contact { set; get; }
        /// <summary>【编辑】经营模式，经营模式</summary>
        [Field(true, Description = "经营模式", IsRequired = true)]
        public Int64 MathodId { set; get; }
        /// <summary>【编辑】电子邮箱，电子邮箱</summary>
        [Field(true, Description = "电子邮箱")]
        public string Email { set; get; }
        /// <summary>【编辑】上级渠道，上级渠道</summary>
        [Field(true, Description = "上级渠道")]
        public string PCustomerId { set; get; }
        /// <summary>【编辑】状态，状态</summary>
        [Field(true, Description = "状态", IsRequired = true)]
        public bool ShutOut { set; get; }
        /// <summary>【编辑】省，省</summary>
        [Field(true, Description = "省")]
        public Int64? StateId { set; get; }
        /// <summary>【编辑】省，省</summary>
        [Field(true, Description = "省")]
        public string State { set; get; }
        /// <summary>【编辑】市，市</summary>
        [Field(true, Description = "市")]
        public Int64? CityId { set; get; }
        /// <summary>【编辑】市，市</summary>
        [Field(true, Description = "市")]
        public string City { set; get; }
        /// <summary>【编辑】区县，区县</summary>
        [Field(true, Description = "区县")]
        public Int64? DistrictId { set; get; }
        /// <summary>【编辑】区县，区县</summary>
        [Field(true, Description = "区县")]
        public string District { set; get; }
        /// <summary>【编辑】区域，区域</summary>
        [Field(true, Description = "区域")]
        public Int64? RegionId { set; get; }
        /// <summary>【编辑】权限分类，权限分类</summary>
        [Field(true, Description = "权限分类", IsRequired = true)]
        public Int64 RoleCategoryId { set; get; }
        /// <summary>【编辑】所属机构，所属机构</summary>
        [Field(true, Description = "所属机构", IsRequired = true)]
        public Int64 BranchId { set; get; }
        /// <summary>【编辑】结算户口，结算户口</summary>
        [Field(true, Description = "结算户口", IsRequired = true)]
        public string AccountId { set; get; }
        /// <summary>【编辑】录入时间，录入时间</summary>
        [Field(true, Description = "录入时间", IsRequired = true)]
        public DateTime CreateTime { set; get; }
        /// <summary>【编辑】录入人编号，录入人编号</summary>
        [Field(true, Description = "录入人编号", IsRequired = true)]
        public Int64 CreateUserId { set; get; }
        /// <summary>【编辑】录入人，录入人</summary>
        [Field(true, Description = "录入人", IsRequired = true)]
        public string CreateUserName { set; get; }
        /// <summary>【编辑】更新时间，更新时间</summary>
        [Field(true, Description = "更新时间", IsRequired = true)]
        public DateTime UpdateTime { set; get; }
        /// <summary>【编辑】更新人编号，更新人编号</summary>
        [Field(true, Description = "更新人编号", IsRequired = true)]
        public Int64 UpdateUserId { set; get; }
        /// <summary>【编辑】更新人，更新人</summary>
        [Field(true, Description = "更新人", IsRequired = true)]
        public string UpdateUserName { set; get; }
        /// <summary>【编辑】版本，版本</summary>
        [Field(true, Description = "版本", IsRequired = true)]
        public byte[] Version { set; get; }
        /// <summary>【编辑】店铺二维码，店铺二维码</summary>
        [Field(true, Description = "店铺二维码")]
        public string CustQrCode { set; get; }
        /// <summary>【编辑】是否B2B店铺，是否B2B店铺</summary>
        [Field(true, Description = "是否B2B店铺")]
        public bool? IsB2B { set; get; }
        /// <summary>【编辑】店主手机，店主手机</summary>
        [Field(true, Description = "店主手机")]
        public string B2BDzPhone { set; get; }
        /// <summary>【编辑】频道编号，频道编号</summary>
        [Field(true, Description = "频道编号")]
        public string B2BPCustomerID { set; get; }
        /// <summary>【编辑】订金，订金</summary>
        [Field(true, Description = "订金")]
        public decimal? OrderAmount { set; get; }
        /// <summary>【编辑】是否线下实体店，是否线下实体店</summary>
        [Field(true, Description = "是否线下实体店")]
        public bool? IsOffline { set; get; }
        /// <summary>【编辑】店主名称，店主名称</summary>
        [Field(true, Description = "店主名称")]
        public string B2BDzName { set; get; }
        /// <summary>【编辑】调拨组，调拨组</summary>
        [Field(true, Description = "调拨组")]
        public string AllocationGroup { set; get; }
        /// <summary>【编辑】店铺面积，店铺面积</summary>
        [Field(true, Description = "店铺面积")]
        public decimal? StoreArea { set; get; }
        /// <summary>【编辑】营业员组，营业员组</summary>
        [Field(true, Description = "营业员组")]
        public string SalesmanGroup { set; get; }
        /// <summary>【编辑】POS营业员控制，POS营业员控制</summary>
        [Field(true, Description = "POS营业员控制", IsRequired = true)]
        public bool PosSalesmanControl { set; get; }
        /// <summary>【编辑】舍入类型，舍入类型</summary>
        [Field(true, Description = "舍入类型", IsRequired = true)]
        public int RoundingMode { set; get; }
        /// <summary>【编辑】舍入方式，舍入方式</summary>
        [Field(true, Description = "舍入方式", IsRequired = true)]
        public int RoundingType { set; get; }
        /// <summary>【编辑】舍入单位，舍入单位</summary>
        [Field(true, Description = "舍入单位", IsRequired = true)]
        public int RoundingUnit { set; get; }
        /// <summary>【编辑】POS打印小票张数，POS打印小票张数</summary>
        [Field(true, Description = "POS打印小票张数", IsRequired = true)]
        public int PosPrintNum { set; get; }
        /// <summary>【编辑】店铺性质，店铺性质</summary>
        [Field(true, Description = "店铺性质", IsRequired = true)]
        public int ShopNature { set; get; }
        /// <summary>【编辑】店铺收货单自动生成，店铺收货单自动生成</summary>
        [Field(true, Description = "店铺收货单自动生成", IsRequired = true)]
        public bool IsCustReceiptDelivery { set; get; }
        /// <summary>【编辑】店铺调入单自动生成，店铺调入单自动生成</summary>
        [Field(true, Description = "店铺调入单自动生成", IsRequired = true)]
        public bool IsInCustomer { set; get; }
        /// <summary>【编辑】营业员奖励只识别二维码，营业员奖励只识别二维码</summary>
        [Field(true, Description = "营业员奖励只识别二维码")]
        public bool? OnlyQrReward { set; get; }
        /// <summary>【编辑】打印机，打印机</summary>
        [Field(true, Description = "打印机")]
        public int? PrintIndex { set; get; }
        /// <summary>【编辑】发货组，发货组</summary>
        [Field(true, Description = "发货组")]
        public string SendGoodsGroup { set; get; }
        /// <summary>【编辑】经度，经度</summary>
        [Field(true)]
        public decimal? Longitude { set; get; }
        /// <summary>【编辑】纬度，纬度</summary>
        [Field(true)]
        public decimal? Dimension { set; get; }
        /// <summary>【编辑】店长编号，店长编号</summary>
        [Field(true)]
        public Int64? ShopownerUserId { set; get; }
        /// <summary>【编辑】店员编号，店员编号</summary>
        [Field(true)]
        public Int64? ClerkUserId { set; get; }

        /// <summary>【编辑】允许负库存，允许负库存</summary>
        [Field(true, Description = "允许负库存", IsRequired = true)]
        public Boolean AllowNegativeInventory { set; get; }

        /// <summary>【编辑】零售是否判断库存，零售是否判断库存</summary>
        [Field(true, Description = "零售是否判断库存", IsRequired = true)]
        public Boolean IsPosStockCheck { set; get; }

        /// <summary>【编辑】零售基准价，零售基准价</summary>
        [Field(true, Description = "零售基准价")]
        public int? PosPriceId { set; get; }
        /// <summary>【编辑】卖家呢称，卖家呢称</summary>
        [Field(true, Description = "卖家呢称")]
        public string seller_name { set; get; }
        /// <summary>【编辑】淘宝编码，淘宝编码</summary>
        [Field(true, Description = "淘宝编码")]
        public string store_id { set; get; }
        /// <summary>【编辑】店铺图片，店铺图片</summary>
        [Field(true, Description = "店铺图片")]
        public string Img { set; get; }
        /// <summary>【编辑】二维码打印，二维码打印</summary>
        [Field(true, Description = "二维码打印")]
        public int? QrCodePrintType { set; get; }
        /// <summary>【编辑】对应仓库，对应仓库</summary>
        [Field(true, Description = "对应仓库")]
        public string CorrespondWarehouseId { set; get; }
        /// <summary>【编辑】对应店铺，对应店铺</summary>
        [Field(true, Description = "对应店铺")]
        public string CorrespondCustomerId { set; get; }
        /// <summary>【编辑】店铺退货单自动生成，店铺退货单自动生成</summary>
        [Field(true, Description = "店铺退货单自动生成")]
        public bool? IsCreateReturn { set; get; }
        /// <summary>【编辑】开业日期，开业日期</summary>
        [Field(true, Description = "开业日期")]
        public DateTime? OpeningDate { set; get; }
        /// <summary>【编辑】结业日期，结业日期</summary>
        [Field(true, Description = "结业日期")]
        public DateTime? CompletionDate { set; get; }
        /// <summary>【编辑】是否网售，是否网售</summary>
        [Field(true, Description = "是否网售")]
        public bool? IsNetSale { set; get; }
        /// <summary>【编辑】网售关联店铺，网售关联店铺</summary>
        [Field(true, Description = "网售关联店铺")]
        public string NetSaleCustomerId { set; get; }
        /// <summary>【编辑】显示在周边店铺，显示在周边店铺</summary>
        [Field(true, Description = "显示在周边店铺")]
        public bool? IsShowNearbyCus { set; get; }
        /// <summary>【编辑】零售仓库，零售仓库</summary>
        [Field(true, Description = "零售仓库")]
        public string SaleWarehouseId { set; get; }
        /// <summary>【编辑】订货时显示是否显出货价，订货时显示是否显出货价</summary>
        [Field(true, Description = "订货时显示是否显出货价")]
        public bool? IsShowSalePrice { set; get; }
        /// <summary>【编辑】图片1，图片1</summary>
        [Field(true, Description = "图片1")]
        public string Img1 { set; get; }
        /// <summary>【编辑】图片2，图片2</summary>
        [Field(true, Description = "图片2")]
        public string Img2 { set; get; }
        /// <summary>【编辑】图片3，图片3</summary>
        [Field(true, Description = "图片3")]
        public string Img3 { set; get; }
        /// <summary>【编辑】图片4，图片4</summary>
        [Field(true, Description = "图片4")]
        public string Img4 { set; get; }
        /// <summary>【编辑】图片5，图片5</summary>
        [Field(true, Description = "图片5")]
        public string Img5 { set; get; }
        /// <summary>【编辑】群组编号，群组编号</summary>
        [Field(true)]
        public Int64? GroupId { set; get; }
        /// <summary>【编辑】店铺组别，店铺组别</summary>
        [Field(true, Description = "店铺组别")]
        public string GroupName { set; get; }
        /// <summary>【编辑】允许自由退货，允许自由退货</summary>
        [Field(true, Description = "允许自由退货")]
        public bool? IsAllowFreeReturn { set; get; }
        /// <summary>【编辑】结算比例，结算比例</summary>
        [Field(true, Description = "结算比例")]
        public decimal? SettlementRatio { set; get; }
        /// <summary>【编辑】店铺负责人，店铺负责人</summary>
        [Field(true, Description = "店铺负责人")]
        public string ChargeMan { set; get; }
        /// <summary>【编辑】是否联营，是否联营</summary>
        [Field(true, Description = "是否联营")]
        public bool? IsPool { set; get; }
        /// <summary>【编辑】政策名称，政策名称</summary>
        [Field(true, Description = "政策名称")]
        public string PricePolicyName { set; get; }
        /// <summary>【编辑】备注，备注</summary>
        [Field(true, Description = "备注")]
        public string Remark { set; get; }
        /// <summary>【编辑】客户自定义1，客户自定义1</summary>
        [Field(true)]
        public string CustomItem1 { set; get; }
        /// <summary>【编辑】客户自定义2，客户自定义2</summary>
        [Field(true)]
        public string CustomItem2 { set; get; }
        /// <summary>【编辑】客户自定义3，客户自定义3</summary>
        [Field(true)]
        public string CustomItem3 { set; get; }
        /// <summary>【编辑】客户自定义4，客户自定义4</summary>
        [Field(true)]
        public string CustomItem4 { set; get; }
        /// <summary>【编辑】客户自定义5，客户自定义5</summary>
        [Field(true)]
        public string CustomItem5 { set; get; }
        /// <summary>【编辑】客户自定义6，客户自定义6</summary>
        [Field(true)]
        public string CustomItem6 { set; get; }
        /// <summary>【编辑】客户自定义7，客户自定义7</summary>
        [Field(true)]
        public string CustomItem7 { set; get; }
        /// <summary>【编辑】客户自定义8，客户自定义8</summary>
        [Field(true)]
        public string CustomItem8 { set; get; }
        /// <summary>【编辑】客户自定义9，客户自定义9</summary>
        [Field(true)]
        public string CustomItem9 { set; get; }
        /// <summary>【编辑】客户自定义10，客户自定义10</summary>
        [Field(true)]
        public string CustomItem10 { set; get; }
        /// <summary>【编辑】客户自定义11，客户自定义11</summary>
        [Field(true)]
        public string CustomItem11 { set; get; }
        /// <summary>【编辑】客户自定义12，客户自定义12</summary>
        [Field(true)]
        public string CustomItem12 { set; get; }
        /// <summary>【编辑】客户自定义13，客户自定义13</summary>
        [Field(true)]
        public string CustomItem13 { set; get; }
        /// <summary>【编辑】客户自定义14，客户自定义14</summary>
        [Field(true)]
        public string CustomItem14 { set; get; }
        /// <summary>【编辑】客户自定义15，客户自定义15</summary>
        [Field(true)]
        public string CustomItem15 { set; get; }
        /// <summary>【编辑】客户自定义16，客户自定义16</summary>
        [Field(true)]
        public string CustomItem16 { set; get; }
        /// <summary>【编辑】客户自定义17，客户自定义17</summary>
        [Field(true)]
        public string CustomItem17 { set; get; }
        /// <summary>【编辑】客户自定义18，客户自定义18</summary>
        [Field(true)]
        public string CustomItem18 { set; get; }
        /// <summary>【编辑】客户自定义19，客户自定义19</summary>
        [Field(true)]
        public string CustomItem19 { set; get; }
        /// <summary>【编辑】客户自定义20，客户自定义20</summary>
        [Field(true)]
        public string CustomItem20 { set; get; }
        /// <summary>【编辑】客户自定义21，客户自定义21</summary>
        [Field(true)]
        public string CustomItem21 { set; get; }
        /// <summary>【编辑】客户自定义22，客户自定义22</summary>
        [Field(true)]
        public string CustomItem22 { set; get; }
        /// <summary>【编辑】客户自定义23，客户自定义23</summary>
        [Field(true)]
        public string CustomItem23 { set; get; }
        /// <summary>【编辑】客户自定义24，客户自定义24</summary>
        [Field(true)]
        public string CustomItem24 { set; get; }
        /// <summary>【编辑】客户自定义25，客户自定义25</summary>
        [Field(true)]
        public string CustomItem25 { set; get; }
        /// <summary>【编辑】客户自定义26，客户自定义26</summary>
        [Field(true)]
        public string CustomItem26 { set; get; }
        /// <summary>【编辑】客户自定义27，客户自定义27</summary>
        [Field(true)]
        public string CustomItem27 { set; get; }
        /// <summary>【编辑】客户自定义28，客户自定义28</summary>
        [Field(true)]
        public string CustomItem28 { set; get; }
        /// <summary>【编辑】客户自定义29，客户自定义29</summary>
        [Field(true)]
        public string CustomItem29 { set; get; }
        /// <summary>【编辑】客户自定义30，客户自定义30</summary>
        [Field(true)]
        public string CustomItem30 { set; get; }
        /// <summary>【编辑】客户自定义31，客户自定义31</summary>
        [Field(true)]
        public string CustomItem31 { set; get; }
        /// <summary>【编辑】客户自定义32，客户自定义32</summary>
        [Field(true)]
        public string CustomItem32 { set; get; }
        /// <summary>【编辑】客户自定义33，客户自定义33</summary>
        [Field(true)]
        public string CustomItem33 { set; get; }
        /// <summary>【编辑】客户自定义34，客户自定义34</summary>
        [Field(true)]
        public string CustomItem34 { set; get; }
        /// <summary>【编辑】客户自定义35，客户自定义35</summary>
        [Field(true)]
        public string CustomItem35 { set; get; }
        /// <summary>【编辑】客户自定义36，客户自定义36</summary>
        [Field(true)]
        public string CustomItem36 { set; get; }
        /// <summary>【编辑】客户自定义37，客户自定义37</summary>
        [Field(true)]
        public string CustomItem37 { set; get; }
        /// <summary>【编辑】客户自定义38，客户自定义38</summary>
        [Field(true)]
        public string CustomItem38 { set; get; }
        /// <summary>【编辑】客户自定义39，客户自定义39</summary>
        [Field(true)]
        public string CustomItem39 { set; get; }
        /// <summary>【编辑】客户自定义40，客户自定义40</summary>
        [Field(true)]
        public string CustomItem40 { set; get; }
        /// <summary>【编辑】客户自定义41，客户自定义41</summary>
        [Field(true)]
        public string CustomItem41 { set; get; }
        /// <summary>【编辑】客户自定义42，客户自定义42</summary>
        [Field(true)]
        public string CustomItem42 { set; get; }
        /// <summary>【编辑】客户自定义43，客户自定义43</summary>
        [Field(true)]
        public string CustomItem43 { set; get; }
        /// <summary>【编辑】客户自定义44，客户自定义44</summary>
        [Field(true)]
        public string CustomItem44 { set; get; }
        /// <summary>【编辑】客户自定义45，客户自定义45</summary>
        [Field(true)]
        public string CustomItem45 { set; get; }
        /// <summary>【编辑】客户自定义46，客户自定义46</summary>
        [Field(true)]
        public string CustomItem46 { set; get; }
        /// <summary>【编辑】客户自定义47，客户自定义47</summary>
        [Field(true)]
        public string CustomItem47 { set; get; }
        /// <summary>【编辑】客户自定义48，客户自定义48</summary>
        [Field(true)]
        public string CustomItem48 { set; get; }
        /// <summary>【编辑】客户自定义49，客户自定义49</summary>
        [Field(true)]
        public string CustomItem49 { set; get; }
        /// <summary>【编辑】客户自定义50，客户自定义50</summary>
        [Field(true)]
        public string CustomItem50 { set; get; }
        /// <summary>【编辑】客户自定义51，客户自定义51</summary>
        [Field(true)]
        public string CustomItem51 { set; get; }
        /// <summary>【编辑】客户自定义52，客户自定义52</summary>
        [Field(true)]
        public string CustomItem52 { set; get; }
        /// <summary>【编辑】客户自定义53，客户自定义53</summary>
        [Field(true)]
        public string CustomItem53 { set; get; }
        /// <summary>【编辑】客户自定义54，客户自定义54</summary>
        [Field(true)]
        public string CustomItem54 { set; get; }
        /// <summary>【编辑】客户自定义55，客户自定义55</summary>
        [Field(true)]
        public string CustomItem55 { set; get; }
        /// <summary>【编辑】客户自定义56，客户自定义56</summary>
        [Field(true)]
        public string CustomItem56 { set; get; }
        /// <summary>【编辑】客户自定义57，客户自定义57</summary>
        [Field(true)]
        public string CustomItem57 { set; get; }
        /// <summary>【编辑】客户自定义58，客户自定义58</summary>
        [Field(true)]
        public string CustomItem58 { set; get; }
        /// <summary>【编辑】客户自定义59，客户自定义59</summary>
        [Field(true)]
        public string CustomItem59 { set; get; }
        /// <summary>【编辑】客户自定义60，客户自定义60</summary>
        [Field(true)]
        public string CustomItem60 { set; get; }
        /// <summary>【编辑】客户自定义61，客户自定义61</summary>
        [Field(true)]
        public string CustomItem61 { set; get; }
        /// <summary>【编辑】客户自定义62，客户自定义62</summary>
        [Field(true)]
        public string CustomItem62 { set; get; }
        /// <summary>【编辑】客户自定义63，客户自定义63</summary>
        [Field(true)]
        public string CustomItem63 { set; get; }
        /// <summary>【编辑】客户自定义64，客户自定义64</summary>
        [Field(true)]
        public string CustomItem64 { set; get; }
        /// <summary>【编辑】客户自定义65，客户自定义65</summary>
        [Field(true)]
        public string CustomItem65 { set; get; }
        /// <summary>【编辑】客户自定义66，客户自定义66</summary>
        [Field(true)]
        public string CustomItem66 { set; get; }
        /// <summary>【编辑】客户自定义67，客户自定义67</summary>
        [Field(true)]
        public string CustomItem67 { set; get; }
        /// <summary>【编辑】客户自定义68，客户自定义68</summary>
        [Field(true)]
        public string CustomItem68 { set; get; }
        /// <summary>【编辑】客户自定义69，客户自定义69</summary>
        [Field(true)]
        public string CustomItem69 { set; get; }
        /// <summary>【编辑】客户自定义70，客户自定义70</summary>
        [Field(true)]
        public string CustomItem70 { set; get; }
        /// <summary>【编辑】客户自定义71，客户自定义71</summary>
        [Field(true)]
        public string CustomItem71 { set; get; }
        /// <summary>【编辑】客户自定义72，客户自定义72</summary>
        [Field(true)]
        public string CustomItem72 { set; get; }
        /// <summary>【编辑】客户自定义73，客户自定义73</summary>
        [Field(true)]
        public string CustomItem73 { set; get; }
        /// <summary>【编辑】客户自定义74，客户自定义74</summary>
        [Field(true)]
        public string CustomItem74 { set; get; }
        /// <summary>【编辑】客户自定义75，客户自定义75</summary>
        [Field(true)]
        public string CustomItem75 { set; get; }
        /// <summary>【编辑】客户自定义76，客户自定义76</summary>
        [Field(true)]
        public string CustomItem76 { set; get; }
        /// <summary>【编辑】客户自定义77，客户自定义77</summary>
        [Field(true)]
        public string CustomItem77 { set; get; }
        /// <summary>【编辑】客户自定义78，客户自定义78</summary>
        [Field(true)]
        public string CustomItem78 { set; get; }
        /// <summary>【编辑】客户自定义79，客户自定义79</summary>
        [Field(true)]
        public string CustomItem79 { set; get; }
        /// <summary>【编辑】客户自定义80，客户自定义80</summary>
        [Field(true)]
        public string CustomItem80 { set; get; }
        /// <summary>【编辑】客户自定义81，客户自定义81</summary>
        [Field(true)]
        public string CustomItem81 { set; get; }
        /// <summary>【编辑】客户自定义82，客户自定义82</summary>
        [Field(true)]
        public string CustomItem82 { set; get; }
        /// <summary>【编辑】客户自定义83，客户自定义83</summary>
        [Field(true)]
        public string CustomItem83 { set; get; }
        /// <summary>【编辑】客户自定义84，客户自定义84</summary>
        [Field(true)]
        public string CustomItem84 { set; get; }
        /// <summary>【编辑】客户自定义85，客户自定义85</summary>
        [Field(true)]
        public string CustomItem85 { set; get; }
        /// <summary>【编辑】客户自定义86，客户自定义86</summary>
        [Field(true)]
        public string CustomItem86 { set; get; }
        /// <summary>【编辑】客户自定义87，客户自定义87</summary>
        [Field(true)]
        public string CustomItem87 { set; get; }
        /// <summary>【编辑】客户自定义88，客户自定义88</summary>
        [Field(true)]
        public string CustomItem88 { set; get; }
        /// <summary>【编辑】客户自定义89，客户自定义89</summary>
        [Field(true)]
        public string CustomItem89 { set; get; }
        /// <summary>【编辑】客户自定义90，客户自定义90</summary>
        [Field(true)]
        public string CustomItem90 { set; get; }
        /// <summary>【编辑】客户自定义91，客户自定义91</summary>
        [Field(true)]
        public string CustomItem91 { set; get; }
        /// <summary>【编辑】客户自定义92，客户自定义92</summary>
        [Field(true)]
        public string CustomItem92 { set; get; }
        /// <summary>【编辑】客户自定义93，客户自定义93</summary>
        [Field(true)]
        public string CustomItem93 { set; get; }
        /// <summary>【编辑】客户自定义94，客户自定义94</summary>
        [Field(true)]
        public string CustomItem94 { set; get; }
        /// <summary>【编辑】客户自定义95，客户自定义95</summary>
        [Field(true)]
        public string CustomItem95 { set; get; }
        /// <summary>【编辑】客户自定义96，客户自定义96</summary>
        [Field(true)]
        public string CustomItem96 { set; get; }
        /// <summary>【编辑】客户自定义97，客户自定义97</summary>
        [Field(true)]
        public string CustomItem97 { set; get; }
        /// <summary>【编辑】客户自定义98，客户自定义98</summary>
        [Field(true)]
        public string CustomItem98 { set; get; }
        /// <summary>【编辑】客户自定义99，客户自定义99</summary>
        [Field(true)]
        public string CustomItem99 { set; get; }
        /// <summary>【编辑】客户自定义100，客户自定义100</summary>
        [Field(true)]
        public string CustomItem100 { set; get; }
        /// <summary>【编辑】微商城客服类型，微商城客服类型</summary>
        [Field(true, Description = "微商城客服类型")]
        public int? WxServiceType { set; get; }
        /// <summary>【编辑】合同开始日期，合同开始日期</summary>
        [Field(true, Description = "合同开始日期")]
        public DateTime? ContractBeginDate { set; get; }
        /// <summary>【编辑】合同结束日期，合同结束日期</summary>
        [Field(true, Description = "合同结束日期")]
        public DateTime? ContractEndDate { set; get; }
        /// <summary>【编辑】POS吊牌价，POS吊牌价</summary>
        [Field(true, Description = "POS吊牌价")]
        public int? PosDpPriceId { set; get; }
        /// <summary>【编辑】舍入类型，舍入类型</summary>
        [Field(true, Description = "舍入类型", IsRequired = true)]
        public int DeliveryRoundingMode { set; get; }
        /// <summary>【编辑】舍入方式，舍入方式</summary>
        [Field(true, Description = "舍入方式", IsRequired = true)]
        public int DeliveryRoundingType { set; get; }
        /// <summary>【编辑】舍入单位，舍入单位</summary>
        [Field(true, Description = "舍入单位", IsRequired = true)]
        public int DeliveryRoundingUnit { set; get; }
        /// <summary>【编辑】不控制退货折扣，不控制退货折扣</summary>
        [Field(true, Description = "不控制退货折扣", IsRequired = true)]
        public bool IsNotReturnDiscount { set; get; }
        /// <summary>【编辑】店铺等级，店铺等级</summary>
        [Field(true, Description = "店铺等级")]
        public string CustomerGrade { set; get; }
        /// <summary>【编辑】评价单号，评价单号</summary>
        [Field(true, Description = "评价单号")]
        public string EvaluationID { set; get; }
        /// <summary>【编辑】商户小程序编号，商户小程序编号</summary>
        [Field(true, Description = "商户小程序编号")]
        public string B2BMiNiWeiXinID { set; get; }
        /// <summary>【编辑】商户小程序店长角色，商户小程序店长角色</summary>
        [Field(true, Description = "商户小程序店长角色")]
        public string B2BPostionDZ { set; get; }
        /// <summary>【编辑】商户小程序店员角色，商户小程序店员角色</summary>
        [Field(true, Description = "商户小程序店员角色")]
        public string B2BPostionDY { set; get; }
        /// <summary>【编辑】是否支持到店提货，是否支持到店提货</summary>
        [Field(true, Description = "是否支持到店提货", IsRequired = true)]
        public bool IsAllowShopPickUp { set; get; }
        /// <summary>【编辑】邮费方案，邮费方案</summary>
        [Field(true, Description = "邮费方案")]
        public string PostageSchemeId { set; get; }
        /// <summary>【编辑】客户平台编号，客户平台编号</summary>
        [Field(true)]
        public string ProgramNo { set; get; }
        /// <summary>【编辑】订单在线支付方案，订单在线支付方案</summary>
        [Field(true, Description = "订单在线支付方案")]
        public Int64? OrderPayId { set; get; }
        /// <summary>【编辑】会员充值支付方案，会员充值支付方案</summary>
        [Field(true, Description = "会员充值支付方案")]
        public Int64? RechargePayId { set; get; }
        /// <summary>【编辑】是否接受服务预约，是否接受服务预约</summary>
        [Field(true, Description = "是否接受服务预约")]
        public bool? IsServiceBooking { set; get; }
        /// <summary>【编辑】银联打印机，银联打印机</summary>
        [Field(true, Description = "银联打印机")]
        public int? UnionPrintIndex { set; get; }
        /// <summary>【编辑】调拨指令审结时自动生成店铺调出单，调拨指令审结时自动生成店铺调出单</summary>
        [Field(true, Description = "调拨指令审结时自动生成店铺调出单", IsRequired = true)]
        public bool IsInstructionCustOutbound { set; get; }
        /// <summary>【编辑】街道ID，街道ID</summary>
        [Field(true, Description = "街道ID")]
        public Int64? StreetId { set; get; }
        /// <summary>【编辑】街道名称，街道名称</summary>
        [Field(true, Description = "街道名称")]
        public string Street { set; get; }
        /// <summary>【编辑】等级编号，等级编号</summary>
        [Field(true, Description = "等级编号")]
        public Int64? CustomerGradeId { set; get; }

        /// <summary>【编辑】街道Id，街道Id</summary>
        [Field(true, Description = "街道Id")]
        public Int64? TownId { set; get; }
        /// <summary>【编辑】镇/街道，镇/街道</summary>
        [Field(true, Description = "镇/街道")]
        public string Town { set; get; }
        /// <summary>【编辑】所属商场Id，所属商场Id</summary>
        [Field(true, Description = "所属商场Id")]
        public Int64? MarketId { set; get; }
        /// <summary>【编辑】所属送货商Id，所属送货商Id</summary>
        [Field(true, Description = "所属送货商Id")]
        public Int64? DeliveryQuotientId { set; get; }
        /// <summary>【编辑】库存组，库存组</summary>
        [Field(true, Description = "库存组")]
        public string StockGroup { set; get; }
        /// <summary>【编辑】POS最低价，POS最低价</summary>
        [Field(true, Description = "POS最低价")]
        public int? MinPriceId { set; get; }
        /// <summary>【编辑】店铺卡套二维码，店铺卡套二维码</summary>
        [Field(true, Description = "店铺卡套二维码")]
        public string CardQrcodeUrl { set; get; }
        /// <summary>【编辑】POS营业员业绩按比例控制，POS营业员业绩按比例控制</summary>
        [Field(true, Description = "POS营业员业绩按比例控制", IsRequired = true)]
        public bool IsPosRetailInProportion { set; get; }
        /// <summary>【编辑】会员余额使用组，会员余额使用组</summary>
        [Field(true, Description = "会员余额使用组")]
        public Int64? BalanceUseGroupId { set; get; }
        /// <summary>【编辑】线上名称，线上名称</summary>
        [Field(true, Description = "线上名称")]
        public string LineOnName { set; get; }
        /// <summary>【编辑】公司Id，公司Id</summary>
        [Field(true, Description = "公司Id")]
        public string CompanyId { set; get; }
        /// <summary>【编辑】是否同步，是否同步</summary>
        [Field(true, Description = "是否同步")]
        public bool? IsSync { set; get; }
        /// <summary>【编辑】供应商库存取数类型，供应商库存取数类型</summary>
        [Field(true, Description = "供应商库存取数类型", IsRequired = true)]
        public int SupplyStockType { set; get; }
        /// <summary>【编辑】积分折扣，积分折扣</summary>
        [Field(true, Description = "积分折扣")]
        public decimal? IntegralDiscount { set; get; }
        /// <summary>【编辑】打印机Mac地址，打印机Mac地址</summary>
        [Field(true, Description = "打印机Mac地址")]
        public string BluetoothPrintMac { set; get; }
        /// <summary>【编辑】店铺自动收货延后时间（天），店铺自动收货延后时间（天）</summary>
        [Field(true, Description = "店铺自动收货延后时间（天）")]
        public int? CustReceiptDeliveryDay { set; get; }
        /// <summary>【编辑】电商获取E3库存，电商获取E3库存</summary>
        [Field(true, Description = "电商获取E3库存")]
        public bool? IsEc_GetE3Stock { set; get; }
    }
}
