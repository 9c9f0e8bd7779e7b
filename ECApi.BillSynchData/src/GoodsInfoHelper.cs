/*
 * Builds a select-list fragment that exposes each enabled public goods attribute of a branch as a
 * column named after that attribute, with a caller-supplied prefix on each source column.
 */
using System;
using System.Data;
using ComradeSoft.SqlClient;
using ComradeSoft.Common;

namespace ECApi.BillSynchData
{
    //公用商品信息帮助类
    public class GoodsInfoHelper
    {
        #region 获取公共属性数据
        /// <summary>
        /// 获取商品转化为属性字符串
        /// </summary>
        /// <param name="Prefix">前缀</param>
        /// <param name="BranchId">账套Id</param>
        /// <returns></returns>
        public static string GetStrGoodsItemAsAttrName(string Prefix, long BranchId)
        {
            string sql = "SELECT AttributeName,ViewOrder FROM ErpBaseGoodsPublicAttribute A  WHERE BranchId = @BranchId AND IsEnable = 1";
            DataTable dtI = new SQLHelper().ExecuteDataTable(sql, new { BranchId });

            string str = "";
            foreach (DataRow row in dtI.Rows)
            {
                int ViewOrder = DataConverter.ToInt(row["ViewOrder"]);
                string AttributeName = DataConverter.ToString(row["AttributeName"]);
                // With Prefix "A." and rows (ViewOrder 1, "Brand") and (ViewOrder 3, "Sea]son"),
                // the result is "A.CustomItem1 AS [Brand],A.CustomItem3 AS [Sea]]son]". ViewOrder
                // picks the source column, and the query has no ORDER BY. With no enabled rows the
                // method returns an empty string.
                if (str == "")
                    str = "{0}CustomItem" + ViewOrder + " AS [" + AttributeName.Trim().Replace("]", "]]") + "]";
                else
                    str = str + ",{0}CustomItem" + ViewOrder + " AS [" + AttributeName.Trim().Replace("]", "]]") + "]";
            }
            str = string.Format(str, Prefix);
            return str;
        }
        #endregion
    }
}
