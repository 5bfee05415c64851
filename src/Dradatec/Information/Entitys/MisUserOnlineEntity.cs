using Dradatec.Information.Common;
using System;using System.Collections.Generic;
namespace Dradatec.Information.Entitys
{
	/// <summary>
	///  在线人员登录信息 实体类
	///</summary>
	[Serializable]
	public class MisUserOnlineEntity 
	{
        /// <summary>
        /// 在线人员登录信息 实体类构造函数
        /// </summary>
        public MisUserOnlineEntity()
        {
               
        }
        #region Property
		
        /// <summary>
        /// 菜单地址
        /// </summary>		
		public string MenuUrl {get;set;}

        /// <summary>
        /// 是否已初始化加载
        /// </summary>		
		public bool IsInitializeLoaded {get;set;}

        /// <summary>
        /// 用户标识
        /// </summary>		
		public string UserGuid {get;set;}

        /// <summary>
        /// 用户ID
        /// </summary>		
		public int UserID {get;set;}

        /// <summary>
        /// 登录IP
        /// </summary>		
		public string LoginIp {get;set;}

        /// <summary>
        /// 登录时间
        /// </summary>		
		public DateTime DatLogin {get;set;}

        /// <summary>
        /// 最后活动时间
        /// </summary>		
		public DateTime DatLastTime {get;set;}



		#endregion
	}
}
