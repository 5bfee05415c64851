/*
 * Wraps a mapper type in a small repository: Create<T> returns a new Repository<T>, and FindList
 * passes a lambda filter to a blank T's Set, which reads the whole table and filters it in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Util.Mapping;

namespace Util.Data
{
    /// <summary>
    /// 实体仓储
    /// </summary>
    public static class Repository
    {
        /// <summary>
        /// 创建实体的仓储
        /// </summary>
        public static Repository<T> Create<T>() where T : BaseMapper<T>, new()
        {
            return new Repository<T>();
        }
    }

    /// <summary>
    /// 实体仓储:条件查询
    /// </summary>
    public class Repository<T> where T : BaseMapper<T>, new()
    {
        /// <summary>
        /// 满足条件的全部记录
        /// </summary>
        public IEnumerable<T> FindList( Expression<Func<T, bool>> where )
        {
            return new T().Set( where ).FindList();
        }
    }
}
