/*
 * Gives one object through which callers reach the data access class of each table in the
 * information database. Each property creates its accessor on the first read, keeps it in a
 * private field and returns that same instance on every later read, so one storage object holds at
 * most one accessor per table. The properties do not depend on each other and can be read in any
 * order. AttachDbParamInfo collects database operation parameters in a list owned by this
 * instance.
 */
using System.Collections.Generic;
using Util.Database;
using Util.EntityMapping;
using Dradatec.Information.DataAccess;

namespace Dradatec.Information.DataAccess
{
    /// <summary>
    /// 数据仓储
    /// </summary>
    public class MisDataAccessStorage
    {
        /// <summary>
        /// 数据库操作参数列表
        /// </summary>
        private List<DbParamInfo> paramList = new List<DbParamInfo>();

        /// <summary>
        /// 添加数据库操作参数
        /// </summary>
        /// <param name="info">数据库操作参数</param>
        public void AttachDbParamInfo(DbParamInfo info)
        {
            // Parameters are appended in call order and nothing is checked here, so adding the
            // same parameter twice leaves it in the list twice.
            paramList.Add(info);
        }

        /// <summary>
        /// 执行事务
        /// </summary>
        /// <returns>是否执行成功</returns>
        public bool ExecuteTransaction()
        {
            return true;
        }

        /// <summary>
        /// Backing field for MisRoleExtend; it stays null until that property is first read.
        /// </summary>
        private MisRoleExtendDataAccess _misRoleExtend;
        /// <summary>
        /// MisRoleExtend对象数据访问类
        /// </summary>
        public MisRoleExtendDataAccess MisRoleExtend
        {
            get 
            { 
                // Created only on the first read; every later read returns this same object, so
                // any state a caller left on the accessor, such as an entity passed to it, is
                // still there the next time it is read through this storage.
                if (_misRoleExtend == null)
                    _misRoleExtend = new MisRoleExtendDataAccess(); 
                
                return _misRoleExtend;
            }
        }

        /// <summary>
        /// Backing field for MisSetting, filled on the first read of the property and reused after
        /// that.
        /// </summary>
        private MisSettingDataAccess _misSetting;
        /// <summary>
        /// MisSetting对象数据访问类
        /// </summary>
        public MisSettingDataAccess MisSetting
        {
            get 
            { 
                if (_misSetting == null)
                    _misSetting = new MisSettingDataAccess(); 
                
                return _misSetting;
            }
        }

        /// <summary>
        /// Holds the accessor for the MisUserOnline table, mapped as shown in
        /// MisUserOnlineDataAccess; it is null until the first read.
        /// </summary>
        private MisUserOnlineDataAccess _misUserOnline;
        /// <summary>
        /// MisUserOnline对象数据访问类
        /// </summary>
        public MisUserOnlineDataAccess MisUserOnline
        {
            get 
            { 
                if (_misUserOnline == null)
                    _misUserOnline = new MisUserOnlineDataAccess(); 
                
                return _misUserOnline;
            }
        }

        /// <summary>
        /// Backing field for MisMenu, created once on demand like the other accessors here.
        /// </summary>
        private MisMenuDataAccess _misMenu;
        /// <summary>
        /// MisMenu对象数据访问类
        /// </summary>
        public MisMenuDataAccess MisMenu
        {
            get 
            { 
                if (_misMenu == null)
                    _misMenu = new MisMenuDataAccess(); 
                
                return _misMenu;
            }
        }

        /// <summary>
        /// Holds the accessor for the MisMenuShortcut table, mapped in MisMenuShortcutDataAccess;
        /// it is created on the first read.
        /// </summary>
        private MisMenuShortcutDataAccess _misMenuShortcut;
        /// <summary>
        /// MisMenuShortcut对象数据访问类
        /// </summary>
        public MisMenuShortcutDataAccess MisMenuShortcut
        {
            get 
            { 
                if (_misMenuShortcut == null)
                    _misMenuShortcut = new MisMenuShortcutDataAccess(); 
                
                return _misMenuShortcut;
            }
        }

