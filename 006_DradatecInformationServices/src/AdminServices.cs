/*
 * 后台(Admin 区域)控制器用的服务,在 14 模块上经 CommandBuilder / ModuleService 读写。
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Dradatec.Application;
using Dradatec.Information.Common;
using Dradatec.Information.Entitys;
using Dradatec.Information.Modules;
using Util.Service.Entities;

namespace Dradatec.Information.Services
{
    /// <summary>
    /// 后台首页:登录、退出、锁屏用户
    /// </summary>
    public class HomeMainService
    {
        /// <summary>
        /// 登录:账号不存在或密码错误时 Data 为提示代码;密码错误累计次数
        /// </summary>
        public Task<BaseResult> LoginAsync(MisUserEntity model)
        {
            var result = new BaseResult { Data = "" };
            MisUser user = UserService.Instance.GetModelByAccount((model.UserName ?? "").Trim());
            string error;
            if (user == null)
                result.Data = "UserNotExist";
            else if (user.Password != user.SaltPassword(model.Password ?? ""))
            {
                user.PwdErrorCount++;
                UserService.Instance.Modify(user);
                result.Data = "PasswordError";
            }
            else
            {
                user.PwdErrorCount = 0;
                UserService.Instance.Modify(user);
                user.LoginIp = model.LoginIp;
                if (UserManager.Login(user, out error))
                    result.Success("登录成功");
                else
                    result.Data = error;
            }
            return Task.FromResult(result);
        }

        /// <summary>
        /// 退出:删除在线记录,清除认证票据
        /// </summary>
        public Task<BaseResult> LogOffAsync()
        {
            var identity = HttpContext.Current.User.Identity;
            UserManager.LogOff(identity.IsAuthenticated ? identity.Name : null);
            return Task.FromResult(new BaseResult().Success());
        }

        /// <summary>
        /// 锁屏时的用户:账号与IP
        /// </summary>
        public BaseResult GetRegCode(string account, string ip)
        {
            return new BaseResult { Data = new { account, ip } }.Success();
        }
    }

    public partial class MisLogService
    {
        /// <summary>
        /// 写一条操作日志(登录、退出)
        /// </summary>
        public Task<OperateResult> AddAsync(OperateType type, string message, string actionName = null, MisUserEntity loginModel = null)
        {
            var identity = HttpContext.Current.User.Identity;
            var cert = identity.IsAuthenticated ? UserManager.GetUserCertificate(identity.Name) : null;
            var user = cert == null ? null : UserService.Instance.Get(cert.UserID);
            string oper = loginModel != null ? loginModel.UserName : user == null ? "" : user.UserName;
            Dradatec.WebFrame.LogManager.DbLogWrite(type == OperateType.Login ? "登录" : "退出", message, HttpContext.Current.Request.RawUrl, oper);
            return Task.FromResult(new OperateResult { Successed = true, Data = actionName });
        }
    }

    public partial class MisUserService
    {
        /// <summary>
        /// 修改用户的密码
        /// </summary>
        public object ChangePassword(string userId, string password, string newPassword, string reNewPassword)
        {
            MisUser user = UserService.Instance.Get(Convert.ToInt32(userId));
            if (user == null || string.IsNullOrWhiteSpace(password) || user.SaltPassword(password) != user.Password)
                return new AjaxResult { Message = "原始密码错误" };
            if (string.IsNullOrWhiteSpace(newPassword))
                return new AjaxResult { Message = "新密码错误" };
            if (newPassword != reNewPassword)
                return new AjaxResult { Message = "新密码确认错误" };
            user.Password = newPassword;
            user.UpdateTime = DateTime.Now;
            UserService.Instance.Modify(user);
            return new AjaxResult { Success = true, Message = "密码已经修改，请从新登录" };
        }

        /// <summary>
        /// 用户是否有头像文件(~/{SystemPaths.Root}/{SystemPaths.Platform.Default}/{userId}.png)
        /// </summary>
        public bool GetPortrait(string userId)
        {
            return File.Exists(HttpContext.Current.Server.MapPath("~/" + Dradatec.Application.WebBasics.SystemPaths.Root + "/" + Dradatec.Application.WebBasics.SystemPaths.Platform.Default + "/" + userId + ".png"));
        }
    }

    /// <summary>
    /// 系统维护
    /// </summary>
    public class MisMaintainService
    {
    }

    /// <summary>
    /// 后台的增删改查服务:按主键读写,回复 AjaxResult;记录不存在时拒绝修改与删除
    /// </summary>
    public class AdminService<T> : ModuleService<T> where T : Util.Mapping.BaseMapper<T>, new()
    {
        protected static AjaxResult Done( bool success, string message ) { return new AjaxResult { Success = success, Message = message }; }

        static int KeyOf( T model ) { return Convert.ToInt32( typeof( T ).GetProperty( "ID" ).GetValue( model, null ) ); }

        public List<T> GetList() { return GetList( m => true ); }

        public T GetByKey( int id ) { return Get( id ); }

        public T First( System.Linq.Expressions.Expression<Func<T, bool>> where ) { return GetList( where ).FirstOrDefault(); }

        public virtual new AjaxResult Add( T model ) { base.Add( model ); return Done( true, "添加成功" ); }

        public virtual AjaxResult Update( T model )
        {
            if ( Get( KeyOf( model ) ) == null ) return Done( false, "记录不存在" );
            Modify( model );
            return Done( true, "修改成功" );
        }

        public virtual new AjaxResult Delete( int id )
        {
            if ( Get( id ) == null ) return Done( false, "记录不存在" );
            base.Delete( id );
            return Done( true, "删除成功" );
        }

        public AjaxResult Add( string userId, T model ) { return Add( model ); }

        public AjaxResult Update( string userId, T model ) { return Update( model ); }

        public AjaxResult Delete( string userId, int id ) { return Delete( id ); }
    }

    /// <summary>
    /// 菜单快捷方式:属于当前项目,删除时连同其动作
    /// </summary>
    public class MisMenuShortcutService : AdminService<MisMenuShortcut>
    {
        public override AjaxResult Add( MisMenuShortcut model )
        {
            model.ProjectID = ProjectContext.CurrentID;
            model.AddTime = model.UpdateTime = DateTime.Now;
            return base.Add( model );
        }

        public override AjaxResult Update( MisMenuShortcut model )
        {
            model.UpdateTime = DateTime.Now;
            return base.Update( model );
        }

        public override AjaxResult Delete( int id )
        {
            command.Excute( "DELETE FROM mis_MenuShortcutAction WHERE MenuId = @Value0", id );
            return base.Delete( id );
        }
    }

    /// <summary>
    /// 项目
    /// </summary>
    public class MisProjectService : AdminService<MisProject>
    {
        public List<MisProject> GetAll() { return GetList(); }

        public override AjaxResult Add( MisProject model )
        {
            model.DatCreate = DateTime.Now;
            model.UpdateTime = DateTime.Now;
            return base.Add( model );
        }

        public override AjaxResult Update( MisProject model )
        {
            model.UpdateTime = DateTime.Now;
            return base.Update( model );
        }

        /// <summary>
        /// 保存当前项目的一项设置
        /// </summary>
        public object SaveConfig( MisSettingEntity config )
        {
            config.ProjectID = ProjectContext.CurrentID;
            return new MisSettingService().Modify( config );
        }
    }

    /// <summary>
    /// 菜单:当前项目未删除的菜单,删除为连同下级的软删除
    /// </summary>
    public class MisMenuService : AdminService<MisMenu>
    {
        public List<MisMenu> GetIndexMenuList()
        {
            return GetList( m => m.ProjectID == ProjectContext.CurrentID && m.IsDelete == 0 ).OrderBy( m => m.Sort ).ToList();
        }

        /// <summary>
        /// 权限类菜单(地址以命名空间开始)与非权限类菜单(名称以给定文字开始)
        /// </summary>
        public List<MisMenu> GetRightNameMenuList( string startWithNamespace, string startWithName )
        {
            return GetIndexMenuList().Where( m => ( startWithNamespace == null || ( m.DefaultUrl ?? "" ).StartsWith( startWithNamespace ) )
                && ( startWithName == null || ( m.Name ?? "" ).StartsWith( startWithName ) ) ).ToList();
        }

        public BaseResult GetResult( object viewModel )
        {
            return new BaseResult { Data = viewModel }.Success();
        }

        public override AjaxResult Add( MisMenu model )
        {
            if ( model.ParentID > 0 && Get( model.ParentID ) == null ) return Done( false, "上级菜单不存在" );
            model.ProjectID = ProjectContext.CurrentID;
            model.CreateTime = model.SysCreateTime = model.SysUpdateTime = DateTime.Now;
            model.IsDelete = 0;
            return base.Add( model );
        }

        public override AjaxResult Update( MisMenu model )
        {
            model.ProjectID = ProjectContext.CurrentID;
            model.UpdateTime = model.SysUpdateTime = DateTime.Now;
            return base.Update( model );
        }

        public override AjaxResult Delete( int id )
        {
            var menu = Get( id );
            if ( menu == null ) return Done( false, "记录不存在" );
            foreach ( var m in MenuService.Instance.GetChildren( id ).Concat( new[] { menu } ) )
            {
                m.IsDelete = 1;
                m.SysUpdateTime = DateTime.Now;
                Modify( m );
            }
            return Done( true, "删除成功" );
        }
    }
}
