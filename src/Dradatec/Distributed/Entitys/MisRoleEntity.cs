using Dradatec.Application.Common.Data;
namespace Dradatec.Distributed.Entitys
{
	/// <summary>
	/// 角色模型
	/// </summary>
	public class MisRoleEntity
	{
		/// <summary>
		/// Primary key, matched by MisRoleRightsEntity.RoleID. A role built in code starts enabled
		/// because IsEnabled defaults to true.
		/// </summary>
		public int ID {get;set;}
		///<summary>
		///所属项目ID
		///</summary>
		public int ProjectID {get;set;}
		///<summary>
		///角色名
		///</summary>
		public string Name {get;set;}
		///<summary>
		///是否启用
		///</summary>
		public bool IsEnabled {get;set;}=true;
		///<summary>
		///备注
		///</summary>
		public string Remark {get;set;}
		///<summary>
		///更新标志
		///</summary>
		public string UpdateFlag {get;set;}
	}
}
