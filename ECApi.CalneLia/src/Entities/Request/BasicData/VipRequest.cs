/*
 * Defines request objects for the member operations named by the method strings gy.erp.vip.get and
 * gy.erp.vip.add. VipRequest carries paging and filter values for a member query, while
 * VipAddRequest carries one member's profile plus an array of vipAddress delivery entries. Each
 * request class extends GyJsonRequest and fixes its method string in its constructor, so callers
 * only fill in properties.
 */
using System;

namespace ECApi.CalneLia.Entities.Request.BasicData
{
    [Serializable]
    public class VipRequest : GyJsonRequest
    {
        /// <summary>
        /// The base constructor runs before this body, so the method value assigned here replaces
        /// any value it left. Paging defaults to page 1 with 100 rows per page unless the caller
        /// overrides them.
        /// </summary>
        public VipRequest()
        {
            this.page_no = 1;
            this.page_size = 100;
            this.method = "gy.erp.vip.get";
        }

        public int page_no
        {
            set;
            get;
        }
        public int page_size
        { 
            set; 
            get; 
        }
        /// <summary>
        /// DateTime is not nullable, so an unassigned date filter holds DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime start_created
        {
            set;
            get;
        }
        public DateTime end_created
        {
            set;
            get;
        }
        public string source
        {
            set;
            get;
        }
        public string level_code
        {
            set;
            get;
        }
        public string shop_code
        {
            set;
            get;
        }
        public string code
        {
            set;
            get;
        }
        public string name
        {
            set;
            get;
        }
        public string mobile
        {
            set;
            get;
        }

    }
    [Serializable]
    public class VipAddRequest : GyJsonRequest
    { 
        /// <summary>
        /// 构造函数
        /// </summary>
        public VipAddRequest()
            : base()
        {
            this.method = "gy.erp.vip.add";
        }

        public string code //会员账户
        {
            set;
            get;
        }
        public string name //会员昵称
        {  
            set;
            get; 
        }
        public string shop_code //所属店铺
        { 
            set;
            get; 
        } 
        public string level_code //会员等级
        {
            set;
            get;
        }
        /// <summary>
        /// Stays 0 when not assigned, like every int property here.
        /// </summary>
        public int sex  //性别
        {
            set;
            get;
        }
        public string email //邮箱
        {
            set;
            get;
        } 
        public string qq //qq
        {
            set;
            get;
        }
        public string ww //阿里旺旺
        {
            set;
            get;
        } 
        public string real_name //真实姓名
        {
            set;
            get;
        }
        public string id_card //身份证
        {
            set;
            get;
        }
        public int agent  //支持代发 0 否 1是 默认为0
        {
            set;
            get;
        }
         

        /// <summary>
        /// Stays null unless assigned. Each vipAddress entry is one delivery contact for the new
        /// member.
        /// </summary>
        public vipAddress[] receive_infos
        { get; set; }
    }

    /// <summary>
    /// Plain data holding one receiver's names, phone numbers, postcode, area and street address as
    /// strings. It is used as an element of VipAddRequest.receive_infos.
    /// </summary>
    public class vipAddress
    {
        public string name //收货人昵称
        {
            set;
            get;
        }
        public string receiver //收货人
        {
            set;
            get;
        } 
        public string telephone //固定电话
        { 
            set; 
            get;
        }
        public string mobile //手机
        { 
            set;
            get; 
        } 

        public string zip //邮编
        {
            set;
            get;
        }
        public string area //区域信息
        { 
            set;
            get;
        } 
        public string address //详细地址
        {
            set;
            get;
        }  
    }
     
}
