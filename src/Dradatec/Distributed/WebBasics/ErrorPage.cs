/*
 * Model for the "Error" view, carrying a title and message.
 */
namespace Dradatec.Distributed.WebBasics
{
    public class ErrorPage
    {
        public const string ViewName = "Error";

        public string Title { get; set; }
        public string Message { get; set; }
    }

}
