/*
 * An IndyManga adapter with the same static layout as the other site classes, but it pages through
 * the site's post listings. Label URLs are treated as manga and any other URL on the host as a
 * chapter. GetMangaInfo requests label pages 20 posts at a time, moving backward by each page's
 * last publish timestamp, and merges chapter links by URL. GetChapter reads one post and collects
 * every image in its body. GetUpdateManga downloads chapters in listing order until it reaches the
 * stored last chapter. Exceptions are logged and swallowed, leaving partial results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Manga.Objects;
using Manga.Common;
using HtmlAgilityPack;
using System.Globalization;

namespace Manga.Website.TH
{
    public class IndyManga
    {
        /// <summary>Site Name</summary>
        public static string WEBSITE_NAME = "IndyManga";
        /// <summary>Root URL of site, to use for calling other URLs at site.</summary>
        public static string WEBSITE_URL = "http://www.indymanga.com";
        /// <summary>manga , anime , other</summary>
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        /// <summary>TH : thai, ENG : english, JP : japanese</summary>
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.THAI;
        /// <summary>Additional Infomation</summary>
        public static string DESCRIPTION = "";
        /// <summary>True : limited chapter to 10 chapters, False : no limited</summary>
        public static bool LIMITED = false;

        /// <summary>URL that use to detect of Names (Check if the URL is valid)</summary>
        public static string DETECT_KEY = "www.indymanga.com";
        /// <summary>
        /// Label addresses also contain DETECT_KEY, so Detect must test this key first.
        /// </summary>
        public static string DETECT_KEY_INFO = "www.indymanga.com/search/label";


        /// <summary>URL that specified for searching</summary>
        public static string URL_SEARCH = "http://www.indymanga.com";
        public static string MANGA_LIST_URL = "http://www.indymanga.com";

        //--------------------------------------------------------------
        /// <summary>
        ///  Get the properties information of the Website
        /// </summary>
        /// <returns>Web class that defines above properties</returns>
        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }
        /// <summary>
        ///  Check if the URL is valid. Return the chapter|Manga information found on the specfied URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns>May return Search class or Chapter class depending on the URL</returns>
        public static object Detect(string url)
        {
            // Checked before DETECT_KEY because every label URL would also match that broader key.
            if (url.Contains(DETECT_KEY_INFO)) {
                return new Search(WEBSITE_NAME, url, url , Manga.Objects.Search.SEARCH_TYPE.MANGA);
            }
            else if (url.Contains(DETECT_KEY)) {
                // Any other address on the host, including the site root, is taken as a chapter.
                return new Chapter(WEBSITE_NAME, url);
            }else {
                return null;
            }
        }

        //-------------------------  Manga Update -------------------------------
        /// <summary>
        ///  Get the manga list (both name and URL of the manga)
        /// </summary>
        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> list = new List<MangaInfo>();
            try
            {
                string URL = MANGA_LIST_URL;
                string sHtml = Utils.HttpQuickGetStr(System.Web.HttpUtility.UrlPathEncode(URL));
                // An empty response, which the loops below treat as a failed download, returns the
                // empty list without parsing.
                if (sHtml == "") return list;

                //Get the URL and name of the manga
                HtmlDocument hDoc = new HtmlDocument();
                hDoc.LoadHtml(sHtml);

                HtmlNodeCollection hNodeList = hDoc.DocumentNode.SelectNodes("//ul[@id='LabelIndy']//li//a");
                if (hNodeList != null)
                {
                    foreach (HtmlNode hNode in hNodeList)
                    {
                        MangaInfo info = new MangaInfo();
                        info.WEBSITE = WEBSITE_NAME;
                        info.NAME = System.Web.HttpUtility.HtmlDecode(hNode.InnerText).Trim();
                        info.TOTAL_CHAPTER = "";
                        info.URL = hNode.Attributes["href"].Value;
                        // A fixed string, whereas the MangaFox class writes GROUP.ToString() into
                        // this field.
                        info.TYPE = "Manga";
                        info.DESCRIPTION = "";

                        list.Add(info);
                    }
                }
                
            }
            catch (Exception e) { Console.WriteLine("GetMangaList():" + e.Message + ":" + e.StackTrace); }

            return list;
        }

        /// <summary>
        /// Search for the manga with the specified keywords
        /// </summary>
        /// <param name="keyword">Searching Key Words</param>
        public static List<Search> Search(string keyword)
        {
            List<Search> search = new List<Search>();
            try
            {
                string URL = MANGA_LIST_URL;
                string sHtml = Utils.HttpQuickGetStr(System.Web.HttpUtility.UrlPathEncode(URL));
                if (sHtml == "") return search;

                //Get the URL and name of the manga
                HtmlDocument hDoc = new HtmlDocument();
                hDoc.LoadHtml(sHtml);

                HtmlNodeCollection hNodeList = hDoc.DocumentNode.SelectNodes("//ul[@id='LabelIndy']//li//a");
                if (hNodeList != null)
                {
                    foreach (HtmlNode hNode in hNodeList)
                    {
                        string url = hNode.Attributes["href"].Value;
                        // Unlike GetMangaList, the name is not trimmed, so surrounding whitespace
                        // stays in the returned name.
                        string name = System.Web.HttpUtility.HtmlDecode(hNode.InnerText);

                        if (name.ToLower().Contains(keyword.ToLower()))
                            search.Add(new Search(WEBSITE_NAME, name, url));
                    }
                }

            }
            catch (Exception e) { Console.WriteLine("Search():" + e.Message + ":" + e.StackTrace); }

            return search;
        }

        /// <summary>
        /// Get information about the manga, chapter list
        /// </summary>
        /// <param name="search">Search result that contains the manga URL</param>
        /// <returns></returns>
        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo mangaInfo = new MangaInfo();
            mangaInfo.WEBSITE = WEBSITE_NAME;
            mangaInfo.NAME = search.NAME;
            mangaInfo.URL = search.URL;

            try
            {
                DateTime date = DateTime.Now;

                string mangaUrl = search.URL;
                int K = search.URL.IndexOf("?");
                // Any existing query is replaced. For example, ".../label/X?max-results=50"
                // becomes ".../label/X?max-results=20", which is also the page size the loop uses
                // to detect the last page.
                if (K != -1) { mangaUrl = search.URL.Substring(0, K); }
                mangaUrl += "?max-results=20";
                
                string URL = mangaUrl;
                while (true)
                {
                    string sHtml = Utils.HttpQuickGetStr(System.Web.HttpUtility.UrlPathEncode(URL));

                    //Get the URL and name of the manga
                    HtmlDocument hDoc = new HtmlDocument();
                    hDoc.LoadHtml(sHtml);


                    HtmlNodeCollection hNodeList = hDoc.DocumentNode.SelectNodes("//div[@class='blog-posts hfeed']//h3//a");

                    // A page with no post headings, including an empty download, makes the loop
                    // throw. The catch keeps the chapters collected so far.
                    foreach (HtmlNode hNode in hNodeList)
                    {
                        Chapter chap = new Chapter();
                        // A fixed phrase is removed from the link text, and what remains is used
                        // as the chapter title.
                        chap.TITLE = System.Web.HttpUtility.HtmlDecode(hNode.InnerText).Replace("อ่านการ์ตูน" , "").Trim();
                        chap.URL = hNode.Attributes["href"].Value;
                        chap.LANGUAGE = "TH";
                        chap.GROUP = WEBSITE_NAME;
                        chap.CONTRIBUTOR = WEBSITE_NAME;
                        chap.DATE = "";

                        string mm = chap.URL.Split('/')[4];
                        string yy = chap.URL.Split('/')[3];
                        date = new DateTime(Convert.ToInt16(yy), Convert.ToInt16(mm), 1, new CultureInfo("en-US").Calendar).AddMonths(1);

                        chap.WEBSITE = WEBSITE_NAME;

                        // A chapter whose URL is already collected is skipped, so a post that
                        // shows up on two pages is listed once.
                        bool bFound = false;
                        foreach (Chapter c in mangaInfo.CHAPTER)
                        {
                            if (chap.URL == c.URL) bFound = true;
                        }

                        if (!bFound) mangaInfo.CHAPTER.Add(chap);
                    }
                    // A page with fewer than 20 links is the last one. A final page of exactly 20
                    // costs one more request.
                    if (hNodeList.Count < 20) break;
                    HtmlNode published = hNodeList[hNodeList.Count - 1].SelectSingleNode("../..//abbr[@class='published']");
                    // The next page is requested with the encoded publish timestamp of the last
                    // post, which is found two levels up from its link.
                    URL = mangaUrl + "&updated-max=" + System.Web.HttpUtility.UrlEncode(published.Attributes["title"].Value);
                }
            }
            catch (Exception e) { Console.WriteLine("GetMangaInfo():" + e.Message + ":" + e.StackTrace); }
            return mangaInfo;
        }

        //-------------------------  Download -------------------------------
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                string URL = chap.URL;
                // One request with no retry: an empty response yields no image nodes, and the
                // catch then marks the chapter.
                string sHtml = Utils.HttpQuickGetStr(System.Web.HttpUtility.UrlPathEncode(URL));
                
                HtmlDocument hDoc = new HtmlDocument();
                hDoc.LoadHtml(sHtml);

                //Title , Number , ...
                if (chap.NAME == "")
                {
                    string title = "";
                    string number = "";
                    string name = "";
                    string chapTitle = "";

                    try
                    {
                        HtmlNode hNode = hDoc.DocumentNode.SelectSingleNode("//h1[@class='post-title entry-title']//a");

                        // For a heading "Some Manga 12 TH", the " TH" is removed, then the text is
                        // split at the last space into name "Some Manga" and number "12". Without
                        // a space, Substring throws and the catch falls back to TITLE.
                        title = hNode.InnerText.Replace(" TH","").Trim();

                        int K = title.LastIndexOf(' ');
                        name = title.Substring(0, K);
                        number = title.Substring(K).Trim();

                        chap.NAME = Utils.FormatChapterName(name, "", number, chapTitle);
                        if (chap.NAME == "") chap.NAME = chap.TITLE;

                        if(name != "") chap.TITLE = System.Web.HttpUtility.HtmlDecode(name);

                    }
                    catch
                    {
                        chap.NAME = chap.TITLE;
                    }


                }
                //Get the URL of the images
                HtmlNodeCollection hNodeList = hDoc.DocumentNode.SelectNodes("//div[@class='post-body entry-content']//img");

                foreach (HtmlNode hNode in hNodeList)
                {
                    string img = hNode.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetChapter():" + e.Message + ":" + e.StackTrace);
                chap.ERR_MSG = e.Message;
                chap.IMG_LIST.Clear();
            }
        }

        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // Earlier chapters are discarded, so CHAPTER ends up holding only the chapters
                // fetched in this run.
                info.CHAPTER = new List<Chapter>();
                Search s = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo x = GetMangaInfo(s);

                foreach (Chapter c in x.CHAPTER)
                {
                    Chapter chapter = c;
                    // Stops at the stored last chapter, so only chapters listed before it are
                    // downloaded. If no URL matches, all listed chapters are downloaded.
                    if (chapter.URL == info.URL_LAST_CHAPTER) break;
                    GetChapter(ref chapter);

                    info.CHAPTER.Add(chapter);
                }
            }
            catch (Exception e) { Console.WriteLine("GetUpdateManga():" + e.Message + ":" + e.StackTrace); }
        }
    }
}
