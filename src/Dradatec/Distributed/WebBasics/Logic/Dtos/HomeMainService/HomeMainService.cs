/*
 * Request and result shapes for a main-menu lookup: a user ID and name go in, and lists of main
 * and shortcut menu entities come out.
 */
using System.Collections.Generic;
using Dradatec.Distributed.Entitys;

namespace Dradatec.Distributed.WebBasics.Logic.Dtos.HomeMainService
{
    public class FindMainmenuInput
    {
        public int UserID { get; set; }

        public string UserName { get; set; }
    }

    public class FindMainmenuOutput
    {
        /// <summary>
        /// 主菜单
        /// </summary>
        public List<MisMenuEntity> MisMenuList { get; set; }

        /// <summary>
        /// 快捷菜单
        /// </summary>
        public List<MisMenuShortcutEntity> MisMenuShortcutList { get; set; }
    }
}
