/*
 * Drives the data-management controllers over HTTP as the seeded admin. Each add, update, delete,
 * import and export is checked by reading back the list pages, and the refusal messages are
 * checked for bad input and missing rights. Each test gets its own signed-in client and an
 * eight-character tag that makes its titles unique, so the rows it creates can be found with
 * SystemTests.IdOf. Tests that change user 1's module rights post AdminRights back in a finally
 * block, because the other tests here need the admin to hold full rights on module 1.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    /// <summary>Data management (D1–D4): the Dms controllers at /{controller}/{action}, signed in as the seeded admin; module 1 is the seeded contact list.</summary>
    [Collection("SignIn")]
    public class DmsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own cookie jar and
        /// session, and Dispose releases it.
        /// </summary>
        readonly HttpClient admin = Site.Client();
        /// <summary>
        /// The first eight hex digits of a new Guid. Prefixed with a letter, it marks what one test
        /// creates, so repeated runs do not match each other's rows.
        /// </summary>
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// The Dms controllers answer JSON with a status member, while the Manage screens in
        /// SystemTests answer with success.
        /// </summary>
        const string Ok = "\"status\":true";
        /// <summary>
        /// Full rights on module 1, posted for user 1 as a one-element JSON array. Tests that
        /// narrow or extend the admin's rights post this back to restore the seeded state.
        /// </summary>
        const string AdminRights = "{\"ModuleID\":1,\"IsInsertRights\":1,\"IsUpdateRights\":1,\"IsDeleteRights\":1,\"IsSelectRights\":1,\"IsImportRights\":1,\"IsExportRights\":1,\"RightsLevel\":2,\"ScopeLevel\":1}";

        /// <summary>
        /// SignIn.As switches the captcha off in the database before posting the login, which is
        /// why the class runs in the SignIn collection.
        /// </summary>
        public DmsTests() { SignIn.As(admin, "admin", "admin123"); }
        public void Dispose() { admin.Dispose(); }

        /// <summary>
        /// Relative URLs such as DmsModule/Index resolve against Site.Root. GetStringAsync throws
        /// on a non-success status, so any refusal checked through Get must come back as page text.
        /// </summary>
        string Get(string url) { return admin.GetStringAsync(url).Result; }
        /// <summary>
        /// nv alternates names and values; an odd count makes SignIn.Post read past the end of the
        /// array and throw.
        /// </summary>
        string Post(string url, params string[] nv) { return SignIn.Post(admin, url, nv); }

        /// <summary>A new plain (not super manager) user, signed in on a new client; id is its mis_user ID.</summary>
        internal static HttpClient PlainUser(HttpClient admin, string name, out string id)
        {
            const string V = "/initial/Manage/Views/";
            // UserType 3 makes the user plain; the password is "p" plus the name, which the
            // sign-in below reuses.
            Assert.Contains("\"success\":true", SignIn.Post(admin, V + "MisUser/Add", "UserName", name, "Password", "p" + name, "UserType", "3", "IsEnabled", "true"));
            // The user list filtered by the name gives the new mis_user ID from the first table
            // row that holds the name.
            id = SystemTests.IdOf(admin.GetStringAsync(V + "MisUser/Index?UserName=" + name).Result, name);
            // A separate client keeps the new user's session apart from the admin's; the caller
            // owns it and must dispose it.
            var client = Site.Client();
            SignIn.As(client, name, "p" + name);
            return client;
        }

        string AddModule()
        {
            // Adds a module over the dms_contact table with ID as its primary key and with insert
            // and delete allowed. Its ID is then read back from the module list by its tagged
            // title.
            Assert.Contains(Ok, Post("DmsModule/Add", "Title", "M" + tag, "TabName", "dms_contact", "PrimaryKey", "ID", "Status", "1", "IsCanInsert", "true", "IsCanDelete", "true"));
            return SystemTests.IdOf(Get("DmsModule/Index"), "M" + tag);
        }

        [Fact]
        public void Modules_AddUpdateDelete_AndRefuseMissingTitleOrBadTable()
        {
            // With no Title, the add is refused with the missing-title message.
            Assert.Contains("请输入模型名称", Post("DmsModule/Add", "TabName", "dms_contact", "PrimaryKey", "ID"));
            // A table name that holds a space breaks the naming rule and is refused.
            Assert.Contains("表名不符合命名规范", Post("DmsModule/Add", "Title", "x", "TabName", "a b", "PrimaryKey", "ID"));
            string id = AddModule();
            // The update form for the new module shows its table.
            Assert.Contains("dms_contact", Get("DmsModule/Update/" + id));
            Assert.Contains(Ok, Post("DmsModule/Update", "ID", id, "Title", "N" + tag, "TabName", "dms_contact", "PrimaryKey", "ID", "Status", "1"));
            Assert.Contains("N" + tag, Get("DmsModule/Index"));
            // The test requires a GET to Delete to answer 404; the delete below goes by POST.
            Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.GetAsync("DmsModule/Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post("DmsModule/Delete", "idList", id));
            Assert.DoesNotContain("N" + tag, Get("DmsModule/Index"));
        }

        [Fact]
        public void Data_AddUpdateDelete_AndRefuseWithoutModule()
        {
            // Without a ModuleID, the add is refused with a message asking for a module.
            Assert.Contains("请选择模块", Post("DmsData/Add", "Name", "x"));
            // Module 1 is the seeded contact list, whose columns include Name and Phone.
            Assert.Contains(Ok, Post("DmsData/Add", "ModuleID", "1", "Name", "A" + tag, "Phone", "1"));
            // The row's data key comes from its list row in the same way as a module ID.
            string key = SystemTests.IdOf(Get("DmsData/Index?ModuleID=1"), "A" + tag);
            Assert.Contains("A" + tag, Get("DmsData/Update?moduleID=1&dataKey=" + key));
            // The key travels in SystemFields.ID rather than in a plain ID field.
            Assert.Contains(Ok, Post("DmsData/Update", "ModuleID", "1", "SystemFields.ID", key, "Name", "B" + tag, "Phone", "2"));
            Assert.Contains("B" + tag, Get("DmsData/Index?ModuleID=1"));
            Assert.Contains(Ok, Post("DmsData/Delete", "moduleID", "1", "dataKeyList", key));
            // Deleting the same key a second time reports that the data does not exist instead of
            // succeeding.
            Assert.Contains("数据不存在", Post("DmsData/Delete", "moduleID", "1", "dataKeyList", key));
        }

        [Fact]
        public void Data_ImportThenExport_RoundTrips_AndImportWantsAFile()
        {
            // A post with no file at all is refused.
            Assert.Contains("请选择导入的文件", Post("DmsData/Import?moduleID=1"));
            var file = new MultipartFormDataContent();
            // A CSV with a header row and one record: ID 0, a Name quoted because it holds a
            // comma, and a Remark whose inner quotes are doubled, as CSV escapes them.
            file.Add(new StringContent("ID,Name,Phone,Remark\r\n0,\"I" + tag + ", x\",7,\"say \"\"hi\"\"\"\r\n"), "file", "in.csv");
            // The reply reports exactly one imported row.
            Assert.Contains("成功导入1条数据", admin.PostAsync("DmsData/Import?moduleID=1", file).Result.Content.ReadAsStringAsync().Result);
            // Export is a POST, and it answers with the CSV text itself.
            string csv = Post("DmsData/Export", "ModuleID", "1");
            Assert.StartsWith("ID,Name,Phone,Remark", csv);
            // \d+ accepts whatever ID the stored row has. The Name and Remark must come back
            // quoted and escaped exactly as they went in.
            Assert.Matches("\\d+,\"I" + tag + ", x\",7,\"say \"\"hi\"\"\"", csv);
        }

        [Fact]
        public void Import_WantsTheUsersImportRights()
        {
            // Builds a new multipart form on each call, because the import is posted twice.
            Func<string> import = () =>
            {
                var file = new MultipartFormDataContent();
                file.Add(new StringContent("ID,Name\r\n0,J" + tag + "\r\n"), "file", "in.csv");
                return admin.PostAsync("DmsData/Import?moduleID=1", file).Result.Content.ReadAsStringAsync().Result;
            };
            try
            {
                // Narrows user 1's rights on module 1 to everything except import.
                Assert.Contains(Ok, Post("DmsUserRights/Authorize", "userID", "1", "json", "[" + AdminRights.Replace("\"IsImportRights\":1", "\"IsImportRights\":0") + "]"));
                // Without import rights, the import is refused with the access-rights message.
                Assert.Contains("当前模块存在访问权限", import());
            }
            finally { Assert.Contains(Ok, Post("DmsUserRights/Authorize", "userID", "1", "json", "[" + AdminRights + "]")); }
            // With full rights restored, the same import succeeds, which shows that the refusal
            // came from the rights alone.
            Assert.Contains("成功导入1条数据", import());
        }

        [Fact]
        public void Relations_AddUpdateDelete_AndRefuseNonMember()
        {
            // Module 77 is not a member of the relation modules. The reply is JSON, so the
            // expected message carries backslash-escaped quotes around 77.
            Assert.Contains("非关系模块\\\"77\\\"的成员", Get("DmsRelation/Add?primaryModuleID=77"));
            // For a valid primary module, the add form renders the first field-pair input,
            // fields[0].PrimaryField.
            Assert.Contains("fields[0].PrimaryField", Get("DmsRelation/Add?primaryModuleID=1"));
            // The same membership check guards the POST when the foreign module is 77.
            Assert.Contains("非关系模块\\\"77\\\"的成员", Post("DmsRelation/Add", "primaryModuleID", "1", "ForeignModuleID", "77", "Title", "R" + tag, "fields[0].PrimaryField", "ID", "fields[0].ForeignField", "Name"));
            // Relates module 1 to itself, mapping its ID to its Name, so the test needs only
            // seeded data.
            Assert.Contains(Ok, Post("DmsRelation/Add", "primaryModuleID", "1", "ForeignModuleID", "1", "Title", "R" + tag, "fields[0].PrimaryField", "ID", "fields[0].ForeignField", "Name"));
            string id = SystemTests.IdOf(Get("DmsRelation/Index?primaryModuleID=1"), "R" + tag);
            // The update form shows the stored foreign field.
            Assert.Contains("value=\"Name\"", Get("DmsRelation/Update?id=" + id));
            // Renames the relation and maps ID to Phone instead of Name.
            Assert.Contains(Ok, Post("DmsRelation/Update", "ID", id, "PrimaryModuleID", "1", "ForeignModuleID", "1", "Title", "S" + tag, "fields[0].PrimaryField", "ID", "fields[0].ForeignField", "Phone"));
            Assert.Contains("value=\"Phone\"", Get("DmsRelation/Update?id=" + id));
            // As with modules, a GET to Delete answers 404.
            Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.GetAsync("DmsRelation/Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post("DmsRelation/Delete", "idList", id));
            Assert.DoesNotContain("S" + tag, Get("DmsRelation/Index?primaryModuleID=1"));
        }

        [Fact]
        public void ViewOnlyUser_IsRefusedChangesAndGrants()
        {
            string uid;
            // The admin creates the relation that the view-only user will then try to change.
            Assert.Contains(Ok, Post("DmsRelation/Add", "primaryModuleID", "1", "ForeignModuleID", "1", "Title", "V" + tag, "fields[0].PrimaryField", "ID", "fields[0].ForeignField", "Name"));
            string rid = SystemTests.IdOf(Get("DmsRelation/Index?primaryModuleID=1"), "V" + tag);
            // The plain user's client is disposed at the end of the block, but its account
            // remains.
            using (var user = PlainUser(admin, "v" + tag, out uid))
            {
                // Grants only select rights on module 1, with RightsLevel 1 instead of the 2 in
                // AdminRights.
                Assert.Contains(Ok, Post("DmsUserRights/Authorize", "userID", uid, "json", "[{\"ModuleID\":1,\"IsSelectRights\":1,\"RightsLevel\":1,\"ScopeLevel\":1}]"));
                const string No = "当前模块存在访问权限";
                // Each of the following is refused with the same access-rights message: adding
                // data, opening a data update form, updating and deleting the relation, and
                // granting oneself AdminRights.
                Assert.Contains(No, SignIn.Post(user, "DmsData/Add", "ModuleID", "1", "Name", "x"));
                Assert.Contains(No, user.GetStringAsync("DmsData/Update?moduleID=1&dataKey=1").Result);
                Assert.Contains(No, SignIn.Post(user, "DmsRelation/Update", "ID", rid, "PrimaryModuleID", "1", "ForeignModuleID", "1", "Title", "W" + tag));
                Assert.Contains(No, SignIn.Post(user, "DmsRelation/Delete", "idList", rid));
                Assert.Contains(No, SignIn.Post(user, "DmsUserRights/Authorize", "userID", uid, "json", "[" + AdminRights + "]"));
            }
            // The refused update and delete left the relation in place.
            Assert.Contains("V" + tag, Get("DmsRelation/Index?primaryModuleID=1"));
            Assert.Contains(Ok, Post("DmsRelation/Delete", "idList", rid));
        }

        [Fact]
        public void RelationSearch_ListsOnlyTheUsersModules()
        {
            // Adds a second module over the dms_File table, whose key column is id.
            Assert.Contains(Ok, Post("DmsModule/Add", "Title", "F" + tag, "TabName", "dms_File", "PrimaryKey", "id", "Status", "1"));
            // row is the markup of the module's title and table cells in the relation search
            // results.
            string id = SystemTests.IdOf(Get("DmsModule/Index"), "F" + tag), row = "<td>F" + tag + "</td><td>dms_File</td>";
            // Searches the relation list of module 1 for the new module's title.
            Func<string> search = () => Get("DmsRelation/Index?primaryModuleID=1&SearchText=F" + tag);
            try
            {
                // Adds select rights on the new module to the admin's full rights on module 1.
                Assert.Contains(Ok, Post("DmsUserRights/Authorize", "userID", "1", "json", "[" + AdminRights + ",{\"ModuleID\":" + id + ",\"IsSelectRights\":1,\"RightsLevel\":1}]"));
                Assert.Contains(Ok, Post("DmsRelation/Add", "primaryModuleID", "1", "ForeignModuleID", id, "Title", "G" + tag, "fields[0].PrimaryField", "ID", "fields[0].ForeignField", "id"));
                // While the admin holds rights on it, the module is listed.
                Assert.Contains(row, search());
                // Granting AdminRights alone replaces the earlier grant and drops the new module.
                Assert.Contains(Ok, Post("DmsUserRights/Authorize", "userID", "1", "json", "[" + AdminRights + "]"));
                // Without rights on it, the module no longer shows in the search.
                Assert.DoesNotContain(row, search());
            }
            finally
            {
                // The cleanup posts ignore their replies, so each one runs whatever the one before
                // it answered.
                Post("DmsUserRights/Authorize", "userID", "1", "json", "[" + AdminRights + "]");
                Post("DmsRelation/Delete", "idList", SystemTests.IdOf(Get("DmsRelation/Index?primaryModuleID=1"), "G" + tag));
                Post("DmsModule/Delete", "idList", id);
            }
        }

        [Fact]
        public void UserRights_AuthorizeGrantsRights_ThatTheListsRespect()
        {
            string id = AddModule();
            try
            {
                // Even the admin is refused a module on which it holds no rights.
                Assert.Contains("当前模块存在访问权限", Get("DmsData/Index?ModuleID=" + id));
                // A truncated JSON array is not accepted as a grant.
                Assert.DoesNotContain(Ok, Post("DmsUserRights/Authorize", "userID", "1", "json", "[{"));
                Assert.Contains("<th>Name</th>", Get("DmsData/Index?ModuleID=1"));
                // Adds update rights on the new module with ScopeLevel 0, alongside the full
                // rights on module 1.
                Assert.Contains(Ok, Post("DmsUserRights/Authorize", "userID", "1", "json", "[" + AdminRights + ",{\"ModuleID\":" + id + ",\"IsUpdateRights\":1,\"RightsLevel\":2,\"ScopeLevel\":0}]"));
                Assert.Contains("<th>Name</th>", Get("DmsData/Index?ModuleID=" + id));
                // Under this grant, an update of row 1 in the new module is refused with the
                // out-of-scope message.
                Assert.Contains("数据不在可管理的范围内", Post("DmsData/Update", "ModuleID", id, "SystemFields.ID", "1", "Name", "x"));
                // The user's authorize page now lists the new module's ID in a table row.
                Assert.Contains("<tr><td>" + id + "</td><td>Manage</td>", Get("DmsUserRights/Authorize?userID=1"));
                var rights = Get("DmsUserRights/Index?ModuleID=" + id);
                Assert.Contains("admin", rights);
                // The rights row's ID is read from its idList input on the module's rights list.
                string rightsID = Regex.Match(rights, "name=\"idList\" value=\"(\\d+)\"").Groups[1].Value;
                Assert.Contains(Ok, Post("DmsUserRights/Delete", "idList", rightsID));
                // Deleting that rights row withdraws the access again.
                Assert.Contains("当前模块存在访问权限", Get("DmsData/Index?ModuleID=" + id));
            }
            finally
            {
                // Puts back the seeded rights and removes the module, even if an assertion above
                // failed.
                Post("DmsUserRights/Authorize", "userID", "1", "json", "[" + AdminRights + "]");
                Post("DmsModule/Delete", "idList", id);
            }
        }

        [Fact]
        public void Lists_RefuseWithoutSignIn()
        {
            // An anonymous client gets the authentication-failure message as page text.
            // Site.Client follows redirects by default.
            using (var anon = Site.Client()) Assert.Contains("用户身份验证失败", anon.GetStringAsync("DmsData/Index?ModuleID=1").Result);
        }
    }
}