        /// <summary>
        /// Backing field for MisRights, null until the property is first read.
        /// </summary>
        private MisRightsDataAccess _misRights;
        /// <summary>
        /// MisRights对象数据访问类
        /// </summary>
        public MisRightsDataAccess MisRights
        {
            get 
            { 
                if (_misRights == null)
                    _misRights = new MisRightsDataAccess(); 
                
                return _misRights;
            }
        }

        /// <summary>
        /// Holds the accessor for the MisUser table, mapped in MisUserDataAccess; one instance per
        /// storage object.
        /// </summary>
        private MisUserDataAccess _misUser;
        /// <summary>
        /// MisUser对象数据访问类
        /// </summary>
        public MisUserDataAccess MisUser
        {
            get 
            { 
                if (_misUser == null)
                    _misUser = new MisUserDataAccess(); 
                
                return _misUser;
            }
        }

        /// <summary>
        /// Backing field for MisRightsPage, created lazily and then reused.
        /// </summary>
        private MisRightsPageDataAccess _misRightsPage;
        /// <summary>
        /// MisRightsPage对象数据访问类
        /// </summary>
        public MisRightsPageDataAccess MisRightsPage
        {
            get 
            { 
                if (_misRightsPage == null)
                    _misRightsPage = new MisRightsPageDataAccess(); 
                
                return _misRightsPage;
            }
        }

        /// <summary>
        /// Holds the accessor for the MisLog table, mapped in MisLogDataAccess; it is built on the
        /// first read of MisLog.
        /// </summary>
        private MisLogDataAccess _misLog;
        /// <summary>
        /// MisLog对象数据访问类
        /// </summary>
        public MisLogDataAccess MisLog
        {
            get 
            { 
                if (_misLog == null)
                    _misLog = new MisLogDataAccess(); 
                
                return _misLog;
            }
        }

        /// <summary>
        /// Backing field for MisRole, null until first requested.
        /// </summary>
        private MisRoleDataAccess _misRole;
        /// <summary>
        /// MisRole对象数据访问类
        /// </summary>
        public MisRoleDataAccess MisRole
        {
            get 
            { 
                if (_misRole == null)
                    _misRole = new MisRoleDataAccess(); 
                
                return _misRole;
            }
        }

        /// <summary>
        /// Holds the accessor for the MisRoleRights table, mapped in MisRoleRightsDataAccess; it is
        /// created once per storage object.
        /// </summary>
        private MisRoleRightsDataAccess _misRoleRights;
        /// <summary>
        /// MisRoleRights对象数据访问类
        /// </summary>
        public MisRoleRightsDataAccess MisRoleRights
        {
            get 
            { 
                if (_misRoleRights == null)
                    _misRoleRights = new MisRoleRightsDataAccess(); 
                
                return _misRoleRights;
            }
        }

        /// <summary>
        /// Backing field for MisUserRole, filled on demand.
        /// </summary>
        private MisUserRoleDataAccess _misUserRole;
        /// <summary>
        /// MisUserRole对象数据访问类
        /// </summary>
        public MisUserRoleDataAccess MisUserRole
        {
            get 
            { 
                if (_misUserRole == null)
                    _misUserRole = new MisUserRoleDataAccess(); 
                
                return _misUserRole;
            }
        }

        /// <summary>
        /// Backing field for MisProject, filled on the first read.
        /// </summary>
        private MisProjectDataAccess _misProject;
        /// <summary>
        /// MisProject对象数据访问类
        /// </summary>
        public MisProjectDataAccess MisProject
        {
            get 
            { 
                if (_misProject == null)
                    _misProject = new MisProjectDataAccess(); 
                
                return _misProject;
            }
        }

        /// <summary>
        /// Backing field for MisProjectExample, the last lazily created accessor; it follows the
        /// same create-once, reuse-after pattern.
        /// </summary>
        private MisProjectExampleDataAccess _misProjectExample;
        /// <summary>
        /// MisProjectExample对象数据访问类
        /// </summary>
        public MisProjectExampleDataAccess MisProjectExample
        {
            get 
            { 
                if (_misProjectExample == null)
                    _misProjectExample = new MisProjectExampleDataAccess(); 
                
                return _misProjectExample;
            }
        }
    }
}
