using System;
using System.Collections.Generic;
using System.Data;
using ECApi.Base;
using ECApi.Base.SqlEntity;
using ECApi.Base.ValueTypes;

namespace ECApi.YonYou.Synch
{
    public class CustomerInfo : ISynch
    {
        public SynchResult Download(SynchDownload synchDownload)
        {
            ComradeSoft.SqlClient.SQLHelper sql = new ComradeSoft.SqlClient.SQLHelper();
            SynchResult result = new SynchResult();
            ECApi.YonYou.Entities.Request.GetCustomerRequest GetCustomerREquest = new ECApi.YonYou.Entities.Request.GetCustomerRequest();
            GetCustomerREquest.BranchId = synchDownload.BranchId;

            //下载账户信息
            var customerList = ECApi.YonYou.Utilities.RequestUtility.JsonGetData<ECApi.YonYou.Entities.Response.GetCustomerResponse>(GetCustomerREquest);
            try
            {
                sql.Open();
                sql.IsAutoClose = false;

                if (customerList != null && customerList.Count > 0)
                {
                    #region 数据下载插入
                    DataTable dt = ComradeSoft.SqlClient.EntityHelper.ConvertToDataTable<ECApi.YonYou.Entities.Response.GetCustomerResponse>(customerList);
                    string ResultTemp = sql.DataTableToTempTable(dt);

                    DataTable ResultDataTable = new DataTable();
                    ResultDataTable.Columns.Add("GyCode", typeof(string));
                    ResultDataTable.Columns.Add("GyName", typeof(string));
                    ResultDataTable.Columns.Add("GyNick", typeof(string));

                    //获取数据
                    DataTable dtResultTemp = sql.ExecuteDataTableUnCommitted("SELECT ccuscode CustomerCode,ccusname CustomerName FROM " + ResultTemp);
                    foreach (DataRow drTemp in dtResultTemp.Rows)
                    {
                        ResultDataTable.Rows.Add(drTemp["CustomerCode"], drTemp["CustomerName"], drTemp["CustomerName"]);
                    }

                    //创建店铺、结算户口信息
                    result = CreatCustomer(ResultTemp, synchDownload.BranchId, sql);
                    if (!result.IsSuccess) return result;

                    result.AddDatas(new a<bool, DataTable>(false, ResultDataTable));
                    result.IsSuccess = true;


                    #endregion

                }
                else
                {
                    result.IsSuccess = false;
                    result.errorDesc = "数据解析失败";
                }
            }
            catch (Exception e)
            {
                result.IsSuccess = false;
                result.errorDesc = e.ToString();
            }
            finally
            {
                sql.Close();
            }


            return result;
        }

