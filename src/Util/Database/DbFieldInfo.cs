using System.Collections.Generic;
using System.Data;

namespace Util.Database
{
    /// <summary>
    /// 数据表字段及值
    /// </summary>
    public class DbFieldInfo
    {
        /// <summary>
        /// 字段名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 字段值
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 数据类型,为空时按值推断
        /// </summary>
        public DbType? Type { get; set; }

        /// <summary>
        /// 长度(0为不限)
        /// </summary>
        public int Size { get; set; }
    }

    /// <summary>
    /// 字段列表构建器
    /// </summary>
    public class DbFieldBuilder
    {
        /// <summary>
        /// 字段列表
        /// </summary>
        public List<DbFieldInfo> Fields { get; } = new List<DbFieldInfo>();

        /// <summary>
        /// 添加字段
        /// </summary>
        public DbFieldBuilder Add( string name, object value )
        {
            Fields.Add( name, value );
            return this;
        }
    }

    /// <summary>
    /// 参数集合,参数名不带前缀(SQL中可写 @Name 或 ?Name)
    /// </summary>
    public class DbParamCollection : List<KeyValuePair<string, DbFieldInfo>>
    {
        /// <summary>
        /// 添加参数
        /// </summary>
        public void Add( string name, DbType type, object value )
        {
            Add( new KeyValuePair<string, DbFieldInfo>( name, new DbFieldInfo { Name = name, Value = value, Type = type } ) );
        }

        /// <summary>
        /// 添加参数
        /// </summary>
        public void Add( string name, object value )
        {
            Add( new KeyValuePair<string, DbFieldInfo>( name, new DbFieldInfo { Name = name, Value = value } ) );
        }
    }

    /// <summary>
    /// 一条SQL及其参数,用于批量执行
    /// </summary>
    public class DbParamInfo
    {
        /// <summary>
        /// 创建批量项
        /// </summary>
        public DbParamInfo( string sql, DbParamCollection pms )
        {
            Sql = sql;
            Params = pms ?? new DbParamCollection();
        }

        /// <summary>
        /// SQL语句
        /// </summary>
        public string Sql { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public DbParamCollection Params { get; set; }
    }

    /// <summary>
    /// 排序字段
    /// </summary>
    public class OrderByField
    {
        /// <summary>
        /// 创建排序字段
        /// </summary>
        public OrderByField( string name, bool isDesc = false )
        {
            Name = name;
            IsDesc = isDesc;
        }

        /// <summary>
        /// 字段名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否降序
        /// </summary>
        public bool IsDesc { get; set; }
    }
}
