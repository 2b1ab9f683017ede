/*
 * Declares a memberless SignHelper and API_CONFIG with one empty-string field.
 */
namespace ValnoNo
{
    public class SignHelper
    {
        public SignHelper()
        {
        }
    }

    public class API_CONFIG
    {
        public string 项目编号 = "";

        public API_CONFIG()
        {
        }
    }
}
