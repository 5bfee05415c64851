/*
 * Holds the lookup, facade and write-field types for CMS channels, contents, comments and members.
 * CmsListQuery<T> loads one entity by id through its mapper and turns a miss into an
 * ApiRuntimeException that carries the entity name each derived query supplies. The channel
 * context and channel delete both go through this query, so an unknown id is rejected before
 * anything else happens. The field builders collect column-value pairs whose column names come
 * from the name of the calling method, so each fluent method writes exactly its own column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Dradatec.Contents.Modules;
using Dradatec.Core.Exceptions;
using Util.Database;
using Util.Mapping;

namespace Dradatec.Contents
{
    /// <summary>
    /// 按编号查询实体,不存在时以"指定标识的{名称}不存在！"拒绝
    /// </summary>
    public class CmsListQuery<T> where T : BaseMapper<T>, new()
    {
        /// <summary>
        /// Entity name placed inside the not-found message; each derived query passes its own, for
        /// example the channel query passes its channel label.
        /// </summary>
        readonly string _name;

        /// <summary>
        /// Protected, so a query can only be created through a subclass, which must supply the name
        /// used in error messages.
        /// </summary>
        protected CmsListQuery( string name ) { _name = name; }

        /// <summary>
        /// 按编号取实体
        /// </summary>
        public T Find( long id )
        {
            // A fresh T is created only to act as the mapper for the lookup; the instance returned
            // by Find is what callers receive.
            T model = new T().Find( id );
            if ( model == null )
                throw new ApiRuntimeException( "指定标识的" + _name + "不存在！" );
            // Reached only when the entity exists, so callers never get null from Find.
            return model;
        }
    }

    /// <summary>栏目查询</summary>
    public class CmsChannelListQuery : CmsListQuery<CmsChannel> { public CmsChannelListQuery() : base( "栏目" ) { } }

    /// <summary>文章查询</summary>
    public class CmsContentListQuery : CmsListQuery<CmsContent> { public CmsContentListQuery() : base( "文章" ) { } }

    /// <summary>评论查询</summary>
    public class CmsCommentListQuery : CmsListQuery<CmsComment> { public CmsCommentListQuery() : base( "评论" ) { } }

    /// <summary>会员查询</summary>
    public class CmsMemberListQuery : CmsListQuery<CmsMember> { public CmsMemberListQuery() : base( "会员" ) { } }

    /// <summary>
    /// 栏目上下文
    /// </summary>
    public class CmsChannelContext
    {
        /// <summary>
        /// 按栏目编号取栏目
        /// </summary>
        public CmsChannel FindByChannel( int channelID ) { return new CmsChannelListQuery().Find( channelID ); }
    }

    /// <summary>
    /// 栏目类型
    /// </summary>
    public enum ChannelType { List }

    /// <summary>
    /// 栏目地址类型
    /// </summary>
    public enum ChannelUrlType { RuleId }

    /// <summary>
    /// 栏目门面:栏目类型、栏目树(按树序排列,Depth 为层级)、新栏目编号
    /// </summary>
    public static class ChannelFacade
    {
        /// <summary>栏目类型列表</summary>
        public static List<ChannelType> GetChannelTypeList() { return Enum.GetValues( typeof( ChannelType ) ).Cast<ChannelType>().ToList(); }

        /// <summary>全部栏目,按树序排列</summary>
        public static List<CmsChannel> GetModuleList() { return new CmsChannel().GetTree(); }

        /// <summary>新栏目的编号</summary>
        public static int GetCurrentId() { return new CmsChannel().Scalar<int>( "SELECT IFNULL(MAX(ID),0)+1 FROM CmsChannels" ); }
    }

    /// <summary>
    /// 栏目提交
    /// </summary>
    public class ChannelSubmit
    {
        /// <summary>删除栏目及其子栏目、文章和评论</summary>
        public bool Delete( int id )
        {
            // Called only for its exception: an unknown id throws ApiRuntimeException before
            // DeleteAll runs, so an absent channel is never reported as a false return.
            new CmsChannelListQuery().Find( id );
            // Returns DeleteAll's own result for an existing channel.
            return new CmsChannel().DeleteAll( id );
        }
    }

    /// <summary>
    /// 写入字段列表的构建器:每个方法以其名为字段名
    /// </summary>
    public class CmsFieldBuilder<TB> : DbFieldBuilder where TB : CmsFieldBuilder<TB>
    {
        /// <summary>
        /// CallerMemberName fills name with the calling method's name, so ChannelID(5) adds the
        /// field "ChannelID" with value 5. Renaming a builder method therefore renames the column
        /// it writes.
        /// </summary>
        protected TB Field( object value, [CallerMemberName] string name = null )
        {
            Add( name, value );
            // The cast holds because TB is constrained to the derived builder itself, so chained
            // calls keep returning the concrete builder and its own methods.
            return (TB)this;
        }

        /// <summary>字段列表</summary>
        public List<DbFieldInfo> ToList() { return Fields; }
    }

    /// <summary>
    /// 内容的写入字段
    /// </summary>
    public class CmsContentBuilder : CmsFieldBuilder<CmsContentBuilder>
    {
        /// <summary>
        /// The model argument is not read; fields are added only through the fluent methods below.
        /// </summary>
        public CmsContentBuilder( CmsContent model ) { }
        /// <summary>
        /// Each method below passes its argument to Field, which records it under the method's own
        /// name as the column.
        /// </summary>
        public CmsContentBuilder ChannelID( int v ) { return Field( v ); }
        public CmsContentBuilder ChannelName( string v ) { return Field( v ); }
        public CmsContentBuilder Title( string v ) { return Field( v ); }
        public CmsContentBuilder Keywords( string v ) { return Field( v ); }
        public CmsContentBuilder Description( string v ) { return Field( v ); }
        public CmsContentBuilder TargetUrl( string v ) { return Field( v ); }
        public CmsContentBuilder Content( string v ) { return Field( v ); }
        public CmsContentBuilder Sort( int v ) { return Field( v ); }
        public CmsContentBuilder DatCreate( DateTime v ) { return Field( v ); }
        public CmsContentBuilder DatUpdate( DateTime v ) { return Field( v ); }
        public CmsContentBuilder Oper( string v ) { return Field( v ); }
        public CmsContentBuilder Remark( string v ) { return Field( v ); }
        public CmsContentBuilder SumView( int v ) { return Field( v ); }
        public CmsContentBuilder SumComment( int v ) { return Field( v ); }
        public CmsContentBuilder IsAllowComment( bool v ) { return Field( v ); }
        public CmsContentBuilder IsCommend( bool v ) { return Field( v ); }
        public CmsContentBuilder IsHot( bool v ) { return Field( v ); }
        public CmsContentBuilder IsDigg( bool v ) { return Field( v ); }
        public CmsContentBuilder Status( byte v ) { return Field( v ); }
        public CmsContentBuilder MemberID( int v ) { return Field( v ); }
        public CmsContentBuilder Extend( string v ) { return Field( v ); }
        public CmsContentBuilder UpdateFlag( string v ) { return Field( v ); }
    }

    /// <summary>
    /// 会员的写入字段
    /// </summary>
    public class CmsMemberBuilder : CmsFieldBuilder<CmsMemberBuilder>
    {
        /// <summary>
        /// As with the content builder, the model is not read, and each method below records one
        /// column named after itself.
        /// </summary>
        public CmsMemberBuilder( CmsMember model ) { }
        public CmsMemberBuilder UserName( string v ) { return Field( v ); }
        public CmsMemberBuilder NickName( string v ) { return Field( v ); }
        public CmsMemberBuilder Password( string v ) { return Field( v ); }
        public CmsMemberBuilder Mobile( string v ) { return Field( v ); }
        public CmsMemberBuilder Email( string v ) { return Field( v ); }
        public CmsMemberBuilder UrlPicture( string v ) { return Field( v ); }
        public CmsMemberBuilder DatCreate( DateTime v ) { return Field( v ); }
        public CmsMemberBuilder SumIntegral( int v ) { return Field( v ); }
        public CmsMemberBuilder Remark( string v ) { return Field( v ); }
        public CmsMemberBuilder Status( byte v ) { return Field( v ); }
        public CmsMemberBuilder Grade( byte v ) { return Field( v ); }
        public CmsMemberBuilder Gender( byte v ) { return Field( v ); }
        public CmsMemberBuilder VerifyKey( string v ) { return Field( v ); }
        public CmsMemberBuilder UpdateFlag( string v ) { return Field( v ); }
    }
}
