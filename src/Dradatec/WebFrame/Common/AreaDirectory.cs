namespace Dradatec.WebFrame.Common
{
    public class AreaDirectory
    {
        public const string Admin = "Admin";
    }
}
