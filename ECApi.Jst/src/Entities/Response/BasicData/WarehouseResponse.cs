/*
 * One page of warehouse records. Each JstWarehouse has a wms_co_id, a name and a status, all as
 * strings.
 */
using System;
using System.Collections.Generic;

namespace ECApi.Jst.Entities.Response.BasicData
{
    [Serializable]
    public class WarehouseResponse : ApiResult
    {
        public int page_index { get; set; }

        public int page_size { get; set; }

        public bool has_next { get; set; }

        public List<JstWarehouse> datas { get; set; }
    }


    [Serializable]
    public class JstWarehouse
    {
        /// <summary>
        /// 仓库
        /// </summary>
        public string wms_co_id { get; set; }

        /// <summary>
        /// 仓库名称
        /// </summary>
        public string name { get; set; }
        
        /// <summary>
        /// 状态
        /// </summary>
        public string status { get; set; }
    }
}
