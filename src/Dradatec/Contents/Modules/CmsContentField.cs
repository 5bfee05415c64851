/*
 * Maps the CmsContentFields table of custom content fields through the ConvertEntity and
 * ConvertFields pair. Each field has a name, description, type, default value, order, option list,
 * control type and update flag. RelevanceFieldList writes a new list of field IDs to a channel row
 * in CmsChannels, but only while the stored list still equals the one read just before. DeleteAll
 * removes several fields with one parameterised IN query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using Util;
using Util.Database;
using Util.Mapping;
using Util.Web;

namespace Dradatec.Contents.Modules
{
    /// <summary>
    /// 表字段表
    /// </summary>
    /// <remarks>
    /// 摘要：增删查改。
    /// 注意：如果Sql语句中引用二个以上的表,请在Sql语句中的表名前加上[]符。
    /// </remarks>
    public class CmsContentField : BaseMapper<CmsContentField>
    {
        #region 构造函数

        public CmsContentField() { }

        #endregion

        #region 数据库读写配置对象
        /// <summary>
        /// 数据库读取配置对象
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }

        /// <summary>
        /// 数据库写入配置对象
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; }
        }
        #endregion

        #region 表名
        /// <summary>
        /// 返回表名 
        /// </summary>
        public override string TableName
        {
            get
            {
                return @"CmsContentFields";
            }
        }
        #endregion

        #region 列名
        private int _ID;
        private string _Name;
        private string _Description;
        private string _Type;
        private string _DefaultValue;
        private int _Sort;
        private string _GroupValue;
        private string _HtmlControl;
        private string _UpdateFlag;

        /// <summary>
        /// 编号
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }
        /// <summary>
        /// 顺序号
        /// </summary>
        public int Sort
        {
            get { return _Sort; }
            set { _Sort = value; }
        }
        /// <summary>
        /// 选项列表
        /// </summary>
        public string GroupValue
        {
            get { return _GroupValue; }
            set { _GroupValue = value; }
        }
        /// <summary>
        /// 控件类型
        /// </summary>
        public string HtmlControl
        {
            get { return _HtmlControl; }
            set { _HtmlControl = value; }
        }
        /// <summary>
        /// 更新标识符，1-新行；2-修改行。
        /// </summary>
        public string UpdateFlag
        {
            get { return _UpdateFlag; }
            set { _UpdateFlag = value; }
        }
        /// <summary>
        /// 所属栏目编号
        /// </summary>
        public int ChannelID { get; set; }
        /// <summary>
        /// 状态(1为启用)
        /// </summary>
        public int Status { get; set; }
        #endregion

        #region 全字段
        /// <summary>
        /// 全字段。
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Each alias equals a key read in ConvertEntity, so both must change together.
                return ".ID ID,.Name Name,.Description Description,.Type Type,.DefaultValue DefaultValue,.Sort Sort,.GroupValue GroupValue,.HtmlControl HtmlControl,.UpdateFlag UpdateFlag" + ",.ChannelID ChannelID,.Status Status";
            }
        }
        #endregion

        #region 转换为实体
        /// <summary>
        /// 转换为实体。
        /// </summary>
        /// <param name="reader">数据读取对象。</param>
        /// <returns>返回实体。</returns>
        protected override CmsContentField ConvertEntity(IDataReader reader)
        {
            CmsContentField m = new CmsContentField();
            // ID and Sort are cast directly and throw on NULL. The text columns become an empty
            // string when NULL.
            m.ID = (int)reader["ID"];
            m.Name = reader["Name"].ToString();
            m.Description = reader["Description"].ToString();
            m.Type = reader["Type"].ToString();
            m.DefaultValue = reader["DefaultValue"].ToString();
            m.Sort = (int)reader["Sort"];
            m.GroupValue = reader["GroupValue"].ToString();
            m.HtmlControl = reader["HtmlControl"].ToString();
            m.UpdateFlag = reader["UpdateFlag"].ToString();
            m.ChannelID = (int)reader["ChannelID"];
            m.Status = (int)reader["Status"];

            return m;
        }
        #endregion

        #region 转换为字段
        /// <summary>
        /// 转换为字段。
        /// </summary>
        /// <param name="model">实体模型。</param>
        /// <returns>返回数据表中的字段集合。</returns>
        protected override List<DbFieldInfo> ConvertFields(CmsContentField model)
        {
            List<DbFieldInfo> fields = new List<DbFieldInfo>();
            // ID is left out of the written fields.
            fields.Add(new DbFieldInfo() { Name = "Name", Value = model.Name });
            fields.Add(new DbFieldInfo() { Name = "Description", Value = model.Description });
            fields.Add(new DbFieldInfo() { Name = "Type", Value = model.Type });
            fields.Add(new DbFieldInfo() { Name = "DefaultValue", Value = model.DefaultValue });
            fields.Add(new DbFieldInfo() { Name = "Sort", Value = model.Sort });
            fields.Add(new DbFieldInfo() { Name = "GroupValue", Value = model.GroupValue });
            fields.Add(new DbFieldInfo() { Name = "HtmlControl", Value = model.HtmlControl });
            fields.Add(new DbFieldInfo() { Name = "UpdateFlag", Value = model.UpdateFlag });
            fields.Add(new DbFieldInfo() { Name = "ChannelID", Value = model.ChannelID });
            fields.Add(new DbFieldInfo() { Name = "Status", Value = model.Status });

            return fields;
        }
        #endregion

        #region 扩展方法

        #region 关联栏目和字段
        /// <summary>
        /// 关联栏目和字段。
        /// </summary>
        /// <param name="channelID">栏目编号。</param>
        /// <param name="idFieldList">字段编号集合。</param>
        /// <returns>成功返回true，否则返回false。</returns>
        public bool RelevanceFieldList(int channelID, List<int> idFieldList)
        {
            // The channel's current field ID list is read first and joined with commas: 3, 5 and 9
            // become "3,5,9", and an empty list becomes an empty string.
            List<int> idList = CmsLogic.Channel.GetFieldIDList(channelID);
            string strID = string.Join(",", idList);
            // The new list is joined the same way, and this is the value that gets written.
            string strIDConfirmed = string.Join(",", idFieldList);

            DbParamCollection pms = new DbParamCollection();
            pms.Add("ID", DbType.Int32, channelID);
            pms.Add("FieldIDList", DbType.String, strID);
            pms.Add("FieldIDListConfirmed", DbType.String, strIDConfirmed);
            // The UPDATE applies only if the stored FieldIDList, with NULL read as an empty
            // string, still equals the list read above. If another write changed it in between,
            // the subquery yields no 1, no row is updated and false is returned. True needs
            // exactly one affected row.
            return Execute("UPDATE CmsChannels SET FieldIDList=?FieldIDListConfirmed WHERE ID=?ID AND (SELECT 1 FROM CmsChannels WHERE ID=?ID AND ISNULL(FieldIDList,'')=?FieldIDList)=1", pms) == 1;
        }
        #endregion

        #region 删除多项
        /// <summary>
        /// 删除多项。
        /// </summary>
        /// <param name="idList">编号集合。</param>
        /// <returns>返回是否成功删除。</returns>
        /// <remarks>
        /// 摘要：注意在查询中用到二个表以上请在表名前添加两个方括号。
        /// </remarks>
        public bool DeleteAll(List<int> idList)
        {
            // An empty list returns false before any SQL is built or run.
            if (idList.Count == 0)
                return false;
            string sql = @"DELETE FROM [" + this.TableName + "]";

            DbParamCollection pms = new DbParamCollection();
            List<string> names = new List<string>();
            // One named parameter per ID keeps the values out of the SQL text: IDs 4 and 9 give
            // "WHERE ID IN (?ID0,?ID1)" with ID0=4 and ID1=9.
            for (int i = 0; i < idList.Count; i++)
            {
                names.Add("?ID" + i);
                pms.Add("ID" + i, DbType.Int32, idList[i]);
            }
            sql += " WHERE ID IN (" + string.Join(",", names) + ")";

            // True when at least one row was deleted, so a list holding only IDs that no longer
            // exist returns false.
            return Execute(sql, pms) > 0;
        }
        #endregion

        #endregion
    }
}
