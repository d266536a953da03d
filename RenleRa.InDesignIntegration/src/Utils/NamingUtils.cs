/*
 * Names shared with the print workflow: the Expression header carries its formula as UTF-32 code
 * points, eight hex digits each, so that any meta value fits in a header; content IDs travel as
 * siteId_contentId.
 */
using System;
using System.Text;

namespace PELSALIA.Framework.Utils
{
    public static class NamingUtils
    {
        /// <summary>
        /// "0000004E0000003D" gives "N=". An empty value gives an empty string.
        /// </summary>
        public static string UTF32ToString(string codePoints)
        {
            var result = new StringBuilder();
            for (int i = 0; i + 8 <= (codePoints ?? "").Length; i += 8)
            {
                result.Append(char.ConvertFromUtf32(Convert.ToInt32(codePoints.Substring(i, 8), 16)));
            }
            return result.ToString();
        }

        public static string CombineContentIdWithCurrentSiteId(string siteId, string contentId)
        {
            return siteId + "_" + contentId;
        }
    }
}
