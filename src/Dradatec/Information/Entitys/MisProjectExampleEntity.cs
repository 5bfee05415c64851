using System;

namespace Dradatec.Information.Entitys
{
    /// <summary> 
    /// 工程实例档
    /// </summary> 
    public partial class MisProjectExampleEntity 
    { 
		/// <summary> 
		/// ID
		/// </summary> 
		public long ID { get; set; }
		/// <summary> 
		/// ProjectID
		/// </summary> 
		public int ProjectID { get; set; }
		/// <summary> 
		/// Name
		/// </summary> 
		public string Name { get; set; }
		/// <summary> 
		/// ObjFlag
		/// </summary> 
		public string ObjFlag { get; set; }
		/// <summary> 
		/// EncryptKey
		/// </summary> 
		public string EncryptKey { get; set; }
		/// <summary> 
		/// EncryptType
		/// </summary> 
		public string EncryptType { get; set; }
		/// <summary> 
		/// ObjVersion
		/// </summary> 
		public string ObjVersion { get; set; }
		/// <summary> 
		/// IsShareUserData
		/// </summary> 
		public bool IsShareUserData { get; set; }
		/// <summary> 
		/// IsEnabled
		/// </summary> 
		public bool IsEnabled { get; set; }
		/// <summary> 
		/// DatCreate
		/// </summary> 
		public DateTime DatCreate { get; set; }
		/// <summary> 
		/// DatValid
		/// </summary> 
		public DateTime DatValid { get; set; }
		/// <summary> 
		/// PullInterval
		/// </summary> 
		public int PullInterval { get; set; }
		/// <summary> 
		/// IsSettingPulled
		/// </summary> 
		public bool IsSettingPulled { get; set; }
		/// <summary> 
		/// IsMenuPulled
		/// </summary> 
		public bool IsMenuPulled { get; set; }
		/// <summary> 
		/// IsMenuShortcutPulled
		/// </summary> 
		public bool IsMenuShortcutPulled { get; set; }
		/// <summary> 
		/// IsRightsPulled
		/// </summary> 
		public bool IsRightsPulled { get; set; }
		/// <summary> 
		/// IsRightsPagePulled
		/// </summary> 
		public bool IsRightsPagePulled { get; set; }
		/// <summary> 
		/// IsRolePulled
		/// </summary> 
		public bool IsRolePulled { get; set; }
		/// <summary> 
		/// IsRoleExtendPulled
		/// </summary> 
		public bool IsRoleExtendPulled { get; set; }
		/// <summary> 
		/// IsRoleRightsPulled
		/// </summary> 
		public bool IsRoleRightsPulled { get; set; }
		/// <summary> 
		/// IsUserPulled
		/// </summary> 
		public bool IsUserPulled { get; set; }
		/// <summary> 
		/// IsUserRolePulled
		/// </summary> 
		public bool IsUserRolePulled { get; set; }
		/// <summary> 
		/// UpdateFlag
		/// </summary> 
		public string UpdateFlag { get; set; }
		/// <summary> 
		/// DatLastPull
		/// </summary> 
		public DateTime DatLastPull { get; set; }
    }
}
