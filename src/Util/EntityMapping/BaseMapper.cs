/*
 * Extends the mapping base with further members. Create(reader, isNew) returns a blank entity and
 * CreateFields an empty field list. FindAll goes through Query, and Create() calls Insert.
 * Where.Equal builds a SqlCondition from one field and value.
 */
using System.Collections.Generic;
using System.Data;
using Util.Database;
using Util.Mapping;

namespace Util.EntityMapping
{
    /// <summary>
    /// 单表映射基类:Util.Mapping.BaseMapper 的别名,补上 Dradatec.Datasource 模块所用的成员
    /// </summary>
    public abstract class BaseMapper<T> : Util.Mapping.BaseMapper<T> where T : BaseMapper<T>, new()
    {
        /// <summary>
        /// 为读取器当前行创建实体
        /// </summary>
        protected T Create( IDataReader reader, bool isNew )
        {
            // Neither reader nor isNew is read; the result is a fresh T with no values set.
            return new T();
        }

        /// <summary>
        /// 创建写入字段列表
        /// </summary>
        protected List<DbFieldInfo> CreateFields()
        {
            return new List<DbFieldInfo>();
        }

        /// <summary>
        /// 按条件取全部实体
        /// </summary>
        public List<T> FindAll( SqlCondition where )
        {
            return Query( where ).ToList();
        }

        /// <summary>
        /// 插入当前实体
        /// </summary>
        public int Create()
        {
            // Returns the affected row count from Insert, not a new key.
            return Insert();
        }
    }

    /// <summary>
    /// 条件构建
    /// </summary>
    public static class Where
    {
        /// <summary>
        /// 相等条件
        /// </summary>
        public static SqlCondition Equal( string field, object value )
        {
            return new SqlCondition().Append( field, value );
        }
    }
}
