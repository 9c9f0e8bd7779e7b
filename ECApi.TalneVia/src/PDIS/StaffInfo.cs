/*
 * Data contracts for a paged staff lookup. StaffInfoRequest sends its fixed ident and name, a
 * timestamp, a list of staff numbers and a nextToken string. StaffInfoResponse inherits the
 * TalneViaResponse result fields and nests a StaffInfoResponseItem under ItemsPackage. That item
 * holds a description, the StaffInfoItem records, a hasNextToken flag and a nextToken string of
 * the same kind the request carries.
 */
using System;
using System.Collections.Generic;
using ECApi.TalneVia.Utilities;

namespace ECApi.TalneVia.Entities.PDIS
{
    /// <summary>
    /// One staff record with nine paired levelN and levelN_desc strings. JOIN_DATE and update_time
    /// are nullable DateTime and can be null instead of DateTime.MinValue, while TERM_DATE stays a
    /// plain string.
    /// </summary>
    public class StaffInfoItem
    {
        public String Staff_No { get; set; }
        public String Staff_Name { get; set; }
        public String STAFF_ENAME { get; set; }
        public String RANK_CODE { get; set; }
        public String Position { get; set; }
        public String level1 { get; set; }
        public String level1_desc { get; set; }
        public String level2 { get; set; }
        public String level2_desc { get; set; }
        public String level3 { get; set; }
        public String level3_desc { get; set; }
        public String level4 { get; set; }
        public String level4_desc { get; set; }
        public String level5 { get; set; }
        public String level5_desc { get; set; }
        public String level6 { get; set; }
        public String level6_desc { get; set; }
        public String level7 { get; set; }
        public String level7_desc { get; set; }
        public String level8 { get; set; }
        public String level8_desc { get; set; }
        public String level9 { get; set; }
        public String level9_desc { get; set; }
        public String SEX { get; set; }
        public String Mobile { get; set; }
        public String Tel_ext { get; set; }
        public String personal_email { get; set; }
        public String work_email { get; set; }
        public DateTime? JOIN_DATE { get; set; }
        public String TERM_DATE { get; set; }
        public String address_ { get; set; }
        public String company_name { get; set; }
        public DateTime? update_time { get; set; }
        public String pay_terms { get; set; }
        public String a01 { get; set; }
    }

    public class StaffInfoRequest
    {
        /// <summary>
        /// Getter-only and backed by CommonAttribute, like name below, so callers set only
        /// timestamp, staffNos and nextToken.
        /// </summary>
        public String ident
        {
            get { return CommonAttribute.PDIS_Ident; }
        }

        public String name
        {
            get { return CommonAttribute.PDIS_Name; }
        }

        public Int64 timestamp { get; set; }

        public List<String> staffNos { get; set; }

        public String nextToken { get; set; }
    }

    /// <summary>
    /// Shares the TalneViaResponse envelope of the coupon contracts.
    /// </summary>
    public class StaffInfoResponse : TalneViaResponse
    {
        /// <summary>
        /// The payload sits under ItemsPackage, beside the inherited return_code and error fields.
        /// </summary>
        public StaffInfoResponseItem ItemsPackage { get; set; }
    }

    public class StaffInfoResponseItem
    {
        public String description { get; set; }

        public List<StaffInfoItem> staffs { get; set; }

        public bool hasNextToken { get; set; }

        public String nextToken { get; set; }
    }
}
