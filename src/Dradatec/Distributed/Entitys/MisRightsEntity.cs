using Dradatec.Application.Common.Data;
namespace Dradatec.Distributed.Entitys
{
	/// <summary>
	/// 权限模型
	/// </summary>
	public class MisRightsEntity
	{
		/// <summary>
		/// Primary key is long here, while MisMenuShortcutEntity and MisRoleEntity use int;
		/// RightsID fields elsewhere are long to match it.
		/// </summary>
		public long ID {get;set;}
		///<summary>
		///所属项目ID
		///</summary>
		public int ProjectID {get;set;}
		///<summary>
		///菜单ID
		///</summary>
		public int MenuID {get;set;}
		///<summary>
		///权限名
		///</summary>
		public string Name {get;set;}
		///<summary>
		///排序
		///</summary>
		public int Sort {get;set;}
		///<summary>
		///备注
		///</summary>
		public string Remark {get;set;}
	}
}
