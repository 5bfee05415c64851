/*
 * Drives the WeChat-account pages end to end over HTTP with one signed-in admin client, then
 * checks results both in the replies and directly in the database through BaseService. Each test
 * makes its own accounts and supplier user, suffixed with a random tag so runs don't collide.
 * Menus travel three ways: the SetMenu page, the local Menu row, and the remote interface by
 * UpdateToInterface and UpdateToLocal.
 */
using System;
using System.Net.Http;
using Dradatec.Weixin.Sdk.Modules;
using UtilLs;
using Xunit;

namespace SiteTests
{
    /// <summary>WeChat accounts (E1, /WxsObject/), signed in as admin; the menu calls go to the stand-in of stubs/WeixinServer.</summary>
    [Collection("SignIn")]
    public class WxsTests : IDisposable
    {
        const string W = "/WxsObject/", AppId = "wx4b7de8d1fe46525e", Secret = "standin-secret-0001";
        readonly HttpClient admin = Site.Client();
        /// <summary>
        /// Eight hex characters of a fresh Guid, appended to every name, code and menu label so
        /// asserts match only this run's data.
        /// </summary>
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly BaseService db = new BaseService();

        public WxsTests() { SignIn.As(admin); }
        public void Dispose() { admin.Dispose(); }

        string Get(string url) { return admin.GetStringAsync(url).Result; }
        string Post(string url, params string[] nv) { return SignIn.Post(admin, url, nv); }

        /// <summary>
        /// Adding also creates the supplier user coded "u"+tag, which the first test later reads
        /// from the database.
        /// </summary>
        string AddAccount(string name, string secret)
        {
            Assert.Contains("true_add", Post(W + "Add", "Name", name, "AppId", AppId, "AppSecret", secret, "Ts", "S" + tag, "TsUserCode", "u" + tag));
            // The id comes from the Index listing, found by the account's unique name.
            return SystemTests.IdOf(Get(W + "Index"), name);
        }

        /// <summary>Sets an account's local menu row, as another page would have saved it.</summary>
        void SetLocalMenu(string id, string buttons)
        {
            // The account's menu row is matched by its ObjectId, the account id.
            var menu = db.GetModelOrderBy<Menu>(m => m.ObjectId == int.Parse(id));
            menu.data = buttons;
            db.Update(menu);
        }

        [Fact]
        public void Accounts_AddUpdateDelete_MenuSavedPushedAndReadBack()
        {
            Assert.Contains("平台公众号", Get(W + "Index"));
            string id = AddAccount("N" + tag, Secret);
            var supplier = db.GetModelOrderBy<P_User>(m => m.Code == "u" + tag);
            supplier.Password = "k" + tag;
            db.Update(supplier);
            Assert.Contains("true_edit", Post(W + "Update", "Id", id, "Name", "M" + tag, "AppId", AppId, "AppSecret", Secret, "Ts", "T" + tag, "TsUserCode", "u" + tag));
            Assert.Equal("k" + tag, db.GetModelOrderBy<P_User>(m => m.Code == "u" + tag).Password);
            string page = Get(W + "Update/" + id);
            Assert.Contains("T" + tag, page);
            // The Update page shows a 64-character lowercase hex access token.
            Assert.Matches("id=\"AccessToken\">[0-9a-f]{64}<", page);
            Assert.Contains("name=\"json\"", Get(W + "SetMenu/" + id));

            Assert.Contains("\"flag\":true", Post(W + "SetMenu", "id", id, "action", "save", "json", "{\"button\":[{\"type\":\"click\",\"name\":\"A" + tag + "\"}]}"));
            Assert.Contains("click_A" + tag, Post(W + "LookMenu", "id", id));
            // Saving another menu on account 1 must leave this account's row holding "A"+tag.
            Assert.Contains("\"flag\":true", Post(W + "SetMenu", "id", "1", "action", "save", "json", "{\"button\":[{\"type\":\"click\",\"name\":\"Z" + tag + "\"}]}"));
            Assert.Contains("A" + tag, db.GetModelOrderBy<Menu>(m => m.ObjectId == int.Parse(id)).data); // each account keeps its own menu

            // Round trip: B is pushed to the interface, the local row is emptied, and pulling back
            // must restore B locally.
            SetLocalMenu(id, "[{\"type\":\"click\",\"name\":\"B" + tag + "\"}]");
            Assert.Contains("更新成功", Post(W + "UpdateToInterface", "id", id));
            SetLocalMenu(id, "[]");
            Assert.Contains("true_update", Post(W + "UpdateToLocal", "id", id));
            Assert.Contains("B" + tag, db.GetModelOrderBy<Menu>(m => m.ObjectId == int.Parse(id)).data);

            // A GET to Delete is expected to return 404; only the POST below deletes.
            Assert.Equal(System.Net.HttpStatusCode.NotFound, admin.GetAsync(W + "Delete?idList=" + id).Result.StatusCode);
            Assert.Contains("true_delete", Post(W + "Delete", "idList", id));
            Assert.DoesNotContain("M" + tag, Get(W + "Index"));
        }

        [Fact]
        public void Refusals_AdminAccount_MissingRecord_BadCredentials_BadMenu()
        {
            Assert.Contains("false_delAdmin", Post(W + "Delete", "idList", "1"));
            Assert.Contains("false_notExist", Post(W + "Update", "Id", "999999", "Name", "x", "TsUserCode", "u" + tag));

            // The account is stored even with a wrong secret; the remote calls then fail with the
            // server's 40125 error.
            string bad = AddAccount("X" + tag, "wrong");
            Assert.Contains("40125 invalid appsecret", Post(W + "SetMenu", "id", bad, "action", "save", "json", "{\"button\":[{\"type\":\"click\",\"name\":\"C\"}]}"));
            string pushed = Post(W + "UpdateToInterface", "id", bad);
            Assert.Contains("invalid appsecret", pushed);
            Assert.Contains("false_UpdateToInterface", pushed);
            Assert.Contains("false_notExist", Post(W + "Delete", "idList", "999999"));
            string uid;
            // A non-admin user gets the same reply for a missing id.
            using (var plain = DmsTests.PlainUser(admin, "w" + tag, out uid)) Assert.Contains("false_notExist", SignIn.Post(plain, W + "Delete", "idList", "999999"));
            // An empty button list is rejected with error 40016.
            Assert.Contains("40016 invalid button size", Post(W + "SetMenu", "id", "1", "action", "save", "json", "{\"button\":[]}"));
            // With one real and one missing id the reply is false_notExist, yet the real account
            // must be gone from Index afterwards.
            Assert.Contains("false_notExist", Post(W + "Delete", "idList", bad + ",999999"));
            Assert.DoesNotContain("X" + tag, Get(W + "Index"));
        }
    }
}
