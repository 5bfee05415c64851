using Dradatec.Information.Common;
using System;using System.Collections.Generic;
namespace Dradatec.Information.Entitys
{
	/// <summary>
	///  用户角色分配表 实体类
	///</summary>
	[Serializable]
	public class MisUserRoleEntity 
	{
        /// <summary>
        /// 用户角色分配表 实体类构造函数
        /// </summary>
        public MisUserRoleEntity()
        {
               
        }
        #region Property
		
        /// <summary>
        /// 角色名称
        /// </summary>		
		public string RoleName {get;set;}

        /// <summary>
        /// 分配ID
        /// </summary>		
		public long ID {get;set;}

        /// <summary>
        /// 项目ID
        /// </summary>		
		public int ProjectID {get;set;}

        /// <summary>
        /// 用户ID
        /// </summary>		
		public int UserID {get;set;}

        /// <summary>
        /// 角色ID
        /// </summary>		
		public int RoleID {get;set;}



		#endregion
	}
}
