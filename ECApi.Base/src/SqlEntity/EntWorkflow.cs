/*
 * Holds one workflow record as a plain property bag for the ComradeSoft.SqlClient attribute
 * mapping. PK names WorkflowId with a true flag, and every property carries Field(true, ...) with
 * a Chinese description. All properties except Remark and ConfigXml also carry IsRequired. No
 * logic runs in this class, so every value comes from whoever sets the properties.
 */
using System;
using ComradeSoft.SqlClient;

namespace ECApi.Base.SqlEntity
{
    [PK("WorkflowId", true)]
    public class EntWorkflow
    {
        [Field(true, Description = "流程编号", IsIdentity = true, IsRequired = true)]
        public long WorkflowId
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
        [Field(true, Description = "流程名称", IsRequired = true)]
        public string WorkflowName
        {
            get;
            set;
        }
        [Field(true, Description = "不需申请直接处理", IsRequired = true)]
        public bool NotNeedApply
        {
            get;
            set;
        }
        [Field(true, Description = "是否通知下一环节", IsRequired = true)]
        public bool NotifyNextStep
        {
            get;
            set;
        }
        [Field(true, Description = "备注")]
        public string Remark
        {
            get;
            set;
        }
        /// <summary>
        /// ConfigXml is a plain string that nothing here parses or checks, so this class accepts
        /// any content.
        /// </summary>
        [Field(true, Description = "流程配置")]
        public string ConfigXml
        {
            get;
            set;
        }



        /// <summary>
        /// The audit pairs below are non-nullable, so a fresh instance has CreateTime and
        /// UpdateTime at DateTime.MinValue and both user ids at 0 until they are assigned.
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
        /// Version is a byte array, so two instances with identical version bytes are still unequal
        /// under == or Equals; compare the contents element by element.
        /// </summary>
        [Field(true, Description = "版本", IsRequired = true)]

        public byte[] Version
        {
            get;
            set;
        }
    }

}
