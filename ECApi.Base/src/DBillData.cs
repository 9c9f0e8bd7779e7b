namespace ECApi.Base
{
    /// <summary>
    /// 单据传输对象
    /// </summary>
    public class DBillData
    {
        /// <summary>
        /// 模块ID,ECModuleCode
        /// </summary>
       
        public string ModuleCode { get; set; }

        /// <summary>
        /// The platform this bill is sent to.
        /// </summary>
        public EcPlatformType PlatformType { get; set; }
        /// <summary>
        /// 仓库信息（1级分公司）
        /// </summary>
        public long BranchId { get; set; }

        /// <summary>
        /// 单据Id
        /// </summary>
        public string BillId { get; set; }

        /// <summary>
        /// 表头和表身转换所需数据
        /// </summary>
        public object objData { get; set; }
        /// <summary>
        /// 表头和表身转换所需数据json字符串
        /// 如果有，那么就去api的配置文件中取对应的key/value，替换key{}，再传给后续
        /// </summary>
        public string objJson { get; set; }
        /// <summary>
        /// 单据类型
        /// </summary>
        public string BillType { get; set; }
    }
}
