/*
 * An MVC content result that carries an extra IsContentEmpty flag set by callers.
 */
using System.Web.Mvc;

namespace Dradatec.Information.WebBasics
{
    public class PageResult : ContentResult
    {
        public bool IsContentEmpty { get; set; }
    }
}
