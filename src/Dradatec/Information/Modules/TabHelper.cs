using System;

namespace Dradatec.Information.Modules
{
    /// <summary>
    /// 表助手
    /// </summary>
    public class TabHelper
    {
        /// <summary>
        /// 角色扩展表名
        /// </summary>
        public const string MisRoleExtend = "mis_RoleExtend";

        /// <summary>
        /// 角色ID
        /// </summary>
        public const string MisRoleExtend_RoleID = "RoleID";

        /// <summary>
        /// 扩展键
        /// </summary>
        public const string MisRoleExtend_RoleKey = "RoleKey";

        /// <summary>
        /// 扩展值
        /// </summary>
        public const string MisRoleExtend_RoleValue = "RoleValue";

        /// <summary>
        /// 操作人
        /// </summary>
        public const string MisRoleExtend_Oper = "Oper";

        /// <summary>
        /// 创建时间
        /// </summary>
        public const string MisRoleExtend_DatCreate = "DatCreate";

        /// <summary>
        /// 系统用户在线表名
        /// </summary>
        public const string MisUserOnline = "mis_UserOnline";

        /// <summary>
        /// 用户全球唯一编号
        /// </summary>
        public const string MisUserOnline_UserGuid = "UserGuid";

        /// <summary>
        /// 用户编号
        /// </summary>
        public const string MisUserOnline_UserID = "UserID";

        /// <summary>
        /// 当前操作菜单路径
        /// </summary>
        public const string MisUserOnline_MenuUrl = "MenuUrl";

        /// <summary>
        /// 登录IP
        /// </summary>
        public const string MisUserOnline_LoginIp = "LoginIp";

        /// <summary>
        /// 登录时间
        /// </summary>
        public const string MisUserOnline_DatLogin = "DatLogin";

        /// <summary>
        /// 最近连接时间
        /// </summary>
        public const string MisUserOnline_DatLastTime = "DatLastTime";

        /// <summary>
        /// 是否权限发生修改
        /// </summary>
        public const string MisUserOnline_IsModifyRights = "IsModifyRights";

        /// <summary>
        /// 系统配置表名
        /// </summary>
        public const string MisConfig = "mis_Config";

        /// <summary>
        /// 项目ID
        /// </summary>
        public const string MisConfig_ProjectID = "ProjectID";

        /// <summary>
        /// 名称
        /// </summary>
        public const string MisConfig_Name = "Name";

        /// <summary>
        /// 值
        /// </summary>
        public const string MisConfig_Value = "Value";

        /// <summary>
        /// 备注
        /// </summary>
        public const string MisConfig_Remarks = "Remarks";

        /// <summary>
        /// 排序编号
        /// </summary>
        public const string MisConfig_Sort = "Sort";

        /// <summary>
        /// 菜单表名
        /// </summary>
        public const string MisMenu = "mis_Menu";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisMenu_ID = "ID";

        /// <summary>
        /// 项目ID
        /// </summary>
        public const string MisMenu_ProjectID = "ProjectID";

        /// <summary>
        /// 名称
        /// </summary>
        public const string MisMenu_Name = "Name";

        /// <summary>
        /// 导航符号
        /// </summary>
        public const string MisMenu_NavSymbol = "NavSymbol";

        /// <summary>
        /// 图标
        /// </summary>
        public const string MisMenu_Icon = "Icon";

        /// <summary>
        /// 默认指定的Url
        /// </summary>
        public const string MisMenu_DefaultUrl = "DefaultUrl";

        /// <summary>
        /// 是否启用
        /// </summary>
        public const string MisMenu_IsEnabled = "IsEnabled";

        /// <summary>
        /// 是否作为导航
        /// </summary>
        public const string MisMenu_IsNavigation = "IsNavigation";

        /// <summary>
        /// 是否跳转到外链
        /// </summary>
        public const string MisMenu_IsExternal = "IsExternal";

        /// <summary>
        /// 父菜单ID
        /// </summary>
        public const string MisMenu_ParentID = "ParentID";

