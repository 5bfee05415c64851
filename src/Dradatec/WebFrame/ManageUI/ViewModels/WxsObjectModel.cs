/*
 * Paging view model for the public platform list. WxsObjectModel creates its PagerInfor in the
 * constructor; PagerInfor defaults to page 1 with 20 rows and starts with a PageValue whose
 * ListData stays null until filled.
 */
using System.Collections.Generic;
using Dradatec.Weixin.Sdk.Modules;

namespace Dradatec.WebFrame.ManageUI.ViewModels
{
    /// <summary>
    /// 公众平台列表模型
    /// </summary>
    public class WxsObjectModel
    {
        public WxsObjectModel()
        {
            pagerInfor = new PagerInfor();
        }

        /// <summary>
        /// 分页信息
        /// </summary>
        public PagerInfor pagerInfor { get; set; }

        /// <summary>
        /// 当前记录
        /// </summary>
        public WxsObject objInfo { get; set; }
    }

    /// <summary>
    /// 分页信息
    /// </summary>
    public class PagerInfor
    {
        public int CurrentPage { get; set; } = 1;
        public int PagerSize { get; set; } = 20;
        public PageValue PageValue { get; set; } = new PageValue();
    }

    /// <summary>
    /// 当前页数据
    /// </summary>
    public class PageValue
    {
        public List<WxsObject> ListData { get; set; }
        public int SumCount { get; set; }
    }
}
