/*
 * Gives controllers shared save and list helpers for channels, articles and members. Each result
 * goes out through ToJsonResult. Saves fill operator and time fields from CurrentUser and
 * DateTime.Now, and the list helpers turn DTO filters into a query and store one page of results
 * back on the DTO.
 */
using System;
using System.Web.Mvc;
using Dradatec.Contents;
using Dradatec.Contents.Modules;
using Dradatec.WebFrame.WebUI.Models;

namespace Dradatec.Information.Refer
{
    public partial class BaseController
    {
        /// <summary>
        /// 执行操作,结果转为 JSON({success, message, data})
        /// </summary>
        protected JsonResult View<TIn, TOut>( TIn input, Func<TIn, TOut> action )
        {
            return action( input ).ToJsonResult();
        }

        /// <summary>
        /// 执行操作(已取得输入),结果转为 JSON
        /// </summary>
        protected JsonResult View<TOut>( object input, Func<TOut> action )
        {
            // input is not passed on; action runs with no arguments.
            return action().ToJsonResult();
        }

        /// <summary>
        /// 保存栏目:同级重名拒绝;分支路径取自父栏目;新增(Add)插入,否则连同子栏目路径更新
        /// </summary>
        protected JsonResult Submit( CmsChannel channel )
        {
            // A duplicate name ends the request with an ApiRuntimeException before anything is
            // written.
            if ( new CmsChannel().Exists( channel ) )
                throw new Core.Exceptions.ApiRuntimeException( "栏目名称已存在！" );
            var parent = channel.ParentID == 0 ? null : new CmsChannelListQuery().Find( channel.ParentID );
            // Example: parent 4, whose own path is |0|, gives |0|4|; ParentID 0 gives |0|.
            channel.ParentIDBranchPath = parent == null ? "|0|" : parent.ParentIDBranchPath + parent.ID + "|";
            channel.Oper = CurrentUser.UserName;
            // ActionName comes from the route, so only an action named Add inserts, and any other
            // action updates.
            if ( ActionName == "Add" )
            {
                channel.DatCreate = DateTime.Now;
                return channel.Insert().ToJsonResult();
            }
            var old = new CmsChannelListQuery().Find( channel.ID );
            // The stored creation time is kept, and UpdateAll is told whether the parent stayed
            // the same.
            channel.DatCreate = old.DatCreate;
            return channel.UpdateAll( old.ParentID == channel.ParentID ).ToJsonResult();
        }

        /// <summary>
        /// 保存文章(op 为 ADD 或 UPDATE):栏目须存在,扩展字段取自请求中 extend_ 前缀的字段
        /// </summary>
        protected JsonResult Submit( CmsContent info, string op )
        {
            info.ChannelName = new CmsChannelListQuery().Find( info.ChannelID ).Name;
            info.Extend = info.GetRequestExtend();
            info.Oper = CurrentUser.UserName;
            info.DatUpdate = DateTime.Now;
            // op is compared case-sensitively, so any value other than ADD updates.
            if ( op == "ADD" )
            {
                info.DatCreate = info.DatUpdate;
                return info.Insert().ToJsonResult();
            }
            info.DatCreate = new CmsContentListQuery().Find( info.ID ).DatCreate;
            return info.Update().ToJsonResult();
        }

        /// <summary>
        /// 文章列表:栏目、状态、标题关键字(IsLike 为 false 时全等)筛选,排序分页
        /// </summary>
        protected object GetModel( CmsContentDto model )
        {
            // An empty Status applies no status filter; any other value must parse as a byte.
            byte? status = model.Status.IsEmpty() ? (byte?)null : byte.Parse( model.Status );
            // A ChannelID of 0 or a null Key each switch off their condition.
            model.CmsContentList = new CmsContent().Set( model.IsLike, true, m => ( model.ChannelID == 0 || m.ChannelID == model.ChannelID ) && ( status == null || m.Status == status )
                && ( model.Key == null || m.Title.Contains( model.Key ) ) ).FindPaging( model.SortName, model.SortType, model.PageSize, model.CurrPage );
            return model;
        }

        /// <summary>
        /// 会员列表:编号、帐号关键字筛选,排序分页
        /// </summary>
        protected object GetModel( CmsMemberDto model )
        {
            // An ID of 0 means any ID, and a null UserName means any account.
            model.CmsMemberList = new CmsMember().Set( m => ( model.ID == 0 || m.ID == model.ID ) && ( model.UserName == null || m.UserName.Contains( model.UserName ) ) )
                .FindPaging( model.SortName, model.SortType, model.PageSize, model.CurrPage );
            return model;
        }
    }
}
