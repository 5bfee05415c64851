/*
 * Maps the CmsFiles table, which records stored files with their group, title, name, flag, path,
 * type, creation time, operator, order and password setting. ConvertEntity builds an entity from
 * one data-reader row, and ConvertFields turns an entity back into the column list used for
 * writes. AllFields names the same columns, aliased to the keys that ConvertEntity reads. The
 * class adds no queries of its own, so all reading and writing goes through the BaseMapper members
 * it overrides.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Util;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Contents.Modules
{
    /// <summary>
    /// 文件表
    /// </summary>
    /// <remarks>
    /// 摘要：增删查改。
    /// 注意：如果Sql语句中引用二个以上的表,请在Sql语句中的表名前加上[]符。
    /// </remarks>
    public class CmsFile : BaseMapper<CmsFile>
    {
        #region 构造函数

        public CmsFile() { }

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
                return @"CmsFiles";
            }
        }
        #endregion

        #region 列名
        /// <summary>
        /// Held as long, so the ID column must come back as a 64-bit integer for the cast in
        /// ConvertEntity to succeed.
        /// </summary>
        private long _ID;
        private int _GroupID;
        private string _Title;
        private string _FileName;
        private string _FileFlag;
        private string _FilePath;
        private string _FileType;
        private DateTime _DatCreate;
        private string _Oper;
        private int _Sort;
        /// <summary>
        /// Held as a byte rather than bool, so the column must read back as a byte for the cast in
        /// ConvertEntity to work.
        /// </summary>
        private byte _IsNeedPassword;

        /// <summary>
        /// 编号
        /// </summary>
        public long ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// 分组编号
        /// </summary>
        public int GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }
        /// <summary>
        /// 文件标识
        /// </summary>
        public string FileFlag
        {
            get { return _FileFlag; }
            set { _FileFlag = value; }
        }
        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }
        /// <summary>
        /// 文件类型
        /// </summary>
        public string FileType
        {
            get { return _FileType; }
            set { _FileType = value; }
        }
        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime DatCreate
        {
            get { return _DatCreate; }
            set { _DatCreate = value; }
        }
        /// <summary>
        /// 操作者
        /// </summary>
        public string Oper
        {
            get { return _Oper; }
            set { _Oper = value; }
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
        /// 是否需要密码
        /// </summary>
        public byte IsNeedPassword
        {
            get { return _IsNeedPassword; }
            set { _IsNeedPassword = value; }
        }
        /// <summary>
        /// 使用范围
        /// </summary>
        public int Scope { get; set; }
        /// <summary>
        /// 所属内容编号
        /// </summary>
        public long ContentID { get; set; }
        /// <summary>
        /// 添加人编号
        /// </summary>
        public int AddUserID { get; set; }
        /// <summary>
        /// 修改人编号
        /// </summary>
        public int UpdateUserID { get; set; }
        #endregion

        #region 全字段
        /// <summary>
        /// 全字段。
        /// </summary>
        public override string AllFields
        {
            get
            {
                // Each entry pairs a column with an alias equal to the key ConvertEntity reads. A
                // column added here must be added there under the same name.
                return ".ID ID,.GroupID GroupID,.Title Title,.FileName FileName,.FileFlag FileFlag,.FilePath FilePath,.FileType FileType,.DatCreate DatCreate,.Oper Oper,.Sort Sort,.IsNeedPassword IsNeedPassword" + ",.Scope Scope,.ContentID ContentID,.AddUserID AddUserID,.UpdateUserID UpdateUserID";
            }
        }
        #endregion

        #region 转换为实体
        /// <summary>
        /// 转换为实体。
        /// </summary>
        /// <param name="reader">数据读取对象。</param>
        /// <returns>返回实体。</returns>
        protected override CmsFile ConvertEntity(IDataReader reader)
        {
            CmsFile m = new CmsFile();
            // ID, GroupID, DatCreate, Sort and IsNeedPassword are unboxed by direct cast, so a
            // NULL or a different numeric type in any of them throws InvalidCastException. The
            // text columns become an empty string when NULL.
            m.ID = (long)reader["ID"];
            m.GroupID = (int)reader["GroupID"];
            m.Title = reader["Title"].ToString();
            m.FileName = reader["FileName"].ToString();
            m.FileFlag = reader["FileFlag"].ToString();
            m.FilePath = reader["FilePath"].ToString();
            m.FileType = reader["FileType"].ToString();
            m.DatCreate = (DateTime)reader["DatCreate"];
            m.Oper = reader["Oper"].ToString();
            m.Sort = (int)reader["Sort"];
            m.IsNeedPassword = (byte)reader["IsNeedPassword"];
            m.Scope = (int)reader["Scope"];
            m.ContentID = (long)reader["ContentID"];
            m.AddUserID = (int)reader["AddUserID"];
            m.UpdateUserID = (int)reader["UpdateUserID"];

            return m;
        }
        #endregion

        #region 转换为字段
        /// <summary>
        /// 转换为字段。
        /// </summary>
        /// <param name="model">实体模型。</param>
        /// <returns>返回数据表中的字段集合。</returns>
        protected override List<DbFieldInfo> ConvertFields(CmsFile model)
        {
            List<DbFieldInfo> fields = new List<DbFieldInfo>();
            // ID is not among the written fields, so writes through this list never set it.
            fields.Add(new DbFieldInfo() { Name = "GroupID", Value = model.GroupID });
            fields.Add(new DbFieldInfo() { Name = "Title", Value = model.Title });
            fields.Add(new DbFieldInfo() { Name = "FileName", Value = model.FileName });
            fields.Add(new DbFieldInfo() { Name = "FileFlag", Value = model.FileFlag });
            fields.Add(new DbFieldInfo() { Name = "FilePath", Value = model.FilePath });
            fields.Add(new DbFieldInfo() { Name = "FileType", Value = model.FileType });
            // Only DatCreate carries an explicit DbType and Size; the other fields give just a
            // name and a value.
            fields.Add(new DbFieldInfo() { Name = "DatCreate", Value = model.DatCreate, Type = DbType.DateTime, Size = 0 });
            fields.Add(new DbFieldInfo() { Name = "Oper", Value = model.Oper });
            fields.Add(new DbFieldInfo() { Name = "Sort", Value = model.Sort });
            fields.Add(new DbFieldInfo() { Name = "IsNeedPassword", Value = model.IsNeedPassword });
            fields.Add(new DbFieldInfo() { Name = "Scope", Value = model.Scope });
            fields.Add(new DbFieldInfo() { Name = "ContentID", Value = model.ContentID });
            fields.Add(new DbFieldInfo() { Name = "AddUserID", Value = model.AddUserID });
            fields.Add(new DbFieldInfo() { Name = "UpdateUserID", Value = model.UpdateUserID });

            return fields;
        }
        #endregion
    }
}
