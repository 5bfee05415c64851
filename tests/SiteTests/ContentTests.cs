using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace SiteTests
{
    /// <summary>The content management screens (C4–C7) under /initial/Manage/Views/, signed in as the seeded admin.</summary>
    [Collection("SignIn")]
    public class ContentTests : IDisposable
    {
        const string V = "/initial/Manage/Views/";
        const string Ok = "\"success\":true";
        readonly HttpClient admin = Site.Client();
        readonly string tag = Guid.NewGuid().ToString("N").Substring(0, 8);

        public ContentTests() { SignIn.As(admin, "admin", "admin123"); }
        public void Dispose() { admin.Dispose(); }

        string Get(string url) { return admin.GetStringAsync(url).Result; }
        string Post(string url, params string[] nv) { return SignIn.Post(admin, url, nv); }

        [Fact]
        public void Labels_AddFilterUpdateDelete_AndRefuseAMissingOne()
        {
            Assert.Contains(">footer<", Get(V + "CmsLabel/Index"));
            Assert.Contains(Ok, Post(V + "CmsLabel/Add", "Name", "L" + tag, "Remark", "R" + tag, "Code", "c", "Scope", "3"));
            string id = SystemTests.IdOf(Get(V + "CmsLabel/Index?Scope=3&Key=" + tag), "L" + tag);
            Assert.DoesNotContain("<td>L" + tag, Get(V + "CmsLabel/Index?Scope=4&Key=" + tag));
            Assert.DoesNotContain("<td>L" + tag, Get(V + "CmsLabel/Index?Scope=3&IsLike=false&Key=" + tag));
            Assert.Contains(Ok, Post(V + "CmsLabel/Update", "ID", id, "Name", "M" + tag, "Remark", "r", "Code", "c", "Scope", "3"));
            Assert.Contains("M" + tag, Get(V + "CmsLabel/Update/" + id));
            Assert.Contains(Ok, Post(V + "CmsLabel/Delete", "idList", id));
            Assert.Contains("指定标识的标签不存在", Get(V + "CmsLabel/Update/" + id));
            Assert.Contains("\"success\":false", Post(V + "CmsLabel/Delete", "idList", id));
        }

        [Fact]
        public void Files_AddPageUpdateDelete()
        {
            Assert.Contains(">站点标志<", Get(V + "CmsFile/Index"));
            Assert.Contains(Ok, Post(V + "CmsFile/Add", "Title", "A" + tag, "FileName", "f.txt", "GroupID", "1", "Scope", "1", "ContentID", "7"));
            Assert.Contains(Ok, Post(V + "CmsFile/Add", "Title", "B" + tag, "FileName", "g.txt", "GroupID", "1", "Scope", "1", "ContentID", "7"));
            string page1 = Get(V + "CmsFile/Index?Scope=1&ContentID=7&Key=" + tag + "&SortName=Title&SortType=1&PageSize=1&CurrPage=1");
            string id = SystemTests.IdOf(page1, "A" + tag);
            Assert.DoesNotContain("<td>B" + tag, page1);
            string idB = SystemTests.IdOf(Get(V + "CmsFile/Index?Scope=1&ContentID=7&Key=" + tag + "&SortName=Title&SortType=1&PageSize=1&CurrPage=2"), "B" + tag);
            Assert.Contains(Ok, Post(V + "CmsFile/Update", "ID", id, "Title", "C" + tag, "FileName", "f.txt", "GroupID", "1", "Scope", "1", "ContentID", "7"));
            Assert.Contains("C" + tag, Get(V + "CmsFile/Update/" + id));
            Assert.Contains(Ok, Post(V + "CmsFile/Delete", "idList", id + "," + idB));
            Assert.Contains("指定标识的附件不存在", Get(V + "CmsFile/Update/" + id));
        }

        [Fact]
        public void FileGroups_TreeAddUpdateDelete()
        {
            Assert.Contains("封面", Get(V + "CmsFileGroup/Index"));
            Assert.Contains("value=\"1\"", Get(V + "CmsFileGroup/Add/1"));
            Assert.Contains(Ok, Post(V + "CmsFileGroup/Add", "ParentID", "1", "Name", "G" + tag, "Sort", "5"));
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
            var ajax = new HttpRequestMessage(HttpMethod.Get, V + "CmsContentField/Channel?channelID=1");
            ajax.Headers.Add("X-Requested-With", "XMLHttpRequest");
            Assert.Contains("\"text\":\"D" + tag + "\"", admin.SendAsync(ajax).Result.Content.ReadAsStringAsync().Result);
            Assert.Contains("栏目 1", Get(V + "CmsContentField/Channel?channelID=1"));
            Assert.Contains(Ok, Post(V + "CmsContentField/Channel", "channelID", "1", "idList", id));
            Assert.Contains(Ok, Post(V + "CmsContentField/Update", "ID", id, "Name", "F" + tag, "Description", "E" + tag, "ChannelID", "1", "Status", "0"));
            Assert.Contains("E" + tag, Get(V + "CmsContentField/Update/" + id));
            Assert.Contains(Ok, Post(V + "CmsContentField/Delete", "idList", id));
            Assert.Contains("指定标识的内容字段不存在", Get(V + "CmsContentField/Update/" + id));
        }
    }
}
