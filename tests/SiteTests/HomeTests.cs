/*
 * Checks anonymous pages: the root answers with the home page, the Module action renders a named
 * view or answers 404 for an unknown one, and a failing action answers with the error page.
 */
using System.Net;
using Xunit;

namespace SiteTests
{
    public class HomeTests
    {
        [Fact]
        public void Root_ShowsTheHomePage()
        {
            using (var client = Site.Client())
            {
                var response = client.GetAsync("/").Result;
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                Assert.Contains("企业管理平台", response.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void Module_RendersAnExistingViewAndRefusesAnUnknownOne()
        {
            using (var client = Site.Client())
            {
                Assert.Equal(HttpStatusCode.OK, client.GetAsync("/Home/Module?view=Views/Home/Index").Result.StatusCode);
                Assert.Equal(HttpStatusCode.NotFound, client.GetAsync("/Home/Module?view=nosuch").Result.StatusCode);
            }
        }

        [Fact]
        public void AnActionThatFails_AnswersTheErrorPage()
        {
            // width=0 makes the validation-code action fail, and the reply carries the error
            // page's markup.
            using (var client = Site.Client())
                Assert.Contains("class=\"error\"", client.GetStringAsync("/Home/GetValidateCode?width=0").Result);
        }
    }
}