        /// <summary>
        /// 父菜单ID枝径
        /// </summary>
        public const string MisMenu_ParentIDBranchPath = "ParentIDBranchPath";

        /// <summary>
        /// 排序
        /// </summary>
        public const string MisMenu_Sort = "Sort";

        /// <summary>
        /// 备注
        /// </summary>
        public const string MisMenu_Remark = "Remark";

        /// <summary>
        /// 代码生成控制字符
        /// </summary>
        public const string MisMenu_UpdateFlag = "UpdateFlag";

        /// <summary>
        /// 菜单快捷方式表名
        /// </summary>
        public const string MisMenuShortcut = "mis_MenuShortcut";

        /// <summary>
        /// 菜单ID
        /// </summary>
        public const string MisMenuShortcut_ID = "ID";

        /// <summary>
        /// 项目ID
        /// </summary>
        public const string MisMenuShortcut_ProjectID = "ProjectID";

        /// <summary>
        /// 名称
        /// </summary>
        public const string MisMenuShortcut_Name = "Name";

        /// <summary>
        /// 导航符号
        /// </summary>
        public const string MisMenuShortcut_NavSymbol = "NavSymbol";

        /// <summary>
        /// 图标地址
        /// </summary>
        public const string MisMenuShortcut_IconUrl = "IconUrl";

        /// <summary>
        /// 菜单链接地址
        /// </summary>
        public const string MisMenuShortcut_MenuUrl = "MenuUrl";

        /// <summary>
        /// 是否启用
        /// </summary>
        public const string MisMenuShortcut_IsEnabled = "IsEnabled";

        /// <summary>
        /// 是否外部链接
        /// </summary>
        public const string MisMenuShortcut_IsExternal = "IsExternal";

        /// <summary>
        /// 代码生成控制字符
        /// </summary>
        public const string MisMenuShortcut_UpdateFlag = "UpdateFlag";

        /// <summary>
        /// 权限表名
        /// </summary>
        public const string MisRights = "mis_Rights";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisRights_ID = "ID";

        /// <summary>
        /// 项目ID
        /// </summary>
        public const string MisRights_ProjectID = "ProjectID";

        /// <summary>
        /// 菜单ID
        /// </summary>
        public const string MisRights_MenuID = "MenuID";

        /// <summary>
        /// 权限名
        /// </summary>
        public const string MisRights_Name = "Name";

        /// <summary>
        /// 排序
        /// </summary>
        public const string MisRights_Sort = "Sort";

        /// <summary>
        /// 备注
        /// </summary>
        public const string MisRights_Remark = "Remark";

        /// <summary>
        /// 权限分配页实体表名
        /// </summary>
        public const string MisRightsPage = "mis_RightsPage";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisRightsPage_ID = "ID";

        /// <summary>
        /// 项目ID
        /// </summary>
        public const string MisRightsPage_ProjectID = "ProjectID";

        /// <summary>
        /// 权限ID
        /// </summary>
        public const string MisRightsPage_RightsID = "RightsID";

        /// <summary>
        /// 域区名称
        /// </summary>
        public const string MisRightsPage_AreaName = "AreaName";

        /// <summary>
        /// 控制器名称
        /// </summary>
        public const string MisRightsPage_ControllerName = "ControllerName";

        /// <summary>
        /// 执行方法名称
        /// </summary>
        public const string MisRightsPage_ActionName = "ActionName";

        /// <summary>
        /// 请求方式
        /// </summary>
        public const string MisRightsPage_HttpMethod = "HttpMethod";

        /// <summary>
        /// 日志表名
        /// </summary>
        public const string MisLog = "mis_Log";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisLog_ID = "ID";

        /// <summary>
        /// 菜单链接地址
        /// </summary>
        public const string MisLog_MenuUrl = "MenuUrl";

        /// <summary>
        /// 日志类型
        /// </summary>
        public const string MisLog_LogType = "LogType";

        /// <summary>
        /// 日志标识，用于记录操作中的业务主键等Id，便于查询
        /// </summary>
        public const string MisLog_LogSign = "LogSign";

