using Util.Mapping;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 写入上下文:各表的写入对象及工作单元(Begin/Commit)
    /// </summary>
    public static class WriteContext
    {
        /// <summary>
        /// 用户表
        /// </summary>
        public static MisUser MisUser
        {
            get { return new MisUser(); }
        }

        /// <summary>
        /// 用户角色表
        /// </summary>
        public static MisUserRole MisUserRole
        {
            get { return new MisUserRole(); }
        }

        /// <summary>
        /// 角色表
        /// </summary>
        public static MisRole MisRole
        {
            get { return new MisRole(); }
        }

        /// <summary>
        /// 开始工作单元,其后 AddModel 与 Delete 的写入在 Commit 时一并执行
        /// </summary>
        public static void Begin()
        {
            DbWriteScope.Begin();
        }

        /// <summary>
        /// 提交工作单元
        /// </summary>
        public static int Commit()
        {
            return DbWriteScope.Commit();
        }
    }
}
