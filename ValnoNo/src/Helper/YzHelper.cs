/*
 * Checks landline, mobile and email strings with anchored regular expressions; null is treated as
 * empty, so it fails every check.
 */
using System.Text.RegularExpressions;

namespace ValnoNo.Helper
{
    /// <summary>
    /// 输入验证
    /// </summary>
    public static class YzHelper
    {
        /// <summary>
        /// 固定电话：区号可带可不带，如 025-12345678、02512345678、12345678
        /// </summary>
        public static bool IsTelephone(string str)
        {
            // The local part may not begin with 0: "01234567" fails, since 012 plus 34567 leaves
            // too few digits.
            return Regex.IsMatch(str ?? "", @"^(0\d{2,3}-?)?[1-9]\d{6,7}$");
        }

        /// <summary>
        /// 手机号码
        /// </summary>
        public static bool IsHandset(string str)
        {
            // Exactly 11 digits, with 1 first and 3 to 9 second; a second digit of 2 fails.
            return Regex.IsMatch(str ?? "", @"^1[3-9]\d{9}$");
        }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        public static bool IsEmail(string str)
        {
            return Regex.IsMatch(str ?? "", @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }
    }
}
