using System;
using System.IO;
using System.Security.Cryptography;
using System.Web.Mvc;
using Dradatec.Information;
using Dradatec.Information.WebBasics;

namespace Dradatec.WebFrame.Controllers
{
    public class HomeController : SiteController
    {
        [HttpGet]
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult Module(string view)
        {
            if (string.IsNullOrEmpty(view))
            {
                view = "Index";
            }

            var viewpath = "~/" + view + ".cshtml";
            var filepath = Server.MapPath(viewpath);

            if (!System.IO.File.Exists(filepath))
            {
                return HttpNotFound("你请求的地址不存在,请检查后再尝试.");
            }

            return View(viewpath);
        }

        [AllowAnonymous]
        public virtual FileResult GetValidateCode(int width = 110, int height = 38)
        {
            const string NOISE_CHARS = "ABCDEFGHJKLMNPQRSTUVWXYZ"; // 去掉 容易混淆的 I O
            var code = string.Empty;
            var bytes = new byte[4];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            for (var i = 0; i < 4; i++)
            {
                var index = bytes[i] % NOISE_CHARS.Length;
                code += NOISE_CHARS.Substring(index, 1);
            }
            LoginHelper.CreateCode(code);
            return File(ImageFactory.CreateValidateGraphic(code, width, height), "image/jpeg");
        }
    }
}
