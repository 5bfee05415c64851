/*
 * Drives every screen of the Admin area through one signed-in admin client. Each test creates rows
 * whose names carry a random tag, then reads them back from the pages to find their ids. It then
 * changes, deletes and re-deletes them, checking the refusal text each time. Some tests read
 * counts straight from the database through Query. Others sign in on fresh clients so that wrong
 * passwords or a second user never disturb the shared admin session.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    /// <summary>The Admin area (F1–F16) at /Admin/{controller}/{action}, signed in through its own Login as the seeded admin.</summary>
    [Collection("SignIn")]
    public class AdminTests : IDisposable
    {
        const string A = "/Admin/";
        /// <summary>
        /// Admin actions answer with a capitalised "Success", unlike the content screens.
        /// </summary>
        const string Ok = "\"Success\":true";
        readonly HttpClient admin = Site.Client();
        /// <summary>
        /// The first eight hex digits of a new GUID. Appending them to names keeps each test's rows
        /// distinct and lets filters find only its own rows.
        /// </summary>
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// xUnit creates a new instance for each test, so every test starts with a freshly
        /// signed-in admin client.
        /// </summary>
        public AdminTests() { Assert.Contains("\"OK\":true", Login(admin, "admin", "admin123")); }
        public void Dispose() { admin.Dispose(); }

        /// <summary>
        /// Static so that it can sign in on any client, including throwaway ones.
        /// </summary>
        static string Login(HttpClient client, string user, string password) { return SignIn.Post(client, A + "Home/Login", "UserName", user, "Password", password); }
        string Get(string url) { return admin.GetStringAsync(url).Result; }
        string Post(string url, params string[] nv) { return SignIn.Post(admin, url, nv); }

        /// <summary>
        /// Finds a row's id in a listing page by the text shown in that row.
        /// </summary>
        static string IdOf(string page, string text) { return SystemTests.IdOf(page, text); }

        [Fact]
        public void Home_SignsIn_ShowsTheFrameAndTools_AndSignsOut()
        {
            Assert.Contains("<h1>主系统</h1>", Get(A + "Home/Index"));
            Assert.Contains("登录", Get(A + "Home/Login"));
            // Failed logins go through fresh clients so the shared admin session is left alone.
            Assert.Contains("用户名或密码错误", Login(Site.Client(), "admin", "wrong"));
            Assert.Contains("用户名或密码错误", Login(Site.Client(), "nosuch" + tag, "x"));
            Assert.Contains("admin", Get(A + "Home/Master"));
            // The digit after Data must be 1 to 9, so at least one user must be counted as signed
            // in.
            Assert.Matches("\"Successed\":true,\"Data\":[1-9]", Get(A + "Home/LoginedCount"));
            Assert.Contains("\"account\":\"admin\"", Get(A + "Home/GetRegCode"));
            Assert.Equal("image/png", admin.GetAsync(A + "Home/GetValidateCode?key=k").Result.Content.Headers.ContentType.MediaType);
            // A quote in the token must come back escaped inside the rendered attribute.
            Assert.Contains("token=\"a\\\"b\"", Get(A + "Home/ModifyPassword?token=" + Uri.EscapeDataString("a\"b")));
            Assert.Contains("删除系统的日志", Get(A + "Home/DeleteLogs?token=t"));
            Assert.Contains("后台使用手册", Get(A + "Home/Download?token=t&file=manual.txt"));
            // The wrong original password is refused before the confirmation is compared. In both
            // cases the password stays admin123.
            Assert.Contains("原始密码错误", Post(A + "Home/ChangePassword", "password", "wrong", "newPassword", "n", "reNewPassword", "n"));
            Assert.Contains("新密码确认错误", Post(A + "Home/ChangePassword", "password", "admin123", "newPassword", "n", "reNewPassword", "m"));
            // A client that does not follow redirects, so the 302 from LogOff and its target can
            // be inspected.
            using (var noRedirect = Site.Client(false))
            {
                Login(noRedirect, "admin", "admin123");
                var off = noRedirect.GetAsync(A + "Home/LogOff").Result;
                Assert.Equal(HttpStatusCode.Redirect, off.StatusCode);
                Assert.EndsWith("/Admin/Home/Login", off.Headers.Location.ToString());
                Assert.Equal(HttpStatusCode.Redirect, noRedirect.GetAsync(A + "MisLog/Index").Result.StatusCode);
            }
        }

        [Fact]
        public void Home_LocksAnAccountAfterFiveWrongPasswords()
        {
            // The user is created through the initial Manage screen, then attacked with wrong
            // passwords from fresh clients.
            Assert.Contains("\"success\":true", SignIn.Post(admin, "/initial/Manage/Views/MisUser/Add", "UserName", "l" + tag, "Password", "p" + tag, "NickName", "L", "UserType", "0", "IsEnabled", "true"));
            for (int i = 0; i < 5; i++) Assert.Contains("用户名或密码错误", Login(Site.Client(), "l" + tag, "wrong"));
            // The sixth attempt fails even with the right password, which proves the lock rather
            // than a bad password.
            Assert.Contains("密码错误次数过多", Login(Site.Client(), "l" + tag, "p" + tag));
        }

        [Fact]
        public void LogAndMaintainScreens_ShowTheSignInRowsAndTheGivenModel()
        {
            // The log is filtered by operator. The admin's sign-ins appear, while an operator name
            // that does not exist shows none.
            Assert.Contains("登录成功", Get(A + "MisLog/Index?Oper=admin"));
            Assert.DoesNotContain("登录成功", Get(A + "MisLog/Index?Oper=nosuch" + tag));
            // The maintain screen echoes the ModuleType from the query string into its form.
            Assert.Contains("value=\"m" + tag + "\"", Get(A + "MisMaintain/Index?ModuleType=m" + tag));
        }

        /// <summary>Posts the Update page's form back with one field changed.</summary>
        string PostUpdate(string controller, string id, string field, string value)
        {
            // Collects the Update page's name and value pairs in order and posts them back. Values
            // are HTML-decoded because they were encoded in the markup. Only inputs written as
            // name="…" value="…" in that order are picked up. For example, a field rendered as
            // name="Name" value="a&amp;b" is posted as a&b, unless it is the field being changed.
            var nv = new System.Collections.Generic.List<string>();
            foreach (Match f in Regex.Matches(Get(A + controller + "/Update/" + id), "name=\"(\\w+)\" value=\"([^\"]*)\""))
            { nv.Add(f.Groups[1].Value); nv.Add(f.Groups[1].Value == field ? value : WebUtility.HtmlDecode(f.Groups[2].Value)); }
            return Post(A + controller + "/Update", nv.ToArray());
        }

        /// <summary>Adds a row, changes one field through the Update form, deletes it; a second delete is refused.</summary>
        void AddUpdateDelete(string controller, string name, string field, params string[] add)
        {
            // Add must succeed, and the new row is then located in Index by its name.
            Assert.Contains(Ok, Post(A + controller + "/Add", add));
            string id = IdOf(Get(A + controller + "/Index"), name);
            Assert.Contains(Ok, PostUpdate(controller, id, field, "v" + tag));
            Assert.Contains("v" + tag, Get(A + controller + "/Index"));
            // A GET to Delete gets 404, so deletion is expected only by post.
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(A + controller + "/Delete/" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(A + controller + "/Delete", "id", id));
            // After the delete, both a second delete and an update of the same id get the
            // not-found message.
            Assert.Contains("记录不存在", Post(A + controller + "/Delete", "id", id));
            Assert.Contains("记录不存在", Post(A + controller + "/Update", "ID", id, "Name", "x"));
        }

        [Fact]
        public void MenuShortcuts_AddUpdateDelete_AndRefuseAMissingOne()
        {
            // The first two strings name the row and the field to change. The remaining strings
            // are the Add form's name and value pairs.
            AddUpdateDelete("MisMenuShortcut", "s" + tag, "Name", "Name", "s" + tag, "MenuUrl", "/x", "IsEnabled", "true");
        }

        [Fact]
        public void Projects_AddUpdateDelete_AndTheCurrentProjectsConfig()
        {
            AddUpdateDelete("MisProject", "p" + tag, "Version", "Name", "p" + tag, "Version", "1.0", "IsEnabled", "true");
            // SelfConfig lists project 1. A value saved there as JSON then shows up on the
            // MisConfig screen.
            Assert.Contains("<p>1 主系统", Get(A + "MisProject/SelfConfig"));
            Assert.Contains("\"success\":true", Post(A + "MisProject/SelfConfig", "json", "{\"Name\":\"SysLogoUrl\",\"Value\":\"l" + tag + "\"}"));
            Assert.Contains("value=\"l" + tag + "\"", Get(A + "MisConfig/Index"));
            // a manager below the system admin, granted the page, is refused the configuration
            Assert.Contains(Ok, Post(A + "MisRights/Add", "Name", "c" + tag, "Flag", "c" + tag, "MenuID", "0", "Type", "1"));
            string right = IdOf(Get(A + "MisRights/Index?menuId=0"), "c" + tag);
            Assert.Contains(Ok, Post(A + "MisRights/AddPage", "RightsID", right, "AreaName", "basic", "ControllerName", "MisProject", "ActionName", "SelfConfig", "HttpMethod", "post", "Flag", "c" + tag, "Name", "C"));
            Assert.Contains(Ok, Post(A + "MisRole/Add", "Name", "c" + tag, "Flag", "c" + tag, "IsEnabled", "true"));
            string role = IdOf(Get(A + "MisRole/Index?Name=c" + tag), "c" + tag);
            Assert.Contains("角色授权成功", Post(A + "MisRole/Rights", "ID", role, "RightsID", right));
            Assert.Contains(Ok, Post(A + "MisUser/Add", "UserName", "c" + tag, "Password", "p" + tag, "IsEnabled", "true"));
            Assert.Contains("设置用户角色成功", Post(A + "MisUserRole/Update", "id", IdOf(Get(A + "MisUser/Index"), "c" + tag), "idList", role));
            using (var manager = Site.Client())
            {
                // The manager signs in on its own client, so the admin client stays signed in as
                // admin.
                Assert.Contains("\"OK\":true", Login(manager, "c" + tag, "p" + tag));
                Assert.Contains("当前用户无此操作权限", SignIn.Post(manager, A + "MisProject/SelfConfig", "json", "{\"Name\":\"SysLogoUrl\",\"Value\":\"m" + tag + "\"}"));
            }
        }

        [Fact]
        public void Menus_AddUpdateSoftDelete_AndRefuseAMissingParent()
        {
            // A missing parent is refused both when posting the form and when opening the Add page
            // with that id.
            Assert.Contains("上级菜单不存在", Post(A + "MisMenu/Add", "Name", "x" + tag, "ParentID", "999999"));
            Assert.Contains("上级菜单不存在", admin.GetAsync(A + "MisMenu/Add?id=999999").Result.Content.ReadAsStringAsync().Result);
            Assert.Contains("上级:系统管理", Get(A + "MisMenu/Add?id=1"));
            Assert.Contains(Ok, Post(A + "MisMenu/Add", "Name", "m" + tag, "ParentID", "1", "Sort", "9", "IsEnabled", "true"));
            // Reads the id from the JSON list. The capture takes the digits after ID that lie in
            // the same object as the tagged name, because [^}]* cannot cross into the next object.
            var id = Regex.Match(Get(A + "MisMenu/IndexAjax"), "ID\\W+(\\d+),[^}]*m" + tag).Groups[1].Value;
            Assert.Contains(Ok, PostUpdate("MisMenu", id, "Name", "n" + tag));
            Assert.Contains("n" + tag, Get(A + "MisMenu/Index"));
            Assert.Contains("n" + tag, Get(A + "MisMenu/GetMenuRights?startWithName=n" + tag));
            Assert.Contains(Ok, Post(A + "MisMenu/Delete", "id", id));
            // After delete, the menu no longer appears in the list.
            Assert.DoesNotContain("n" + tag, Get(A + "MisMenu/IndexAjax"));
        }

        /// <summary>
        /// Reads single values straight from the database through SystemTests.
        /// </summary>
        static string Query(string sql) { return SystemTests.Query(sql); }

        [Fact]
        public void Rights_AddUpdateDelete_WithPages_AndTheirRefusals()
        {
            const string R = A + "MisRights/";
            Assert.Contains(Ok, Post(R + "Add", "Name", "r" + tag, "Flag", "r" + tag, "MenuID", "0", "Type", "0"));
            // A Flag already in use is refused even under a different Name.
            Assert.Contains("已被占用", Post(R + "Add", "Name", "x", "Flag", "r" + tag, "MenuID", "0"));
            string id = IdOf(Get(R + "Index?menuId=0"), "r" + tag);
            // Adding a right also writes one mis_roleextend row for role 1 whose MenuID is the new
            // right's id.
            Assert.Equal("1", Query("SELECT COUNT(*) FROM mis_roleextend WHERE RoleID = 1 AND MenuID = " + id));
            Assert.Contains(Ok, Post(R + "Add", "Name", "c" + tag, "Flag", "c" + tag, "MenuID", id, "Type", "1"));
            // A right with a child cannot be deleted.
            Assert.Contains("请先删除子菜单", Post(R + "Delete", "id", id));
            string child = IdOf(Get(R + "Index?menuId=" + id), "c" + tag);
            Assert.Contains(Ok, Post(R + "Update", "ID", child, "ProjectID", "1", "MenuID", id, "Name", "v" + tag, "Flag", "c" + tag, "Type", "1"));
            Assert.Contains("v" + tag, Get(R + "Index?menuId=" + id));
            Assert.Contains(Ok, Post(R + "AddPage", "RightsID", child, "ControllerName", "C", "ActionName", "A", "HttpMethod", "GET", "Flag", "p" + tag, "Name", "P"));
            Assert.Contains("已被占用", Post(R + "AddPage", "RightsID", child, "ControllerName", "C", "ActionName", "A", "Flag", "p" + tag));
            // The page's id is read from the database.
            string page = Query("SELECT ID FROM mis_rights_page WHERE Flag = 'p" + tag + "'");
            Assert.Contains(Ok, Post(R + "UpdatePage", "ID", page, "Flag", "p" + tag, "Name", "Q"));
            Assert.Equal("Q", Query("SELECT Name FROM mis_rights_page WHERE ID = " + page));
            // Order matters here: the child right is refused while it still has a page. Once the
            // page is gone, the child and then the parent can be deleted. Repeating a delete or
            // update on a removed id gets the no-access reply.
            Assert.Contains("请先删除菜单下的页面", Post(R + "Delete", "id", child));
            Assert.Contains(Ok, Post(R + "DeletePage", "pageID", page));
            Assert.Contains("无权访问", Post(R + "DeletePage", "pageID", page));
            Assert.Contains("删除功能成功", Post(R + "Delete", "id", child));
            Assert.Contains("删除功能成功", Post(R + "Delete", "id", id));
            Assert.Contains("无权访问", Post(R + "Delete", "id", id));
            Assert.Contains("无权访问", Post(R + "Update", "ID", id, "Name", "x"));
        }

        [Fact]
        public void Roles_AddUpdateDelete_RightsReplaceGrants_AndExtendSetsFlags()
        {
            const string R = A + "MisRole/";
            Assert.Contains(Ok, Post(R + "Add", "Name", "o" + tag, "Flag", "o" + tag, "IsEnabled", "true"));
            Assert.Contains("已被占用", Post(R + "Add", "Name", "x", "Flag", "o" + tag));
            string id = IdOf(Get(R + "Index?Name=o" + tag), "o" + tag);
            Assert.DoesNotContain("o" + tag, Get(R + "Index?Name=nosuch" + tag));
            Assert.Contains("SystemAdmin", Get(R + "Update/" + id));
            Assert.Contains(Ok, PostUpdate("MisRole", id, "Name", "v" + tag));
            Assert.Contains("v" + tag, Get(R + "Index"));
            // Flag SysAdmin is already held by the seeded role.
            Assert.Contains("已被占用", Post(R + "Update", "ID", id, "Flag", "SysAdmin"));
            Assert.Contains("系统管理", Get(R + "Rights?roleId=" + id));
            // Grants right 1 together with data rights for TenantID 1 and 2, ProjectID 1, and
            // ExampleID 1 and 2. Combining them gives 2 × 1 × 2 = 4 rows in mis_datarights, which
            // the next check expects.
            Assert.Contains("角色授权成功", Post(R + "Rights", "ID", id, "RightsID", "1", "TenantID", "1", "TenantID", "2", "ProjectID", "1", "ExampleID", "1", "ExampleID", "2"));
            Assert.Contains("checked", Get(R + "Rights?roleId=" + id));
            Assert.Equal("4", Query("SELECT COUNT(*) FROM mis_datarights WHERE RoleID = " + id));
            var shown = new System.Collections.Generic.List<string> { "ID", id };
            // Gathers every checked input from the rendered Rights page to post it back unchanged.
            foreach (Match m in Regex.Matches(Get(R + "Rights?roleId=" + id), "name=\"(\\w+)\" value=\"(\\d+)\" checked")) shown.AddRange(new[] { m.Groups[1].Value, m.Groups[2].Value });
            Assert.Contains(Ok, Post(R + "Rights", shown.ToArray())); // as rendered: the listed grants stay, no empty (0) one is added
            // Joins the row count and the smallest TenantID × ProjectID × ExampleID. "1 1" means a
            // single row remains, and its product of 1 rules out a zero id in any column.
            Assert.Equal("1 1", Query("SELECT CONCAT(COUNT(*), ' ', MIN(TenantID * ProjectID * ExampleID)) FROM mis_datarights WHERE RoleID = " + id));
            // A post with no RightsID clears the role's data rights and role rights together.
            Assert.Contains(Ok, Post(R + "Rights", "ID", id, "TenantID", "1"));
            Assert.Equal("0", Query("SELECT COUNT(*) FROM mis_datarights WHERE RoleID = " + id));
            Assert.Equal("0", Query("SELECT COUNT(*) FROM mis_rolerights WHERE RoleID = " + id));
            // Sets only Add and View for menu 1. The rendered row shows those two as True and the
            // other four flags as False.
            Assert.Contains(Ok, Post(R + "Extend", "json", "{\"RoleID\":" + id + ",\"MisRoleExtendList\":[{\"MenuID\":1,\"Add\":true,\"View\":true}]}"));
            Assert.Contains("<td>1</td><td>True</td><td>False</td><td>False</td><td>False</td><td>False</td><td>True</td>", Get(R + "Extend/" + id));
            // A menu id that does not exist is refused, and the message names the id.
            Assert.Contains("菜单未找到999999", Post(R + "Extend", "json", "{\"RoleID\":" + id + ",\"MisRoleExtendList\":[{\"MenuID\":999999}]}"));
            // A GET to Delete gets 404. The post deletes the role, and a second post is refused.
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(R + "Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(R + "Delete", "idList", id));
            Assert.Contains("无权访问", Post(R + "Delete", "idList", id));
        }

        [Fact]
        public void Users_AddUpdateDelete_TheirRoles_AndTheRefusals()
        {
            const string U = A + "MisUser/";
            Assert.Contains(Ok, Post(U + "Add", "UserName", "u" + tag, "Password", "p" + tag, "NickName", "N", "IsEnabled", "true"));
            Assert.Contains("用户名已存在", Post(U + "Add", "UserName", "u" + tag, "Password", "x"));
            string id = IdOf(Get(U + "Index"), "u" + tag);
            Assert.Contains(Ok, PostUpdate("MisUser", id, "NickName", "v" + tag));
            Assert.Contains("v" + tag, Get(U + "Index?UserID=" + id));
            Assert.DoesNotContain("v" + tag, Get(U + "Index?UserID=1"));
            // An empty Password on update keeps the old one, which is why signing in with the
            // original password still works afterwards.
            Assert.Contains(Ok, Post(U + "Update", "ID", id, "UserName", "u" + tag, "Password", "", "NickName", "w" + tag, "IsEnabled", "true"));
            Assert.Contains("\"OK\":true", Login(Site.Client(), "u" + tag, "p" + tag));
            Assert.Contains("用户名已存在", Post(U + "Update", "ID", id, "UserName", "admin"));
            // Updating an id that does not exist is refused.
            Assert.Contains("记录不存在", Post(U + "Update", "ID", "999999", "UserName", "n" + tag));
            Assert.Contains("设置用户角色成功", Post(A + "MisUserRole/Update", "id", id, "idList", "1"));
            // Role 1 is listed as already held by the user.
            Assert.Contains("1 SysAdmin (已有)", Get(U + "UserRoles/" + id));
            // Giving the user an unknown role is refused. An empty idList then removes every role,
            // leaving no mis_userrole rows.
            Assert.Contains("无权访问", Post(A + "MisUserRole/Update", "id", id, "idList", "999999"));
            Assert.Contains(Ok, Post(A + "MisUserRole/Update", "id", id, "idList", ""));
            Assert.Equal("0", Query("SELECT COUNT(*) FROM mis_userrole WHERE UserID = " + id));
            // A list that includes user 1, the signed-in admin, is refused as a whole. The new
            // user alone can then be deleted.
            Assert.Contains("不能删除自己", Post(U + "Delete", "idList", "1," + id));
            Assert.Contains("删除用户成功", Post(U + "Delete", "idList", id));
            // A second delete of the same user fails.
            Assert.Contains("\"Success\":false", Post(U + "Delete", "idList", id));
            Assert.DoesNotContain("w" + tag, Get(U + "Index"));
        }

        [Fact]
        public void Settings_ListTheProjectsRows_ModifySavesOne_AndRefusesAnUnknownName()
        {
            Assert.Contains("IsUseLoginCaptcha", Get(A + "MisConfig/Index"));
            Assert.Contains("\"success\":true", Post(A + "MisConfig/Modify", "Name", "SysCloseCause", "Value", "c" + tag));
            Assert.Contains("value=\"c" + tag + "\"", Get(A + "MisConfig/Index"));
            // Only names that already exist as settings can be modified.
            Assert.Contains("记录不存在", Post(A + "MisConfig/Modify", "Name", "No" + tag, "Value", "x"));
        }

        [Fact]
        public void Organizes_AddUpdateDelete_AsATree_AndAUsersOrganizes()
        {
            const string O = A + "MisOrganize/";
            // A missing parent organization is refused.
            Assert.Contains("上级组织机构不存在", Post(O + "Add", "Name", "x", "ParentId", "999999"));
            // The Add form starts with ExampleId 1.
            Assert.Contains("name=\"ExampleId\" value=\"1\"", Get(O + "Add"));
            Assert.Contains(Ok, Post(O + "Add", "Name", "g" + tag, "ParentId", "1", "ExampleId", "1"));
            // Picks the id of the new organization, listed after the root entry with ParentId 1
            // and the tagged name.
            string id = Regex.Match(Get(O + "Index"), "总部.*ID\\W+(\\d+)\\W+ParentId\\W+1\\W+Name\\W+g" + tag).Groups[1].Value;
            Assert.Contains(Ok, PostUpdate("MisOrganize", id, "Name", "v" + tag));
            Assert.Contains("v" + tag, Get(O + "GetOrganizeList?exampleId=1&tenantId=0"));
            // Organization 1 has children, so it cannot be deleted.
            Assert.Contains("请先删除下级组织机构", Post(O + "Delete", "idList", "1"));
            // Links the new organization to user 1. The user's page then lists it as already held.
            Assert.Contains("设置用户组织机构成功", Post(A + "MisUserOrganize/Update", "id", "1", "idList", id));
            Assert.Contains(id + " v" + tag + " (已有)", Get(A + "MisUser/UserOrganizes/1"));
            // An unknown organization id is refused, and the message names it.
            Assert.Contains("组织机构ID[999999]不存在", Post(A + "MisUserOrganize/Update", "id", "1", "idList", "999999"));
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(O + "Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(O + "Delete", "idList", id));
            // Deleting an organization also removes every user link to it.
            Assert.Equal("0", Query("SELECT COUNT(*) FROM mis_userorganize WHERE OrganizeID = " + id));
            Assert.Contains("记录不存在", Post(O + "Delete", "idList", id));
            Assert.Contains("记录不存在", Post(O + "Update", "ID", id, "Name", "x"));
        }

        [Fact]
        public void Tasks_ListByFilters_AddUpdateOpenCloseDelete()
        {
            const string T = A + "MisTask/";
            // A Url-type task with a schedule expression and an order.
            Assert.Contains(Ok, Post(T + "Add", "Name", "t" + tag, "Type", "Url", "Value", "/t", "Express", "0 * * * * ?", "OrderID", "9"));
            string id = IdOf(Get(T + "Index?Name=t" + tag + "&Type=Url"), "t" + tag);
            // The Type filter excludes the task when it does not match.
            Assert.DoesNotContain("<td>t" + tag, Get(T + "Index?Name=t" + tag + "&Type=Procedure"));
            // The Update form offers the type choices, including Procedure as 1.
            Assert.Contains("1=Procedure", Get(T + "Update/" + id));
            Assert.Contains(Ok, PostUpdate("MisTask", id, "Remark", "v" + tag));
            Assert.Contains("v" + tag, Get(T + "Index?Name=t" + tag));
            // Open sets Status to 1, and Close sets it back to 0.
            Assert.Contains(Ok, Post(T + "Open", "idList", id));
            Assert.Equal("1", Query("SELECT Status FROM mis_task WHERE ID = " + id));
            Assert.Contains(Ok, Post(T + "Close", "idList", id));
            Assert.Equal("0", Query("SELECT Status FROM mis_task WHERE ID = " + id));
            Assert.Contains(Ok, Post(T + "Delete", "idList", id));
            Assert.Contains("记录不存在", Post(T + "Delete", "idList", id));
            // Once the task is deleted, delete, open and update are all refused.
            Assert.Contains("记录不存在", Post(T + "Open", "idList", id));
            Assert.Contains("记录不存在", Post(T + "Update", "ID", id, "Name", "x"));
        }

        [Fact]
        public void Tenants_AddUpdateDelete_AndRefuseAMissingOne()
        {
            // Adds a tenant under project 1 and example 1.
            Assert.Contains(Ok, Post(A + "MisTenant/Add", "Name", "n" + tag, "ProjectID", "1", "ExampleID", "1", "IsEnabled", "true"));
            string id = IdOf(Get(A + "MisTenant/Index"), "n" + tag);
            Assert.Contains(Ok, PostUpdate("MisTenant", id, "Remark", "v" + tag));
            Assert.Contains("v" + tag, Get(A + "MisTenant/Index"));
            Assert.Contains(Ok, Post(A + "MisTenant/Delete", "idList", id));
            Assert.Contains("记录不存在", Post(A + "MisTenant/Delete", "idList", id));
            Assert.Contains("记录不存在", Post(A + "MisTenant/Update", "ID", id, "Name", "x"));
        }

        [Fact]
        public void ProjectEnvironments_AddUpdateDelete_AndPushDataToThePlatform()
        {
            const string E = A + "MisProjectExample/";
            Assert.Contains(Ok, Post(E + "Add", "Name", "e" + tag, "ObjFlag", "f" + tag, "APIPublic", "pk-standin-0002", "OrderID", "2"));
            string id = IdOf(Get(E + "Index"), "e" + tag);
            // Sets the row's ExampleID to its own id, so PushData for that example finds exactly
            // one item to send.
            Assert.Contains(Ok, PostUpdate("MisProjectExample", id, "ExampleID", id));
            Assert.Contains("推送条数:1", Post(E + "PushData", "projectId", "1", "exampleId", id));
            Assert.Contains(Ok, PostUpdate("MisProjectExample", id, "APIPublic", "pk-unknown"));
            // With an unregistered key, PushData reports the platform's own error text.
            Assert.Contains("数据推送失败:api key not registered", Post(E + "PushData", "projectId", "1", "exampleId", id));
            Assert.Contains(Ok, PostUpdate("MisProjectExample", id, "State", "Disabled"));
            // Once the row's State is Disabled, nothing is left to push.
            Assert.Contains("不存在可推送的数据项", Post(E + "PushData", "projectId", "1", "exampleId", id));
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(E + "Delete/" + id).Result.StatusCode);
            // The Delete reply carries its own success message. A second delete reports failure.
            Assert.Contains("\"Success\":true,\"Message\":\"删除项目环境成功", Post(E + "Delete", "id", id));
            Assert.Contains("\"Success\":false", Post(E + "Delete", "id", id));
            Assert.Contains("记录不存在", Post(E + "Update", "ID", id, "Name", "x"));
        }
    }
}
