/*
 * Holds one shared instance that provides workflow lookup and bill-number generation. The lock
 * object that guards creation of the instance also serializes every GetNo call in the process.
 * GetNo asks p_GetNo for the first number, then builds any further numbers locally from the coding
 * rule's digit length.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ECApi.Base.SqlEntity;
using ComradeSoft.SqlClient;
using ComradeSoft.Common;

namespace ECApi.Base
{
    /// <summary>
    /// 单件模式 获取各种编码
    /// </summary>
    public class SingletonUtils
    {
        /// <summary>
        /// 单件实例
        /// </summary>
        private static SingletonUtils instance;
        /// <summary>
        /// 静态初始化器
        /// </summary>
        private static readonly object syncRoot = new Object();
        /// <summary>
        /// 私有构造方法
        /// </summary>
        private SingletonUtils()
        { 
        }

        /// <summary>
        /// 双重锁定单件获取方法
        /// </summary>
        /// <returns></returns>
        public static SingletonUtils GetInstance()
        {
            // Double-checked creation: the lock is taken only while the instance is still null,
            // and the second check stops two waiting threads from each creating one.
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new SingletonUtils();
                    }
                }
            }
            return instance;
        }

        #region 获取流程



        public EntWorkflow GetEntWorkflow(string WorkflowName, long Level2BranchId)
        {
            #region 直接通过分公司加流程查询的方式

            EntWorkflow entWorkflow = null;

            // Reads rows for the requested workflow name or the "默认流程" name in the given branch. A
            // branch that has only the default workflow still gets a result.
            List<EntWorkflow> lisEntWorkflow = EntityHelper.GetListByWhere_NoLock<EntWorkflow>(
                "WHERE (WorkflowName = @WorkflowName OR WorkflowName = '默认流程' ) AND BranchId = @Level2BranchId"
                , new { WorkflowName = WorkflowName, Level2BranchId = Level2BranchId });

            if (lisEntWorkflow != null && lisEntWorkflow.Count > 0)
            {
                #region 如果当前为只有一流程
                //多数情况为一个，其他情况为没有流程，全写在这里
                if (lisEntWorkflow.Count == 1)
                {
                    entWorkflow = lisEntWorkflow[0];
                }
                else
                {
                    // With several rows, only an exact name match is returned. If none matches,
                    // for example when two default rows exist, the result is null.
                    entWorkflow = lisEntWorkflow.Find(p => p.WorkflowName == WorkflowName);
                }
                #endregion
            }
            #endregion
            return entWorkflow;
        }

        #endregion


        #region 取表编码
        /// <summary>
        /// 取多个编码
        /// </summary>
        /// <param name="codingCode"></param>
        /// <param name="Level2BranchId">2级公司，按上级3级分公司</param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<string> GetNo(string codingCode, long Level2BranchId, int count)
        {
            // Holding the shared lock keeps number requests in this process from interleaving
            // between p_GetNo and the local increments.
            lock (syncRoot)
            {
                List<string> noList = new List<string>();
                StringBuilder sqlBuilder = new StringBuilder();
                sqlBuilder.Length = 0;
                sqlBuilder.AppendLine("DECLARE @No NVARCHAR(50)");
                sqlBuilder.AppendLine("EXEC dbo.p_GetNo @codingCode = @CodingCode");
                sqlBuilder.AppendLine(", @BranchId = " + Level2BranchId.ToString());
                sqlBuilder.AppendLine(", @IntCount = " + count.ToString() + ", @No = @No OUT");
                sqlBuilder.AppendLine("SELECT @No");
                string no  = new SQLHelper().ExecuteScalar_String(sqlBuilder.ToString(), new { CodingCode = codingCode ?? "" });

                // The rule's Length is the number of trailing digits that form the sequence.
                // Without a rule, the method throws even though p_GetNo has already run.
                EntCodingRule entCoding = EntityHelper.GetEntityByWhere_NoLock<EntCodingRule>("WHERE CodingCode = @CodingCode AND BranchId = @BranchId", 
                    new { @CodingCode = codingCode, @BranchId = Level2BranchId });

                if (entCoding != null)
                {
                    noList.Add(no);

                    //如果要多个编码
                    if (count > 1)
                    {
                        //在第一个的基础上++
                        string noPrefix = no.Substring(0, no.Length - entCoding.Length);   //编码前面部份
                        // For example, first number "AB0042" with Length 4 gives the prefix "AB"
                        // and the sequence 42. With count 3 the list becomes AB0042, AB0043 and
                        // AB0044.
                        string sequenceText = no.Substring(noPrefix.Length, entCoding.Length); //实际编码数据
                        int sequence = DataConverter.ToInt(sequenceText); //取整数

                        for (int icount = 1; icount < count; icount++)
                        {
                            sequence++; //+1
                            // The "d" format sets a minimum width, so a sequence passing 9999 with
                            // Length 4 prints as 10000 instead of wrapping.
                            noList.Add(noPrefix + sequence.ToString("d" + entCoding.Length));
                        }
                    }

                    return noList;
                }

                throw new Exception("没有产生编码的规则");
            }
        }


        /// <summary>
        /// 跟据实体编码和分公司ID取单据号
        /// </summary>
        /// <param name="codingCode"></param>
        /// <param name="Level2BranchId"></param>
        /// <returns></returns>
        public string GetNo(string codingCode, long Level2BranchId)
        {
            // Asks for a count of one and returns that single number.
            return GetNo(codingCode, Level2BranchId, 1)[0];
        }



        #endregion
    }
}
