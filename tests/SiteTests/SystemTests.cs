/*
 * Drives the system management screens over HTTP as the seeded admin: users, roles, rights and
 * their pages, menus, shortcuts, projects, online users, settings and the log screens. Each change
 * is checked by reading back a list page or the database. Tests find created rows with IdOf,
 * resubmit rendered forms with Rendered, build restricted users with UserHolding, and read or set
 * columns directly with Query, and DmsTests reuses IdOf, Rendered and Query. Tagged names keep
 * each test's rows apart, and a test that changes the admin password restores it in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using MySqlConnector;
using Xunit;

namespace SiteTests
{
    /// <summary>The system management screens (B1–B9) under /initial/Manage/Views/, signed in as the seeded admin.</summary>
    [Collection("SignIn")]
    public class SystemTests : IDisposable
    {
        /// <summary>
        /// The prefix of the Manage screens; URLs built on it are absolute paths.
        /// </summary>
        const string V = "/initial/Manage/Views/";
        readonly HttpClient admin = Site.Client();
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public SystemTests() { SignIn.As(admin, "admin", "admin123"); }
        public void Dispose() { admin.Dispose(); }

        string Get(string url) { return admin.GetStringAsync(url).Result; }
        string Post(string url, params string[] nv) { return SignIn.Post(admin, url, nv); }

        /// <summary>The ID in the first table row (&lt;tr&gt;&lt;td&gt;ID&lt;/td&gt;...) that holds the text.</summary>
        internal static string IdOf(string page, string text)
        {
            // The tempered token (?:(?!</tr>).)* stops at the end of a row, so the ID and the text
            // come from the same row, and Singleline lets the match cross line breaks. For
            // "<tr><td>12</td><td>u1a2b3c4d</td></tr>" and the text "u1a2b3c4d", the result is
            // "12". The text is escaped, and it can also match inside a longer cell.
            var m = Regex.Match(page, "<tr><td>(\\d+)</td>(?:(?!</tr>).)*" + Regex.Escape(text), RegexOptions.Singleline);
            // A text that is not listed fails the test with a message naming it.
            Assert.True(m.Success, text + " not listed");
            return m.Groups[1].Value;
        }

        /// <summary>
        /// The Manage screens answer JSON with a success member.
        /// </summary>
        const string Ok = "\"success\":true";

        /// <summary>A new client signed in as a new user whose new role holds the rights (MisRole Rights) given by ID.</summary>
        HttpClient UserHolding(string name, params string[] rights)
        {
            // Flag and Name are both set to the given name, which is then used to find the role in
            // the list.
            Assert.Contains(Ok, Post(V + "MisRole/Add", "Flag", name, "Name", name, "DataAuth", "0"));
            string role = IdOf(Get(V + "MisRole/Index?Name=" + name), name);
            var grant = new List<string> { "Role.ID", role };
            // Each right becomes a MenuList[i].MenuID field; with no rights given, only Role.ID is
            // posted.
            for (int i = 0; i < rights.Length; i++) grant.AddRange(new[] { "MenuList[" + i + "].MenuID", rights[i] });
            Assert.Contains(Ok, Post(V + "MisRole/Rights", grant.ToArray()));
            // The user's password is "p" plus the test's tag, not one built from the name.
            Assert.Contains(Ok, Post(V + "MisUser/Add", "UserName", name, "Password", "p" + tag, "UserType", "3", "IsEnabled", "true"));
            // Makes the new role the only entry in the user's idList.
            Assert.Contains(Ok, Post(V + "MisUserRole/Update", "id", IdOf(Get(V + "MisUser/Index?UserName=" + name), name), "idList", role));
            var client = Site.Client();
            // Signing in also turns the captcha off; the caller must dispose the returned client.
            Assert.Contains(Ok, SignIn.As(client, name, "p" + tag));
            return client;
        }

        /// <summary>The name/value pairs of the page's first form as rendered, with one field changed.</summary>
        internal static string[] Rendered(string page, string field = null, string value = null)
        {
            var nv = new List<string>();
            // Only the text before the first </form> is searched, and a page without one makes
            // Substring throw. An input matches only when its name is followed directly by its
            // value, and names may hold dots and brackets, as in MenuList[0].MenuID.
            foreach (Match f in Regex.Matches(page.Substring(0, page.IndexOf("</form>")), "name=\"([\\w.\\[\\]]+)\" value=\"([^\"]*)\""))
            {
                nv.Add(f.Groups[1].Value);
                // The named field gets the new value; with field null, every value is kept as
                // rendered.
                nv.Add(f.Groups[1].Value == field ? value : f.Groups[2].Value);
            }
            return nv.ToArray();
        }

        [Fact]
        public void ChangePassword_ChecksOldAndRepeated_AndTheNewPasswordSignsIn()
        {
            // A wrong old password is refused.
            Assert.Contains("原始密码错误", Post(V + "MisUser/ChangePassword", "Password", "wrong", "NewPassword", "n" + tag, "ReNewPassword", "n" + tag));
            // A repeat that differs from the new password is refused.
            Assert.Contains("新密码确认错误", Post(V + "MisUser/ChangePassword", "Password", "admin123", "NewPassword", "n" + tag, "ReNewPassword", "x" + tag));
            try
            {
                Assert.Contains(Ok, Post(V + "MisUser/ChangePassword", "Password", "admin123", "NewPassword", "n" + tag, "ReNewPassword", "n" + tag));
                // A separate client shows that the new password signs in.
                using (var other = Site.Client()) Assert.Contains(Ok, SignIn.As(other, "admin", "n" + tag));
            }
            finally
            {
                // Restores the seeded password that every other test signs in with; the reply is
                // not checked.
                Post(V + "MisUser/ChangePassword", "Password", "n" + tag, "NewPassword", "admin123", "ReNewPassword", "admin123");
            }
        }

        [Fact]
        public void Users_AddUpdateDelete_AndRefuseDeletingOneself()
        {
            Assert.Contains(">admin<", Get(V + "MisUser/Index"));
            Assert.Contains(Ok, Post(V + "MisUser/Add", "UserName", "u" + tag, "Password", "p" + tag, "NickName", "N" + tag, "UserType", "3", "IsEnabled", "true"));
            string id = IdOf(Get(V + "MisUser/Index?UserName=u" + tag), "u" + tag);
            // Sets two columns that the update form does not carry, so the check below can see
            // whether an update overwrites them.
            Query("UPDATE mis_user SET Email = 'e" + tag + "', PwdErrorCount = 2 WHERE ID = " + id);
            // Posts the rendered update form with only NickName changed.
            Assert.Contains(Ok, Post(V + "MisUser/Update", Rendered(Get(V + "MisUser/Update/" + id), "NickName", "M" + tag)));
            Assert.Contains("M" + tag, Get(V + "MisUser/Index?UserName=u" + tag));
            Assert.Equal("e" + tag + " 2", Query("SELECT CONCAT(Email, ' ', PwdErrorCount) FROM mis_user WHERE ID = " + id)); // kept, not on the form
            using (var user = Site.Client()) Assert.Contains(Ok, SignIn.As(user, "u" + tag, "p" + tag)); // the update kept the password
            // An unknown property type is refused.
            Assert.Contains("无该类别", Get(V + "MisUser/UpdateProperty/" + id + "?type=nosuch"));
            // User 1 is the signed-in admin, so this delete is refused as deleting oneself.
            Assert.Contains("不能删除自己", Post(V + "MisUser/Delete", "idList", "1"));
            Assert.Contains(Ok, Post(V + "MisUser/Delete", "idList", id));
            Assert.DoesNotContain("u" + tag, Get(V + "MisUser/Index"));
        }

        [Fact]
        public void Roles_AddUpdateDelete_FilterAndUniqueFlag()
        {
            Assert.Contains(">SysAdmin<", Get(V + "MisRole/Index"));
            Assert.Contains(Ok, Post(V + "MisRole/Add", "Flag", "F" + tag, "Name", "R" + tag, "DataAuth", "0"));
            // A second role with the same Flag is refused as already taken.
            Assert.Contains("已被占用", Post(V + "MisRole/Add", "Flag", "F" + tag, "Name", "X", "DataAuth", "0"));
            string id = IdOf(Get(V + "MisRole/Index?Name=R" + tag), "R" + tag);
            // The name filter leaves the seeded SysAdmin role out of the list.
            Assert.DoesNotContain(">SysAdmin<", Get(V + "MisRole/Index?Name=R" + tag));
            // Changing a role's Flag to one already in use is refused as well.
            Assert.Contains("已被占用", Post(V + "MisRole/Update", "ID", id, "Flag", "SysAdmin", "Name", "R" + tag, "DataAuth", "0"));
            Assert.Contains(Ok, Post(V + "MisRole/Update", "ID", id, "Flag", "F" + tag, "Name", "S" + tag, "DataAuth", "1"));
            Assert.Contains("S" + tag, Get(V + "MisRole/Update/" + id));
            // The rights page of the new role lists the system-management menu.
            string rights = Get(V + "MisRole/Rights?roleID=" + id);
            Assert.Contains("系统管理", rights);
            // Posts the rights form back unchanged.
            Assert.Contains(Ok, Post(V + "MisRole/Rights", Rendered(rights)));
            Assert.Equal("0", Query("SELECT COUNT(*) FROM mis_roleextend WHERE MenuID = 0 AND RoleID = " + id)); // the blank row posts nothing
            // An unknown role ID is refused.
            Assert.Contains("无权访问", Post(V + "MisRole/Delete", "idList", "999999"));
            // A GET to Delete answers 404.
            Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.GetAsync(V + "MisRole/Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(V + "MisRole/Delete", "idList", id));
            Assert.DoesNotContain("S" + tag, Get(V + "MisRole/Index"));
        }

        [Fact]
        public void RoleExtend_SetsTheFlagsOfARoleMenu_AndRefusesAMenuTheRoleLacks()
        {
            Assert.Contains("System", Get(V + "MisRole/Extend/1"));
            // Sets the Add and View flags for menu 1 of role 1.
            Assert.Contains(Ok, Post(V + "MisRole/Extend", "json", "{\"RoleID\":1,\"MisRoleExtendList\":[{\"MenuID\":1,\"Add\":true,\"View\":true}]}"));
            // A menu that the role lacks is refused, and the message carries its ID.
            Assert.Contains("菜单未找到999999", Post(V + "MisRole/Extend", "json", "{\"RoleID\":1,\"MisRoleExtendList\":[{\"MenuID\":999999}]}"));
        }

        [Fact]
        public void Rights_AddUpdateDelete_WithPages_AndTheirRefusals()
        {
            Assert.Contains(">System<", Get(V + "MisRights/Index"));
            // MenuID 0 puts the right at the top level.
            Assert.Contains(Ok, Post(V + "MisRights/Add", "Flag", "F" + tag, "Name", "R" + tag, "MenuID", "0", "Type", "0", "Sort", "9"));
            Assert.Contains("已被占用", Post(V + "MisRights/Add", "Flag", "F" + tag, "Name", "X", "MenuID", "0", "Type", "0"));
            string id = IdOf(Get(V + "MisRights/Index"), "F" + tag);
            // Adds a child right under the new one, marked IsChild.
            Assert.Contains(Ok, Post(V + "MisRights/Add", "Flag", "C" + tag, "Name", "C" + tag, "MenuID", id, "Type", "0", "IsChild", "true"));
            string child = IdOf(Get(V + "MisRights/Index?menuID=" + id), "C" + tag);
            // A right that still has children cannot be deleted.
            Assert.Contains("请先删除子菜单", Post(V + "MisRights/Delete", "id", id));
            Assert.Contains(Ok, Post(V + "MisRights/Update", "ID", child, "ProjectID", "2", "Flag", "C" + tag, "Name", "D" + tag, "MenuID", id, "Type", "0")); // stays in project 1
            Assert.Contains("D" + tag, Get(V + "MisRights/Index?menuID=" + id));
            Assert.Contains(Ok, Post(V + "MisRights/Delete", "id", child));
            // Attaches a page, given by controller, action and HTTP method, to the right.
            Assert.Contains(Ok, Post(V + "MisRights/AddPage", "RightsID", id, "Flag", "P" + tag, "Name", "P", "ControllerName", "MisRole", "ActionName", "Index", "HttpMethod", "get"));
            // Page flags must be unique as well.
            Assert.Contains("已被占用", Post(V + "MisRights/AddPage", "RightsID", id, "Flag", "P" + tag, "Name", "P", "ControllerName", "MisRole", "ActionName", "Index"));
            // A right that still has pages cannot be deleted.
            Assert.Contains("请先删除菜单下的页面", Post(V + "MisRights/Delete", "id", id));
            // The page's ID is read straight from mis_rights_page rather than from a list.
            string page = Query("SELECT ID FROM mis_rights_page WHERE Flag = 'P" + tag + "'");
            Assert.Contains(Ok, Post(V + "MisRights/UpdatePage", "ID", page, "Flag", "Q" + tag, "Name", "Q"));
            Assert.Equal("Q", Query("SELECT Name FROM mis_rights_page WHERE ID = " + page));
            Assert.Contains(Ok, Post(V + "MisRights/DeletePage", "pageID", page));
            // Deleting the same page a second time is refused.
            Assert.Contains("无权访问", Post(V + "MisRights/DeletePage", "pageID", page));
            // Once its child and its page are gone, the right can be deleted.
            Assert.Contains(Ok, Post(V + "MisRights/Delete", "id", id));
            Assert.DoesNotContain("F" + tag, Get(V + "MisRights/Index"));
        }

        internal static string Query(string sql)
        {
            // DB_PORT selects the MySQL port, 3307 by default, the same as in SignIn.UseCaptcha.
            var port = Environment.GetEnvironmentVariable("DB_PORT") ?? "3307";
            using (var db = new MySqlConnection("Server=127.0.0.1;Port=" + port + ";Database=dradatec;User ID=root;SslMode=None"))
            {
                db.Open();
                // ExecuteScalar gives the first column of the first row. Convert.ToString turns
                // null, as returned for an UPDATE, and DBNull into an empty string.
                return Convert.ToString(new MySqlCommand(sql, db).ExecuteScalar());
            }
        }

        [Fact]
        public void Menus_AddUpdate_AndSoftDeleteWithChildren()
        {
            Assert.Contains("用户管理", Get(V + "MisMenu/Index"));
            // Adds a top-level menu with ParentID 0, and then a child menu under it.
            Assert.Contains(Ok, Post(V + "MisMenu/Add", "ProjectID", "1", "Name", "M" + tag, "ParentID", "0", "IsEnabled", "true", "IsNavigation", "true", "IsExternal", "false"));
            string id = IdOf(Get(V + "MisMenu/Index"), "M" + tag);
            Assert.Contains(Ok, Post(V + "MisMenu/Add", "ProjectID", "1", "Name", "C" + tag, "ParentID", id, "IsEnabled", "true", "IsNavigation", "true", "IsExternal", "false"));
            Assert.Contains(Ok, Post(V + "MisMenu/Update", "ID", id, "ProjectID", "1", "Name", "N" + tag, "ParentID", "0", "Sort", "5", "IsEnabled", "true", "IsNavigation", "true", "IsExternal", "false"));
            Assert.Contains("N" + tag, Get(V + "MisMenu/Update/" + id));
            // Deleting the parent also hides its child from the list.
            Assert.Contains(Ok, Post(V + "MisMenu/Delete", "id", id));
            string list = Get(V + "MisMenu/Index");
            Assert.DoesNotContain("N" + tag, list);
            Assert.DoesNotContain("C" + tag, list);
            // The row is still in mis_menu under its new name, so the delete is soft.
            Assert.Equal("N" + tag, Query("SELECT Name FROM mis_menu WHERE ID = " + id));
        }

        /// <summary>
        /// Runs once for shortcuts and once for projects. field is that screen's own column, and
        /// seeded is a value its list already shows.
        /// </summary>
        [Theory]
        [InlineData("MisMenuShortcut", "MenuUrl", "/initial/Manage/Views/MisUser/Index")]
        [InlineData("MisProject", "Version", "2.7.0.0")]
        public void ShortcutsAndProjects_AddUpdateDelete(string screen, string field, string seeded)
        {
            Assert.Contains(seeded, Get(V + screen + "/Index"));
            Assert.Contains(Ok, Post(V + screen + "/Add", "Name", "A" + tag, field, "v1", "IsEnabled", "true", "IsExternal", "false"));
            string id = IdOf(Get(V + screen + "/Index"), "A" + tag);
            // The update posts ProjectID and DatCreate along with the changed name and field.
            Assert.Contains(Ok, Post(V + screen + "/Update", "ID", id, "ProjectID", "1", "DatCreate", "2026-01-01", "Name", "B" + tag, field, "v2", "IsEnabled", "true", "IsExternal", "false"));
            Assert.Contains("B" + tag, Get(V + screen + "/Update/" + id));
            // A GET to Delete, with the ID in the path, answers 404.
            Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.GetAsync(V + screen + "/Delete/" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(V + screen + "/Delete", "id", id));
            Assert.DoesNotContain("B" + tag, Get(V + screen + "/Index"));
        }

        [Fact]
        public void OnlineUsers_ListKickAndLogout_ButNotOneself()
        {
            using (var other = Site.Client())
            {
                // Opens a second admin session, so the online list holds at least two rows.
                SignIn.As(other, "admin", "admin123");
                string page = Get(V + "MisUserOnline/Index");
                // Each matched row gives its ID and, two cells further on, the word-character code
                // used to log that session out.
                var rows = Regex.Matches(page, "<tr><td>(\\d+)</td><td>1</td><td>(\\w+)</td>");
                Assert.True(rows.Count >= 2);
                // Deleting the first listed row is refused as deleting oneself.
                Assert.Contains("不能删除自己", Post(V + "MisUserOnline/Delete", "idList", rows[0].Groups[1].Value));
                // Logging out by the session's code is answered with the logout message, and the
                // row then leaves the list.
                Assert.Contains("退出", Post(V + "MisUserOnline/Logout", "guidCode", rows[0].Groups[2].Value));
                Assert.DoesNotContain(rows[0].Groups[2].Value, Get(V + "MisUserOnline/Index"));
            }
        }

        [Fact]
        public void Settings_ListTheRows_ModifySavesAValueThePageThenShows()
        {
            Assert.Contains("value=\"SysName\"", Get(V + "MisConfig/Index"));
            // Modify takes the setting's Name and its new Value.
            Assert.Contains(Ok, Post(V + "MisConfig/Modify", "Name", "SysName", "Value", "S" + tag));
            Assert.Contains("value=\"S" + tag + "\"", Get(V + "MisConfig/Index"));
            // Exactly one mis_config row holds the new value.
            Assert.Equal("1", Query("SELECT COUNT(*) FROM mis_config WHERE Value = 'S" + tag + "'"));
        }

        [Fact]
        public void SecondLogScreen_ListsSignInRowsByOperatorAndDate()
        {
            // This log screen is at /MisLog/Index, outside the Manage path, and it filters by
            // operator and start date.
            string page = Get("/MisLog/Index?Oper=admin&DatBegin=" + DateTime.Today.ToString("yyyy-MM-dd"));
            Assert.Matches("<td class=\"oper\">admin</td><td>登录</td><td>登录成功</td>", page);
            Assert.Contains("共 0 条", Get("/MisLog/Index?Oper=nosuch" + tag));
            // A start date of tomorrow lists nothing.
            Assert.Contains("共 0 条", Get("/MisLog/Index?Oper=admin&DatBegin=" + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd")));
        }

        [Fact]
        public void Main_ShowsTheUser_AndTheMenusTheirRightsAllow()
        {
            string main = Get(SignIn.Home + "Main");
            Assert.Contains("系统管理员", main);
            // The header shows the online count and the user count as numbers.
            Assert.Matches("在线人数:<span id=\"online\">\\d+</span> 用户数:<span id=\"users\">\\d+</span>", main);
            // This client does not follow redirects, so a link that redirects fails the OK check.
            using (var plain = Site.Client(false))
            {
                SignIn.As(plain);
                // Each link on the admin's main page whose href starts with / must open with
                // status OK for a signed-in admin. HtmlDecode first turns &amp; into &.
                foreach (Match link in Regex.Matches(main, "href=\"(/[^\"]+)\""))
                    Assert.Equal(System.Net.HttpStatusCode.OK, plain.GetAsync(System.Net.WebUtility.HtmlDecode(link.Groups[1].Value)).Result.StatusCode);
            }
            // A role that holds the right of menu 3 (角色管理) only
            Assert.Contains(Ok, Post(V + "MisRights/Add", "Flag", "M" + tag, "Name", "M" + tag, "MenuID", "3", "Type", "0"));
            // The second user's role holds only the new right under menu 3.
            using (var second = UserHolding("m" + tag, IdOf(Get(V + "MisRights/Index?menuID=3"), "M" + tag)))
            {
                main = second.GetStringAsync(SignIn.Home + "Main").Result;
                // That user's main page shows the role-management menu but nothing of user
                // management.
                Assert.Contains(">角色管理</a>", main);
                Assert.DoesNotContain("用户管理", main);
                Assert.DoesNotContain("MisUser/Index", main);
            }
        }

        [Fact]
        public void ActionRights_TheSeededRightsOpenTheirPages_APageGrantAloneIsRefused()
        {
            // The seeded rights 1 and 2 open the user add page and the role list.
            using (var holder = UserHolding("a" + tag, "1", "2"))
            {
                Assert.Contains("新增用户", holder.GetStringAsync(V + "MisUser/Add").Result);
                Assert.Contains(">SysAdmin<", holder.GetStringAsync(V + "MisRole/Index").Result);
            }
            // Adds a top-level right of Type 1 and gives it a page that grants GET MisUser/Add.
            Assert.Contains(Ok, Post(V + "MisRights/Add", "Flag", "B" + tag, "Name", "B" + tag, "MenuID", "0", "Type", "1"));
            string right = IdOf(Get(V + "MisRights/Index"), "B" + tag);
            Assert.Contains(Ok, Post(V + "MisRights/AddPage", "RightsID", right, "Flag", "B" + tag, "Name", "B", "AreaName", "basic", "ControllerName", "MisUser", "ActionName", "Add", "HttpMethod", "get"));
            string[] posts = { "MisUser/Add", "MisUser/Update", "MisUser/Delete", "MisProject/Add", "MisProject/Update", "MisProject/Delete", "MisMenu/Add",
                "MisMenu/Update", "MisMenu/Delete", "MisMenuShortcut/Add", "MisMenuShortcut/Update", "MisMenuShortcut/Delete", "MisUserRole/Update" };
            for (int i = 0; i < posts.Length; i++) // the pages of the posts, so that the action's own check answers
                Assert.Contains(Ok, Post(V + "MisRights/AddPage", "RightsID", right, "Flag", "B" + tag + i, "Name", "B", "AreaName", "basic", "ControllerName", posts[i].Split('/')[0], "ActionName", posts[i].Split('/')[1], "HttpMethod", "post"));
            // A user holding only that right is still refused the add page and every listed post.
            using (var other = UserHolding("b" + tag, right))
            {
                Assert.Contains("没有权限", other.GetStringAsync(V + "MisUser/Add").Result);
                foreach (string post in posts) Assert.Contains("没有权限", SignIn.Post(other, V + post, "id", "0"));
                // Gets the user's own ID for the self-update below.
                string self = IdOf(Get(V + "MisUser/Index?UserName=b" + tag), "b" + tag);
                Assert.Contains(Ok, SignIn.Post(other, V + "MisUser/Update", Rendered(Get(V + "MisUser/Update/" + self), "UserType", "1"))); // oneself
                Assert.Equal("3", Query("SELECT UserType FROM mis_user WHERE ID = " + self)); // but not one's type
            }
        }

        [Fact]
        public void LogScreen_PagesHoldNoRowTwice_AndLinkTheNextPage()
        {
            // Writes three log rows under a unique operator, numbered 0 to 2 in their text.
            for (int i = 0; i < 3; i++) Dradatec.WebFrame.LogManager.DbLogWrite("登录", "第" + i + "条", "/t", "p" + tag);
            var seen = new HashSet<string>();
            for (int page = 1; page <= 3; page++)
            {
                // With a page size of 1, each page holds a single row.
                string html = Get(V + "MisLog/Index?Oper=p" + tag + "&PageSize=1&CurrPage=" + page);
                // Every page, the third included, links the next page number.
                Assert.Contains("CurrPage=" + (page + 1) + "\">下一页", html);
                // HashSet.Add returns false on a repeat, so no row may appear on two pages.
                Assert.True(seen.Add(Regex.Match(html, "第\\d条").Value));
            }
        }

        [Fact]
        public void RoleRights_GrantedToASecondUsersRole_OpenThePage_AndRevokedRefuseIt()
        {
            Assert.Contains(Ok, Post(V + "MisUser/Add", "UserName", "g" + tag, "Password", "p" + tag, "UserType", "3", "IsEnabled", "true"));
            string user = IdOf(Get(V + "MisUser/Index?UserName=g" + tag), "g" + tag);
            Assert.Contains(Ok, Post(V + "MisRole/Add", "Flag", "G" + tag, "Name", "G" + tag, "DataAuth", "0"));
            string role = IdOf(Get(V + "MisRole/Index?Name=G" + tag), "G" + tag);
            Assert.Contains(Ok, Post(V + "MisRights/Add", "Flag", "W" + tag, "Name", "W" + tag, "MenuID", "0", "Type", "0"));
            string right = IdOf(Get(V + "MisRights/Index"), "W" + tag);
            Assert.Contains(Ok, Post(V + "MisRights/AddPage", "RightsID", right, "Flag", "W" + tag, "Name", "W", "AreaName", "basic", "ControllerName", "MisProject", "ActionName", "Index", "HttpMethod", "get"));
            // An idList that names an unknown role is refused.
            Assert.Contains("无权访问", Post(V + "MisUserRole/Update", "id", user, "idList", role + ",999999"));
            Assert.Contains(Ok, Post(V + "MisUserRole/Update", "id", user, "idList", role));
            // Grants the role the new right, whose page is GET MisProject/Index.
            Assert.Contains(Ok, Post(V + "MisRole/Rights", "Role.ID", role, "MenuList[0].MenuID", right, "MenuList[0].Type", "0"));
            using (var second = Site.Client())
            {
                Assert.Contains(Ok, SignIn.As(second, "g" + tag, "p" + tag));
                // With the right granted, the user opens the project list.
                Assert.Contains("主系统", second.GetStringAsync(V + "MisProject/Index").Result);
                // Posting Role.ID with no MenuList takes every right from the role while the user
                // stays signed in.
                Assert.Contains(Ok, Post(V + "MisRole/Rights", "Role.ID", role));
                var request = new HttpRequestMessage(HttpMethod.Get, V + "MisProject/Index");
                // With the AJAX header, the refusal comes back as text naming the missing area,
                // controller and action.
                request.Headers.Add("X-Requested-With", "XMLHttpRequest");
                Assert.Contains("当前用户无以下权限:basic/MisProject/Index", second.SendAsync(request).Result.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
