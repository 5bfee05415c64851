/*
 * Maps the mis_log table of operation log entries onto an entity. The entity has no query methods
 * of its own. Properties store named column values through the base class's Get and Set.
 * ConvertEntity fills a new entity from one reader row, and ConvertFields lists the column values
 * to write. Reads and writes both use InformationDbConfig.Config.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Util.Mapping;
using Util.Database;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 日志表
    /// </summary>
    public class MisLog : BaseMapper<MisLog>
    {
        #region 数据库配置

        /// <summary>
        /// 数据库读配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return InformationDbConfig.Config; }
        }

        /// <summary>
        /// 数据库写配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return InformationDbConfig.Config; }
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// 初始化日志表
        /// </summary>
        public MisLog() {
            this.__Init();
            this.__InitModel();
        }

        #endregion

        #region 属性

        /// <summary>
        /// 表名
        /// </summary>
        public override string TableName
        {
            // Every read and write for this entity targets mis_log.
            get { return "mis_log"; }
        }

        /// <summary>
        /// 标识
        /// </summary>
        public long ID
        {
            get { return Get<long>("ID"); }
            set { Set( "ID", value ); }
        }

        /// <summary>
        /// 节点标识
        /// </summary>
        public string MenuUrl
        {
            // Stored as text, not as a numeric menu ID like the rights tables use.
            get { return Get<string>("MenuUrl"); }
            set { Set( "MenuUrl", value ); }
        }

        /// <summary>
        /// 日志类型
        /// </summary>
        public string LogType
        {
            get { return Get<string>("LogType"); }
            set { Set( "LogType", value ); }
        }

        /// <summary>
        /// 日志标记
        /// </summary>
        public string LogSign
        {
            get { return Get<string>("LogSign"); }
            set { Set( "LogSign", value ); }
        }

        /// <summary>
        /// 日志信息
        /// </summary>
        public string LogInfo
        {
            get { return Get<string>("LogInfo"); }
            set { Set( "LogInfo", value ); }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime DatCreate
        {
            // DatCreate is a DateTime property, and it is written with whatever value the caller
            // set.
            get { return Get<DateTime>("DatCreate"); }
            set { Set( "DatCreate", value ); }
        }

        /// <summary>
        /// 操作者
        /// </summary>
        public string Oper
        {
            get { return Get<string>("Oper"); }
            set { Set( "Oper", value ); }
        }

        #endregion

        #region 所有字段

        /// <summary>
        /// 全部字段
        /// </summary>
        public override string AllFields {
            get {
                // Same columns and order as ConvertEntity and ConvertFields; add new columns to
                // all three.
                return "ID,MenuUrl,LogType,LogSign,LogInfo,DatCreate,Oper";
            }
        }

        #endregion
        
        #region 转换实体

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">读取器</param>
        protected override MisLog ConvertEntity(IDataReader reader) {
            var model = new MisLog();
            model.ID = reader.ToValue<long>("ID");
            // All text columns are trimmed on read, so stored padding never reaches callers.
            model.MenuUrl = reader["MenuUrl"].ToStringTrim();
            model.LogType = reader["LogType"].ToStringTrim();
            model.LogSign = reader["LogSign"].ToStringTrim();
            model.LogInfo = reader["LogInfo"].ToStringTrim();
            // The only non-text column besides ID, converted through ToValue with the DateTime
            // type.
            model.DatCreate = reader.ToValue<DateTime>("DatCreate");
            model.Oper = reader["Oper"].ToStringTrim();
            return model;
        }

        #endregion

        #region 转换字段

        /// <summary>
        /// 转换为数据库字段,只包含有值的字段
        /// </summary>
        /// <param name="model">模型对象</param>
        protected override List<DbFieldInfo> ConvertFields(MisLog model) {
            var list = new List<DbFieldInfo>();
            // ID is listed like any other column, so it is part of the values handed to the base
            // class.
            list.Add( ",ID", model.ID );
            list.Add( ",MenuUrl", model.MenuUrl );
            list.Add( ",LogType", model.LogType );
            list.Add( ",LogSign", model.LogSign );
            list.Add( ",LogInfo", model.LogInfo );
            list.Add( ",DatCreate", model.DatCreate );
            list.Add( ",Oper", model.Oper );
            return list;
        }

        #endregion
    }
}
