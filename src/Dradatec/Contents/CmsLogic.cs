/*
 * Reads the field ID list stored on one channel from the CMS content database configured for
 * ConstCms.Project, opening one connection per call.
 */
using System.Collections.Generic;
using System.Linq;
using Util.Common;
using Util.Database;

namespace Dradatec.Contents
{
    /// <summary>
    /// 内容管理的业务逻辑
    /// </summary>
    public static class CmsLogic
    {
        /// <summary>
        /// 栏目
        /// </summary>
        public static class Channel
        {
            /// <summary>
            /// 栏目关联的字段编号(FieldIDList,逗号分隔)
            /// </summary>
            public static List<int> GetFieldIDList( int channelID )
            {
                using ( var db = new DbExecutor( ConfigSection.GetConfig( ConstCms.Project ).CmsConfig.DbContent ) )
                {
                    db.CreateInParam( "ID", channelID );
                    string list = db.ExecuteScalar( "SELECT FieldIDList FROM CmsChannels WHERE ID=@ID" ) as string;
                    // A missing row or a null column gives an empty list. Empty entries are
                    // dropped, so "3,,5," becomes [3, 5]. Any entry that is not an integer makes
                    // int.Parse throw FormatException.
                    return ( list ?? "" ).Split( new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries ).Select( int.Parse ).ToList();
                }
            }
        }
    }
}
