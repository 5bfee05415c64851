/*
 * Checks the Manage home controller: the online count rises by one when a client signs in, the
 * Cache page lists and evicts the rights cache, GetRegCode answers JSON, and the log screen lists
 * sign-in rows. The class runs in the SignIn collection because signing in changes the shared
 * captcha setting.
 */
using System.Net;
using Xunit;

namespace SiteTests
{
    [Collection("SignIn")]
    public class MainFrameTests
    {
        [Fact]
        public void Main_OnlineCount_AndCacheListAndEvict()
        {
            using (var client = Site.Client())
            {
                // The count is read before signing in, so the count afterwards must be exactly one
                // higher.
                var before = client.GetStringAsync(SignIn.Home + "OnlineCount").Result;
                Assert.Contains("\"success\":true", SignIn.As(client));
                Assert.Contains("管理后台", client.GetStringAsync(SignIn.Home + "Main").Result);
                Assert.Equal(Count(before) + 1, Count(client.GetStringAsync(SignIn.Home + "OnlineCount").Result));

                // A signed-in page fills the rights cache; the Cache page lists it, and evicting removes it.
                client.GetStringAsync("/initial/Manage/Views/MisLog/Index").Wait();
                Assert.Contains("ListCacheModel_RightsInfo", client.GetStringAsync(SignIn.Home + "Cache").Result);
                Assert.Contains("\"success\":true", SignIn.Post(client, SignIn.Home + "Cache", "key", "ListCacheModel_RightsInfo"));
                Assert.DoesNotContain("ListCacheModel_RightsInfo", client.GetStringAsync(SignIn.Home + "Cache").Result);
            }
        }

        /// <summary>
        /// Takes the digits between "count": and the next '}', so count must be the last member of
        /// its object. For {"success":true,"count":5} it returns 5.
        /// </summary>
        static int Count(string json)
        {
            var i = json.IndexOf("\"count\":") + 8;
            return int.Parse(json.Substring(i, json.IndexOf('}', i) - i));
        }

        [Fact]
        public void GetRegCode_AnswersJsonWithRegImageUrl()
        {
            using (var client = Site.Client())
            {
                var reply = client.GetStringAsync(SignIn.Home + "GetRegCode?x=1").Result;
                // The request's query ?x=1 comes back URL-encoded at the start of RegImageUrl,
                // followed by an encoded &param=.
                Assert.Contains("\"RegImageUrl\":\"%3fx%3d1%26param%3d", reply);
                Assert.Contains("symbol", reply);
            }
        }

        [Fact]
        public void LogScreen_ListsSignInRows_AndFiltersByOperator()
        {
            using (var client = Site.Client())
            {
                Assert.Contains("\"success\":true", SignIn.As(client));
                var page = client.GetStringAsync("/initial/Manage/Views/MisLog/Index?Oper=admin&SortName=ID&SortType=0").Result;
                Assert.Contains("<td class=\"oper\">admin</td><td>登录</td><td>登录成功</td>", page);
                // An operator with no rows leaves the page without any log rows.
                Assert.DoesNotContain("class=\"log\"", client.GetStringAsync("/initial/Manage/Views/MisLog/Index?Oper=nobody").Result);
            }
        }
    }
}
