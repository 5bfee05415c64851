/*
 * Lists database table names and their column names as string constants, so code can refer to
 * tables and columns by symbol. Each table has a constant named after it that holds the table name
 * with the mis_ prefix, followed by one constant per column named Table_Column. Because they are
 * const, the values are compiled into every caller, and callers must be rebuilt after a change.
 * Column names such as ID, ProjectID, Name, IsEnabled, Sort, UpdateFlag and DatCreate recur in
 * several tables, and each table gets its own constant even when the text is the same.
 */
using System;
using System.Runtime.CompilerServices;

namespace Dradatec.Information.Entitys
{
	public class TableNames
	{
		/// <summary>
		/// Five columns with no ID constant: RoleID with a RoleKey and RoleValue pair, plus Oper
		/// and DatCreate.
		/// </summary>
		public const string MisRoleExtend = "mis_RoleExtend";
		public const string MisRoleExtend_RoleID = "RoleID";
		public const string MisRoleExtend_RoleKey = "RoleKey";
		public const string MisRoleExtend_RoleValue = "RoleValue";
		public const string MisRoleExtend_Oper = "Oper";
		public const string MisRoleExtend_DatCreate = "DatCreate";
		/// <summary>
		/// The ClsName column shares its name with the clsName field in CoreConfig's setting
		/// filter, and MisSettingEntity lists are what CoreConfig.GetConfigInfo reads.
		/// </summary>
		public const string MisSetting = "mis_Setting";
		public const string MisSetting_ProjectID = "ProjectID";
		public const string MisSetting_Name = "Name";
		public const string MisSetting_ClsName = "ClsName";
		public const string MisSetting_Value = "Value";
		public const string MisSetting_Remarks = "Remarks";
		public const string MisSetting_Sort = "Sort";
		/// <summary>
		/// Keyed by UserGuid alongside UserID, with the login IP, DatLogin and DatLastTime.
		/// </summary>
		public const string MisUserOnline = "mis_UserOnline";
		public const string MisUserOnline_UserGuid = "UserGuid";
		public const string MisUserOnline_UserID = "UserID";
		public const string MisUserOnline_LoginIp = "LoginIp";
		public const string MisUserOnline_DatLogin = "DatLogin";
		public const string MisUserOnline_DatLastTime = "DatLastTime";
		/// <summary>
		/// ParentID and ParentIDBranchPath both hold parent information, so the two should be kept
		/// in step when a menu row moves.
		/// </summary>
		public const string MisMenu = "mis_Menu";
		public const string MisMenu_ID = "ID";
		public const string MisMenu_ProjectID = "ProjectID";
		public const string MisMenu_Name = "Name";
		public const string MisMenu_NavSymbol = "NavSymbol";
		public const string MisMenu_Icon = "Icon";
		public const string MisMenu_DefaultUrl = "DefaultUrl";
		public const string MisMenu_IsEnabled = "IsEnabled";
		public const string MisMenu_IsNavigation = "IsNavigation";
		public const string MisMenu_IsExternal = "IsExternal";
		public const string MisMenu_ParentID = "ParentID";
		public const string MisMenu_ParentIDBranchPath = "ParentIDBranchPath";
		public const string MisMenu_Sort = "Sort";
		public const string MisMenu_Remark = "Remark";
		public const string MisMenu_UpdateFlag = "UpdateFlag";
		/// <summary>
		/// Has IconUrl and MenuUrl where mis_Menu has Icon and DefaultUrl; the constant names
		/// follow each table's own column names.
		/// </summary>
		public const string MisMenuShortcut = "mis_MenuShortcut";
		public const string MisMenuShortcut_ID = "ID";
		public const string MisMenuShortcut_ProjectID = "ProjectID";
		public const string MisMenuShortcut_Name = "Name";
		public const string MisMenuShortcut_NavSymbol = "NavSymbol";
		public const string MisMenuShortcut_IconUrl = "IconUrl";
		public const string MisMenuShortcut_MenuUrl = "MenuUrl";
		public const string MisMenuShortcut_IsEnabled = "IsEnabled";
		public const string MisMenuShortcut_IsExternal = "IsExternal";
		public const string MisMenuShortcut_UpdateFlag = "UpdateFlag";
		/// <summary>
		/// Carries a MenuID column; its value is stored under the name MenuID, not ID.
		/// </summary>
		public const string MisRights = "mis_Rights";
		public const string MisRights_ID = "ID";
		public const string MisRights_ProjectID = "ProjectID";
		public const string MisRights_MenuID = "MenuID";
		public const string MisRights_Name = "Name";
		public const string MisRights_Sort = "Sort";
		public const string MisRights_Remark = "Remark";
		/// <summary>
		/// Has no ProjectID column, unlike most of the mis_ tables listed here.
		/// </summary>
		public const string MisUser = "mis_User";
		public const string MisUser_ID = "ID";
		public const string MisUser_UserName = "UserName";
		public const string MisUser_Password = "Password";
		public const string MisUser_NickName = "NickName";
		public const string MisUser_IsEnabled = "IsEnabled";
		public const string MisUser_UserType = "UserType";
		public const string MisUser_DatCreate = "DatCreate";
		public const string MisUser_UpdateFlag = "UpdateFlag";
		/// <summary>
		/// Four route-like columns, AreaName, ControllerName, ActionName and HttpMethod, sit
		/// alongside RightsID.
		/// </summary>
		public const string MisRightsPage = "mis_RightsPage";
		public const string MisRightsPage_ID = "ID";
		public const string MisRightsPage_ProjectID = "ProjectID";
		public const string MisRightsPage_RightsID = "RightsID";
		public const string MisRightsPage_AreaName = "AreaName";
		public const string MisRightsPage_ControllerName = "ControllerName";
		public const string MisRightsPage_ActionName = "ActionName";
		public const string MisRightsPage_HttpMethod = "HttpMethod";
		/// <summary>
		/// Log rows carry MenuUrl, LogType, LogInfo, DatCreate and Oper, and no ProjectID.
		/// </summary>
		public const string MisLog = "mis_Log";
		public const string MisLog_ID = "ID";
		public const string MisLog_MenuUrl = "MenuUrl";
		public const string MisLog_LogType = "LogType";
		public const string MisLog_LogInfo = "LogInfo";
		public const string MisLog_DatCreate = "DatCreate";
		public const string MisLog_Oper = "Oper";
		/// <summary>
		/// Has the same ID, ProjectID, Name, IsEnabled, Remark and UpdateFlag pattern as other
		/// tables; the constants stay separate, so each can change on its own.
		/// </summary>
		public const string MisRole = "mis_Role";
		public const string MisRole_ID = "ID";
		public const string MisRole_ProjectID = "ProjectID";
		public const string MisRole_Name = "Name";
		public const string MisRole_IsEnabled = "IsEnabled";
		public const string MisRole_Remark = "Remark";
		public const string MisRole_UpdateFlag = "UpdateFlag";
		/// <summary>
		/// Only two columns, RoleID and RightsID, and no ID of its own.
		/// </summary>
		public const string MisRoleRights = "mis_RoleRights";
		public const string MisRoleRights_RoleID = "RoleID";
		public const string MisRoleRights_RightsID = "RightsID";
		/// <summary>
		/// Unlike mis_RoleRights, this link table has its own ID and a ProjectID next to UserID and
		/// RoleID.
		/// </summary>
		public const string MisUserRole = "mis_UserRole";
		public const string MisUserRole_ID = "ID";
		public const string MisUserRole_ProjectID = "ProjectID";
		public const string MisUserRole_UserID = "UserID";
		public const string MisUserRole_RoleID = "RoleID";
		/// <summary>
		/// Besides the common columns, adds Version, AllowUserTypes and IsRemoted.
		/// </summary>
		public const string MisProject = "mis_Project";
		public const string MisProject_ID = "ID";
		public const string MisProject_Name = "Name";
		public const string MisProject_Remark = "Remark";
		public const string MisProject_Version = "Version";
		public const string MisProject_IsEnabled = "IsEnabled";
		public const string MisProject_DatCreate = "DatCreate";
		public const string MisProject_UpdateFlag = "UpdateFlag";
		public const string MisProject_AllowUserTypes = "AllowUserTypes";
		public const string MisProject_IsRemoted = "IsRemoted";
		/// <summary>
		/// The widest table listed: it has ObjFlag, EncryptKey, EncryptType and ObjVersion,
		/// DatValid, PullInterval and DatLastPull, and one Is...Pulled flag for each of ten names
		/// that mirror the Setting, Menu, MenuShortcut, Rights, RightsPage, Role, RoleExtend,
		/// RoleRights, User and UserRole tables above.
		/// </summary>
		public const string MisProjectExample = "mis_ProjectExample";
		public const string MisProjectExample_ID = "ID";
		public const string MisProjectExample_ProjectID = "ProjectID";
		public const string MisProjectExample_Name = "Name";
		public const string MisProjectExample_ObjFlag = "ObjFlag";
		public const string MisProjectExample_EncryptKey = "EncryptKey";
		public const string MisProjectExample_EncryptType = "EncryptType";
		public const string MisProjectExample_ObjVersion = "ObjVersion";
		public const string MisProjectExample_IsShareUserData = "IsShareUserData";
		public const string MisProjectExample_IsEnabled = "IsEnabled";
		public const string MisProjectExample_DatCreate = "DatCreate";
		public const string MisProjectExample_DatValid = "DatValid";
		public const string MisProjectExample_PullInterval = "PullInterval";
		/// <summary>
		/// The ten Is...Pulled constants run in the same order as the tables they mirror; a new
		/// mirrored table would need its own flag constant added here.
		/// </summary>
		public const string MisProjectExample_IsSettingPulled = "IsSettingPulled";
		public const string MisProjectExample_IsMenuPulled = "IsMenuPulled";
		public const string MisProjectExample_IsMenuShortcutPulled = "IsMenuShortcutPulled";
		public const string MisProjectExample_IsRightsPulled = "IsRightsPulled";
		public const string MisProjectExample_IsRightsPagePulled = "IsRightsPagePulled";
		public const string MisProjectExample_IsRolePulled = "IsRolePulled";
		public const string MisProjectExample_IsRoleExtendPulled = "IsRoleExtendPulled";
		public const string MisProjectExample_IsRoleRightsPulled = "IsRoleRightsPulled";
		public const string MisProjectExample_IsUserPulled = "IsUserPulled";
		public const string MisProjectExample_IsUserRolePulled = "IsUserRolePulled";
		public const string MisProjectExample_UpdateFlag = "UpdateFlag";
		public const string MisProjectExample_DatLastPull = "DatLastPull";
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TableNames()
		{
		}
	}
}
