/*
 * Describes one row linking a channel to a content-model field, as a BaseMapper subclass that
 * supplies the read and write database configs, the table name, the field list and the two
 * conversions between an IDataReader row or model and DbFieldInfo entries. Rows are read joined
 * with the referenced field, whose Name and Sort they carry.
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
            get { return Util.Common.ConfigSection.GetConfig(Dradatec.Contents.ConstCms.Project).CmsConfig.DbContent; }
        }
        /// <summary>
        /// 数据库写配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(Dradatec.Contents.ConstCms.Project).CmsConfig.DbContent; }
        }

        #endregion

        #region 表对象
        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            get { return "(SELECT r.ID, r.ChannelID, r.FieldID, f.Name, f.Sort FROM cms_ContentFieldRefer r JOIN CmsContentFields f ON f.ID = r.FieldID)"; }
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
            get { return _id; }
            set { _id = value; }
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
            get { return _channelID; }
            set { _channelID = value; }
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
            get { return _fieldID; }
            set { _fieldID = value; }
        }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 字段排序
        /// </summary>
        public int Sort { get; set; }
        #endregion

        /// <summary>
        /// 数据库所有字段
        /// </summary>
        public override string AllFields
        {
            get { return "o.ID,o.ChannelID,o.FieldID,o.Name,o.Sort"; }
        }
        #endregion

        #region 转换实体方法
        /// <summary>
        /// 转换实体
        /// </summary>
        protected override CmsContentFieldRefer ConvertEntity(IDataReader reader)
        {
            return new CmsContentFieldRefer { ID = reader.ToValue<long>("ID"), ChannelID = reader.ToValue<int>("ChannelID"), FieldID = reader.ToValue<int>("FieldID"),
                Name = reader["Name"].ToStringTrim(), Sort = reader.ToValue<int>("Sort") };
        }
        /// <summary>
        /// 转换字段
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields(CmsContentFieldRefer model)
        {
            return new DbFieldBuilder().Add("ChannelID", model.ChannelID).Add("FieldID", model.FieldID).Fields;
        }
        #endregion
    }
}
