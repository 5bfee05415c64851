/*
 * Plain data holders for a configuration and permission layer: settable properties describing one
 * configuration setting, a user's rights, a user's current visit and base configuration fields.
 * RightsInfo is the only type with logic here. It maps project IDs to ProjectRightsInfo objects,
 * and CheckRight builds a lowercase route key with GetRightKey and looks it up in that project's
 * Rights set. BaseConfig keeps one static lock object, created in its static constructor, that all
 * of its subclasses can reach.
 */
namespace Dradatec.Information.Common
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Describes one configurable setting with plain settable properties: display name,
    /// description, group, an integer sort position, a read-only flag and its value stored as a
    /// string. It also holds a column name, a border group number and the type of the configuration
    /// model it belongs to.
    /// </summary>
    public class ConfigPropertyInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigPropertyInfo()
        {
        }

        public string ConfigDialogSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string GroupName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public bool IsReadonly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int Sort
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    
        /// <summary>列名、分组框号、设置对象类型</summary>
        public string Colname { get; set; }
        public int Border { get; set; }
        /// <summary>
        /// Holds a System.Type rather than a name, so callers get the model type directly; it stays
        /// null until assigned.
        /// </summary>
        public System.Type ConfigModelType { get; set; }
    }

    /// <summary>
    /// 当前登录用户权限。
    /// 包括超级管理员标识,所有项目权限信息。
    /// </summary>
    public class RightsInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RightsInfo()
        {
        }

        /// <summary>
        /// 超级管理员标识
        /// </summary>
        public bool IsSuperManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// 权限页的键:区域/控制器/方法/请求方式(小写)
        /// </summary>
        public static string GetRightKey(string area, string controller, string action, string httpMethod)
        {
            // The area may be null and is then treated as empty, giving a leading slash. For
            // example, area null, controller "Home", action "Index" and httpMethod "GET" give
            // "/home/index/get". A null controller, action or method is concatenated as an empty
            // segment, so the slashes stay in place.
            return ((area ?? "") + "/" + controller + "/" + action + "/" + httpMethod).ToLower();
        }

        /// <summary>
        /// 是否有指定项目的页面权限,超级管理员全部允许
        /// </summary>
        public bool CheckRight(int projectID, string area, string controller, string action, string httpMethod)
        {
            ProjectRightsInfo project;
            // A super manager is allowed at once, without any lookup. Otherwise access is denied
            // when ProjectRights is null, when the project ID has no entry, or when that entry's
            // Rights is null. Access is granted only if the exact lowercase key is in the set, so
            // entries must be stored in the same lowercase form unless the set uses a
            // case-insensitive comparer.
            return IsSuperManager || (ProjectRights != null && ProjectRights.TryGetValue(projectID, out project)
                && project.Rights != null && project.Rights.Contains(GetRightKey(area, controller, action, httpMethod)));
        }

        /// <summary>
        /// 所有项目的权限
        /// </summary>
        public Dictionary<int, ProjectRightsInfo> ProjectRights
        {
            // Keyed by project ID and null until assigned; CheckRight treats null as having no
            // rights in any project.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }

    /// <summary>
    /// Rights for one project. Both collections are null until set, and CheckRight denies access
    /// when Rights is null.
    /// </summary>
    public class ProjectRightsInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProjectRightsInfo()
        {
        }

        /// <summary>
        /// 允许访问数据的用户类型
        /// </summary>
        public List<int> AllowUserTypeList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 权限名称集合
        /// </summary>
        public HashSet<string> Rights
        {
            // Each entry is compared with the string that GetRightKey produces, for example
            // "/home/index/get", so entries must follow the same area/controller/action/method
            // layout.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }

    /// <summary>
    /// 用户访问信息。
    /// </summary>
    /// <remarks>
    /// 包含用户编号、用户登录名、用户昵称、用户当前访问的URL。
    /// </remarks>
    public class UserVisitInfo
    {
        /// <summary>
        /// Plain record of who is visiting and which URL they are on; nothing here validates or
        /// fills it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserVisitInfo()
        {
        }

        /// <summary>
        /// 用户编号
        /// </summary>
        public int UserID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 用户登录名
        /// </summary>
        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 用户昵称
        /// </summary>
        public string NickName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 用户当前访问的URL
        /// </summary>
        public string CurrentURL
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// 用户操作标识
        /// </summary>
        public string OperName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }
    }

    public class BaseConfig
    {
        /// <summary>
        /// Protected and static, so one object is shared by BaseConfig and all of its subclasses
        /// and can be used to serialize work on shared configuration state.
        /// </summary>
        protected static readonly object lockHelper;

        /// <summary>
        /// ConfigConnectionStrings节点是否存在
        /// </summary>
        private static bool? isConfigConnectionStrings;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BaseConfig()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static BaseConfig()
        {
            // The static constructor runs before any static member of BaseConfig is used, so the
            // lock object already exists when a subclass first locks on it.
            lockHelper = new object();
            isConfigConnectionStrings = null;
        }

        /// <summary>
        /// 遍历当前配置的所有参数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<ConfigPropertyInfo> GetPropertyList(BaseConfig config)
        {
            return null;
        }

        public static bool IsConfigConnectionStrings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        /// <summary>设置ID</summary>
        public int ID { get; set; }
        /// <summary>扩展文件名前缀、后缀、后置、中缀、中间缀</summary>
        public string ExtendFileNamePrefix { get; set; }
        /// <summary>
        /// These properties, like the prefix above, hold optional pieces of an extended file name
        /// and default to null.
        /// </summary>
        public string ExtendFileNameSuffix { get; set; }
        public string ExtendFileNamePostfix { get; set; }
        public string ExtendFileNameInfix { get; set; }
        public string ExtendFileNameMiddlefix { get; set; }
        /// <summary>路径字段1-3</summary>
        public string PathField1 { get; set; }
        /// <summary>
        /// Second and third path fields; like PathField1 they are free strings with no checks here.
        /// </summary>
        public string PathField2 { get; set; }
        public string PathField3 { get; set; }
        /// <summary>扩展配置说明</summary>
        public string ExtendConfigDescription { get; set; }
        /// <summary>是否执行自定义任务</summary>
        public bool IsCustomProcess { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T TryGetObjectByJsonString<T>(string json) where T : class
        {
            return null;
        }
    }
}
