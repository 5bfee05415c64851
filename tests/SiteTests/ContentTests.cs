/*
 * Drives the content management screens through a signed-in admin client. Each test adds tagged
 * rows and finds their ids in filtered or paged listings. It then updates them, checks that a GET
 * to Delete is refused or ignored, and deletes them by post. Finally it checks the not-found
 * message shown for the removed id.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    /// <summary>The content management screens (C1–C9) under /initial/Manage/Views/, signed in as the seeded admin.</summary>
    [Collection("SignIn")]
    public class ContentTests : IDisposable
    {
        const string V = "/initial/Manage/Views/";
        /// <summary>
        /// Content screens answer with a lowercase "success", unlike the Admin area.
        /// </summary>
        const string Ok = "\"success\":true";
        readonly HttpClient admin = Site.Client();
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// The sign-in reply is not checked here, so a failed sign-in shows up only in later
        /// asserts.
        /// </summary>
        public ContentTests() { SignIn.As(admin, "admin", "admin123"); }
        public void Dispose() { admin.Dispose(); }

        string Get(string url) { return admin.GetStringAsync(url).Result; }
        string Post(string url, params string[] nv) { return SignIn.Post(admin, url, nv); }

        [Fact]
        public void Labels_AddFilterUpdateDelete_AndRefuseAMissingOne()
        {
            // A seeded label named footer is expected in the list.
            Assert.Contains(">footer<", Get(V + "CmsLabel/Index"));
            Assert.Contains(Ok, Post(V + "CmsLabel/Add", "Name", "L" + tag, "Remark", "R" + tag, "Code", "c", "Scope", "3"));
            string id = SystemTests.IdOf(Get(V + "CmsLabel/Index?Scope=3&Key=" + tag), "L" + tag);
            // A different Scope hides the label. IsLike=false asks for an exact Key match, so the
            // bare tag no longer finds "L" plus tag.
            Assert.DoesNotContain("<td>L" + tag, Get(V + "CmsLabel/Index?Scope=4&Key=" + tag));
            Assert.DoesNotContain("<td>L" + tag, Get(V + "CmsLabel/Index?Scope=3&IsLike=false&Key=" + tag));
            Assert.Contains(Ok, Post(V + "CmsLabel/Update", "ID", id, "Name", "M" + tag, "Remark", "r", "Code", "<p>段落</p>", "Scope", "3"));
            // HTML stored in Code is shown encoded in the Update form. The (.|\n)* part lets the
            // match span lines.
            Assert.Matches("M" + tag + "(.|\\n)*&lt;p&gt;段落&lt;/p&gt;", Get(V + "CmsLabel/Update/" + id));
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(V + "CmsLabel/Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(V + "CmsLabel/Delete", "idList", id));
            // After delete, the Update page shows the not-found text, and a second delete answers
            // with success false.
            Assert.Contains("指定标识的标签不存在", Get(V + "CmsLabel/Update/" + id));
            Assert.Contains("\"success\":false", Post(V + "CmsLabel/Delete", "idList", id));
        }

        [Fact]
        public void Files_AddPageUpdateDelete()
        {
            Assert.Contains(">站点标志<", Get(V + "CmsFile/Index"));
            Assert.Contains(Ok, Post(V + "CmsFile/Add", "Title", "A" + tag, "FileName", "f.txt", "GroupID", "1", "Scope", "1", "ContentID", "7"));
            Assert.Contains(Ok, Post(V + "CmsFile/Add", "Title", "B" + tag, "FileName", "g.txt", "GroupID", "1", "Scope", "1", "ContentID", "7"));
            // With PageSize 1 sorted by Title, page 1 holds only A and page 2 holds B.
            string page1 = Get(V + "CmsFile/Index?Scope=1&ContentID=7&Key=" + tag + "&SortName=Title&SortType=1&PageSize=1&CurrPage=1");
            string id = SystemTests.IdOf(page1, "A" + tag);
            Assert.DoesNotContain("<td>B" + tag, page1);
            string idB = SystemTests.IdOf(Get(V + "CmsFile/Index?Scope=1&ContentID=7&Key=" + tag + "&SortName=Title&SortType=1&PageSize=1&CurrPage=2"), "B" + tag);
            Assert.Contains(Ok, Post(V + "CmsFile/Update", "ID", id, "Title", "C" + tag, "FileName", "f.txt", "GroupID", "1", "Scope", "1", "ContentID", "7"));
            Assert.Contains("C" + tag, Get(V + "CmsFile/Update/" + id));
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(V + "CmsFile/Delete?idList=" + id).Result.StatusCode);
            // idList accepts comma-separated ids, so both files go in one post.
            Assert.Contains(Ok, Post(V + "CmsFile/Delete", "idList", id + "," + idB));
            Assert.Contains("指定标识的附件不存在", Get(V + "CmsFile/Update/" + id));
        }

        [Fact]
        public void FileGroups_TreeAddUpdateDelete()
        {
            Assert.Contains("封面", Get(V + "CmsFileGroup/Index"));
            // Add/1 prefills parent 1 in the form.
            Assert.Contains("value=\"1\"", Get(V + "CmsFileGroup/Add/1"));
            Assert.Contains(Ok, Post(V + "CmsFileGroup/Add", "ParentID", "1", "Name", "G" + tag, "Sort", "5"));
            // Captures the digits just before the tagged name in the group tree.
            string id = Regex.Match(Get(V + "CmsFileGroup/Index"), "(\\d+) G" + tag).Groups[1].Value;
            Assert.Contains(Ok, Post(V + "CmsFileGroup/Update", "ID", id, "ParentID", "1", "Name", "H" + tag, "Sort", "5"));
            Assert.Contains("H" + tag, Get(V + "CmsFileGroup/Index"));
            Assert.Contains(Ok, Post(V + "CmsFileGroup/Delete", "id", id));
            Assert.Contains("指定标识的分类不存在", Get(V + "CmsFileGroup/Update/" + id));
        }

        [Fact]
        public void ContentFields_AddUpdateDelete_AndAChannelsFields()
        {
            Assert.Contains(">Author<", Get(V + "CmsContentField/Index"));
            Assert.Contains(Ok, Post(V + "CmsContentField/Add", "Name", "F" + tag, "Description", "D" + tag, "Sort", "3", "ChannelID", "1", "Status", "1"));
            string id = SystemTests.IdOf(Get(V + "CmsContentField/Index?Key=D" + tag), "F" + tag);
            // An Ajax request gets the fields as JSON, where text carries the Description. A plain
            // GET of the same URL gets the HTML page.
            var ajax = new HttpRequestMessage(HttpMethod.Get, V + "CmsContentField/Channel?channelID=1");
            ajax.Headers.Add("X-Requested-With", "XMLHttpRequest");
            Assert.Contains("\"text\":\"D" + tag + "\"", admin.SendAsync(ajax).Result.Content.ReadAsStringAsync().Result);
            Assert.Contains("栏目 1", Get(V + "CmsContentField/Channel?channelID=1"));
            // Binds fields 1 and the new one to channel 1. GetFieldList then lists the new field,
            // and the page shows the saved ids as "1,id".
            Assert.Contains(Ok, Post(V + "CmsContentField/Channel", "channelID", "1", "idList", "1," + id));
            Assert.Contains("\"name\":\"F" + tag + "\"", Get(V + "CmsContent/GetFieldList?channelID=1"));
            Assert.Contains("value=\"1," + id + "\"", Get(V + "CmsContentField/Channel?channelID=1"));
            // Update saves the new Description and sets Status 0.
            Assert.Contains(Ok, Post(V + "CmsContentField/Update", "ID", id, "Name", "F" + tag, "Description", "E" + tag, "ChannelID", "1", "Status", "0"));
            Assert.Contains("E" + tag, Get(V + "CmsContentField/Update/" + id));
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(V + "CmsContentField/Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(V + "CmsContentField/Delete", "idList", id));
            Assert.Contains("指定标识的内容字段不存在", Get(V + "CmsContentField/Update/" + id));
        }

        [Fact]
        public void Channels_AddNestMoveDelete_AndRefuseASiblingsName()
        {
            Assert.Contains(">新闻<", Get(V + "CmsChannel/Index"));
            Assert.Contains(Ok, Post(V + "CmsChannel/Add", "ParentID", "1", "Name", "P" + tag, "Sort", "9"));
            // A second channel with the same name under the same parent is refused.
            Assert.Contains("栏目名称已存在", Post(V + "CmsChannel/Add", "ParentID", "1", "Name", "P" + tag));
            string id = SystemTests.IdOf(Get(V + "CmsChannel/Index"), "P" + tag);
            Assert.Contains(Ok, Post(V + "CmsChannel/Add", "ParentID", id, "Name", "K" + tag));
            // Dashes mark depth. The child shows four dashes under the nested parent, and only two
            // once the parent moves to the top level with ParentID 0.
            Assert.Contains("----K" + tag, Get(V + "CmsChannel/Index"));
            Assert.Contains(Ok, Post(V + "CmsChannel/Update", "ID", id, "ParentID", "0", "Name", "Q" + tag));
            Assert.Contains("--K" + tag, Get(V + "CmsChannel/Index"));
            Assert.Contains("顶级栏目", Get(V + "CmsChannel/Update/" + id));
            // Deleting the parent also removes its child from the list.
            Assert.Contains(Ok, Post(V + "CmsChannel/Delete", "id", id));
            Assert.DoesNotContain("K" + tag, Get(V + "CmsChannel/Index"));
            Assert.Contains("指定标识的栏目不存在", Post(V + "CmsChannel/Delete", "id", id));
        }

        [Fact]
        public void Contents_AddWithExtendFilterUpdateDelete_AndRefuseAMissingChannel()
        {
            Assert.Contains("\"name\":\"Author\"", Get(V + "CmsContent/GetFieldList?channelID=1"));
            // A channel id that does not exist is refused.
            Assert.Contains("指定标识的栏目不存在", Post(V + "CmsContent/Add", "ChannelID", "999999", "Title", "T" + tag));
            // Form fields prefixed extend_ are saved as the article's extended fields. The Author
            // value is shown again in the Update form.
            Assert.Contains(Ok, Post(V + "CmsContent/Add", "ChannelID", "1", "Title", "T" + tag, "Status", "1", "Content", "<p>段落</p>", "extend_Author", "A" + tag));
            string id = SystemTests.IdOf(Get(V + "CmsContent/Index?ChannelID=1&Status=1&Key=" + tag), "T" + tag);
            Assert.DoesNotContain("T" + tag, Get(V + "CmsContent/Index?Status=2&Key=" + tag));
            // This GET Delete is ignored, and the next line proves the article still exists.
            admin.GetAsync(V + "CmsContent/Delete?idList=" + id).Wait();
            Assert.Contains("value=\"A" + tag + "\"", Get(V + "CmsContent/Update/" + id));
            Assert.Contains(Ok, Post(V + "CmsContent/Update", "ID", id, "ChannelID", "1", "Title", "U" + tag, "Status", "1"));
            Assert.Contains("U" + tag, Get(V + "CmsContent/Index?Key=U" + tag + "&IsLike=false"));
            Assert.Contains(Ok, Post(V + "CmsContent/Delete", "idList", id));
            Assert.Contains("指定标识的文章不存在", Get(V + "CmsContent/Update/" + id));
        }

        [Fact]
        public void Comments_AddCountFilterUpdateDelete_AndRefuseAMissingArticle()
        {
            Assert.Contains(Ok, Post(V + "CmsContent/Add", "ChannelID", "1", "Title", "W" + tag));
            string content = SystemTests.IdOf(Get(V + "CmsContent/Index?Key=W" + tag), "W" + tag);
            Assert.Contains("指定标识的文章不存在", Post(V + "CmsComment/Add", "ContentID", "999999", "Content", "x"));
            Assert.Contains(Ok, Post(V + "CmsComment/Add", "ContentID", content, "Content", "C" + tag, "Status", "1"));
            // The listing row shows the title, the channel, a number, and a last cell of 1 after
            // one comment.
            Assert.Matches("<td>W" + tag + "</td><td>新闻</td><td>\\d+</td><td>1</td>", Get(V + "CmsContent/Index?Key=W" + tag));
            string id = SystemTests.IdOf(Get(V + "CmsComment/Index?Title=W" + tag), "C" + tag);
            // Filtering by a title that does not match hides the comment.
            Assert.DoesNotContain("C" + tag, Get(V + "CmsComment/Index?Title=none" + tag));
            Assert.Contains(Ok, Post(V + "CmsComment/Update", "ID", id, "ContentID", content, "Content", "D" + tag, "Reply", "R" + tag, "Status", "9"));
            // This GET Delete is ignored, so the reply is still listed afterwards.
            admin.GetAsync(V + "CmsComment/Delete?idList=" + id).Wait();
            Assert.Contains("R" + tag, Get(V + "CmsComment/Index?Title=W" + tag));
            Assert.Contains(Ok, Post(V + "CmsComment/Delete", "idList", id));
            Assert.Contains("指定标识的评论不存在", Get(V + "CmsComment/Update/" + id));
            // Removes the article made for this test. The reply is not checked.
            Post(V + "CmsContent/Delete", "idList", content);
        }

        [Fact]
        public void Members_AddPageUpdateDelete_AndRefuseATakenName()
        {
            Assert.Contains(">reader<", Get(V + "CmsMember/Index"));
            Assert.Contains(Ok, Post(V + "CmsMember/Add", "UserName", "a" + tag, "Password", "p", "NickName", "N" + tag));
            Assert.Contains(Ok, Post(V + "CmsMember/Add", "UserName", "b" + tag, "Password", "p"));
            // A taken account name is refused, as is an empty password.
            Assert.Contains("会员帐号已存在", Post(V + "CmsMember/Add", "UserName", "a" + tag, "Password", "p"));
            Assert.Contains("会员帐号和密码不能为空", Post(V + "CmsMember/Add", "UserName", "c" + tag, "Password", ""));
            // Paged by UserName with PageSize 1: the a member is on page 1 and b is on page 2.
            string page1 = Get(V + "CmsMember/Index?UserName=" + tag + "&SortName=UserName&SortType=1&PageSize=1&CurrPage=1");
            string id = SystemTests.IdOf(page1, "a" + tag);
            Assert.DoesNotContain("b" + tag, page1);
            string idB = SystemTests.IdOf(Get(V + "CmsMember/Index?UserName=" + tag + "&SortName=UserName&SortType=1&PageSize=1&CurrPage=2"), "b" + tag);
            // Renaming a member onto another member's account is refused.
            Assert.Contains("会员帐号已存在", Post(V + "CmsMember/Update", "ID", id, "UserName", "b" + tag));
            Assert.Contains(Ok, Post(V + "CmsMember/Update", "ID", id, "UserName", "a" + tag, "NickName", "M" + tag));
            Assert.Contains("M" + tag, Get(V + "CmsMember/Update/" + id));
            Assert.Equal(HttpStatusCode.NotFound, admin.GetAsync(V + "CmsMember/Delete?idList=" + id).Result.StatusCode);
            Assert.Contains(Ok, Post(V + "CmsMember/Delete", "idList", id + "," + idB));
            Assert.Contains("指定标识的会员不存在", Get(V + "CmsMember/Update/" + id));
        }

        [Fact]
        public void CmsSettings_ShowThePlatformRow_ModifySavesItsColumns_NoRowNoForm()
        {
            // Reads the configuration row's ID from the rendered form.
            string id = Regex.Match(Get(V + "CmsConfig/Index"), "name=\"ID\" value=\"(\\d+)\"").Groups[1].Value;
            Assert.NotEqual("", id);
            // Modify saves the posted columns, and the new BackupDir shows on the next load.
            Assert.Contains("修改成功", Post(V + "CmsConfig/Modify", "ID", id, "BackupDir", "/bak/" + tag, "DefaultPageSize", "30"));
            Assert.Contains("/bak/" + tag, Get(V + "CmsConfig/Index"));
            // A Name that matches no row renders no form at all.
            Assert.DoesNotContain("name=\"ID\"", Get(V + "CmsConfig/Index?Name=nosuch" + tag));
        }
    }
}
