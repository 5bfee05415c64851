/*
 * Back-office actions for public-platform account records (WxsObject). They cover listing, adding,
 * editing and deleting accounts, and mirroring each account's menu between the remote Weixin
 * interface and a local Menu row. Add and Update also make sure a P_User with the account's
 * TsUserCode exists and is linked to role 3. Delete first removes those role links, then deletes
 * the records. Every menu action must call m_MenuServices.SetMenu with the record's Gzh before any
 * remote call, because the service keeps the chosen account between calls. The local Menu row is
 * keyed by ObjectId and stores only the button array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dradatec.WebFrame.ManageUI.ViewModels;
using Dradatec.Weixin.Sdk;
using Dradatec.Weixin.Sdk.Modules;
using System.Web.Routing;
using Newtonsoft.Json;
using Dradatec.Weixin.Sdk.Apis;
using UtilLs;

namespace Dradatec.WebFrame.ManageUI.Controllers
{
    /// <summary>
    /// 公众平台管理
    /// </summary>
    public partial class WxsObjectController : Dradatec.Information.WebBasics.BaseController
    {
        #region 公众平台管理-Index：首页  ---注册左侧菜单
        /// <summary>
        /// Index
        /// </summary>
        /// <returns></returns>
        public ActionResult Index(WxsObjectModel model)
        {
            // Builds a separate search model from the posted one, so paging values can be filled
            // without touching the request model until the copy-back below.
            WxsObjectModel searchModel = ClassModelBiz.BindModelForSearch<WxsObjectModel>(model);

            // The filter m => true selects every record; only the page number and page size from
            // pagerInfor limit what is returned.
            searchModel.pagerInfor.PageValue.ListData = _wxs.GetModelListByComparable<WxsObject>(m => true, searchModel.pagerInfor.CurrentPage, searchModel.pagerInfor.PagerSize, false, searchModel.pagerInfor.PageValue.SumCount);

            // objInfo is kept aside because the copy-back below includes objInfo and copies nulls,
            // which would otherwise replace the posted value with the search model's.
            WxsObject modelInfo = model.objInfo;

            // Copies back only pagerInfor and objInfo, so the view receives the paged list while
            // other posted fields stay as they were.
            ClassModelBiz.BindModelForSearch(model, searchModel,
                includeNull: true, includeProperties: (t => t.Name == "pagerInfor" || t.Name == "objInfo"));

            model.objInfo = modelInfo;

            return View(model);
        }
        #endregion
        #region 公众平台管理-Add
        /// <summary>
        /// Add
        /// </summary>
        public ActionResult Add()
        {
            return View();
        }
        #endregion
        #region 公众平台管理-Add
        /// <summary>
        /// Add
        /// </summary>
        [HttpPost]
        public JsonResult Add(WxsObject info)
        {
            // The flag stays "false_add" unless the user, the role link and the account record all
            // come back with a positive Id.
            string flag = "false_add";

            //添加供应商用户信息
            var tmp = _userServive.GetModelOrderBy<P_User>(t => t.Code == info.TsUserCode);

            // A missing user is created with type "02", a fixed default password, and the code and
            // name taken from the account; an existing user only has its name refreshed.
            if (tmp == null)
            {
                tmp = new P_User();
                tmp.UserType = "02";
                tmp.Password = "123456";
                tmp.Code = info.TsUserCode;
                tmp.Name = info.Ts;
                
                tmp = _userServive.Add(tmp);

            } else
            {
                tmp.Name = info.Ts;
                
                tmp = _userServive.Update(tmp);
            }

            // Id > 0 is the only success test used for the user save; a failed save leaves the
            // flag at "false_add" and no account is written.
            if (tmp.Id > 0) { //添加用户角色
                // The link is looked up first so that adding another account for the same user
                // does not create a second role-3 row.
                var tmpUserRole = _userServive.GetModelOrderBy<P_UserRole>(t => t.RoleId == 3 && t.UserId == tmp.Id);

                if (tmpUserRole == null)
                {
                    tmpUserRole = new P_UserRole();

                    tmpUserRole.RoleId = 3;
                    tmpUserRole.UserId = tmp.Id;

                    tmpUserRole = _userServive.Add(tmpUserRole);
                }

                // The account is inserted last, so an earlier failure can leave a saved user or
                // role link without any account record.
                if (tmpUserRole.Id > 0)
                {
                        info  = _wxs.Add(info);
                        if (info.Id > 0)
                        {
                            flag = "true_add";//指明是添加成功
                        }
                }
            
            }          

            return Json(new { flag=flag});
        }
        #endregion
        #region 公众平台管理-Update
        /// <summary>
        /// Update
        /// </summary>
        public ActionResult Update(int id)
        {
            WxsObject info = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == id);

            WxsObjectModel model = new WxsObjectModel() { objInfo = info };
            m_MenuServices.SetMenu(info.Gzh);
            ViewData["id"] = info.Id;
            ViewData["AccessToken"] = m_MenuServices.SendRequest().NullToDef()["access_token"];
            return View(model);
        }
        #endregion
        #region 公众平台管理-Update
        /// <summary>
        /// Update
        /// </summary>
        [HttpPost]
        public JsonResult Update(WxsObject info)
        {
            // Possible results are "false_notExist" when the id has no record, "true_edit" on
            // success, and "false_edit" otherwise.
            string flag = "false_edit";

            WxsObject tmp = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == info.Id);
            if (tmp == null)
            {
                flag = "false_notExist";//数据库中不存在该id表示的记录
            }
            else
            {

                //添加供应商用户信息
                var user = _userServive.GetModelOrderBy<P_User>(t => t.Code == info.TsUserCode);

                // Unlike Add, new and existing users share one path: defaults are set only for a
                // new user, then the name is set in both cases.
                if (user == null) {
                    user = new P_User();
                    user.UserType = "02";
                    user.Password = "123456";
                    user.Code = info.TsUserCode;                   
                }
                user.Name = info.Ts;

                // The save method is chosen by Id. A new user has Id 0 and goes to Add; a user
                // loaded from the store with Id 12 goes to Update.
                user = user.Id > 0 ? _userServive.Update(user) : _userServive.Add(user);

                if (user.Id > 0) {
                    var tmpUserRole = _userServive.GetModelOrderBy<P_UserRole>(t => t.RoleId == 3 && t.UserId == user.Id);

                    if (tmpUserRole == null)
                    {
                        tmpUserRole = new P_UserRole();

                        tmpUserRole.RoleId = 3;
                        tmpUserRole.UserId = user.Id;

                        tmpUserRole = _userServive.Add(tmpUserRole);
                    }

                    if (tmpUserRole.Id > 0)
                    {
                            // Success here is judged by a non-null return from Update rather than
                            // by the Id.
                            info = _wxs.Update(info);
                        if (info != null)
                        {
                            flag = "true_edit";
                        }
                    }
                }
                
            }

            return Json(new { flag = flag });
        }
        #endregion
        #region 公众平台管理-Delete
        /// <summary>
        /// Delete
        /// </summary>
        [HttpPost]
        public JsonResult Delete(string idList)
        {
            // Possible results are "false_delAdmin", "false_notExist", or the string form of the
            // last delete call's return value.
            string flag = "false_delete";
            //删除过程：逻辑删除或物理删除

            List<int> tmpList = _wxs.GetDelKeyOfstring(idList);
            // The logged-in user's record is looked up so that accounts owned by that user can be
            // refused below.
            var user = _userServive.GetModelByComparable<P_User>(p =>p.Code == _loginUser.Code);
            //删除管理员、当前用户的公众号不让删除
            if (tmpList.Contains(1)  || user != null && tmpList.Exists(key => null != _wxs.GetModelByComparable<WxsObject>(q => q.Id == key && q.TsUserCode == user.Code)))
            {

                flag = "false_delAdmin";

            }
            else
            {
                //删除用户
                foreach (var wxsObject in tmpList.Select(key => _wxs.GetModelByComparable<WxsObject>(q => q.Id == key)).Where(q => q != null).ToList())
                {
                    var tsUser = _userServive.GetModelOrderBy<P_User>(t => t.Code == wxsObject.TsUserCode);
                    if (tsUser != null)
                    {
                        var tmpUserRole = _userServive.GetModelOrderBy<P_UserRole>(t => t.RoleId == 3 && t.UserId == tsUser.Id);

                        if (tmpUserRole != null)
                        {
                            var tmpParm = new ParmModel<P_UserRole>()
                            {
                                c = tmpUserRole,
                                idList = new List<string> { tmpUserRole.Id.ToString() },
                                IsDel = true
                            };
                            //如果删除用户也删除关系
                            _userServive.DelFileByUrl("", tmpParm);

                        }
                    }
                }



                // Second pass: the flag is overwritten for each key, so the response reflects only
                // the last key. With keys 5 and 6, where 6 has no record, the result is
                // "false_notExist" even though 5 was processed.
                foreach (var key in tmpList)
                {
                    WxsObject wxsObject = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == key);

                    if (wxsObject == null)
                    {
                        flag = "false_notExist";//数据库中不存在该id表示的记录
                        continue;
                    }
                    
                    // The delete call receives an action that stamps TimeDeleted with the current
                    // time on the matched record.
                    flag = _wxs.DeleteApiReturn<WxsObject>(m => m.Id == key, obj => obj.TimeDeleted = DateTime.Now).ToString();
                }

            }
            return Json(new { flag = flag });
        }
        #endregion

        #region 公众平台管理：设置微信菜单
        /// <summary>
        ///    SetMenu
        /// </summary>
        public ActionResult SetMenu(int id)
        {
            WxsObject info = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == id);

            // CreateMenu is called with no menu data before the view is rendered, after the
            // service is switched to this account.
            m_MenuServices.SetMenu(info.Gzh);
            m_MenuServices.CreateMenu();

            return View();
        }
        /// <summary>
        /// SetMenu
        /// </summary>
        [HttpPost]
        public JsonResult SetMenu(int id, string action, string json)
        {
            WxsObject info = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == id);
            m_MenuServices.SetMenu(info.Gzh);
            // The posted JSON must deserialize to a Menu with a button list, because the loop
            // below reads button without a null check.
            var menuObject = JsonConvert.DeserializeObject<Menu>(json);
            foreach (var menu in menuObject.button)
            {
                // Each key is built as type + "_" + name. A "click" button named "News" gets
                // "click_News"; an unnamed one gets the type, an underscore, the type again and a
                // random number.
                menu.key = menu.type + "_" + (menu.name ?? (menu.type + new Random().Next()));
                if (menu.sub_button != null)
                {
                    foreach (var submenu in menu.sub_button)
                    {
                        submenu.key = submenu.type + "_" + (submenu.name ?? (submenu.type + new Random().Next()));
                    }
                }
            }
            // Null members are omitted so the remote interface does not receive empty fields.
            string menuData = JsonConvert.SerializeObject(menuObject, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });
            WxJsonResult result = new WxJsonResult();
            // "save" sends menuData, and "delete" removes the remote menu and parses its result.
            // Any other action makes no remote call and keeps the default WxJsonResult.
            switch (action)
            {
                case "save":
                    result = m_MenuServices.CreateMenu(menuData); break;
                case "delete":
                    result = m_MenuServices.RemoveMenu().Resultdata.toJsonObject<WxJsonResult>(); break;
                default:
                    break;
            }

            //更新菜单表
            Menu menu_entity = _menuSV.GetModelByComparables<Menu>(m => m.ObjectId == id).FirstOrDefault();

            // Only the button array is stored locally, not the wrapper object. UpdateToInterface
            // rewraps it in {"button": ...} before sending.
            string menu_entityStrData = JsonConvert.SerializeObject(menuObject.button, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore });

            // The local row is written whatever the action and its result, so after "delete" it
            // still holds the posted buttons.
            if (menu_entity == null)
            {

                menu_entity = new Menu();
                menu_entity.ObjectId = id;
                menu_entity.data = menu_entityStrData;

                // New rows go through actionAdd, with an existence check on the same ObjectId and
                // identical data; existing rows are matched by their Id.
                _menuSV.SV_A_Update(menu_entity,
                    actionAdd: ad => _menuSV.Add(ad),
                    preCheckExist: m => m.ObjectId == id && m.data == menu_entity.data);
            }
            else
            {
                menu_entity.data = menu_entityStrData;

                _menuSV.SV_A_Update(menu_entity,
                
                    preCheckExist: m => m.Id == menu_entity.Id);
            }    

            // On failure the message is the raw Resultdata of the remote reply instead of the
            // action-success text.
            return Json(new { flag = result.IsSuccess, message = result.IsSuccess ? action + "菜单操作成功！" : result.Resultdata.ToString() });
        }



        /// <summary>
        /// Reads the live menu from the remote interface, saves its buttons locally the same way
        /// SetMenu does, and returns them with a fresh access token.
        /// </summary>
        public JsonResult LookMenu(int id) {
            WxsObject info = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == id);
            m_MenuServices.SetMenu(info.Gzh);
            WxJsonResult result = m_MenuServices.GetMenu().Resultdata.toJsonObject<WxJsonResult>();


            //更新菜单表
            Menu menu_entity = _menuSV.GetModelByComparables<Menu>(m => m.ObjectId == id).FirstOrDefault();

            // The reply is read as Resultdata, then its data object, then its "button" member,
            // using the JSON text form of that member.
            string menu_entityStrData = ((JsonObject)((JsonObject)result.Resultdata).data)["button"].ToString();

            if (menu_entity == null)
            {

                menu_entity = new Menu();
                menu_entity.ObjectId = id;
                menu_entity.data = menu_entityStrData;

                _menuSV.SV_A_Update(menu_entity,
                    actionAdd: ad => _menuSV.Add(ad),
                    preCheckExist: m => m.ObjectId == id && m.data == menu_entity.data);
            }
            else
            {
                menu_entity.data = menu_entityStrData;

                _menuSV.SV_A_Update(menu_entity,

                    preCheckExist: m => m.Id == menu_entity.Id);
            }


            // SendRequest is called a second time to supply the token alongside the menu data.
            return Json(new { menuData = result.Resultdata.toDEJson(), AccessToken = m_MenuServices.SendRequest().NullToDef()["access_token"] });
        }


        #endregion
        #region 更新到本地
        /// <summary>
        /// 更新到本地
        /// </summary>
        /// <returns></returns>
        public JsonResult UpdateToLocal(int id) {
            string flag = "false_edit";
            WxsObject info = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == id);

          
            m_MenuServices.SetMenu(info.Gzh);
           // The same nested read as LookMenu, but the button member is serialized with
           // JsonConvert before it is stored.
           var data= (JsonObject)((JsonObject)m_MenuServices.GetMenu().Resultdata.toJsonObject<WxJsonResult>().Resultdata).data;

            string menu_entityStrData = JsonConvert.SerializeObject(data["button"]);

            //更新菜单表
            Menu menu_entity = _menuSV.GetModelByComparables<Menu>(m => m.ObjectId == id).FirstOrDefault();

            if (menu_entity == null)
            {

                menu_entity = new Menu();
                menu_entity.ObjectId = id;
                menu_entity.data = menu_entityStrData;

                _menuSV.SV_A_Update(menu_entity,
                    actionAdd: ad => _menuSV.Add(ad),
                    preCheckExist: m => m.ObjectId == id && m.data == menu_entity.data);
            }
            else
            {
                menu_entity.data = menu_entityStrData;

                _menuSV.SV_A_Update(menu_entity,

                    preCheckExist: m => m.Id == menu_entity.Id);
            }

            // The flag is set to "true_update" once the local save call returns, whatever the
            // remote reply contained.
            flag = "true_update";
            return Json(new { flag = flag });
        }
        #endregion

        #region 更新到公众平台
        /// <summary>
        /// 更新到公众平台
        /// </summary>
        /// <returns></returns>
        public JsonResult UpdateToInterface(int id) {
            string flag = "false_UpdateToInterface";
            WxsObject info = _wxs.GetModelOrderBy<WxsObject>(m => m.Id == id);

            m_MenuServices.SetMenu(info.Gzh);

            WxJsonResult result = new WxJsonResult();

            //更新菜单表
            Menu menu_entity = _menuSV.GetModelByComparables<Menu>(m => m.ObjectId == id).FirstOrDefault();
            // With no local row nothing is sent, and the default result decides the flag.
            if (menu_entity != null)
            {
                // The stored button array is wrapped back into a Menu object, the reverse of how
                // SetMenu saved it.
                var menuObject = JsonConvert.DeserializeObject<Menu>("{\"button\":" + menu_entity.data + "}");
                foreach (var menu in menuObject.button)
                {
                    // Keys are rebuilt with the same type-and-name rule as SetMenu, so the
                    // uploaded menu matches the posted form.
                    menu.key = menu.type + "_" + (menu.name ?? (menu.type + new Random().Next()));
                    if (menu.sub_button != null)
                    {
                        foreach (var submenu in menu.sub_button)
                        {
                            submenu.key = submenu.type + "_" + (submenu.name ?? (submenu.type + new Random().Next()));
                        }
                    }
                }

                result = m_MenuServices.CreateMenu(JsonConvert.SerializeObject(menuObject, new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore }));
            }

            if (result.IsSuccess) flag = "true_UpdateToInterface";
            // The message reports success, "本地没有菜单" when there is no local row, or otherwise the
            // parsed remote Resultdata.
            return Json(new { flag = flag,Message=result.IsSuccess?"更新成功":menu_entity == null ? "本地没有菜单" : result.Resultdata.toJsonObject<WxJsonResult>().Resultdata });
        }
        #endregion
    }
}
