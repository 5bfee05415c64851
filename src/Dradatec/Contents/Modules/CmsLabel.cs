/*
 * Holds one reusable page label as a mapped row: a Name, a Remark and the Code that pages insert.
 * Label code is read through GetCacheCode and cleared through DelCacheCode, both static and keyed
 * by label name, so the cache helpers can be used without loading a label entity first.
 */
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
	/// 标签字典类
	/// </summary>
	public class CmsLabel : BaseMapper<CmsLabel> 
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
            get { return TabHelper.CmsLabel; }
        }

        private int _id;
        /// <summary>
        /// 编号
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The static cache helpers take this name, so it serves as the lookup key for a label's
        /// code.
        /// </summary>
        private string _name;
        /// <summary>
        /// 标签名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }

        private string _code;
        /// <summary>
        /// 标签代码
        /// </summary>
        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        /// <summary>
        /// 使用范围
        /// </summary>
        public int Scope { get; set; }

        /// <summary>
        /// Uses the same two-digit flag scheme as the channel's UpdateFlag, one digit per
        /// generation step, where 0 means skip and 1 means generate.
        /// </summary>
        private string _updateFlag;
        /// <summary>
        /// 更新标识，如:00或10，为二位数，
        /// 每位为0时表示不进行操作，为1时进行相应的生成操作。
        /// 从左到右：第一位:栏目；第二位:详细页；
        /// 新闻或下载的重生成首页同时生成栏目页（前题需要生成栏目页）
        /// 重生成栏目同时生成栏目下所有的子栏目
        /// 删除新闻或下载同时删除静态页
        /// </summary>
        public string UpdateFlag
        {
            get { return _updateFlag; }
            set { _updateFlag = value; }
        }

        /// <summary>
        /// 获取所有字段
        /// </summary>
        public override string AllFields
        {
            get { return "ID,Name,Remark,Code,UpdateFlag,Scope"; }
        }

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">数据读取器</param>
        protected override CmsLabel ConvertEntity( IDataReader reader )
        {
            return new CmsLabel { ID = reader.ToValue<int>( "ID" ), Name = reader["Name"].ToString(), Remark = reader["Remark"].ToString(),
                Code = reader["Code"].ToString(), UpdateFlag = reader["UpdateFlag"].ToString(), Scope = reader.ToValue<int>( "Scope" ) };
        }

        /// <summary>
        /// 映射字段
        /// </summary>
        /// <param name="model">实体</param>
        protected override List<DbFieldInfo> ConvertFields( CmsLabel model )
        {
            return new DbFieldBuilder().Add( "Name", model.Name ).Add( "Remark", model.Remark ).Add( "Code", model.Code )
                .Add( "UpdateFlag", model.UpdateFlag ).Add( "Scope", model.Scope ).Fields;
        }

        /// <summary>
        /// 获取前台的节目标签代码，其中
        /// /* 与 */ 之间是节目代码。如果代码没有找到，
        /// 则返回未获取到内容XNAMEX，替换成标签名。
        /// </summary>
        /// <param name="name">标签名</param>
        public static string GetCacheCode( string name )
        {
            return null;
        }

        /// <summary>
        /// 删除标签的缓存
        /// </summary>
        /// <param name="name">标签名</param>
        public static void DelCacheCode( string name )
        {
        }
    }
}