        /// <summary>
        /// 创建用户信息
        /// </summary>
        /// <param name="ResultTemp"></param>
        /// <param name="BranchId"></param>
        /// <param name="sql"></param>
        public SynchResult CreatCustomer(string ResultTemp, long BranchId, ComradeSoft.SqlClient.SQLHelper sql)
        {
            SynchResult result = new SynchResult();

            //排除已存在的店铺
            sql.ExecuteNonQuery("DELETE " + ResultTemp + " WHERE EXISTS (SELECT 1 FROM ErpCustomer B WHERE cCuscode = B.CustomerCode AND Ccusname = B.CustomerName)");

            //结算户口数据
            DataTable dtResult = sql.ExecuteDataTableUnCommitted("SELECT cCuscode AccountCode,Ccusname AccountName FROM " + ResultTemp + " WHERE NOT EXISTS(SELECT 1 FROM ErpFnSettlementAccount B WHERE cCuscode = B.AccountCode AND Ccusname = B.AccountName)  GROUP BY cCuscode,Ccusname");
            List<ErpFnSettlementAccount> erpFnSettlementList = ComradeSoft.SqlClient.EntityHelper.GetListByDataTable<ErpFnSettlementAccount>(dtResult);

            //权限户口分类ID
            DataTable dt = sql.ExecuteDataTableUnCommitted("SELECT TOP 1 RoleCategoryId FROM ErpBaseFnSettlementAccountRoleCategory WHERE BranchId = '" + BranchId + "'");
            if(dt == null || dt.Rows.Count == 0)
            {
                result.IsSuccess = false;
                result.errorDesc = "户口权限分类不存在";
                return result;
            }
            long RoleCategoryId = ComradeSoft.SqlClient.SqlDataConvert.ToLong(dt.Rows[0][0]);

            //插入户口信息
            foreach (ErpFnSettlementAccount erpFnSettlement in erpFnSettlementList)
            {
                erpFnSettlement.AccountId = ECApi.Base.SingletonUtils.GetInstance().GetNo("ErpFnSettlementAccount", BranchId);
                erpFnSettlement.Credit = 0;
                erpFnSettlement.AccountType = "自营";
                erpFnSettlement.DpPriceType = "";
                erpFnSettlement.AccountDiscountId = "";
                erpFnSettlement.AccountDiscountName = "";
                erpFnSettlement.RoleCategoryId = RoleCategoryId;
                erpFnSettlement.BranchId = BranchId;
                erpFnSettlement.CreateTime = DateTime.Now;
                erpFnSettlement.CreateUserId = 0;
                erpFnSettlement.CreateUserName = "YouYou下载";
                erpFnSettlement.UpdateTime = DateTime.Now;
                erpFnSettlement.UpdateUserId = 0;
                erpFnSettlement.UpdateUserName = "YouYou下载";
            }
            ComradeSoft.SqlClient.EntityHelper.InsertByEntity(erpFnSettlementList);


            //门店数据
            DataTable dtcCustomer = sql.ExecuteDataTableUnCommitted("SELECT ccuscode CustomerCode,ccusname CustomerName,B.AccountId FROM " + ResultTemp + " A INNER JOIN ErpFnSettlementAccount B ON A.ccuscode = B.AccountCode AND A.ccusname = B.AccountName GROUP BY A.ccuscode,A.ccusname,B.AccountId");
            List<ErpCustomer> erpCustomerList = ComradeSoft.SqlClient.EntityHelper.GetListByDataTable<ErpCustomer>(dtcCustomer);

            //店铺权限分类ID
            DataTable dtRoleCategory = sql.ExecuteDataTableUnCommitted("SELECT TOP 1 RoleCategoryId FROM ErpBaseCustomerRoleCategory WHERE BranchId = '" + BranchId + "'");
            if(dtRoleCategory == null || dtRoleCategory.Rows.Count == 0)
            {
                result.IsSuccess = false;
                result.errorDesc = "店铺权限分类不存在";
                return result;
            }
            long CustomerRoleCategoryId = ComradeSoft.SqlClient.SqlDataConvert.ToLong(dtRoleCategory.Rows[0][0]);

            //店铺经营方式ItemID（没有则原为库存）
            DataTable dtItem = sql.ExecuteDataTableUnCommitted("SELECT TOP 1 MathodId FROM ErpBaseCustomerMathod");
            if( dtItem == null|| dtItem.Rows.Count == 0)
            {
                result.IsSuccess = false;
                result.errorDesc = "店铺经营不存在";
                return result;
            }
            long mathodId = ComradeSoft.SqlClient.SqlDataConvert.ToLong(dtItem.Rows[0][0]);

            //插入门店
            foreach (ErpCustomer erpCustomer in erpCustomerList)
            {
                erpCustomer.CustomerId = ECApi.Base.SingletonUtils.GetInstance().GetNo("ErpCustomer", BranchId);
                erpCustomer.MathodId = mathodId;
                erpCustomer.RoleCategoryId = CustomerRoleCategoryId;
                erpCustomer.BranchId = BranchId;
                erpCustomer.CreateTime = DateTime.Now;
                erpCustomer.CreateUserId = 0;
                erpCustomer.CreateUserName = "YouYou下载";
                erpCustomer.UpdateTime = DateTime.Now;
                erpCustomer.UpdateUserId = 0;
                erpCustomer.UpdateUserName = "YouYou下载";
            }
            ComradeSoft.SqlClient.EntityHelper.InsertByEntity(erpCustomerList);
            result.IsSuccess = true;

            return result;
        }

        public SynchResult Upload(SynchUpload synchRequest)
        {
            throw new NotSupportedException();
        }

    }
}
