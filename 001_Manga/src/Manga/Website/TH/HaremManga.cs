/*
 * Scrapes one Thai manga site by fetching pages through Utils.HttpQuickGetStr and querying them
 * with HtmlAgilityPack XPath. Detect maps a pasted URL to a Search for a series page or to a
 * Chapter for any other page on the host. GetMangaList reads sidebar category links, Search reads
 * result links, and GetMangaInfo walks a series listing page by page to build its chapter list.
 * GetChapter fills in one chapter's name and image URLs, and GetUpdateManga chains GetMangaInfo
 * and GetChapter to gather chapters listed before the last known one. The page-fetching methods
 * catch their own exceptions, write them to the console and keep whatever was built before the
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using HtmlAgilityPack;
using Manga.Common;
using Manga.Objects;
using System.Web;


namespace Manga.Website.TH
{
     public class HaremManga
    {
        public static string WEBSITE_NAME = "HaremManga";
        public static string WEBSITE_URL = "http://www.haremmanga.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.THAI;
        public static string DESCRIPTION = "Water Mark & LQ Image";
        public static bool LIMITED = false;

        /// <summary>
        /// DETECT_KEY_INFO contains DETECT_KEY, so Detect has to test the longer key first or
        /// series pages would be taken for chapters.
        /// </summary>
        public static string DETECT_KEY = "www.haremmanga.com/";
        public static string DETECT_KEY_INFO = "www.haremmanga.com/manga/";

        public static string URL_SEARCH = "http://www.haremmanga.com/?s=[KEYWORD]";
        public static string MANGA_LIST_URL = "http://www.haremmanga.com/";

        /// <summary>
        /// The descriptor is built from the static fields above, so changing one of them changes
        /// every WEB created afterwards.
        /// </summary>
        public static WEB GetWEB()
        {           
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static Object Detect(string url)
        {
            // A URL containing the series path key gives a Search whose name and URL are both the
            // URL itself. Any other URL containing the host key gives a Chapter, and everything
            // else gives null. A null url throws, since nothing here catches.
            if (url.Contains(DETECT_KEY_INFO))
            {
                
                return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);              
            }
            else if (url.Contains(DETECT_KEY))
            {
                return new Chapter(WEBSITE_NAME, url);
            }
            return null;
        }

        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> retVal = new List<MangaInfo>();

            try
            {
                 string url = MANGA_LIST_URL;
                // An empty response ends the call with an empty list before any parsing.
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                if (html == "")
                    return retVal;

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                // SelectNodes returns null rather than an empty collection when no anchor matches,
                // hence the null check before the loop.
                HtmlNodeCollection pages = doc.DocumentNode.SelectNodes("//div[@class='sidecategory']//a");
                if (pages != null)
                {
                    foreach (HtmlNode page in pages)
                    {
                        MangaInfo info = new MangaInfo();
                        info.WEBSITE = WEBSITE_NAME;
                        info.NAME = HttpUtility.HtmlDecode(page.InnerText).Trim();
                        info.TOTAL_CHAPTER = "";
                        // An anchor without href makes this line throw; the catch then returns the
                        // entries added so far.
                        info.URL = page.Attributes["href"].Value;
                        info.TYPE = "Manga";
                        info.DESCRIPTION = "";
                        retVal.Add(info);
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return retVal;
        }

        public static List<Search> Search(string keyword)
        {
            List<Search> retVal = new List<Search>();

            try
            {
                // The keyword is form-encoded before substitution, so "one piece" becomes
                // one+piece, and the whole URL then also passes through UrlPathEncode.
                string url = URL_SEARCH.Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                if (html == "")
                    return retVal;

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                // Every anchor with an href inside the content block becomes a result, with no
                // filtering or de-duplication, and all are typed MANGA_CHAPTER.
                HtmlNodeCollection pages = doc.DocumentNode.SelectNodes("//div[@id='content']//a[@href]");
                if (pages != null)
                {
                    foreach (HtmlNode page in pages)
                    {
                        string link = page.Attributes["href"].Value;
                        string name = HttpUtility.HtmlDecode(page.InnerText);
                        retVal.Add(new Search(WEBSITE_NAME, name, link, Manga.Objects.Search.SEARCH_TYPE.MANGA_CHAPTER));
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return retVal;
        }

        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo retVal = new MangaInfo();
            retVal.WEBSITE = WEBSITE_NAME;
            retVal.NAME = search.NAME;
            retVal.URL = search.URL;

            try
            {
                string _urlAll = search.URL;

                // _urlAll is replaced by each next-page link, so the loop ends only when a page
                // has no 'page larger' anchor or something throws.
                while (true)
                {
                    string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(_urlAll));
                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(html);

                    // If a page has no matching heading links, SelectNodes returns null and the
                    // foreach throws; the catch then returns the chapters gathered from earlier
                    // pages.
                    HtmlNodeCollection pages = doc.DocumentNode.SelectNodes("//div[@id='content']//h2//a");

                    foreach (HtmlNode page in pages)
                    {
                        // Chapters are appended in page order, and GetUpdateManga depends on that
                        // order when it stops at the last known chapter.
                        Chapter chap = new Chapter();

                        chap.TITLE = HttpUtility.HtmlDecode(page.InnerText);
                        chap.URL = page.Attributes["href"].Value;
                        chap.LANGUAGE = "TH";
                        chap.GROUP = WEBSITE_NAME;
                        chap.CONTRIBUTOR = WEBSITE_NAME;
                        chap.DATE = "";
                        chap.WEBSITE = WEBSITE_NAME;
                        retVal.CHAPTER.Add(chap);
                    }

                    HtmlNode next = doc.DocumentNode.SelectSingleNode("//a[@class='page larger']");
                    if (next == null)
                        break;
                    else
                        _urlAll = next.Attributes["href"].Value;
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
            }
            return retVal;
        }

        public static void GetChapter(ref Chapter chap)
        {
            try
            {

                string url = chap.URL;
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                try
                {
                    // Title parsing runs only when the caller has not already set NAME.
                    if (chap.NAME == "")
                    {
                        string _title = "";
                        string _chapno = "";
                        string _part = "";
                        string _subtitle = "";

                        //Single
                        HtmlNode link = doc.DocumentNode.SelectSingleNode("//div[@class='title']//a");
                        // The link text is split at its last space, so "Some Title 12" gives
                        // _title "Some Title" and _chapno "12". With no space, pos is -1 and
                        // Substring throws, and the inner catch falls back to NAME = TITLE. A
                        // missing title link fails the same way.
                        string titleall = link.InnerText.Trim();
                        int pos = titleall.LastIndexOf(" ");

                        _title = titleall.Substring(0, pos).Trim();
                        _chapno = titleall.Substring(pos + 1).Trim();

                        // When the remaining title ends with this suffix word, the last word is
                        // dropped as well.
                        if (_title.EndsWith("ที่"))
                        {
                        pos = _title.LastIndexOf(" ");
                        _title = _title.Substring(0, pos).Trim();
                        }
                    
                        chap.NAME = Utils.FormatChapterName(_title, _part, _chapno, _subtitle);

                        // If formatting yields an empty name, the listing title is used as the
                        // name.
                        if (chap.NAME == "")
                            chap.NAME = chap.TITLE;

                        if (_title != "")
                            chap.TITLE = HttpUtility.HtmlDecode(_title);
                    }
                }
                catch
                {
                    chap.NAME = chap.TITLE;
                }



                //Image
                HtmlNodeCollection imglinks = doc.DocumentNode.SelectNodes("//div[@id='content']//img");
                // Each img in the content block is added in document order. If there is none,
                // SelectNodes returns null and the outer catch logs the error, keeping any name
                // already set.
                foreach (HtmlNode link in imglinks)
                {
                    string img = link.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace);
            }
        }

        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // The chapter list is replaced before any fetching, so after a failure info holds
                // only the chapters added before the exception.
                info.CHAPTER = new List<Chapter>();
                Search searchFind = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo infoTemp = GetMangaInfo(searchFind);
                foreach (Chapter chapTemp in infoTemp.CHAPTER)
                {
                    Chapter chap = chapTemp;
                    // Collection stops at the first chapter whose URL equals URL_LAST_CHAPTER. For
                    // a listing c5, c4, c3 with c4 as the last chapter, only c5 is fetched; if no
                    // URL matches, every listed chapter is fetched.
                    if (chap.URL == info.URL_LAST_CHAPTER)
                        break;
                    GetChapter(ref chap);
                    info.CHAPTER.Add(chap);
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
        }
    }
}
