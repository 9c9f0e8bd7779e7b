/*
 * Additional-attribute groups. Each fjsxsItem has a name, a note and a list of fjsxset_setsItem
 * values, and each value is typed by its fjsx_type code.
 */
namespace ECApi.Pritalia.Entities.Request
{
    using System;
    using System.Collections.Generic;

    public class fjsxset_setsItem
    {

        /// <summary>
        /// 附加属性值编码
        /// </summary>
        public string fjsx_code { get; set; }

        /// <summary>
        /// 附加属性类型(1=颜色;2=尺码;3=类别;4=品牌;5=渠道;6=厂家;7=部门;8=系列;9=季节)
        /// </summary>
        public string fjsx_type { get; set; }

        /// <summary>
        /// 附加属性值名称
        /// </summary>
        public string fjsx_name { get; set; }

        /// <summary>
        /// 附加属性值描述
        /// </summary>
        public string fjsx_note { get; set; }


        /// <summary>
        /// This is not nullable, so a value sent without it keeps the DateTime default rather than
        /// null.
        /// </summary>
        public DateTime lastchanged { get; set; }

    }


    public class fjsxsItem
    {
        /// <summary>
        /// 附加属性组名称
        /// </summary>
        public string fjsxset_name { get; set; }

        /// <summary>
        /// 附加属性组备注
        /// </summary>
        public string fjsxset_note { get; set; }

        /// <summary>
        /// The values belonging to this group. It stays null when the field is absent.
        /// </summary>
        public List<fjsxset_setsItem> fjsxset_sets { get; set; }
    }
}
