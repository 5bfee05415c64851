/*
 * Extends the comment entity with the article title and channel number for comment queries,
 * overriding the table name and the child-building and reader-conversion hooks, and adds a lookup
 * that maps article ids to strings. Each member shown returns null or 0, and the Title and
 * ChannelID setters keep nothing.
 */
using System.Collections.Generic;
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
            get { return null; }
            set { }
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
            get { return 0; }
            set { }
        }

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return null; }
        }

        #region 转换实体方法
        /// <summary>
        /// 构建子级对象
        /// </summary>
        protected override CmsComment BuildChildren()
        {
            return null;
        }
        /// <summary>
        /// 转换实体
        /// </summary>
        protected override CmsComment ConvertEntity(System.Data.IDataReader reader)
        {
            return null;
        }
        #endregion

        #region 查询方法
        /// <summary>
        /// 获取文章字典
        /// </summary>
        public Dictionary<long, string> GetDictionaryForContent(List<long> idList)
        {
            // Returns null whatever idList holds, including an empty or null list.
            return null;
        }
        #endregion
    }
}
