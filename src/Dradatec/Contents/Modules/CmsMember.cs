/*
 * Maps a row of tb_Member to a CmsMember and back, for the inherited BaseMapper operations. Reads
 * use AllFields and ConvertEntity: the column list is selected, then each reader row is copied
 * into a new instance by column name. Writes use ConvertFields, which hands every column except ID
 * to CmsMemberBuilder. The read and write connections both resolve to the same DbContent setting
 * of the project config. UpdateSumIntegral changes the points total in one SQL statement, without
 * loading the member first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Util.Mapping;
using Util.Database;
using Util.Common;

namespace Dradatec.Contents.Modules
{
	/// <summary>
	/// 会员信息
	/// </summary>
	/// <remarks>
	/// 生成标识:U6F3-ZSPF-NPBR-XNX7
	/// 生成时间:2013-11-19 15:40:54
	/// </remarks>
	public class CmsMember : BaseMapper<CmsMember>
	{
		#region Fields

		/// <summary>
		/// Identity value filled by ConvertEntity. ConvertFields has no ID call in its chain and
		/// passes only the model itself to the builder constructor.
		/// </summary>
		private int _id;
		private string _userName;
		private string _nickName;
		private string _password;
		private string _mobile;
		private string _email;
		private string _urlPicture;
		private DateTime _datCreate;
		/// <summary>
		/// Running points total. UpdateSumIntegral adds a signed delta to the stored column, so a
		/// value held in a loaded instance is out of date after such a call until the row is read
		/// again.
		/// </summary>
		private int _sumIntegral;
		private string _remark;
		/// <summary>
		/// Stored in a TinyInt column and typed as byte, so values are limited to 0 to 255. The
		/// same range applies to _grade and _gender.
		/// </summary>
		private byte _status;
		private byte _grade;
		private byte _gender;
		private string _verifyKey;
		private string _updateFlag;
		#endregion

		#region Overridable Function

		/// <summary>
		/// 获取当前DbHelper对象
		/// </summary>
		protected override Util.Database.DbConfig DbReadConfig { get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; } }

		/// <summary>
		/// 获取当前DbHelper对象
		/// </summary>
		protected override Util.Database.DbConfig DbWriteConfig { get { return Util.Common.ConfigSection.GetConfig(ConstCms.Project).CmsConfig.DbContent; } }

		/// <summary>
		/// 获取当前类对应的数据库表名
		/// </summary>
		public override string TableName { get { return "tb_Member"; } }

		#endregion

		#region Public Attributes

		/// <summary>
		/// 会员ID
		/// </summary>
		/// <remarks>
		/// 字段名称:ID
		/// 数据类型:Int
		/// 是否自增:True
		/// 是否允许空:False
		/// </remarks>
		public int ID
		{
			get { return _id; }
			set{_id = value;}
		}

		/// <summary>
		/// 会员帐号
		/// </summary>
		/// <remarks>
		/// 字段名称:UserName
		/// 数据类型:VarChar
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public string UserName
		{
			get { return _userName; }
			set{_userName = value;}
		}

		/// <summary>
		/// 会员昵称
		/// </summary>
		/// <remarks>
		/// 字段名称:NickName
		/// 数据类型:NVarChar
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public string NickName
		{
			get { return _nickName; }
			set{_nickName = value;}
		}

		/// <summary>
		/// 密码
		/// </summary>
		/// <remarks>
		/// 字段名称:Password
		/// 数据类型:VarChar
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public string Password
		{
			get { return _password; }
			set{_password = value;}
		}

		/// <summary>
		/// 手机
		/// </summary>
		/// <remarks>
		/// 字段名称:Mobile
		/// 数据类型:VarChar
		/// 是否自增:False
		/// 是否允许空:True
		/// </remarks>
		public string Mobile
		{
			get { return _mobile; }
			set{_mobile = value;}
		}

		/// <summary>
		/// 邮箱
		/// </summary>
		/// <remarks>
		/// 字段名称:Email
		/// 数据类型:VarChar
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public string Email
		{
			get { return _email; }
			set{_email = value;}
		}

		/// <summary>
		/// 头像地址
		/// </summary>
		/// <remarks>
		/// 字段名称:UrlPicture
		/// 数据类型:VarChar
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public string UrlPicture
		{
			get { return _urlPicture; }
			set{_urlPicture = value;}
		}

		/// <summary>
		/// 创建日期
		/// </summary>
		/// <remarks>
		/// 字段名称:DatCreate
		/// 数据类型:SmallDateTime
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public DateTime DatCreate
		{
			get { return _datCreate; }
			set{_datCreate = value;}
		}

		/// <summary>
		/// 积分总数,必须从积分流水表统计,并非积分余额
		/// </summary>
		/// <remarks>
		/// 字段名称:SumIntegral
		/// 数据类型:Int
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public int SumIntegral
		{
			get { return _sumIntegral; }
			set{_sumIntegral = value;}
		}

		/// <summary>
		/// 备注
		/// </summary>
		/// <remarks>
		/// 字段名称:Remark
		/// 数据类型:NVarChar
		/// 是否自增:False
		/// 是否允许空:True
		/// </remarks>
		public string Remark
		{
			get { return _remark; }
			set{_remark = value;}
		}

		/// <summary>
		/// 状态
		/// </summary>
		/// <remarks>
		/// 字段名称:Status
		/// 数据类型:TinyInt
		/// 是否自增:False
		/// 是否允许空:True
		/// </remarks>
		public byte Status
		{
			get { return _status; }
			set{_status = value;}
		}

		/// <summary>
		/// 会员级别
		/// </summary>
		/// <remarks>
		/// 字段名称:Grade
		/// 数据类型:TinyInt
		/// 是否自增:False
		/// 是否允许空:True
		/// </remarks>
		public byte Grade
		{
			get { return _grade; }
			set{_grade = value;}
		}

		/// <summary>
		/// 性别 1-男,2-女
		/// </summary>
		/// <remarks>
		/// 字段名称:Gender
		/// 数据类型:TinyInt
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public byte Gender
		{
			get { return _gender; }
			set{_gender = value;}
		}

		/// <summary>
		/// 验证码
		/// </summary>
		/// <remarks>
		/// 字段名称:VerifyKey
		/// 数据类型:VarChar
		/// 是否自增:False
		/// 是否允许空:False
		/// </remarks>
		public string VerifyKey
		{
			get { return _verifyKey; }
			set{_verifyKey = value;}
		}

		/// <summary>
		/// 最后一次操作方式
		/// </summary>
		/// <remarks>
		/// 字段名称:UpdateFlag
		/// 数据类型:NVarChar
		/// 是否自增:False
		/// 是否允许空:True
		/// </remarks>
		public string UpdateFlag
		{
			get { return _updateFlag; }
			set{_updateFlag = value;}
		}
		#endregion

		#region Mapper Function

		/// <summary>
		/// 获取指定项目及字段的内容
		/// </summary>
		public override string AllFields
		{
			// Every column carries the o. alias, so any query built from this list must alias
			// tb_Member as o. Each name must also match a key read in ConvertEntity, so a new
			// column has to be added here, in ConvertEntity and in ConvertFields.
			get { return "o.ID,o.UserName,o.NickName,o.Password,o.Mobile,o.Email,o.UrlPicture,o.DatCreate,o.SumIntegral,o.Remark,o.Status,o.Grade,o.Gender,o.VerifyKey,o.UpdateFlag"; }
		}

		/// <summary>
		/// 读取器转换为实体对象
		/// </summary>
		/// <param name="reader">读取器</param>
		protected override CmsMember ConvertEntity(IDataReader reader)
		{
			// Builds a fresh instance for each row instead of filling this one. Every lookup is by
			// column name, so the order of names in AllFields does not matter, but each name must
			// be present in the result set.
			CmsMember model = new CmsMember();
			model.ID = ConvertHelper.GetInteger(reader["ID"]);
			model.UserName = ConvertHelper.GetString(reader["UserName"]);
			model.NickName = ConvertHelper.GetString(reader["NickName"]);
			model.Password = ConvertHelper.GetString(reader["Password"]);
			model.Mobile = ConvertHelper.GetString(reader["Mobile"]);
			model.Email = ConvertHelper.GetString(reader["Email"]);
			model.UrlPicture = ConvertHelper.GetString(reader["UrlPicture"]);
			model.DatCreate = ConvertHelper.GetDateTime(reader["DatCreate"]);
			model.SumIntegral = ConvertHelper.GetInteger(reader["SumIntegral"]);
			model.Remark = ConvertHelper.GetString(reader["Remark"]);
			model.Status = ConvertHelper.GetByte(reader["Status"]);
			model.Grade = ConvertHelper.GetByte(reader["Grade"]);
			model.Gender = ConvertHelper.GetByte(reader["Gender"]);
			model.VerifyKey = ConvertHelper.GetString(reader["VerifyKey"]);
			model.UpdateFlag = ConvertHelper.GetString(reader["UpdateFlag"]);
			return model;
		}

		/// <summary>
		/// 实体对象转换为字段列表
		/// </summary>
		/// <param name="model">对象实体</param>
		protected override List<DbFieldInfo> ConvertFields(CmsMember model)
		{
			// ID is not chained, which matches its auto-increment column, and the model is still
			// passed to the builder constructor. Each chained call adds one column, and ToList
			// returns the finished list to the base mapper.
			return new CmsMemberBuilder(model)
				.UserName(model.UserName)
				.NickName(model.NickName)
				.Password(model.Password)
				.Mobile(model.Mobile)
				.Email(model.Email)
				.UrlPicture(model.UrlPicture)
				.DatCreate(model.DatCreate)
				.SumIntegral(model.SumIntegral)
				.Remark(model.Remark)
				.Status(model.Status)
				.Grade(model.Grade)
				.Gender(model.Gender)
				.VerifyKey(model.VerifyKey)
				.UpdateFlag(model.UpdateFlag)
				.ToList();
		}

		#endregion

		#region Expand Function

		/// <summary>
		/// 暂时无任何意义(20130418)，正常状态
		/// </summary>
		public int StatusForRead { get { return 1; } }

		/// <summary>
		/// 会员级别
		/// </summary>
		public int GradeForRead { get { return 1; } }

		/// <summary>
		/// 性别1-男,0-女
		/// </summary>
		public int GenderForRead { get { return 1; } }

		#endregion

		/// <summary>
		/// 修改会员积分总额
		/// </summary>
		/// <param name="memberID">会员编号</param>
		/// <param name="integral">积分</param>
		public bool UpdateSumIntegral(int memberID, int integral)
		{
			// Adds the delta inside SQL rather than reading, adding and writing back, so two
			// concurrent calls both take effect instead of one overwriting the other. A negative
			// integral lowers the total. Example: a stored total of 120 with integral -20 becomes
			// 100.
			Execute(@"
UPDATE tb_Member
   SET SumIntegral = SumIntegral + @Integral
 WHERE ID = @MemberID", new { MemberID = memberID, Integral = integral });
			// True comes back once Execute returns without throwing. A memberID that matches no
			// row updates nothing and still yields true.
			return true;
		}
	}
}
