using Dradatec.Application.Common.Data;
namespace Dradatec.Distributed.Entitys
{
	/// <summary>
	/// 权限页面关系模型
	/// </summary>
	public class MisRightsPageEntity
	{
		/// <summary>
		/// Each row links one rights ID to one area/controller/action/HTTP method combination, so a
		/// single right can own several rows.
		/// </summary>
		public long ID {get;set;}
		///<summary>
		///所属项目ID
		///</summary>
		public int ProjectID {get;set;}
		///<summary>
		///权限ID
		///</summary>
		public long RightsID {get;set;}
		///<summary>
		///区域名称
		///</summary>
		public string AreaName {get;set;}
		///<summary>
		///控制器名称
		///</summary>
		public string ControllerName {get;set;}
		///<summary>
		///方法名称
		///</summary>
		public string ActionName {get;set;}
		///<summary>
		///HTTP方法
		///</summary>
		public string HttpMethod {get;set;}
	}
}
