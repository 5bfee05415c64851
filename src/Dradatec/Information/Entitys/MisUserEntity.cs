using Dradatec.Information.Common;
using System;using System.Collections.Generic;
namespace Dradatec.Information.Entitys
{
	/// <summary>
	///  用户表 实体类
	///</summary>
	[Serializable]
	public class MisUserEntity 
	{
        /// <summary>
        /// 用户表 实体类构造函数
        /// </summary>
        public MisUserEntity()
        {
               
        }
        #region Property
		
        /// <summary>
        /// 用户标识码
        /// </summary>		
		public string GuidCode {get;set;}

        /// <summary>
        /// 登录IP
        /// </summary>		
		public string LoginIp {get;set;}

        /// <summary>
        /// 验证码
        /// </summary>		
		public string VerifyCode {get;set;}

        /// <summary>
        /// 登录项目ID
        /// </summary>		
		public int LoginProjectID {get;set;}

        /// <summary>
        /// 用户ID
        /// </summary>		
		public int ID {get;set;}

        /// <summary>
        /// 用户名
        /// </summary>		
		public string UserName {get;set;}

        /// <summary>
        /// 密码
        /// </summary>		
		public string Password {get;set;}

        /// <summary>
        /// 昵称
        /// </summary>		
		public string NickName {get;set;}

        /// <summary>
        /// 是否启用
        /// </summary>		
		public bool IsEnabled {get;set;}

        /// <summary>
        /// 用户类型
        /// </summary>		
		public MisUserType UserType {get;set;}

        /// <summary>
        /// 创建时间
        /// </summary>		
		public DateTime DatCreate {get;set;}

        /// <summary>
        /// 更新标记
        /// </summary>		
		public string UpdateFlag {get;set;}


        /// <summary>
        /// 操作人姓名
        /// </summary>
        public string OperName
        {            get            {
                return null;
            }
        }

        /// <summary>
        /// 密码加盐
        /// </summary>
        public string SaltPassword(string oPassword)
        {
            return null;
        }

		#endregion
	}
}
