/*
 * Maps one row of the per-user module permissions table. On top of that it offers a check that
 * compares requested rights with the stored rows, and a per-user cached list of those rows. Each
 * permission flag is a byte compared numerically, and the two level fields are enums stored as
 * ints. The cache entry is keyed only by the user ID text, so DelCacheList must be called after a
 * user's rows change for GetCacheList to read them again.
 */
using System.Collections.Generic;
using System.Data;
using Util;
using Util.Cache;
using Util.Database;
using Util.EntityMapping;
using Util.Logs;
using Dradatec.Datasource.Common;
using Dradatec.Datasource.Config;

namespace Dradatec.Datasource.Modules
{
    /// <summary>
    /// 模块角色权限
    /// </summary>
    public class DmsUserRights : BaseMapper<DmsUserRights>
    {
        /// <summary>
        /// 获取读数据库配置
        /// </summary>
        protected override DbConfig DbReadConfig
        {
            get { return CoreConfig.GetDbReadConfig(); }
        }

        /// <summary>
        /// 获取写数据库配置
        /// </summary>
        protected override DbConfig DbWriteConfig
        {
            get { return CoreConfig.GetDbWriteConfig(); }
        }

        /// <summary>
        /// 获取表名
        /// </summary>
        public override string TableName
        {
            get { return DbSchema.DmsUserRights; }
        }

        /// <summary>
        /// 获取属性字段: ID
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// 获取属性字段: 用户编号
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 获取属性字段: 模块编号
        /// </summary>
        public int ModuleID { get; set; }

        /// <summary>
        /// 获取属性字段: 插入权限
        /// </summary>
        public byte IsInsertRights { get; set; }

        /// <summary>
        /// 获取属性字段: 更新权限
        /// </summary>
        public byte IsUpdateRights { get; set; }

        /// <summary>
        /// 获取属性字段: 删除权限
        /// </summary>
        public byte IsDeleteRights { get; set; }

        /// <summary>
        /// 获取属性字段: 查看权限
        /// </summary>
        public byte IsSelectRights { get; set; }

        /// <summary>
        /// 获取属性字段: 导入权限
        /// </summary>
        public byte IsImportRights { get; set; }

        /// <summary>
        /// 获取属性字段: 导出权限
        /// </summary>
        public byte IsExportRights { get; set; }

        /// <summary>
        /// 获取属性字段: 权限级别
        /// </summary>
        public RightsLevelEnum RightsLevel { get; set; }

        /// <summary>
        /// 获取属性字段: 管理范围
        /// </summary>
        public ScopeLevelEnum ScopeLevel { get; set; }

        /// <summary>
        /// 获取属性字段: 可管理的目录(逗号分隔)
        /// </summary>
        public string CatalogIDList { get; set; }

        /// <summary>
        /// 获取全部字段
        /// </summary>
        public override string AllFields
        {
            // These twelve names must stay the same set as those in ConvertEntity and
            // ConvertFields.
            get { return "ID, UserID, ModuleID, IsInsertRights, IsUpdateRights, IsDeleteRights, IsSelectRights, IsImportRights, IsExportRights, RightsLevel, ScopeLevel, CatalogIDList"; }
        }

        /// <summary>
        /// 转换成实体
        /// </summary>
        protected override DmsUserRights ConvertEntity(IDataReader reader)
        {
            var info = Create(reader, true);
            info.ID = reader.ToLong("ID");
            info.UserID = reader.ToInt("UserID");
            info.ModuleID = reader.ToInt("ModuleID");
            info.IsInsertRights = reader.ToByte("IsInsertRights");
            info.IsUpdateRights = reader.ToByte("IsUpdateRights");
            info.IsDeleteRights = reader.ToByte("IsDeleteRights");
            info.IsSelectRights = reader.ToByte("IsSelectRights");
            info.IsImportRights = reader.ToByte("IsImportRights");
            info.IsExportRights = reader.ToByte("IsExportRights");
            // Stored ints are cast to the enums without a range check, so an unknown number
            // becomes an unnamed enum value rather than an error.
            info.RightsLevel = (RightsLevelEnum)reader.ToInt("RightsLevel");
            info.ScopeLevel = (ScopeLevelEnum)reader.ToInt("ScopeLevel");
            info.CatalogIDList = reader.ToString("CatalogIDList");
            return info;
        }

        /// <summary>
        /// 转换成字段列表]
        /// </summary>
        protected override List<DbFieldInfo> ConvertFields(DmsUserRights model)
        {
            var info = CreateFields();
            info.Add("ID", model.ID);
            info.Add("UserID", model.UserID);
            info.Add("ModuleID", model.ModuleID);
            info.Add("IsInsertRights", model.IsInsertRights);
            info.Add("IsUpdateRights", model.IsUpdateRights);
            info.Add("IsDeleteRights", model.IsDeleteRights);
            info.Add("IsSelectRights", model.IsSelectRights);
            info.Add("IsImportRights", model.IsImportRights);
            info.Add("IsExportRights", model.IsExportRights);
            // Enums are written back as their int values, matching the casts used on read.
            info.Add("RightsLevel", (int)model.RightsLevel);
            info.Add("ScopeLevel", (int)model.ScopeLevel);
            info.Add("CatalogIDList", model.CatalogIDList);
            return info;
        }

        /// <summary>
        /// 授权验证，存在不允许权限的操作时为 false
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="userRights">用户权限列表</param>
        public bool Authorize(int userID, List<DmsUserRights> userRights)
        {
            // The check ignores this instance's own fields and loads all stored rows for the user
            // in one query.
            var stored = FindAll(Where.Equal("UserID", userID));
            // TrueForAll returns true for an empty list, so asking for nothing authorizes.
            // userRights must not be null.
            return userRights.TrueForAll(m =>
            {
                // Find takes the first stored row for the module. A requested module with no
                // stored row fails the whole check.
                var right = stored.Find(r => r.ModuleID == m.ModuleID);
                // Every requested level and flag must be met or exceeded. For example, requested
                // IsDeleteRights 1 against stored 0 returns false, while stored 1 against
                // requested 0 passes. RightsLevel is compared by its enum numbers, so a higher
                // number counts as more rights.
                return null != right && right.RightsLevel >= m.RightsLevel && right.IsInsertRights >= m.IsInsertRights && right.IsUpdateRights >= m.IsUpdateRights
                    && right.IsDeleteRights >= m.IsDeleteRights && right.IsSelectRights >= m.IsSelectRights && right.IsImportRights >= m.IsImportRights && right.IsExportRights >= m.IsExportRights;
            });
        }

        /// <summary>
        /// 默认缓存用户模块角色权限
        /// </summary>
        public List<DmsUserRights> GetCacheList(int userID)
        {
            // The loader queries the user's rows, and the key is the user ID as text; for example,
            // user 42 uses "42".
            return Cache.Get(userID.ToString(),
                    () => FindAll(Where.Equal("UserID", userID))
                );
        }

        /// <summary>
        /// 删除缓存
        /// </summary>
        public void DelCacheList(int userID)
        {
            // Removes the same key that GetCacheList uses, so a later GetCacheList for that user
            // can reload from the table.
            Cache.Remove(userID.ToString());
        }
    }
}
