namespace ECApi.Pritalia.Entities.Request
{
    using Newtonsoft.Json;

    /// <summary>
    /// Category record; p_code and p_name name the parent node.
    /// </summary>
    public class CatsItem
    {
        /// <summary>
        /// 类别编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 类别名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 上级节点编码
        /// </summary>
        public string p_code { get; set; }

        /// <summary>
        /// 上级节点名称
        /// </summary>
        public string p_name { get; set; }
    }
}
