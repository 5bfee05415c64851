using Dradatec.Application.Common.Data;
namespace Dradatec.Distributed.Entitys
{
	/// <summary>
	/// 角色权限关系模型
	/// </summary>
	public class MisRoleRightsEntity
	{
		///<summary>
		///角色ID
		///</summary>
		public int RoleID {get;set;}
		///<summary>
		///权限ID
		///</summary>
		public long RightsID {get;set;}
	}
}
