/*
 * Describes one download request: module, branch, platform, paging and a string dictionary of
 * filter values. Typed getters read the filters with fallbacks, and GetWhereSqlField turns a
 * present key into an AND clause with a named parameter.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Base
{
    /// <summary>
    /// 下载对象
    /// </summary>
    public class SynchDownload
    {
        public SynchDownload()
        {
            // The dictionary starts empty, so the getters work until a caller assigns null to
            // WhereDatas.
            WhereDatas = new Dictionary<string, string>();
        }

        /// <summary>
        /// 模块ID,SynchModuleCode
        /// </summary>
        public string ModuleCode { get; set; } 

        /// <summary>
        /// 分公司ID
        /// </summary>
        public long BranchId { get; set; }


        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        /// <summary>
        /// 平台类型
        /// </summary>
        public EcPlatformType PlatformType { get; set; }

        /// <summary>
        /// 程序所需数据
        /// </summary>
        public Dictionary<string, string> WhereDatas { get; set; }

        /// <summary>
        /// These typed getters use the default only when the key is absent. A key that is present
        /// is always converted by DataConverter, even when its value is empty or invalid. Unlike
        /// Add and VerifyKey, they do not guard against a null WhereDatas.
        /// </summary>
        public bool GetWhereItem_Bool(string name, bool defaultValue = false)
        {
            if (WhereDatas.ContainsKey(name))
                return ComradeSoft.Common.DataConverter.ToBool(WhereDatas[name]);
            else
                return defaultValue;
        }

        public string GetWhereItem_String(string name, string defaultValue = "")
        {
            if (!WhereDatas.ContainsKey(name))
                return defaultValue;
            else
                return WhereDatas[name];
        }

        public int GetWhereItem_Int(string name, int defaultValue = 0)
        {
            if (WhereDatas.ContainsKey(name))
                return ComradeSoft.Common.DataConverter.ToInt(WhereDatas[name]);
            else
                return defaultValue;
        }

        public long GetWhereItem_Long(string name, long defaultValue = 0)
        {
            if (WhereDatas.ContainsKey(name))
                return ComradeSoft.Common.DataConverter.ToLong(WhereDatas[name]);
            else
                return defaultValue;
        }

        public DateTime? GetWhereItem_Date(string name, DateTime? defaultValue = null)
        {
            if (WhereDatas.ContainsKey(name))
                return ComradeSoft.Common.DataConverter.ToDate(WhereDatas[name]);
            else
                return defaultValue;
        }

        /// <summary>
        /// 是否包含此键
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool ContainsKey(string name)
        {
            return WhereDatas.ContainsKey(name);
        }

        /// <summary>
        /// 添加或更新
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, string value)
        {
            // Recreates the dictionary if it was set to null, then overwrites an existing key
            // instead of throwing on duplicates.
            if (WhereDatas == null) WhereDatas = new Dictionary<string, string>();
            if (WhereDatas.ContainsKey(key))  WhereDatas[key] = value;
            else WhereDatas.Add(key, value);
        }

        /// <summary>
        /// 取包含字段的SQL
        /// </summary>
        /// <param name="key"></param>
        /// <param name="field">单个选择框结果是什么样的列名</param>
        /// <param name="sOperator"></param>
        /// <returns></returns>
        public string GetWhereSqlField(string key, string field = "", string sOperator = "=")
        {
            if (WhereDatas == null)  return "";
            // Only the clause is produced, and the value is not included. For example, key
            // "ShopId" with field "A.CustomerId" and operator ">=" gives " AND A.CustomerId >=
            // @ShopId", so the caller must add a parameter named after the key.
            if (WhereDatas.ContainsKey(key))
                return string.Format(" AND {2} {1} @{0}", key, sOperator, string.IsNullOrEmpty(field) ? key : field);
            else return "";
        }

        public bool VerifyKey(string strKey)
        {
            if (WhereDatas == null) return false;

            // Same as ContainsKey, but it returns false instead of throwing when WhereDatas is
            // null.
            if (WhereDatas.ContainsKey(strKey))
                return true;

            return false;
        }
    }


}
