/*
 * Back-office writes for content entities, built on a generic base that deletes by a
 * comma-separated ID list. Comment writes look up the article first and recount comments on every
 * article touched. Member updates keep the stored hash and creation date.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using Dradatec.Contents;
using Dradatec.Contents.Modules;
using Dradatec.Core.Exceptions;
using Dradatec.Information.Refer;
using Util.Mapping;

namespace Dradatec.WebFrame.WebUI
{
    /// <summary>
    /// 后台提交的实体操作:按编号序列删除
    /// </summary>
    public class CmsSubmit<T> where T : BaseMapper<T>, new()
    {
        /// <summary>
        /// 发起操作的控制器
        /// </summary>
        protected Controller Controller { get; private set; }

        public CmsSubmit( Controller controller ) { Controller = controller; }

        /// <summary>
        /// 按逗号分隔的编号删除,返回删除行数
        /// </summary>
        public virtual int DeleteIdList( string idList ) { return new T().Delete( idList ); }

        /// <summary>
        /// Turns "1, 2,,3" into [1, 2, 3]; null gives an empty array, while a non-numeric entry or
        /// one of spaces only throws FormatException.
        /// </summary>
        protected static long[] ToIds( string idList )
        {
            return ( idList ?? "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( s => long.Parse( s.Trim() ) ).ToArray();
        }
    }

    /// <summary>
    /// 文章提交
    /// </summary>
    public class ContentSubmit : CmsSubmit<CmsContent>
    {
        public ContentSubmit( Controller controller ) : base( controller ) { }

        /// <summary>
        /// 删除文章及其评论
        /// </summary>
        public bool Delete( string idList ) { return new CmsContent().DeleteAll( ToIds( idList ).ToList() ); }
    }

    /// <summary>
    /// 评论提交:文章须存在,增改删后重算文章的评论数
    /// </summary>
    public class SiteCommentSubmit : CmsSubmit<CmsComment>
    {
        public SiteCommentSubmit( Controller controller ) : base( controller ) { }

        public int Create( CmsComment info )
        {
            // The article is looked up before anything is written, so a failing lookup stops the
            // insert.
            new CmsContentListQuery().Find( info.ContentID );
            info.DatCreate = DateTime.Now;
            info.Oper = sGlobal.opName;
            int count = info.Insert();
            new CmsContent().UpdateSumComment( info.ContentID );
            return count;
        }

        public int Modify( CmsComment info )
        {
            var old = new CmsCommentListQuery().Find( info.ID );
            new CmsContentListQuery().Find( info.ContentID );
            // The creation time is kept from the stored comment, not taken from the post.
            info.DatCreate = old.DatCreate;
            info.Oper = sGlobal.opName;
            int count = info.Update();
            // Both the old and the new article are recounted, so moving a comment between articles
            // corrects both totals.
            new CmsContent().UpdateSumComment( old.ContentID );
            new CmsContent().UpdateSumComment( info.ContentID );
            return count;
        }

        public override int DeleteIdList( string idList )
        {
            var ids = ToIds( idList );
            // Article IDs are read before the delete, because afterwards the comments can no
            // longer be found; each distinct article is then recounted once.
            var contentIDs = new CmsComment().Set( m => ids.Contains( m.ID ) ).FindList().Select( m => m.ContentID ).Distinct().ToList();
            int count = base.DeleteIdList( idList );
            contentIDs.ForEach( id => new CmsContent().UpdateSumComment( id ) );
            return count;
        }
    }

    /// <summary>
    /// 会员提交:帐号不可重复,密码以MD5保存(修改时留空则不变)
    /// </summary>
    public class SiteMemberSubmit : CmsSubmit<CmsMember>
    {
        public SiteMemberSubmit( Controller controller ) : base( controller ) { }

        public bool CreateMember( CmsMember member )
        {
            string error;
            // A failed registration becomes an ApiRuntimeException carrying the reason, so the
            // method only ever returns true.
            if ( !MemberManager.Register( member, out error ) )
                throw new ApiRuntimeException( error );
            return true;
        }

        public int UpdateMember( CmsMember member )
        {
            var old = new CmsMemberListQuery().Find( member.ID );
            var same = new CmsMember().Find( new { member.UserName } );
            // Another member with the same user name blocks the update; finding the member itself
            // is allowed.
            if ( same != null && same.ID != member.ID )
                throw new ApiRuntimeException( "会员帐号已存在！" );
            // An empty password keeps the stored hash; any other value is hashed with Md5Helper
            // before saving.
            member.Password = string.IsNullOrEmpty( member.Password ) ? old.Password : global::Util.Security.Md5Helper.Encrypt( member.Password );
            member.DatCreate = old.DatCreate;
            return member.Update();
        }
    }
}
