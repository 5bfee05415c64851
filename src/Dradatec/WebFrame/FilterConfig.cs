using System.Web;
using System.Web.Mvc;

namespace Dradatec.WebFrame
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
        }
    }
}
