/*
 * Maps the mis_rights_page table, where each row ties a right to an area, controller, action and
 * HTTP method. The same Get and Set property pattern, ConvertEntity and ConvertFields as the other
 * mappers carry rows in and out. GetRightsPagesByUserID loads the page rows a user may reach and
 * turns each into a string key through BuildHashSetKey. It returns a set, so a caller can test
 * access by building a key the same way and checking membership. GetRightsName looks up a page by
 * its four route columns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Util.Mapping;
using Util.Database;
using Util.Service.Entities;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 系统资源表-页面权限
    /// </summary>
    public class MisRightsPage : BaseMapper<MisRightsPage>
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
        /// 初始化系统资源表-页面权限
        /// </summary>
        public MisRightsPage() {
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
            get { return "mis_rights_page"; }
        }

        /// <summary>
        /// 主键标识
        /// </summary>
        public long ID
        {
            get { return Get<long>("ID"); }
            set { Set( "ID", value ); }
        }

        /// <summary>
        /// 项目ID
        /// </summary>
        public int ProjectID
        {
            get { return Get<int>("ProjectID"); }
            set { Set( "ProjectID", value ); }
        }

        /// <summary>
        /// 权限ID
        /// </summary>
        public long RightsID
        {
            // RightsID points at a row of mis_rights and is a long, like MisRights.ID.
            get { return Get<long>("RightsID"); }
            set { Set( "RightsID", value ); }
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string AreaName
        {
            // May be blank for pages outside any area; BuildHashSetKey turns a blank area into an
            // empty string.
            get { return Get<string>("AreaName"); }
            set { Set( "AreaName", value ); }
        }

        /// <summary>
        /// 控制器名
        /// </summary>
        public string ControllerName
        {
            get { return Get<string>("ControllerName"); }
            set { Set( "ControllerName", value ); }
        }

        /// <summary>
        /// 动作名称
        /// </summary>
        public string ActionName
        {
            get { return Get<string>("ActionName"); }
            set { Set( "ActionName", value ); }
        }

        /// <summary>
        /// http请求方式
        /// </summary>
        public string HttpMethod
        {
            get { return Get<string>("HttpMethod"); }
            set { Set( "HttpMethod", value ); }
        }

        /// <summary>
        /// 标识
        /// </summary>
        public string Flag
        {
            get { return Get<string>("Flag"); }
            set { Set( "Flag", value ); }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return Get<string>("Name"); }
            set { Set( "Name", value ); }
        }

        #endregion

        #region 所有字段

        /// <summary>
        /// 全部字段
        /// </summary>
        public override string AllFields {
            get {
                // Keep this list in step with ConvertEntity and ConvertFields, in the same order.
                return "ID,ProjectID,RightsID,AreaName,ControllerName,ActionName,HttpMethod" + ",Flag,Name";
            }
        }

        #endregion
        
        #region 转换实体

        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="reader">读取器</param>
        protected override MisRightsPage ConvertEntity(IDataReader reader) {
            var model = new MisRightsPage();
            model.ID = reader.ToValue<long>("ID");
            model.ProjectID = reader.ToValue<int>("ProjectID");
            model.RightsID = reader.ToValue<long>("RightsID");
            // Trimming matters here because these values become set keys; a trailing space in a
            // column would otherwise give a different key.
            model.AreaName = reader["AreaName"].ToStringTrim();
            model.ControllerName = reader["ControllerName"].ToStringTrim();
            model.ActionName = reader["ActionName"].ToStringTrim();
            model.HttpMethod = reader["HttpMethod"].ToStringTrim();
            model.Flag = reader["Flag"].ToStringTrim();
            model.Name = reader["Name"].ToStringTrim();
            return model;
        }

        #endregion

        #region 转换字段

        /// <summary>
        /// 转换为数据库字段,只包含有值的字段
        /// </summary>
        /// <param name="model">模型对象</param>
        protected override List<DbFieldInfo> ConvertFields(MisRightsPage model) {
            var list = new List<DbFieldInfo>();
            // Column names carry a leading comma, as in every mapper here.
            list.Add( ",ID", model.ID );
            list.Add( ",ProjectID", model.ProjectID );
            list.Add( ",RightsID", model.RightsID );
            list.Add( ",AreaName", model.AreaName );
            list.Add( ",ControllerName", model.ControllerName );
            list.Add( ",ActionName", model.ActionName );
            list.Add( ",HttpMethod", model.HttpMethod );
            list.Add( ",Flag", model.Flag );
            list.Add( ",Name", model.Name );
            return list;
        }

        #endregion

        #region 扩展方法

        /// <summary>
        /// 通过用户id获取权限页面列表
        /// </summary>
        public HashSet<string> GetRightsPagesByUserID(int userID, bool isSuperManager = false) {
            StringBuilder sb = new StringBuilder();

            // A super administrator gets every page row, whatever roles are assigned.
            if (isSuperManager) {//超级管理管理员,管理所有权限
                sb.Append("select ID,ProjectID,RightsID,AreaName,ControllerName,ActionName,HttpMethod from mis_rights_page");
            }
            else {
                // Otherwise pages come from v_RoleRightsPage for each RoleID the user has in
                // mis_userrole; no roles gives an empty set.
                sb.Append("select [ID],[ProjectID],[RightsID],[AreaName],[ControllerName],[ActionName],[HttpMethod] from v_RoleRightsPage where RoleID in (select RoleID from mis_userrole where UserID=@userID)");
            }

            //获取权限
            var pages = Util.Database.DbHelper.Instance.Reader( InformationDbConfig.Config, sb.ToString(),
                p => {
                    p.CreateInParam( "userID", userID );
                }, this.ConvertEntity );
            // The set drops repeated keys, so a page that comes back more than once is listed
            // once.
            var hashSet= new HashSet<string>();
            foreach ( var page in pages ) 
                hashSet.Add( BuildHashSetKey(page) );
            return hashSet;
        }

        /// <summary>
        /// 构建权限页面哈希集Key
        /// </summary>
        /// <param name="page">权限页面</param>
        public string BuildHashSetKey(MisRightsPage page) {
            var area = page.AreaName;
            // Null, empty or whitespace-only areas all become an empty string, so they share the
            // same first key segment.
            if ( string.IsNullOrWhiteSpace( page.AreaName ) )
                area = "";
            var controllerName = page.ControllerName;
            var actionName = page.ActionName;
            var httpMethod = page.HttpMethod;
            // Parts are joined with underscores in area, controller, action, method order, and
            // string.Join writes a null part as empty. Example: blank area, Home, Index, GET gives
            // "_Home_Index_GET". Callers must use the same letter case, because the default
            // HashSet comparer is case-sensitive.
            var key = string.Join( "_",area, controllerName, actionName, httpMethod );
            return key;
        }

        /// <summary>
        /// 获取权限名称
        /// </summary>
        /// <param name="page">页面权限</param>
        public string GetRightsName(MisRightsPage page) {
            // All four columns must equal the page's values; AreaName is bound as given, not
            // blanked the way BuildHashSetKey does.
            const string sql = "select Name from mis_rights_page where AreaName=@AreaName and ControllerName=@ControllerName and ActionName=@ActionName and HttpMethod=@HttpMethod";
            // The result is the Name of the first matching row, or null when none matches.
            return DataBase.Reader( t => {
                t.CreateInParam( "AreaName", page.AreaName );
                t.CreateInParam( "ControllerName", page.ControllerName );
                t.CreateInParam( "ActionName", page.ActionName );
                t.CreateInParam( "HttpMethod", page.HttpMethod );
            }, sql )?.ToString();
        }
        #endregion
    }
}
