using Dradatec.Application.Common.Data;
namespace Dradatec.Distributed.Entitys
{
	/// <summary>
	/// 菜单快捷按钮模型
	/// </summary>
	public class MisMenuShortcutEntity
	{
		/// <summary>
		/// Primary key. New instances start with IsEnabled and IsExternal both true, so a shortcut
		/// built in code counts as enabled and external unless set otherwise.
		/// </summary>
		public int ID {get;set;}
		///<summary>
		///所属项目ID
		///</summary>
		public int ProjectID {get;set;}
		///<summary>
		///名称
		///</summary>
		public string Name {get;set;}
		///<summary>
		///导航符号
		///</summary>
		public string NavSymbol {get;set;}
		///<summary>
		///图标地址
		///</summary>
		public string IconUrl {get;set;}
		///<summary>
		///菜单地址
		///</summary>
		public string MenuUrl {get;set;}
		///<summary>
		///是否可用
		///</summary>
		public bool IsEnabled {get;set;}=true;
		///<summary>
		///是否第三方
		///</summary>
		public bool IsExternal {get;set;}=true;
		///<summary>
		///更新标志
		///</summary>
		public string UpdateFlag {get;set;}
	}
}
