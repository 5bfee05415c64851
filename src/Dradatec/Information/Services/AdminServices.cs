/*
 * 后台(Admin 区域)控制器用的服务,在 Dradatec.Information.Modules 的模块上经 CommandBuilder / ModuleService 读写。
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Dradatec.Application;
using Dradatec.Core.Exceptions;
using Util.Database;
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
            // Data is replaced only on failure. It then holds "UserNotExist", "PasswordError" or
            // the message returned by UserManager.Login.
            var result = new BaseResult { Data = "" };
            // The account is trimmed, and a null name becomes "".
            MisUser user = UserService.Instance.GetModelByAccount((model.UserName ?? "").Trim());
            string error;
            if (user == null)
                result.Data = "UserNotExist";
            else if (user.Password != user.SaltPassword(model.Password ?? ""))
            {
                // Each wrong password raises PwdErrorCount by one and saves it immediately.
                user.PwdErrorCount++;
                UserService.Instance.Modify(user);
                result.Data = "PasswordError";
            }
            else
            {
                // The count is reset and saved before Login runs, so the reset stays even when
                // Login then fails.
                user.PwdErrorCount = 0;
                UserService.Instance.Modify(user);
                // Set after the save, so LoginIp reaches UserManager.Login but is not stored by
                // that Modify.
                user.LoginIp = model.LoginIp;
                if (UserManager.Login(user, out error))
                    result.Success("登录成功");
                else
                    result.Data = error;
            }
            // All the work is synchronous; the Task only wraps a finished result.
            return Task.FromResult(result);
        }

        /// <summary>
        /// 退出:删除在线记录,清除认证票据
        /// </summary>
        public Task<BaseResult> LogOffAsync()
        {
            var identity = HttpContext.Current.User.Identity;
            // Anonymous callers pass null to LogOff.
            UserManager.LogOff(identity.IsAuthenticated ? identity.Name : null);
            return Task.FromResult(new BaseResult().Success());
        }

        /// <summary>
        /// 锁屏时的用户:账号与IP
        /// </summary>
        public BaseResult GetRegCode(string account, string ip)
        {
            // Echoes the given account and IP back as Data.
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
            // The operator name is the login model's name when one is given, since a login is
            // logged before any ticket exists. Otherwise it is the certificate user's name, or ""
            // when there is no user.
            string oper = loginModel != null ? loginModel.UserName : user == null ? "" : user.UserName;
            // Any type other than Login is written with the logout label.
            Dradatec.WebFrame.LogManager.DbLogWrite(type == OperateType.Login ? "登录" : "退出", message, HttpContext.Current.Request.RawUrl, oper);
            // actionName is passed back in Data for the caller.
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
            // A missing user, a blank old password and a wrong old password all give the same
            // message.
            if (user == null || string.IsNullOrWhiteSpace(password) || user.SaltPassword(password) != user.Password)
                return new AjaxResult { Message = "原始密码错误" };
            // Checks run in order: old password, then a non-blank new password, then the
            // confirmation. The first failure returns.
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
        /// 用户列表:按用户ID、用户类型筛选,按ID排列,PageSize 大于0时分页
        /// </summary>
        public List<MisUser> FindList(Dtos.MisUserService.FindPageListInput input)
        {
            // A null UserID or UserType matches every user. UserType is compared after casting it
            // to byte.
            var list = UserService.Instance.GetList(m => (input.UserID == null || m.ID == input.UserID) && (input.UserType == null || m.UserType == (byte)input.UserType)).OrderBy(m => m.ID);
            // Example: PageSize 10 and CurrPage 3 skip 20 rows and take 10. A CurrPage of 0 or
            // below counts as 1, and PageSize 0 returns everything.
            return (input.PageSize > 0 ? list.Skip((Math.Max(input.CurrPage, 1) - 1) * input.PageSize).Take(input.PageSize) : list).ToList();
        }

        /// <summary>按主键取用户</summary>
        public MisUser Get(int id) { return UserService.Instance.Get(id); }

        /// <summary>
        /// 新增用户:用户名不可重复,密码加盐
        /// </summary>
        public AjaxResult Add(MisUser user)
        {
            // A blank name is refused with the same message as a taken one. The duplicate check
            // uses the trimmed name, but the name is stored as given.
            if (string.IsNullOrWhiteSpace(user.UserName) || UserService.Instance.GetModelByAccount(user.UserName.Trim()) != null)
                return new AjaxResult { Message = "用户名已存在" };
            user.DatCreate = DateTime.Now;
            user.UpdateTime = DateTime.Now;
            // New users start at SafeLevel 1.
            user.SafeLevel = 1;
            UserService.Instance.Add(user);
            return new AjaxResult { Success = true, Message = "添加成功" };
        }

        /// <summary>
        /// 修改用户:用户名不可与他人重复,密码为空时保留原密码
        /// </summary>
        public AjaxResult Update(Dtos.MisUserService.UserInput input)
        {
            MisUser user = Get(input.ID);
            if (user == null)
                return new AjaxResult { Message = "记录不存在" };
            // Looked up by trimmed name. A match with the same ID is allowed, so a user can keep
            // their own name.
            var other = UserService.Instance.GetModelByAccount((input.UserName ?? "").Trim());
            if (other != null && other.ID != input.ID)
                return new AjaxResult { Message = "用户名已存在" };
            user.UserName = input.UserName;
            user.NickName = input.NickName;
            user.Email = input.Email;
            user.IsEnabled = input.IsEnabled;
            user.UserType = input.UserType;
            // A blank password keeps the stored one.
            if (!string.IsNullOrWhiteSpace(input.Password))
                user.Password = input.Password;
            user.UpdateTime = DateTime.Now;
            UserService.Instance.Modify(user);
            return new AjaxResult { Success = true, Message = "修改成功" };
        }

        /// <summary>
        /// 删除逗号分隔的用户及其角色;不能删除自己
        /// </summary>
        public bool Delete(string idList)
        {
            // Empty entries are skipped. A non-numeric entry throws FormatException before
            // anything is deleted.
            var ids = (idList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToInt32(s.Trim())).ToArray();
            // If the signed-in user's ID is in the list, the whole delete is refused.
            if (ids.Contains(Dradatec.Application.WebBasics.UserContext.Identity().User.ID))
                throw new ApiRuntimeException("不能删除自己");
            return UserService.Instance.Delete(ids);
        }

        /// <summary>
        /// 用户是否有头像文件(~/{SystemPaths.Root}/{SystemPaths.Platform.Default}/{userId}.png)
        /// </summary>
        public bool GetPortrait(string userId)
        {
            // Only checks whether the file exists. userId is placed into the path as given.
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
        /// <summary>回复结果与提示</summary>
        protected static AjaxResult Done(bool success, string message) { return new AjaxResult { Success = success, Message = message }; }

        /// <summary>记录的主键(ID)</summary>
        static int KeyOf(T model) { return Convert.ToInt32(typeof(T).GetProperty("ID").GetValue(model, null)); }

        /// <summary>全部记录</summary>
        public List<T> GetList() { return GetList(m => true); }

        /// <summary>按主键取记录</summary>
        public T GetByKey(int id) { return Get(id); }

        /// <summary>符合条件的第一条记录</summary>
        public T First(System.Linq.Expressions.Expression<Func<T, bool>> where) { return GetList(where).FirstOrDefault(); }

        /// <summary>新增</summary>
        public virtual new AjaxResult Add(T model) { base.Add(model); return Done(true, "添加成功"); }

        /// <summary>修改;记录不存在时拒绝</summary>
        public virtual AjaxResult Update(T model)
        {
            // Existence is checked by reading the record by key before Modify.
            if (Get(KeyOf(model)) == null) return Done(false, "记录不存在");
            Modify(model);
            return Done(true, "修改成功");
        }

        /// <summary>按主键删除;记录不存在时拒绝</summary>
        public virtual new AjaxResult Delete(int id)
        {
            // Same hiding as Add: only calls through an AdminService<T> or subclass reference
            // reach this check and its overrides.
            if (Get(id) == null) return Done(false, "记录不存在");
            base.Delete(id);
            return Done(true, "删除成功");
        }

        /// <summary>
        /// 删除逗号分隔的记录;一条也没有时拒绝
        /// </summary>
        public AjaxResult Delete(string idList)
        {
            // Goes straight to the entity's own Delete(string). Subclass overrides of Delete(int),
            // such as the menu soft delete or the shortcut action cleanup, do not run on this
            // path.
            return new T().Delete(idList) > 0 ? Done(true, "删除成功") : Done(false, "记录不存在");
        }

        /// <summary>新增,不看操作用户</summary>
        public AjaxResult Add(string userId, T model) { return Add(model); }

        /// <summary>修改,不看操作用户</summary>
        public AjaxResult Update(string userId, T model) { return Update(model); }

        /// <summary>删除,不看操作用户</summary>
        public AjaxResult Delete(string userId, int id) { return Delete(id); }
    }

    /// <summary>
    /// 菜单快捷方式:属于当前项目,删除时连同其动作
    /// </summary>
    public class MisMenuShortcutService : AdminService<MisMenuShortcut>
    {
        /// <summary>新增:属于当前项目,记下时间</summary>
        public override AjaxResult Add(MisMenuShortcut model)
        {
            // The caller's ProjectID is replaced, and the add and update times share one
            // timestamp.
            model.ProjectID = ProjectContext.CurrentID;
            model.AddTime = model.UpdateTime = DateTime.Now;
            return base.Add(model);
        }

        /// <summary>修改:记下修改时间</summary>
        public override AjaxResult Update(MisMenuShortcut model)
        {
            model.UpdateTime = DateTime.Now;
            return base.Update(model);
        }

        /// <summary>删除快捷方式及其动作</summary>
        public override AjaxResult Delete(int id)
        {
            // Actions are removed before the shortcut. If the shortcut does not exist, this delete
            // has already run when base.Delete reports the record missing.
            command.Excute("DELETE FROM mis_MenuShortcutAction WHERE MenuId = @Value0", id);
            return base.Delete(id);
        }
    }

    /// <summary>
    /// 项目
    /// </summary>
    public class MisProjectService : AdminService<MisProject>
    {
        /// <summary>全部项目</summary>
        public List<MisProject> GetAll() { return GetList(); }

        /// <summary>新增项目:记下创建与修改时间</summary>
        public override AjaxResult Add(MisProject model)
        {
            // Both timestamps are set here, so values sent by the caller are replaced.
            model.DatCreate = DateTime.Now;
            model.UpdateTime = DateTime.Now;
            return base.Add(model);
        }

        /// <summary>修改项目:记下修改时间</summary>
        public override AjaxResult Update(MisProject model)
        {
            model.UpdateTime = DateTime.Now;
            return base.Update(model);
        }

        /// <summary>
        /// 保存当前项目的一项设置
        /// </summary>
        public object SaveConfig(MisSettingEntity config)
        {
            // The caller's ProjectID is replaced with the current project before saving.
            config.ProjectID = ProjectContext.CurrentID;
            return new MisSettingService().Modify(config);
        }
    }

    /// <summary>
    /// 菜单:当前项目未删除的菜单,删除为连同下级的软删除
    /// </summary>
    public class MisMenuService : AdminService<MisMenu>
    {
        /// <summary>当前项目未删除的菜单,按 Sort 排列</summary>
        public List<MisMenu> GetIndexMenuList()
        {
            // Soft-deleted menus (IsDelete 1) are excluded.
            return GetList(m => m.ProjectID == ProjectContext.CurrentID && m.IsDelete == 0).OrderBy(m => m.Sort).ToList();
        }

        /// <summary>
        /// 权限类菜单(地址以命名空间开始)与非权限类菜单(名称以给定文字开始)
        /// </summary>
        public List<MisMenu> GetRightNameMenuList(string startWithNamespace, string startWithName)
        {
            // A null prefix turns its filter off; when both are given, a menu must match both. A
            // null DefaultUrl or Name counts as "", so it matches only an empty prefix.
            return GetIndexMenuList().Where(m => (startWithNamespace == null || (m.DefaultUrl ?? "").StartsWith(startWithNamespace))
                && (startWithName == null || (m.Name ?? "").StartsWith(startWithName))).ToList();
        }

        /// <summary>以视图模型为数据的成功结果</summary>
        public BaseResult GetResult(object viewModel)
        {
            return new BaseResult { Data = viewModel }.Success();
        }

        /// <summary>新增菜单:上级须存在,属于当前项目</summary>
        public override AjaxResult Add(MisMenu model)
        {
            // A ParentID of 0 or below means a top-level menu. The parent is checked by ID only,
            // not by project or deletion state.
            if (model.ParentID > 0 && Get(model.ParentID) == null) return Done(false, "上级菜单不存在");
            model.ProjectID = ProjectContext.CurrentID;
            // Creation and both system stamps share one timestamp; IsDelete starts at 0.
            model.CreateTime = model.SysCreateTime = model.SysUpdateTime = DateTime.Now;
            model.IsDelete = 0;
            return base.Add(model);
        }

        /// <summary>修改菜单:属于当前项目,记下修改时间</summary>
        public override AjaxResult Update(MisMenu model)
        {
            // Every update reassigns the menu to the current project.
            model.ProjectID = ProjectContext.CurrentID;
            model.UpdateTime = model.SysUpdateTime = DateTime.Now;
            return base.Update(model);
        }

        /// <summary>软删除菜单及其全部下级</summary>
        public override AjaxResult Delete(int id)
        {
            var menu = Get(id);
            if (menu == null) return Done(false, "记录不存在");
            // The rows from MenuService.Instance.GetChildren and the menu itself are each marked
            // deleted and saved one by one. No row is physically removed.
            foreach (var m in MenuService.Instance.GetChildren(id).Concat(new[] { menu }))
            {
                m.IsDelete = 1;
                m.SysUpdateTime = DateTime.Now;
                Modify(m);
            }
            return Done(true, "删除成功");
        }
    }

    /// <summary>
    /// 功能与功能页面:标识在当前项目内唯一,只改删当前项目的记录;菜单类功能自动登记到 SysAdmin 角色
    /// </summary>
    public class MisRightsService : AdminService<MisRights>
    {
        /// <summary>按主键取当前项目的记录;不存在或属其他项目时拒绝</summary>
        static T OfProject<T>(long id) where T : Util.Mapping.BaseMapper<T>, new()
        {
            T model = command.LoadByKey<T>(id);
            // ProjectID is read by reflection and cast to int, so T needs an int ProjectID
            // property. A missing row and another project's row give the same error.
            if (model == null || (int)typeof(T).GetProperty("ProjectID").GetValue(model, null) != ProjectContext.CurrentID)
                throw new ApiRuntimeException("项目ID[" + id + "]无权访问");
            return model;
        }

        /// <summary>新增功能:标识在当前项目内唯一;菜单类功能登记到 SysAdmin 角色</summary>
        public override AjaxResult Add(MisRights rights)
        {
            // The caller's ProjectID is replaced before the Flag check.
            int projectID = rights.ProjectID = ProjectContext.CurrentID;
            // Flags are unique per project. The check and the insert are separate statements.
            if (command.Count<MisRights>(m => m.ProjectID == projectID && m.Flag == rights.Flag) > 0)
                throw new ApiRuntimeException("标识[" + rights.Flag + "]已被占用");
            command.Insert(rights);
            // Only top-level menu-type rights are registered to the project's SysAdmin role.
            // rights.ID is used after Insert, which must fill in the new key.
            if (rights.Type == (int)MisMenuType.Menu && !rights.IsChild)
                command.Insert(new MisRoleExtend { RoleID = command.Load<MisRole>(projectID, "SysAdmin").ID, MenuID = rights.ID, MenuParent = rights.MenuID, Type = rights.Type });
            return Done(true, "添加成功");
        }

        /// <summary>修改当前项目的功能</summary>
        public override AjaxResult Update(MisRights rights)
        {
            // Only the ownership check is done here. base.Update then saves the submitted model as
            // it is.
            OfProject<MisRights>(rights.ID);
            return base.Update(rights);
        }

        /// <summary>删除当前项目的功能;有子菜单或页面时拒绝</summary>
        public void Delete(long id)
        {
            OfProject<MisRights>(id);
            // Child rights must be removed first, then pages; the checks run in that order.
            if (command.Count<MisRights>(m => m.MenuID == id) > 0)
                throw new ApiRuntimeException("请先删除子菜单");
            if (command.Count<MisRightsPage>(m => m.RightsID == id) > 0)
                throw new ApiRuntimeException("请先删除菜单下的页面");
            // The row itself is removed by the DeleteMisRights stored procedure.
            command.Excute("Exec DeleteMisRights @Value0;", id);
        }

        /// <summary>新增功能页面:标识在当前项目内唯一</summary>
        public AjaxResult AddPage(MisRightsPage page)
        {
            int projectID = page.ProjectID = ProjectContext.CurrentID;
            if (command.Count<MisRightsPage>(m => m.ProjectID == projectID && m.Flag == page.Flag) > 0)
                throw new ApiRuntimeException("标识[" + page.Flag + "]已被占用");
            command.Insert(page);
            return Done(true, "添加成功");
        }

        /// <summary>修改当前项目的功能页面的标识与名称</summary>
        public AjaxResult UpdatePage(MisRightsPage page)
        {
            // Only Flag and Name are copied onto the stored page; other submitted fields are
            // ignored. Flag uniqueness is not checked on this path.
            MisRightsPage model = OfProject<MisRightsPage>(page.ID);
            model.Flag = page.Flag;
            model.Name = page.Name;
            command.Update(model);
            return Done(true, "修改成功");
        }

        /// <summary>删除当前项目的功能页面</summary>
        public AjaxResult DeletePage(long pageID)
        {
            OfProject<MisRightsPage>(pageID);
            // The DeleteMisRightsPage procedure runs only after the ownership check passes.
            command.Excute("Exec DeleteMisRightsPage @Value0;", pageID);
            return Done(true, "删除成功");
        }
    }

    /// <summary>
    /// 角色:标识在当前项目内唯一;新角色登记当前项目的菜单类功能;删除连同其用户、功能与扩展
    /// </summary>
    public class MisRoleService : AdminService<MisRole>
    {
        /// <summary>当前项目的角色,名称包含 name(为空时全部),按ID排列</summary>
        public List<MisRole> GetList(string name)
        {
            int projectID = ProjectContext.CurrentID;
            // A blank name returns all of the project's roles; otherwise Name must contain it.
            return GetList(m => m.ProjectID == projectID && (string.IsNullOrWhiteSpace(name) || m.Name.Contains(name))).OrderBy(m => m.ID).ToList();
        }

        /// <summary>新增角色:标识在当前项目内唯一,登记当前项目的菜单类功能</summary>
        public override AjaxResult Add(MisRole role)
        {
            int projectID = role.ProjectID = ProjectContext.CurrentID;
            if (command.Count<MisRole>(m => m.ProjectID == projectID && m.Flag == role.Flag) > 0)
                throw new ApiRuntimeException("标识[" + role.Flag + "]已被占用");
            command.Insert(role);
            // Every menu-type right of the project, children included, gets a MisRoleExtend row
            // for the new role. This relies on Insert having filled role.ID.
            foreach (MisRights right in command.Select<MisRights>().Where(m => m.ProjectID == projectID && m.Type == (int)MisMenuType.Menu).ToList())
                command.Insert(new MisRoleExtend { RoleID = role.ID, MenuID = right.ID, MenuParent = right.MenuID, Type = right.Type });
            return Done(true, "添加成功");
        }

        /// <summary>修改当前项目的角色:标识不可与他人重复</summary>
        public override AjaxResult Update(MisRole role)
        {
            int projectID = ProjectContext.CurrentID;
            MisRole model = Get(role.ID);
            if (model == null || model.ProjectID != projectID)
                throw new ApiRuntimeException("项目ID[" + role.ID + "]无权访问");
            // The uniqueness check excludes the role itself, so it can keep its own Flag.
            if (command.Count<MisRole>(m => m.ProjectID == projectID && m.Flag == role.Flag && m.ID != role.ID) > 0)
                throw new ApiRuntimeException("标识[" + role.Flag + "]已被占用");
            // Only these five fields are copied, so ProjectID and other stored values stay as they
            // are.
            model.Flag = role.Flag;
            model.Name = role.Name;
            model.DataAuth = role.DataAuth;
            model.IsEnabled = role.IsEnabled;
            model.Remark = role.Remark;
            Modify(model);
            return Done(true, "修改成功");
        }

        /// <summary>
        /// 删除逗号分隔的角色(须属当前项目)
        /// </summary>
        public bool Delete(string idList)
        {
            // Every ID is checked before the DeleteMisRole procedure receives the whole string.
            CheckRoleList(idList);
            command.Excute("Exec DeleteMisRole @Value0;", idList);
            return true;
        }

        /// <summary>
        /// 校验逗号分隔的角色都属当前项目
        /// </summary>
        public static void CheckRoleList(string idList)
        {
            // Blank entries are skipped, so an empty list passes. Unparsable IDs, missing roles
            // and other projects' roles are all refused with one message.
            foreach (string value in (idList ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int roleID;
                MisRole role = int.TryParse(value.Trim(), out roleID) ? RoleService.Instance.Get(roleID) : null;
                if (role == null || role.ProjectID != ProjectContext.CurrentID)
                    throw new ApiRuntimeException("项目ID[" + value + "]无权访问");
            }
        }

        /// <summary>
        /// 角色的菜单权限项(MisRoleExtend)的操作标志
        /// </summary>
        public void UpdateExtend(int roleID, List<MisRoleExtend> list)
        {
            MisRole role = Get(roleID);
            if (role == null || role.ProjectID != ProjectContext.CurrentID)
                throw new ApiRuntimeException("项目ID[" + roleID + "]无权访问");
            // The role's menu rows are loaded once, and each submitted item is matched to them by
            // MenuID.
            List<MisRoleExtend> items = command.Select<MisRoleExtend>().Where(m => m.RoleID == roleID).ToList();
            foreach (MisRoleExtend item in list ?? new List<MisRoleExtend>())
            {
                MisRoleExtend model = items.FirstOrDefault(m => m.MenuID == item.MenuID);
                if (model == null)
                    throw new ApiRuntimeException("菜单未找到" + item.MenuID);
                // Only the six operation flags are copied. An unknown MenuID aborts the loop,
                // leaving earlier items already saved.
                model.Add = item.Add; model.Del = item.Del; model.Update = item.Update;
                model.Query = item.Query; model.Menu = item.Menu; model.View = item.View;
                command.Update(model);
            }
            // Cached rights are cleared after the loop, even when the list is empty.
            Dradatec.Information.Refer.CacheHelper.ClearRights();
        }
    }

    public partial class MisUserRoleService
    {
        /// <summary>
        /// 用户的角色设为逗号分隔的角色(须属当前项目)
        /// </summary>
        public bool Set(int userID, string idList)
        {
            // Role ownership is checked before UpdateUserRole replaces the user's roles. The
            // user's cached pages are removed afterwards.
            MisRoleService.CheckRoleList(idList);
            new Dradatec.Data.Command.CommandBuilder().Excute("Exec UpdateUserRole @Value0,@Value1;", idList, userID);
            Dradatec.Information.Refer.CacheHelper.RemoveRightsPages(userID);
            return true;
        }
    }

    public partial class MisSettingService
    {
        /// <summary>
        /// 平台的默认设置
        /// </summary>
        public object GetConfig<T>() { return Dradatec.Information.CoreBizs.MisSettingService.GetConfigInfo(); }

        /// <summary>
        /// 当前项目的设置行,按 Sort 排列
        /// </summary>
        public List<MisSettingEntity> GetList()
        {
            // Columns are read by name, and rows are ordered by Sort.
            return Util.Database.DbHelper.Instance.Reader(InformationDbConfig.Config, "SELECT ProjectID, Name, Value, Remarks, Sort FROM mis_config WHERE ProjectID = @ProjectID ORDER BY Sort",
                p => p.CreateInParam("ProjectID", ProjectContext.CurrentID),
                r => new MisSettingEntity { ProjectID = r.GetValue<int>("ProjectID"), Name = r.GetValue<string>("Name"), Value = r.GetValue<string>("Value"), Remarks = r.GetValue<string>("Remarks"), Sort = r.GetValue<int>("Sort") });
        }

        /// <summary>
        /// 修改当前项目的一项设置
        /// </summary>
        public object UpdateConfig(string account, MisSettingEntity cfg)
        {
            // The caller's ProjectID is replaced with the current project.
            cfg.ProjectID = ProjectContext.CurrentID;
            return Modify(cfg);
        }
    }

    /// <summary>
    /// 组织机构:租户与环境下的机构树;上级须存在,有下级时不能删除,删除连同用户的机构关系
    /// </summary>
    public class MisOrganizeService : AdminService<MisOrganizeEntity>
    {
        /// <summary>
        /// 租户、环境下的机构,按树的先序(上级在前,同级按 Sort)
        /// </summary>
        public List<MisOrganizeEntity> GetTreeList(int tenantId, long exampleId)
        {
            // Sorted by Sort, then ID, so siblings come out in that order.
            var list = GetList(m => m.Combination == tenantId && m.ExampleId == exampleId).OrderBy(m => m.Sort).ThenBy(m => m.ID).ToList();
            var tree = new List<MisOrganizeEntity>();
            // Declared first as null so the lambda can call itself.
            Action<int> add = null;
            // Depth-first: each node is added, then its children. Example: A(ID 1, parent 0, Sort
            // 2), B(ID 2, parent 0, Sort 1) and C(ID 3, parent 1) come out as B, A, C. Rows whose
            // parent is not reachable from 0 are left out.
            add = parent => { foreach (var m in list.Where(m => m.ParentId == parent)) { tree.Add(m); add(m.ID); } };
            add(0);
            return tree;
        }

        /// <summary>
        /// 租户所在的项目环境ID,租户不存在时为0
        /// </summary>
        public long GetExampleIdByTenantId(int tenantId)
        {
            var tenant = command.LoadByKey<MisTenantEntity>(tenantId);
            // A missing tenant gives 0 rather than an error.
            return tenant == null ? 0 : tenant.ExampleID;
        }

        /// <summary>新增组织机构:上级须存在</summary>
        public override AjaxResult Add(MisOrganizeEntity model)
        {
            // Top-level organizations (ParentId 0 or below) skip the parent check.
            if (model.ParentId > 0 && Get(model.ParentId) == null) return Done(false, "上级组织机构不存在");
            return base.Add(model);
        }

        /// <summary>删除组织机构及其用户关系;有下级或一条也没有时拒绝</summary>
        public AjaxResult DeleteOrganize(List<int> idList)
        {
            var ids = idList ?? new List<int>();
            // Only children outside the list block the delete. Example: IDs [1,2] where 2's parent
            // is 1 pass, but a row 3 under 1 that is not in the list refuses the delete.
            if (command.Count<MisOrganizeEntity>(m => ids.Contains(m.ParentId) && !ids.Contains(m.ID)) > 0)
                return Done(false, "请先删除下级组织机构");
            // Refused only when none of the IDs exist; a list with some missing IDs still
            // proceeds.
            if (command.Count<MisOrganizeEntity>(m => ids.Contains(m.ID)) == 0)
                return Done(false, "记录不存在");
            Delete(ids.ToArray());
            // After the organizations go, their user links are removed by the same ID list.
            command.Excute("DELETE FROM mis_UserOrganize WHERE OrganizeID IN @Value0", ids.ToArray());
            return Done(true, "删除成功");
        }
    }

    /// <summary>
    /// 用户的组织机构
    /// </summary>
    public class MisUserOrganizeService : ModuleService<MisUserOrganizeEntity>
    {
        /// <summary>
        /// 用户的组织机构设为逗号分隔的机构(须存在)
        /// </summary>
        public bool Set(int userID, string idList)
        {
            var ids = (idList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).ToList();
            foreach (string value in ids)
            {
                int id;
                // Every ID is validated before any change, so one bad ID leaves the user's links
                // untouched.
                if (!int.TryParse(value, out id) || command.LoadByKey<MisOrganizeEntity>(id) == null)
                    throw new ApiRuntimeException("组织机构ID[" + value + "]不存在");
            }
            // Replaces all existing links: an empty idList clears them, and a repeated ID is
            // inserted twice.
            command.Excute("DELETE FROM mis_UserOrganize WHERE UserID = @Value0", userID);
            foreach (string value in ids)
                command.Insert(new MisUserOrganizeEntity { UserID = userID, OrganizeID = int.Parse(value) });
            return true;
        }
    }

    /// <summary>
    /// 定时任务:启动、停止为改变状态
    /// </summary>
    public class MisTaskService : AdminService<MisTaskEntity>
    {
        /// <summary>
        /// 逗号分隔的任务设为给定状态;一条也没有时拒绝
        /// </summary>
        public AjaxResult SetStatus(string idList, MisTaskStatus status)
        {
            // A non-numeric entry throws FormatException.
            var ids = (idList ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => Convert.ToInt32(s.Trim())).ToArray();
            // An empty list is refused without running the update. Success means at least one row
            // changed.
            return ids.Length > 0 && command.Excute("UPDATE mis_Task SET Status = @Value0 WHERE ID IN @Value1", (int)status, ids) > 0 ? Done(true, "操作成功") : Done(false, "记录不存在");
        }
    }

    /// <summary>
    /// 租户
    /// </summary>
    public class MisTenantService : AdminService<MisTenantEntity>
    {
    }
}
