/*
 * Cuts a string to its first len characters plus ".." when it is longer, so "abcdefgh" with len 5
 * becomes "abcde.."; len 0 turns cutting off.
 */
using System.Web;

namespace qualelor.Common
{
    public class StringPlus
    {
        public static string GetStrPartly(string o_Str, int len)
        {
            if (len == 0)
            {
                return o_Str;
            }
            if (o_Str.Length > len)
            {
                return o_Str.Substring(0, len) + "..";
            }
            else
            {
                return o_Str;
            }
        }
    }
}
