/*
 * Holds three static string settings for the seal service: the request address for adding a
 * business, an application key ID and the matching application secret.
 */
namespace ValnoNo.Helper
{
    public class SealConfig
    {
        //盖章的URL
        public static string bstrUrl = "http://xf3.share-sun.com/xsexternalservice/tools/XS_API_AddNewBussiness.ashx";
        //应用ID
        public static string bstrAppKeyID = "YOUR_APP_KEY_ID";
        //应用密钥(申请通过的周期，为2年)
        public static string bstrAppSecret = "YOUR_APP_SECRET";
    }
}
