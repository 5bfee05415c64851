using Dradatec.Information.Common;
using System;using System.Collections.Generic;
namespace Dradatec.Information.Entitys
{
	/// <summary>
	///  菜单表 实体类
	///</summary>
	[Serializable]
	public class MisMenuEntity 
	{
        /// <summary>
        /// 菜单表 实体类构造函数
        /// </summary>
        public MisMenuEntity()
        {
               
        }
        #region Property
		
        /// <summary>
        /// 层级深度
        /// </summary>		
		public int Depth {get;set;}

        /// <summary>
        /// 子菜单列表
        /// </summary>		
        public List<MisMenuEntity> ChildList {get;set;}

        /// <summary>
        /// 菜单ID
        /// </summary>		
		public int ID {get;set;}

        /// <summary>
        /// 项目ID
        /// </summary>		
		public int ProjectID {get;set;}

        /// <summary>
        /// 菜单名称
        /// </summary>		
		public string Name {get;set;}

        /// <summary>
        /// 导航标识
        /// </summary>		
		public string NavSymbol {get;set;}

        /// <summary>
        /// 图标
        /// </summary>		
		public string Icon {get;set;}

        /// <summary>
        /// 默认地址
        /// </summary>		
		public string DefaultUrl {get;set;}

        /// <summary>
        /// 是否启用
        /// </summary>		
		public bool IsEnabled {get;set;}

        /// <summary>
        /// 是否导航菜单
        /// </summary>		
		public bool IsNavigation {get;set;}

        /// <summary>
        /// 是否外部链接
        /// </summary>		
		public bool IsExternal {get;set;}

        /// <summary>
        /// 父级ID
        /// </summary>		
		public int ParentID {get;set;}

        /// <summary>
        /// 父级ID路径
        /// </summary>		
		public string ParentIDBranchPath {get;set;}

        /// <summary>
        /// 排序
        /// </summary>		
		public int Sort {get;set;}

        /// <summary>
        /// 备注
        /// </summary>		
		public string Remark {get;set;}

        /// <summary>
        /// 更新标记
        /// </summary>		
		public string UpdateFlag {get;set;}



		#endregion
	}
}
