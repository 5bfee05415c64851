namespace Dradatec.Information.Entitys
{
    /// <summary> 
    /// 角色权限表
    /// </summary> 
    public class MisRoleRightsEntity 
    { 
		/// <summary> 
		/// RoleID
		/// </summary> 
		public int RoleID { get; set; }
		/// <summary> 
		/// RightsID
		/// </summary> 
		public long RightsID { get; set; }
    }
}
