/*
 * Extends the comment entity with the article title and channel number for comment queries,
 * overriding the table name and the child-building and reader-conversion hooks, and adds a lookup
 * that maps article ids to article titles. Rows come from the comments joined with their articles.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Dradatec.Contents.Modules
{
    /// <summary>
    /// 评论查询表
    /// </summary>
    public class CmsCommentView : CmsComment
    {
        /// <summary>
        /// 新闻标题
        /// </summary>
        private string _title;
        /// <summary>
        /// 新闻标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 频道编号
        /// </summary>
        private int _channelID;
        /// <summary>
        /// 频道编号
        /// </summary>
        public int ChannelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "(SELECT m.*, c.Title, c.ChannelID FROM tb_Comment m LEFT JOIN tb_Content c ON c.ID = m.ContentID)"; }
        }

        /// <summary>
        /// 全部字段(含文章标题、栏目编号)
        /// </summary>
        public override string AllFields
        {
            get { return base.AllFields + ",o.Title,o.ChannelID"; }
        }

        #region 转换实体方法
        /// <summary>
        /// 构建子级对象
        /// </summary>
        protected override CmsComment BuildChildren()
        {
            return new CmsCommentView();
        }
        /// <summary>
        /// 转换实体
        /// </summary>
        protected override CmsComment ConvertEntity(System.Data.IDataReader reader)
        {
            var m = (CmsCommentView)base.ConvertEntity(reader);
            m.Title = Util.Common.ConvertHelper.GetString(reader["Title"]);
            m.ChannelID = Util.Common.ConvertHelper.GetInteger(reader["ChannelID"]);
            return m;
        }
        #endregion

        #region 查询方法
        /// <summary>
        /// 获取文章字典
        /// </summary>
        public Dictionary<long, string> GetDictionaryForContent(List<long> idList)
        {
            return new CmsContent().Set(m => idList.Contains(m.ID)).FindList().ToDictionary(m => m.ID, m => m.Title);
        }
        #endregion
    }
}
