/*
 * Static helpers for plugins: a blocking GET that returns a page body as text, and a formatter
 * that builds zero-padded chapter names.
 */
using System;
using System.Linq;

namespace MangaPluginLib
{
    public class Utils
    {
        public static String HttpWebRequest(string url)
        {
            return HttpWebRequest(url, false, "", "", "", "");
        }

        /// <summary>
        /// Returns the body, or an empty string if creating, sending or reading the request throws;
        /// errors go only to the console, so callers can't tell a failure from an empty page.
        /// </summary>
        public static String HttpWebRequest(string url, bool use_proxy, string proxy_host, string proxy_port, string proxy_user, string proxy_password)
        {
            string r = "";
            try
            {
                System.Net.HttpWebRequest req = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
                req.Method = "GET";
                if (use_proxy)
                {
                    // The proxy address is built as "host:port", and the true argument bypasses
                    // the proxy for local addresses.
                    System.Net.WebProxy proxy = new System.Net.WebProxy(proxy_host + ":" + proxy_port, true);
                    proxy.Credentials = new System.Net.NetworkCredential(proxy_user, proxy_password);
                    req.Proxy = proxy;
                }
                using (System.Net.WebResponse response = req.GetResponse())
                using (System.IO.Stream stream = response.GetResponseStream())
                using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
                {
                    r = reader.ReadToEnd();
                    if (r == null)
                        r = "";
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("HttpWebRequest():" + ex.Message);
            }

            return r;
        }

        /// <summary>
        /// Example: ("Name", "2", "7.5", "Start") gives "Name v002 c007.5 - Start"; dotted chapters
        /// pad to five characters so the whole-number part still gets three digits. An empty volume
        /// or chapter is skipped, and a chapter name of "-" is dropped.
        /// </summary>
        public static string FormatChapterName(string name, string volume, string chapter, string chapter_name)
        {
            String ch = name;

            if (volume != "")
            {
                volume = volume.PadLeft(3, '0');
                ch += " v" + volume;
            }

            if (chapter != "")
            {
                if (chapter.Contains("."))
                    chapter = chapter.PadLeft(5, '0');
                else
                    chapter = chapter.PadLeft(3, '0');
                ch += " c" + chapter;
            }

            if (chapter_name != "" && chapter_name != "-")
                ch += " - " + chapter_name;

            // HTML entities are decoded across the whole assembled string, including the series
            // name.
            return System.Web.HttpUtility.HtmlDecode(ch);
        }
    }
}