        /// <summary>
        /// 操作信息
        /// </summary>
        public const string MisLog_LogInfo = "LogInfo";

        /// <summary>
        /// 创建时间
        /// </summary>
        public const string MisLog_DatCreate = "DatCreate";

        /// <summary>
        /// 操作人
        /// </summary>
        public const string MisLog_Oper = "Oper";

        /// <summary>
        /// 角色表名
        /// </summary>
        public const string MisRole = "mis_Role";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisRole_ID = "ID";

        /// <summary>
        /// 项目ID
        /// </summary>
        public const string MisRole_ProjectID = "ProjectID";

        /// <summary>
        /// 角色名称
        /// </summary>
        public const string MisRole_Name = "Name";

        /// <summary>
        /// 状态：0（禁用）；1（启用）
        /// </summary>
        public const string MisRole_IsEnabled = "IsEnabled";

        /// <summary>
        /// 备注
        /// </summary>
        public const string MisRole_Remark = "Remark";

        /// <summary>
        /// 代码生成控制字符
        /// </summary>
        public const string MisRole_UpdateFlag = "UpdateFlag";

        /// <summary>
        /// 角色权限表名
        /// </summary>
        public const string MisRoleRights = "mis_RoleRights";

        /// <summary>
        /// 角色ID
        /// </summary>
        public const string MisRoleRights_RoleID = "RoleID";

        /// <summary>
        /// 权限ID
        /// </summary>
        public const string MisRoleRights_RightsID = "RightsID";

        /// <summary>
        /// 用户角色表名
        /// </summary>
        public const string MisUserRole = "mis_UserRole";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisUserRole_ID = "ID";

        /// <summary>
        /// 项目ID
        /// </summary>
        public const string MisUserRole_ProjectID = "ProjectID";

        /// <summary>
        /// 用户ID
        /// </summary>
        public const string MisUserRole_UserID = "UserID";

        /// <summary>
        /// 角色ID
        /// </summary>
        public const string MisUserRole_RoleID = "RoleID";

        /// <summary>
        /// 项目表名
        /// </summary>
        public const string MisProject = "mis_Project";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisProject_ID = "ID";

        /// <summary>
        /// 名称
        /// </summary>
        public const string MisProject_Name = "Name";

        /// <summary>
        /// 备注
        /// </summary>
        public const string MisProject_Remark = "Remark";

        /// <summary>
        /// 版本号
        /// </summary>
        public const string MisProject_Version = "Version";

        /// <summary>
        /// 是否启动
        /// </summary>
        public const string MisProject_IsEnabled = "IsEnabled";

        /// <summary>
        /// 创建时间
        /// </summary>
        public const string MisProject_DatCreate = "DatCreate";

        /// <summary>
        /// 代码生成控制字符
        /// </summary>
        public const string MisProject_UpdateFlag = "UpdateFlag";

        /// <summary>
        /// 用户表名
        /// </summary>
        public const string MisUser = "mis_User";

        /// <summary>
        /// ID
        /// </summary>
        public const string MisUser_ID = "ID";

        /// <summary>
        /// 用户名
        /// </summary>
        public const string MisUser_UserName = "UserName";

        /// <summary>
        /// 密码
        /// </summary>
        public const string MisUser_Password = "Password";

        /// <summary>
        /// 昵称
        /// </summary>
        public const string MisUser_NickName = "NickName";

        /// <summary>
        /// 是否启动
        /// </summary>
        public const string MisUser_IsEnabled = "IsEnabled";

        /// <summary>
        /// 类型: 0(未知),1(超级管理员),2(管理员),3(普通用户)
        /// </summary>
        public const string MisUser_UserType = "UserType";

        /// <summary>
        /// 创建时间
        /// </summary>
        public const string MisUser_DatCreate = "DatCreate";

        /// <summary>
        /// 代码生成控制字符
        /// </summary>
        public const string MisUser_UpdateFlag = "UpdateFlag";
    }
}
