/*
 * Maps a row of tb_Content to a CmsContent and back: AllFields and ConvertEntity handle reads, and
 * ConvertFields handles writes with ID left out, both against the DbContent connection. Extra
 * per-article values are kept as a JSON object string in Extend. GetRequestExtend builds that
 * string from prefixed fields of the posted form, and GetExtendValue parses Extend once per
 * instance and reads single keys from it. The remaining methods run direct SQL: UpdateSumComment
 * recounts comments, UpdateStatus sets a status with a fresh update time, and DeleteAll removes
 * comments before their articles.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Util.Mapping;
using Util.Database;
using Util.Common;
using Newtonsoft.Json.Linq;
using System.Web;

namespace Dradatec.Contents.Modules
{
    /// <summary>
    /// 内容数据
    /// </summary>
    /// <remarks>
    /// 生成标识:VJF5-DY6A-K1US-7KSS
    /// 生成时间:2013-11-19 15:40:54
    /// </remarks>
    public class CmsContent : BaseMapper<CmsContent>
    {
        #region Fields

        private long _id;
        private int _channelID;
        private string _channelName;
        private string _title;
        private string _keywords;
        private string _description;
        private string _targetUrl;
        private string _content;
        private int _sort;
        private DateTime _datCreate;
        private DateTime _datUpdate;
        private string _oper;
        private string _remark;
        private int _sumView;
        /// <summary>
        /// Denormalised comment count. UpdateSumComment overwrites it with a fresh count of
        /// tb_Comment rows whose Status is 1, and nothing in this class increments it.
        /// </summary>
        private int _sumComment;
        private bool _isAllowComment;
        private bool _isCommend;
        private bool _isHot;
        private bool _isDigg;
        private byte _status;
        private int _memberID;
        /// <summary>
        /// Raw JSON object text. GetExtendValue parses it into _extendJson on first use, and
        /// GetRequestExtend produces text of this shape from a form post without assigning it here.
        /// </summary>
        private string _extend;
        private string _updateFlag;
        /// <summary>
        /// Parsed form of _extend, meaningful only once _extendParsed is true. It reflects whatever Extend
        /// held at the first GetExtendValue call, so later assignments to Extend are not seen by
        /// lookups on this instance.
        /// </summary>
        private JObject _extendJson;

        /// <summary>
        /// Marks that _extendJson has been built. It starts false on every new instance, including
        /// those created by ConvertEntity, so each loaded article is parsed at most once.
        /// </summary>
        private bool _extendParsed = false;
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
        public override string TableName { get { return "tb_Content"; } }

        #endregion

        #region Public Attributes

        /// <summary>
        /// 内容ID
        /// </summary>
        /// <remarks>
        /// 字段名称:ID
        /// 数据类型:BigInt
        /// 是否自增:True
        /// 是否允许空:False
        /// </remarks>
        public long ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 栏目ID
        /// </summary>
        /// <remarks>
        /// 字段名称:ChannelID
        /// 数据类型:Int
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public int ChannelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }

        /// <summary>
        /// 栏目名称
        /// </summary>
        /// <remarks>
        /// 字段名称:ChannelName
        /// 数据类型:VarChar
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public string ChannelName
        {
            get { return _channelName; }
            set { _channelName = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        /// <remarks>
        /// 字段名称:Title
        /// 数据类型:NVarChar
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 关键词
        /// </summary>
        /// <remarks>
        /// 字段名称:Keywords
        /// 数据类型:NVarChar
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public string Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        /// <summary>
        /// 描述
        /// </summary>
        /// <remarks>
        /// 字段名称:Description
        /// 数据类型:NVarChar
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// 链接地址
        /// </summary>
        /// <remarks>
        /// 字段名称:TargetUrl
        /// 数据类型:NVarChar
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public string TargetUrl
        {
            get { return _targetUrl; }
            set { _targetUrl = value; }
        }

        /// <summary>
        /// 正文
        /// </summary>
        /// <remarks>
        /// 字段名称:Content
        /// 数据类型:NText
        /// 是否自增:False
        /// 是否允许空:True
        /// </remarks>
        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>
        /// 排序
        /// </summary>
        /// <remarks>
        /// 字段名称:Sort
        /// 数据类型:Int
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public int Sort
        {
            get { return _sort; }
            set { _sort = value; }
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
            set { _datCreate = value; }
        }

        /// <summary>
        /// 修改日期
        /// </summary>
        /// <remarks>
        /// 字段名称:DatUpdate
        /// 数据类型:SmallDateTime
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public DateTime DatUpdate
        {
            get { return _datUpdate; }
            set { _datUpdate = value; }
        }

        /// <summary>
        /// 操作人
        /// </summary>
        /// <remarks>
        /// 字段名称:Oper
        /// 数据类型:NVarChar
        /// 是否自增:False
        /// 是否允许空:True
        /// </remarks>
        public string Oper
        {
            get { return _oper; }
            set { _oper = value; }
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
            set { _remark = value; }
        }

        /// <summary>
        /// 浏览人数
        /// </summary>
        /// <remarks>
        /// 字段名称:SumView
        /// 数据类型:Int
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public int SumView
        {
            get { return _sumView; }
            set { _sumView = value; }
        }

        /// <summary>
        /// 评论人数
        /// </summary>
        /// <remarks>
        /// 字段名称:SumComment
        /// 数据类型:Int
        /// 是否自增:False
        /// 是否允许空:True
        /// </remarks>
        public int SumComment
        {
            get { return _sumComment; }
            set { _sumComment = value; }
        }

        /// <summary>
        /// 允许评论
        /// </summary>
        /// <remarks>
        /// 字段名称:IsAllowComment
        /// 数据类型:Bit
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public bool IsAllowComment
        {
            get { return _isAllowComment; }
            set { _isAllowComment = value; }
        }

        /// <summary>
        /// 推荐
        /// </summary>
        /// <remarks>
        /// 字段名称:IsCommend
        /// 数据类型:Bit
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public bool IsCommend
        {
            get { return _isCommend; }
            set { _isCommend = value; }
        }

        /// <summary>
        /// 热门
        /// </summary>
        /// <remarks>
        /// 字段名称:IsHot
        /// 数据类型:Bit
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public bool IsHot
        {
            get { return _isHot; }
            set { _isHot = value; }
        }

        /// <summary>
        /// 转载
        /// </summary>
        /// <remarks>
        /// 字段名称:IsDigg
        /// 数据类型:Bit
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public bool IsDigg
        {
            get { return _isDigg; }
            set { _isDigg = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        /// <remarks>
        /// 字段名称:Status
        /// 数据类型:TinyInt
        /// 是否自增:False
        /// 是否允许空:False
        /// </remarks>
        public byte Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// 会员ID
        /// </summary>
        /// <remarks>
        /// 字段名称:MemberID
        /// 数据类型:Int
        /// 是否自增:False
        /// 是否允许空:True
        /// </remarks>
        public int MemberID
        {
            get { return _memberID; }
            set { _memberID = value; }
        }

        /// <summary>
        /// 扩展字段,Json格式
        /// </summary>
        /// <remarks>
        /// 字段名称:Extend
        /// 数据类型:NText
        /// 是否自增:False
        /// 是否允许空:True
        /// </remarks>
        public string Extend
        {
            get { return _extend; }
            set { _extend = value; }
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
            set { _updateFlag = value; }
        }
        #endregion

        #region Mapper Function

        /// <summary>
        /// 获取指定项目及字段的内容
        /// </summary>
        public override string AllFields
        {
            // Column names carry the o. alias, so queries using this list must alias tb_Content as
            // o. Each name must also be read in ConvertEntity and written in ConvertFields, so
            // adding a column means editing all three.
            get { return "o.ID,o.ChannelID,o.ChannelName,o.Title,o.Keywords,o.Description,o.TargetUrl,o.Content,o.Sort,o.DatCreate,o.DatUpdate,o.Oper,o.Remark,o.SumView,o.SumComment,o.IsAllowComment,o.IsCommend,o.IsHot,o.IsDigg,o.Status,o.MemberID,o.Extend,o.UpdateFlag"; }
        }

        /// <summary>
        /// 读取器转换为实体对象
        /// </summary>
        /// <param name="reader">读取器</param>
        protected override CmsContent ConvertEntity(IDataReader reader)
        {
            // Each row becomes a new instance with _extendParsed false, so its Extend is parsed later by
            // GetExtendValue rather than here.
            CmsContent model = new CmsContent();
            model.ID = ConvertHelper.GetInteger(reader["ID"]);
            model.ChannelID = ConvertHelper.GetInteger(reader["ChannelID"]);
            model.ChannelName = ConvertHelper.GetString(reader["ChannelName"]);
            model.Title = ConvertHelper.GetString(reader["Title"]);
            model.Keywords = ConvertHelper.GetString(reader["Keywords"]);
            model.Description = ConvertHelper.GetString(reader["Description"]);
            model.TargetUrl = ConvertHelper.GetString(reader["TargetUrl"]);
            model.Content = ConvertHelper.GetString(reader["Content"]);
            model.Sort = ConvertHelper.GetInteger(reader["Sort"]);
            model.DatCreate = ConvertHelper.GetDateTime(reader["DatCreate"]);
            model.DatUpdate = ConvertHelper.GetDateTime(reader["DatUpdate"]);
            model.Oper = ConvertHelper.GetString(reader["Oper"]);
            model.Remark = ConvertHelper.GetString(reader["Remark"]);
            model.SumView = ConvertHelper.GetInteger(reader["SumView"]);
            model.SumComment = ConvertHelper.GetInteger(reader["SumComment"]);
            model.IsAllowComment = ConvertHelper.GetBoolean(reader["IsAllowComment"]);
            model.IsCommend = ConvertHelper.GetBoolean(reader["IsCommend"]);
            model.IsHot = ConvertHelper.GetBoolean(reader["IsHot"]);
            model.IsDigg = ConvertHelper.GetBoolean(reader["IsDigg"]);
            model.Status = ConvertHelper.GetByte(reader["Status"]);
            model.MemberID = ConvertHelper.GetInteger(reader["MemberID"]);
            model.Extend = ConvertHelper.GetString(reader["Extend"]);
            model.UpdateFlag = ConvertHelper.GetString(reader["UpdateFlag"]);
            return model;
        }

        /// <summary>
        /// 实体对象转换为字段列表
        /// </summary>
        /// <param name="model">对象实体</param>
        protected override List<DbFieldInfo> ConvertFields(CmsContent model)
        {
            // Every column except ID is chained, and the model itself is still passed to the
            // builder constructor. Extend is written as the stored string, so values meant for it
            // must already be JSON text, for example the output of GetRequestExtend.
            return new CmsContentBuilder(model)
                .ChannelID(model.ChannelID)
                .ChannelName(model.ChannelName)
                .Title(model.Title)
                .Keywords(model.Keywords)
                .Description(model.Description)
                .TargetUrl(model.TargetUrl)
                .Content(model.Content)
                .Sort(model.Sort)
                .DatCreate(model.DatCreate)
                .DatUpdate(model.DatUpdate)
                .Oper(model.Oper)
                .Remark(model.Remark)
                .SumView(model.SumView)
                .SumComment(model.SumComment)
                .IsAllowComment(model.IsAllowComment)
                .IsCommend(model.IsCommend)
                .IsHot(model.IsHot)
                .IsDigg(model.IsDigg)
                .Status(model.Status)
                .MemberID(model.MemberID)
                .Extend(model.Extend)
                .UpdateFlag(model.UpdateFlag)
                .ToList();
        }

        #endregion

        #region Expand Function

        /// <summary>
        /// 状态(正常)
        /// </summary>
        public int StatusForRead { get { return 1; } }

        #endregion

        /// <summary>
        /// 修改内容的评论总数
        /// </summary>
        /// <param name="contentID">内容ID</param>
        public bool UpdateSumComment(long contentID)
        {
            // Recomputes the count from tb_Comment instead of adding one, so the call can be
            // repeated after any insert, delete or status change and still lands on the right
            // value. Example: an article with five comments, three of them with Status 1, ends
            // with SumComment 3. The same @ContentID feeds both the subquery and the outer WHERE.
            Execute(@"
UPDATE tb_Content
   SET SumComment = (SELECT COUNT(1) FROM tb_Comment WHERE ContentID = @ContentID AND Status = 1)
 WHERE ID = @ContentID", new { ContentID = contentID });
            // Returns true whenever Execute completes without throwing, including when contentID
            // matches no row.
            return true;
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="contentID">内容ID</param>
        /// <param name="status">状态，1启动，2关闭</param>
        /// <returns>是否修改成功</returns>
        public bool UpdateStatus(long contentID, int status)
        {
            // DatUpdate comes from DateTime.Now on the application server, not from the database
            // clock. It is written in the same statement as the status, so the two change
            // together.
            Execute(@"
UPDATE tb_Content
   SET Status = @Status,DatUpdate=@DatUpdate
 WHERE ID = @ContentID", new { ContentID = contentID, Status = status, DatUpdate = DateTime.Now });
            // As with the other updates here, the result does not depend on how many rows changed.
            return true;
        }

        /// <summary>
        /// 获取指定Key的扩展字段值
        /// </summary>
        /// <param name="field"></param>
        /// <returns></returns>
        public string GetExtendValue(string field)
        {
            // Lazy parse: the first call builds _extendJson and later calls reuse it, so repeated
            // lookups on one article cost a single parse.
            if (!_extendParsed)
            {
                _extendParsed = true;
                // A null, empty or whitespace Extend yields an empty object, so lookups then
                // return an empty string instead of failing. Non-empty text must be a JSON object,
                // or JObject.Parse throws.
                _extendJson = string.IsNullOrWhiteSpace(this.Extend) ? new JObject() : JObject.Parse(this.Extend);
            }
            // The JObject indexer gives null for a missing key, which the next line maps to an
            // empty string.
            var extendItem = _extendJson[field];
            // ToString on a string token gives the text without quotes, while numbers and nested
            // objects come back as their JSON text. Example: with Extend {"color":"red","size":3},
            // the key color gives red, size gives 3, and weight gives an empty string.
            return extendItem == null ? string.Empty : extendItem.ToString();
        }

        /// <summary>
        /// 将当前请求中带有前辍"extend_"的扩展字段保存为Json字符串
        /// </summary>
        /// <returns></returns>
        public string GetRequestExtend()
        {
            // Reads HttpContext.Current, so this works only while a request is being handled;
            // outside a request Current is null.
            var postData = HttpContext.Current.Request.Form;
            var result = new JObject();
            // AllKeys can contain a null entry for unnamed form values, which the check below
            // skips.
            foreach (var key in postData.AllKeys)
            {
                // Only keys starting with ConstCms.ExtendColumnPrefix are taken. StartsWith is
                // case-sensitive here, so the prefix written in other casing is ignored.
                if (string.IsNullOrWhiteSpace(key) || !key.StartsWith(ConstCms.ExtendColumnPrefix))
                {
                    continue;
                }
                // For a key posted more than once, the collection indexer returns the values
                // joined with commas, so the JSON value becomes that joined text.
                string value = postData[key];
                // The prefix is cut off to form the property name and the value is trimmed.
                // Example: the prefix followed by color, posted as " red ", becomes the property
                // color with value red. Form keys are unique within the collection and all share
                // the same prefix, so Add never meets a duplicate name.
                result.Add(key.Substring(ConstCms.ExtendColumnPrefix.Length), value == null ? string.Empty : value.Trim());
            }
            // Returns indented JSON text, or an empty object when no prefixed field was posted.
            // Storing it in Extend is left to the caller.
            return result.ToString();
        }

        /// <summary>
        /// 批量删除指定ID的文章
        /// </summary>
        public bool DeleteAll(List<long> idList)
        {
            // Comments are deleted before articles in one command text, so no tb_Comment row is
            // left pointing at a removed ID. The whole list goes in as a single parameter used by
            // both IN clauses.
            Execute(@"
delete from tb_Comment where ContentID in @ContentIDList;
delete from tb_Content where ID in @ContentIDList", new { ContentIDList = idList });
            // True only means Execute did not throw; it says nothing about how many of the listed
            // articles existed.
            return true;
        }
    }
}
