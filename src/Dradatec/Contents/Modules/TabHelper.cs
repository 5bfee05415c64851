namespace Dradatec.Contents.Modules
{
    /// <summary> 
    /// 表辅助,组件表关联的字段常量值<para>系统使用自定义编号生成器生成编号</para>
    /// <para>系统使用自定义编号生成器生成编号,支持生成有序编号（生成编号的前段时间有序）</para>
    /// </summary>
    public class TabHelper
    {
        #region CmsFileGroup 文件分组
        /// <summary>
        /// CmsFileGroup 文件分组
        /// </summary>
        public const string CmsFileGroup = "cms_FileGroup";
        /// <summary>
        /// CmsFileGroup.ID 分组编号【字符串,64】
        /// </summary>
        public const string CmsFileGroup_ID = "ID";
        /// <summary>
        /// CmsFileGroup.ParentID 父级频道编号【字符串,64】
        /// </summary>
        public const string CmsFileGroup_ParentID = "ParentID";
        /// <summary>
        /// CmsFileGroup.ParentIDBranchPath 父级路径【字符串,512】
        /// </summary>
        public const string CmsFileGroup_ParentIDBranchPath = "ParentIDBranchPath";
        /// <summary>
        /// CmsFileGroup.Name 名称【字符串,64】
        /// </summary>
        public const string CmsFileGroup_Name = "Name";
        /// <summary>
        /// CmsFileGroup.Sort 排序【int】
        /// </summary>
        public const string CmsFileGroup_Sort = "Sort";
        /// <summary>
        /// CmsFileGroup.UpdateFlag 更新标记【字符串,64】
        /// </summary>
        public const string CmsFileGroup_UpdateFlag = "UpdateFlag";
        #endregion

        #region CmsFile 文件
        /// <summary>
        /// CmsFile 文件
        /// </summary>
        public const string CmsFile = "cms_File";
        /// <summary>
        /// CmsFile.ID 统一资源编号【字符串,64】
        /// </summary>
        public const string CmsFile_ID = "ID";
        /// <summary>
        /// CmsFile.GroupID 文件分组编号【字符串,64】
        /// </summary>
        public const string CmsFile_GroupID = "GroupID";
        /// <summary>
        /// CmsFile.Title 标题【字符串,256】
        /// </summary>
        public const string CmsFile_Title = "Title";
        /// <summary>
        /// CmsFile.FileName 文件名称【字符串,256】
        /// </summary>
        public const string CmsFile_FileName = "FileName";
        /// <summary>
        /// CmsFile.FileFlag 文件标记，用于归类业务【字符串,64】
        /// </summary>
        public const string CmsFile_FileFlag = "FileFlag";
        /// <summary>
        /// CmsFile.FilePath 文件路径【字符串,512】
        /// </summary>
        public const string CmsFile_FilePath = "FilePath";
        /// <summary>
        /// CmsFile.FileType 文件类型【字符串,32】
        /// </summary>
        public const string CmsFile_FileType = "FileType";
        /// <summary>
        /// CmsFile.DatCreate 创建时间【日期】
        /// </summary>
        public const string CmsFile_DatCreate = "DatCreate";
        /// <summary>
        /// CmsFile.Oper 操作人【字符串,64】
        /// </summary>
        public const string CmsFile_Oper = "Oper";
        /// <summary>
        /// CmsFile.Sort 排序【int】
        /// </summary>
        public const string CmsFile_Sort = "Sort";
        /// <summary>
        /// CmsFile.IsNeedPassword 是否启用文件密码【int】
        /// </summary>
        public const string CmsFile_IsNeedPassword = "IsNeedPassword";
        #endregion

        #region CmsContentField 模型字段表
        /// <summary>
        /// CmsContentField 模型字段表
        /// </summary>
        public const string CmsContentField = "cms_ContentField";
        /// <summary>
        /// CmsContentField.ID 编号【字符串,64】
        /// </summary>
        public const string CmsContentField_ID = "ID";
        /// <summary>
        /// CmsContentField.Name 字段名称【字符串,64】
        /// </summary>
        public const string CmsContentField_Name = "Name";
        /// <summary>
        /// CmsContentField.Description 说明【字符串】
        /// </summary>
        public const string CmsContentField_Description = "Description";
        /// <summary>
        /// CmsContentField.Type 数据类型【字符串,32】
        /// </summary>
        public const string CmsContentField_Type = "Type";
        /// <summary>
        /// CmsContentField.DefaultValue 默认值【字符串,512】
        /// </summary>
        public const string CmsContentField_DefaultValue = "DefaultValue";
        /// <summary>
        /// CmsContentField.Sort 排序【int】
        /// </summary>
        public const string CmsContentField_Sort = "Sort";
        /// <summary>
        /// CmsContentField.GroupValue 组别值【字符串,64】
        /// </summary>
        public const string CmsContentField_GroupValue = "GroupValue";
        /// <summary>
        /// CmsContentField.HtmlControl Html控件类型【字符串,32】
        /// </summary>
        public const string CmsContentField_HtmlControl = "HtmlControl";
        /// <summary>
        /// CmsContentField.UpdateFlag 更新标记【字符串,64】
        /// </summary>
        public const string CmsContentField_UpdateFlag = "UpdateFlag";
        #endregion

        #region CmsChannel 频道
        /// <summary>
        /// CmsChannel 频道
        /// </summary>
        public const string CmsChannel = "cms_Channel";
        /// <summary>
        /// CmsChannel.ID 编号【字符串,64】
        /// </summary>
        public const string CmsChannel_ID = "ID";
        /// <summary>
        /// CmsChannel.Name 名称【字符串,64】
        /// </summary>
        public const string CmsChannel_Name = "Name";
        /// <summary>
        /// CmsChannel.Title 标题【字符串,256】
        /// </summary>
        public const string CmsChannel_Title = "Title";
        /// <summary>
        /// CmsChannel.Keywords 关键字【字符串,128】
        /// </summary>
        public const string CmsChannel_Keywords = "Keywords";
        /// <summary>
        /// CmsChannel.Description 简介【字符串】
        /// </summary>
        public const string CmsChannel_Description = "Description";
        /// <summary>
        /// CmsChannel.Content 详细介绍【字符串】
        /// </summary>
        public const string CmsChannel_Content = "Content";
        /// <summary>
        /// CmsChannel.ParentID 父级频道编号【字符串,64】
        /// </summary>
        public const string CmsChannel_ParentID = "ParentID";
        /// <summary>
        /// CmsChannel.ParentIDBranchPath 父级路径【字符串,512】
        /// </summary>
        public const string CmsChannel_ParentIDBranchPath = "ParentIDBranchPath";
        /// <summary>
        /// CmsChannel.Sort 排序【int】
        /// </summary>
        public const string CmsChannel_Sort = "Sort";
        /// <summary>
        /// CmsChannel.DatCreate 创建时间【日期】
        /// </summary>
        public const string CmsChannel_DatCreate = "DatCreate";
        /// <summary>
        /// CmsChannel.Oper 操作人【字符串,64】
        /// </summary>
        public const string CmsChannel_Oper = "Oper";
        /// <summary>
        /// CmsChannel.UpdateFlag 更新标记【字符串,64】
        /// </summary>
        public const string CmsChannel_UpdateFlag = "UpdateFlag";
        /// <summary>
        /// CmsChannel.TargetUrl 特定链接【字符串,512】
        /// </summary>
        public const string CmsChannel_TargetUrl = "TargetUrl";
        #endregion

        #region CmsComment 评论
        /// <summary>
        /// CmsComment 评论
        /// </summary>
        public const string CmsComment = "cms_Comment";
        /// <summary>
        /// CmsComment.ID 评论编号【字符串,64】
        /// </summary>
        public const string CmsComment_ID = "ID";
        /// <summary>
        /// CmsComment.ContentID 文章编号【字符串,64】
        /// </summary>
        public const string CmsComment_ContentID = "ContentID";
        /// <summary>
        /// CmsComment.Content 评论【字符串,512】
        /// </summary>
        public const string CmsComment_Content = "Content";
        /// <summary>
        /// CmsComment.Reply 回复【字符串,512】
        /// </summary>
        public const string CmsComment_Reply = "Reply";
        /// <summary>
        /// CmsComment.SecretData 保密数据【字符串,512】
        /// </summary>
        public const string CmsComment_SecretData = "SecretData";
        /// <summary>
        /// CmsComment.DatCreate 建立时间【日期】
        /// </summary>
        public const string CmsComment_DatCreate = "DatCreate";
        /// <summary>
        /// CmsComment.SumAssist 支持数量【int】
        /// </summary>
        public const string CmsComment_SumAssist = "SumAssist";
        /// <summary>
        /// CmsComment.Oper 操作人【字符串,64】
        /// </summary>
        public const string CmsComment_Oper = "Oper";
        /// <summary>
        /// CmsComment.MemberID 会员编号【字符串,64】
        /// </summary>
        public const string CmsComment_MemberID = "MemberID";
        /// <summary>
        /// CmsComment.Status 状态【int】
        /// </summary>
        public const string CmsComment_Status = "Status";
        #endregion

        #region CmsLabel 标签
        /// <summary>
        /// CmsLabel 标签
        /// </summary>
        public const string CmsLabel = "cms_Label";
        /// <summary>
        /// CmsLabel.ID 编号【字符串,64】
        /// </summary>
        public const string CmsLabel_ID = "ID";
        /// <summary>
        /// CmsLabel.Name 名称【字符串,64】
        /// </summary>
        public const string CmsLabel_Name = "Name";
        /// <summary>
        /// CmsLabel.Remark 备注说明【字符串】
        /// </summary>
        public const string CmsLabel_Remark = "Remark";
        /// <summary>
        /// CmsLabel.Code 标签【字符串,1024】
        /// </summary>
        public const string CmsLabel_Code = "Code";
        /// <summary>
        /// CmsLabel.UpdateFlag 更新标记，非主键，用于前端系统更新静态文件使用【字符串,64】
        /// </summary>
        public const string CmsLabel_UpdateFlag = "UpdateFlag";
        #endregion

        #region CmsMember 会员
        /// <summary>
        /// CmsMember 会员
        /// </summary>
        public const string CmsMember = "cms_Member";
        /// <summary>
        /// CmsMember.ID 会员编号【字符串,64】
        /// </summary>
        public const string CmsMember_ID = "ID";
        /// <summary>
        /// CmsMember.UserName 用户名【字符串,64】
        /// </summary>
        public const string CmsMember_UserName = "UserName";
        /// <summary>
        /// CmsMember.NickName 昵称【字符串,128】
        /// </summary>
        public const string CmsMember_NickName = "NickName";
        /// <summary>
        /// CmsMember.Password 密码【字符串,64】
        /// </summary>
        public const string CmsMember_Password = "Password";
        /// <summary>
        /// CmsMember.Mobile 手机【字符串,32】
        /// </summary>
        public const string CmsMember_Mobile = "Mobile";
        /// <summary>
        /// CmsMember.Email 电子邮件【字符串,128】
        /// </summary>
        public const string CmsMember_Email = "Email";
        /// <summary>
        /// CmsMember.UrlPicture 头像【字符串,512】
        /// </summary>
        public const string CmsMember_UrlPicture = "UrlPicture";
        /// <summary>
        /// CmsMember.DatCreate 注册时间【日期】
        /// </summary>
        public const string CmsMember_DatCreate = "DatCreate";
        /// <summary>
        /// CmsMember.SumIntegral 积分【int】
        /// </summary>
        public const string CmsMember_SumIntegral = "SumIntegral";
        /// <summary>
        /// CmsMember.Remark 备注【字符串】
        /// </summary>
        public const string CmsMember_Remark = "Remark";
        /// <summary>
        /// CmsMember.Status 状态【int】
        /// </summary>
        public const string CmsMember_Status = "Status";
        /// <summary>
        /// CmsMember.Grade 会员级别【int】
        /// </summary>
        public const string CmsMember_Grade = "Grade";
        /// <summary>
        /// CmsMember.Gender 性别【字符串,8】
        /// </summary>
        public const string CmsMember_Gender = "Gender";
        /// <summary>
        /// CmsMember.VerifyKey 验证码【字符串,64】
        /// </summary>
        public const string CmsMember_VerifyKey = "VerifyKey";
        /// <summary>
        /// CmsMember.UpdateFlag 更新标记，非主键，用于前端系统更新静态文件使用【字符串,64】
        /// </summary>
        public const string CmsMember_UpdateFlag = "UpdateFlag";
        #endregion

        #region CmsContent 文章
        /// <summary>
        /// CmsContent 文章
        /// </summary>
        public const string CmsContent = "cms_Content";
        /// <summary>
        /// CmsContent.ID 编号【字符串,64】
        /// </summary>
        public const string CmsContent_ID = "ID";
        /// <summary>
        /// CmsContent.ChannelID 频道编号【字符串,64】
        /// </summary>
        public const string CmsContent_ChannelID = "ChannelID";
        /// <summary>
        /// CmsContent.ChannelName 频道名称【字符串,64】
        /// </summary>
        public const string CmsContent_ChannelName = "ChannelName";
        /// <summary>
        /// CmsContent.Title 标题【字符串,256】
        /// </summary>
        public const string CmsContent_Title = "Title";
        /// <summary>
        /// CmsContent.Keywords 关键字【字符串,128】
        /// </summary>
        public const string CmsContent_Keywords = "Keywords";
        /// <summary>
        /// CmsContent.Description 描述【字符串】
        /// </summary>
        public const string CmsContent_Description = "Description";
        /// <summary>
        /// CmsContent.TargetUrl 特定链接【字符串,512】
        /// </summary>
        public const string CmsContent_TargetUrl = "TargetUrl";
        /// <summary>
        /// CmsContent.Content 内容【字符串】
        /// </summary>
        public const string CmsContent_Content = "Content";
        /// <summary>
        /// CmsContent.Sort 排序【int】
        /// </summary>
        public const string CmsContent_Sort = "Sort";
        /// <summary>
        /// CmsContent.DatCreate 创建时间【日期】
        /// </summary>
        public const string CmsContent_DatCreate = "DatCreate";
        /// <summary>
        /// CmsContent.DatUpdate 更新时间【日期】
        /// </summary>
        public const string CmsContent_DatUpdate = "DatUpdate";
        /// <summary>
        /// CmsContent.Oper 操作人【字符串,64】
        /// </summary>
        public const string CmsContent_Oper = "Oper";
        /// <summary>
        /// CmsContent.Remark 来源【字符串,128】
        /// </summary>
        public const string CmsContent_Remark = "Remark";
        /// <summary>
        /// CmsContent.SumView 浏览量【int】
        /// </summary>
        public const string CmsContent_SumView = "SumView";
        /// <summary>
        /// CmsContent.SumComment 评论数量【int】
        /// </summary>
        public const string CmsContent_SumComment = "SumComment";
        /// <summary>
        /// CmsContent.IsAllowComment 是否允许评论【int】
        /// </summary>
        public const string CmsContent_IsAllowComment = "IsAllowComment";
        /// <summary>
        /// CmsContent.IsCommend 是否推荐【int】
        /// </summary>
        public const string CmsContent_IsCommend = "IsCommend";
        /// <summary>
        /// CmsContent.IsHot 是否热点【int】
        /// </summary>
        public const string CmsContent_IsHot = "IsHot";
        /// <summary>
        /// CmsContent.IsDigg 是否顶【int】
        /// </summary>
        public const string CmsContent_IsDigg = "IsDigg";
        /// <summary>
        /// CmsContent.Status 状态【int】
        /// </summary>
        public const string CmsContent_Status = "Status";
        /// <summary>
        /// CmsContent.MemberID 会员编号【字符串,64】
        /// </summary>
        public const string CmsContent_MemberID = "MemberID";
        /// <summary>
        /// CmsContent.Extend 扩展字段【字符串】
        /// </summary>
        public const string CmsContent_Extend = "Extend";
        /// <summary>
        /// CmsContent.UpdateFlag 更新标记，非主键，用于前端系统更新静态文件使用【字符串,64】
        /// </summary>
        public const string CmsContent_UpdateFlag = "UpdateFlag";
        #endregion

        #region CmsContentFieldRefer 文章模型字段引用
        /// <summary>
        /// CmsContentFieldRefer 文章模型字段引用
        /// </summary>
        public const string CmsContentFieldRefer = "cms_ContentFieldRefer";
        /// <summary>
        /// CmsContentFieldRefer.ID 编号【主键，int，自增】
        /// </summary>
        public const string CmsContentFieldRefer_ID = "ID";
        /// <summary>
        /// CmsContentFieldRefer.ChannelID 频道编号【主键，int】
        /// </summary>
        public const string CmsContentFieldRefer_ChannelID = "ChannelID";
        /// <summary>
        /// CmsContentFieldRefer.FieldID 模型字段ID【主键，int】
        /// </summary>
        public const string CmsContentFieldRefer_FieldID = "FieldID";
        #endregion
    }
}
