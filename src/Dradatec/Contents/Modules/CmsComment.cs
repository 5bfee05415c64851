/*
 * Holds one reader comment on a content item as a mapped row, linked to that item by ContentID and
 * to its writer by MemberID. Status stores the moderation state as a byte, and StatusForRead folds
 * it into three display values for output, so pages and the stored record use different codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Data.SqlClient;
using Newtonsoft.Json;
using Util.Mapping;
using Util.Database;
using Util.Common;

namespace Dradatec.Contents.Modules
{
    /// <summary>
	/// 评论类
	/// </summary>
	public class CmsComment : BaseMapper<CmsComment> 
	{
        /// <summary>
        /// 读取的数据库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }

        /// <summary>
        /// 写入的数据库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }

        /// <summary>
        /// 表名，存储的数据库名称，每次操作数据库必须设置此属性
        /// </summary>
        public override string TableName
        {
            get { return "tb_Comment"; }
        }

        private long _id;
        /// <summary>
        /// 评论编号
        /// </summary>
        public long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Ties the comment to the content item it was written on; like the comment's own ID, it is
        /// a long.
        /// </summary>
        private long _contentID;
        /// <summary>
        /// 内容编号
        /// </summary>
        public long ContentID
        {
            get { return _contentID; }
            set { _contentID = value; }
        }

        private string _content;
        /// <summary>
        /// 评论内容
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// Holds the reply text; whether a reply exists is also tracked separately through Status
        /// code 9.
        /// </summary>
        private string _reply;
        /// <summary>
        /// 回复内容
        /// </summary>
        public string Reply
        {
            get { return _reply; }
            set { _reply = value; }
        }

        private string _secretData;
        /// <summary>
        /// 密匙数据
        /// </summary>
        public string SecretData
        {
            get { return _secretData; }
            set { _secretData = value; }
        }

        private DateTime _datCreate;
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DatCreate
        {
            get { return _datCreate; }
            set { _datCreate = value; }
        }

        private int _sumAssist;
        /// <summary>
        /// 投票支持人数
        /// </summary>
        public int SumAssist
        {
            get { return _sumAssist; }
            set { _sumAssist = value; }
        }

        private string _oper;
        /// <summary>
        /// 操作人
        /// </summary>
        public string Oper
        {
            get { return _oper; }
            set { _oper = value; }
        }

        private int _memberID;
        /// <summary>
        /// 会员编号
        /// </summary>
        public int MemberID
        {
            get { return _memberID; }
            set { _memberID = value; }
        }

        /// <summary>
        /// Stored as a byte, so the codes 0, 1, 2 and 9 all fit. StatusForRead maps them to the
        /// three display values.
        /// </summary>
        private byte _status;
        /// <summary>
        /// 状态。为0审核中，1未通过，2已通过，9已回复。
        /// </summary>
        public byte Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 获取所有字段
        /// </summary>
        public override string AllFields
        {
            get { return "o.ID,o.ContentID,o.Content,o.Reply,o.SecretData,o.DatCreate,o.SumAssist,o.Oper,o.MemberID,o.Status"; }
        }

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override CmsComment ConvertEntity( IDataReader reader )
        {
            CmsComment m = BuildChildren();
            m.ID = reader.ToValue<long>( "ID" );
            m.ContentID = reader.ToValue<long>( "ContentID" );
            m.Content = ConvertHelper.GetString( reader["Content"] );
            m.Reply = ConvertHelper.GetString( reader["Reply"] );
            m.SecretData = ConvertHelper.GetString( reader["SecretData"] );
            m.DatCreate = ConvertHelper.GetDateTime( reader["DatCreate"] );
            m.SumAssist = ConvertHelper.GetInteger( reader["SumAssist"] );
            m.Oper = ConvertHelper.GetString( reader["Oper"] );
            m.MemberID = ConvertHelper.GetInteger( reader["MemberID"] );
            m.Status = ConvertHelper.GetByte( reader["Status"] );
            return m;
        }

        /// <summary>
        /// 映射字段
        /// </summary>
        /// <param name="model">实体</param>
        protected override List<DbFieldInfo> ConvertFields( CmsComment model )
        {
            return new DbFieldBuilder().Add( "ContentID", model.ContentID ).Add( "Content", model.Content ).Add( "Reply", model.Reply ).Add( "SecretData", model.SecretData )
                .Add( "DatCreate", model.DatCreate ).Add( "SumAssist", model.SumAssist ).Add( "Oper", model.Oper ).Add( "MemberID", model.MemberID ).Add( "Status", model.Status ).Fields;
        }

        /// <summary>
        /// 用于显示的Status字段
        /// 0表示不合法
        /// 1表示已审核通过
        /// 其它值表示已回复
        /// </summary>
        public int StatusForRead
        {
            get 
            {
                // Pending (0) and rejected (1) read as 0, approved (2) as 1, replied (9) as 2.
                if ( Status == 0 || Status == 1 )
                    return 0;
                else if ( Status == 2 )
                    return 1;
                else
                    return 2;
            }
        }
    }
}
