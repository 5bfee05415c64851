/*
 * Extends SearchTraceInput with results: a total count and a list of DbTraceInfo records, both
 * plain field-backed properties.
 */
using System.Collections.Generic;

namespace Dradatec.Information.WebUI.Admin.ViewModels {
    /// <summary>
    /// 数据库跟踪视图模型
    /// </summary>
    public class Mis_TraceViewModel : Util.Common.SearchTraceInput {
        /// <summary>
        /// A long set independently of RecordList, so it need not equal the list's count.
        /// </summary>
        private long recordCount;
        /// <summary>
        /// 记录总数
        /// </summary>
        public long RecordCount {
            get { return recordCount;}
            set { recordCount = value;}
        }

        private List<Util.Common.DbTraceInfo> recordList;
        /// <summary>
        /// 记录列表
        /// </summary>
        public List<Util.Common.DbTraceInfo> RecordList {
            get { return recordList;}
            set { recordList = value;}
        }
    }
}
