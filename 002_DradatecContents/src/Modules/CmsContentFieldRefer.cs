/*
 * Describes one row linking a channel to a content-model field, as a BaseMapper subclass that
 * supplies the read and write database configs, the table name, the field list and the two
 * conversions between an IDataReader row or model and DbFieldInfo entries. As written, every
 * override returns null and every property getter returns 0 with a setter that keeps nothing, so
 * no state passes between these members.
 */
using System.Collections.Generic;
using System.Data;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Contents.Modules
{
    /// <summary> 
    /// 文章模型字段引用，记录该文章模型引用了那些字段
    /// </summary>
    public class CmsContentFieldRefer : BaseMapper<CmsContentFieldRefer>
    {
        #region 数据库类型

        /// <summary>
        /// 数据库读配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return null; }
        }
        /// <summary>
        /// 数据库写配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return null; }
        }

        #endregion

        #region 表对象
        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return null; }
        }

        #region ID 编号
        /// <summary>
        /// ID 编号
        /// </summary>
        private long _id;
        /// <summary>
        /// ID 编号
        /// </summary>
        public long ID
        {
            // The getter always returns 0 and the setter discards its value, so _id is never read
            // or set through ID; ChannelID and FieldID below behave the same way.
            get { return 0; }
            set { }
        }
        #endregion

        #region ChannelID 频道编号
        /// <summary>
        /// ChannelID 频道编号
        /// </summary>
        private int _channelID;
        /// <summary>
        /// ChannelID 频道编号
        /// </summary>
        public int ChannelID
        {
            get { return 0; }
            set { }
        }
        #endregion

        #region FieldID 模型字段ID
        /// <summary>
        /// FieldID 模型字段ID
        /// </summary>
        private int _fieldID;
        /// <summary>
        /// FieldID 模型字段ID
        /// </summary>
        public int FieldID
        {
            get { return 0; }
            set { }
        }
        #endregion

        /// <summary>
        /// 数据库所有字段
        /// </summary>
        public override string AllFields
        {
            get { return null; }
        }
        #endregion

        #region 转换实体方法
        /// <summary>
        /// 转换实体
        /// </summary>
        protected override CmsContentFieldRefer ConvertEntity(IDataReader reader)
        {
            // Returns null for any reader, so no entity is built from the row; ConvertFields below
            // likewise returns null for any model.
            return null;
        }
        /// <summary>
        /// 转换字段
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields(CmsContentFieldRefer model)
        {
            return null;
        }
        #endregion
    }
}
