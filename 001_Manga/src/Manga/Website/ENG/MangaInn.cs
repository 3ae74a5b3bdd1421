/*
 * Scrapes the MangaInn site by fetching pages with Utils.HttpQuickGetStr and reading them with
 * HtmlAgilityPack XPath queries. Detect maps a URL to a Chapter or a Search. GetMangaList and
 * Search both read the same manga list page; Search filters it locally by name. GetMangaInfo reads
 * a manga page into a MangaInfo with its chapter list, and GetChapter walks a chapter's pages one
 * by one to collect image URLs. GetUpdateManga combines the two, re-reading the manga page and
 * downloading chapters until it reaches the stored last chapter; every method catches its
 * exceptions and logs them to the console.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Diagnostics;
using HtmlAgilityPack;
using System.Web;

using Manga.Objects;
using Manga.Common;
using System.Threading;

namespace Manga.Website.ENG
{
    public class MangaInn
    {
        public static string WEBSITE_NAME = "MangaInn";
        public static string WEBSITE_URL = "http://www.mangainn.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        public static string DESCRIPTION = "";
        public static bool LIMITED = false;
        public static string DETECT_KEY = "www.mangainn.com/manga/chapter/";
        public static string DETECT_KEY_INFO = "www.mangainn.com/manga/";
        public static string URL_SEARCH = "http://www.mangainn.com/MangaList";
        public static string MANGA_LIST_URL = "http://www.mangainn.com/MangaList";

        /// <summary>
        /// Wraps the static site constants into a WEB descriptor.
        /// </summary>
        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static Object Detect(string url)
        {
            // The chapter key is tested first because every chapter URL also contains
            // DETECT_KEY_INFO; with the order swapped, chapter links would be detected as manga
            // pages.
            if (url.Contains(DETECT_KEY))
            {
                return new Chapter(WEBSITE_NAME, url);
            }
            else if (url.Contains(DETECT_KEY_INFO))
            {
                // The URL doubles as the search name, because no real title is known until the
                // page is fetched.
                return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);
            }
            // Neither key matched, so the URL does not belong to this site.
            return null;
        }

        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> list = new List<MangaInfo>();
            try
            {
                string url = MANGA_LIST_URL;
                string result = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                var doc = new HtmlDocument();
                doc.LoadHtml(result);
                // Each anchor inside a list item is one manga; its text gives the name and its
                // href the manga page.
                var nodes = doc.DocumentNode.SelectNodes("//li[@class='mangalistItems']//a");
                if (nodes != null)
                {
                    foreach (HtmlNode link in nodes)
                    {
                        MangaInfo info = new MangaInfo();
                        info.WEBSITE = WEBSITE_NAME;
                        info.NAME = HttpUtility.HtmlDecode(link.InnerText).Trim();
                        info.TOTAL_CHAPTER = "";
                        info.URL = link.Attributes["href"].Value;
                        info.TYPE = "Manga";
                        info.DESCRIPTION = "";
                        list.Add(info);
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace); }
            return list;
        }

        public static List<Search> Search(string keyword)
        {
            List<Search> list = new List<Search>();
            try
            {
                // No query is sent to the site: the full manga list is downloaded on every call
                // and filtered below.
                string url = URL_SEARCH;
                string result = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(result);

                var nodes = doc.DocumentNode.SelectNodes("//li[@class='mangalistItems']//a");
                if (nodes != null)
                {
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        string url_manga = node.Attributes["href"].Value;
                        string manga_name = HttpUtility.HtmlDecode(node.InnerText).Trim();
                        // Case-insensitive substring match, e.g. keyword "one" matches "One Piece"
                        // and "Someone"; an empty keyword matches every entry.
                        if (manga_name.ToLower().Contains(keyword.ToLower()))
                        {
                            list.Add(new Search(WEBSITE_NAME, manga_name, url_manga, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                        }
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace); }
            return list;
        }

        public static MangaInfo GetMangaInfo(Search search)
        {
            // Name and URL are copied from the search first, so they survive if the fetch or
            // parsing fails.
            MangaInfo info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;
            info.NAME = search.NAME;
            info.URL = search.URL;
            try
            {
                string url = search.URL;
                string result = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(result);

                //get manga name
                HtmlNode node = doc.DocumentNode.SelectSingleNode("//table[@class='headLBL']//td[@class='m']");
                if (node != null)
                {
                    info.NAME = HttpUtility.HtmlDecode(node.InnerText).Trim();
                }

                //get Image-URL
                node = doc.DocumentNode.SelectSingleNode("//div[@class='divThickBorder']//td/img");
                if (node != null)
                {
                    info.IMG_URL = node.Attributes["src"].Value;
                }

                //get manga infomation
                int x = 1;
                var nodes = doc.DocumentNode.SelectNodes("//table[@class='MOWTable']//td");
                if (nodes != null)
                {
                    foreach (var node1 in nodes)
                    {
                        switch (x)
                        {
                            case 2:
                                info.ALT_NAME = HttpUtility.HtmlDecode(node1.InnerText).Trim();
                                break;
                            case 6:
                                info.STATUS = HttpUtility.HtmlDecode(node1.InnerText).Trim();
                                break;
                            case 8:
                                info.AUTHOR = HttpUtility.HtmlDecode(node1.InnerText).Trim();
                                break;
                            case 10:
                                info.ARTIST = HttpUtility.HtmlDecode(node1.InnerText).Trim();
                                break;
                            case 12:
                                info.GENRES = HttpUtility.HtmlDecode(node1.InnerText).Trim();
                                break;
                            case 14:
                                info.TYPE = HttpUtility.HtmlDecode(node1.InnerText).Trim();
                                break;
                        }
                        x++;
                    }
                }

                //get summary
                node = doc.DocumentNode.SelectSingleNode("//span[starts-with(.,'Summary')]");
                if (node != null)
                {
                    // The summary is the fifth child node (index 4) of the span's parent, counting
                    // text nodes as well as elements.
                    info.DESCRIPTION = HttpUtility.HtmlDecode(node.ParentNode.ChildNodes[4].InnerText).Trim();
                }

                //get chapter list
                nodes = doc.DocumentNode.SelectNodes("//div[@class='content']/div[position()=5]//tr");
                foreach (var chapnode in nodes)
                {
                    Chapter chap = new Chapter();
                    chap.TITLE = HttpUtility.HtmlDecode(chapnode.ChildNodes[0].ChildNodes[0].ChildNodes[0].InnerText).Trim();
                    chap.URL = chapnode.ChildNodes[0].ChildNodes[0].ChildNodes[0].Attributes["href"].Value;
                    chap.LANGUAGE = LANGUAGE.ToString();
                    chap.GROUP = WEBSITE_NAME;
                    chap.CONTRIBUTOR = WEBSITE_NAME;
                    // The date is stored as raw inner text, with no decoding or trimming.
                    chap.DATE = chapnode.ChildNodes[1].InnerText;
                    chap.WEBSITE = WEBSITE_NAME;
                    info.CHAPTER.Add(chap);
                }
            }
            catch (Exception ex) { Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace); }
            return info;
        }

        /// <summary>
        /// Fills chap in place: IMG_LIST with one image URL per page in page order, NAME and TITLE
        /// on the first page, and ERR_MSG on failure.
        /// </summary>
        public static void GetChapter(ref Chapter chap)
        {
            try
            {

                int err = 0;
                int page = 1;
                int total_page = 0;
                string url = "";
                // A URL that already points at one page, e.g. ".../page_3", is cut back to its
                // last slash so that numbering restarts at page_1.
                if (chap.URL.Contains("page_"))
                {
                    int num = chap.URL.LastIndexOf("/");
                    chap.URL   = chap.URL.Substring(0, num);
                }

                // Requests page_1, page_2 and so on until total_page. An empty response retries
                // the same page after 3 seconds. err counts consecutive failures and is reset
                // after each success, so the MAX_RETRY limit applies to each page separately.
                while (true)
                {
                    url = chap.URL + "/page_" + page;
                    Console.Write(WEBSITE_NAME+":Request: " + url);
                    string result = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    if (result == "")
                    {
                        err++;
                        if (err > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            // After too many failures, the images collected so far are discarded
                            // and only the error is kept.
                            return;
                        }
                        else {
                           Thread.Sleep(3000);
                        }
                    }
                    else
                    {
                        var doc = new HtmlAgilityPack.HtmlDocument();
                        doc.LoadHtml(result);

                        // The page count is taken once, from the number of options in the page
                        // selector on the first page that loads.
                        if (total_page == 0)
                        {
                            var nodes = doc.DocumentNode.SelectNodes("//select[@id='cmbpages']/option");
                            total_page = nodes.Count;
                        }

                        try
                        {
                            // The name is parsed only while it is empty, so only the first loaded
                            // page is used for it. Example: "Naruto 700: The End" splits at the
                            // colon into title "The End"; the last space of "Naruto 700" then
                            // gives tmp "Naruto" and num "700". Volume is always passed empty.
                            if (chap.NAME == "")
                            {
                                string tmp = "";
                                string vol = "";
                                string num = "";
                                string title = "";
                                var node = doc.DocumentNode.SelectSingleNode("//select[@id='chapters']//option[@selected]");
                                int pos = node.NextSibling.InnerText.IndexOf(":");
                                string text = node.NextSibling.InnerText.Substring(0, pos);
                                title = node.NextSibling.InnerText.Substring(pos + 1).Trim();
                                pos = text.LastIndexOf(" ");
                                tmp = text.Substring(0, pos).Trim();
                                num = text.Substring(pos).Trim();//chap num
                                chap.NAME = Utils.FormatChapterName( tmp, vol, num, title);
                                // If formatting yields nothing, the existing title is used as the
                                // name.
                                if (chap.NAME == "")
                                {
                                    chap.NAME = chap.TITLE;
                                }
                                if (tmp != "") {
                                    chap.TITLE = HttpUtility.HtmlDecode(tmp);
                                }
                            }
                        }
                        catch
                        {
                            // Any parse error, such as a missing selected option or text without a
                            // colon, falls back to the title as the name.
                            chap.NAME = chap.TITLE;
                        }

                        var img = doc.DocumentNode.SelectSingleNode("//img[@id='imgPage']");
                        string img_url = img.Attributes["src"].Value;
                        chap.IMG_LIST.Add(img_url);
                        
                        // A success resets the retry counter before the next page is requested.
                        err = 0;
                        page++;
                        if (page > total_page)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace); chap.ERR_MSG = ex.Message; chap.IMG_LIST.Clear(); }
        }

        /// <summary>
        /// Rebuilds info.CHAPTER from a fresh fetch of the manga page and downloads each chapter
        /// listed before the one whose URL equals URL_LAST_CHAPTER. If no chapter matches, every
        /// chapter is downloaded.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // The list is replaced before fetching, so after a failure it holds only the
                // chapters added up to that point.
                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo new_info = GetMangaInfo(search);
                foreach (var new_chap in new_info.CHAPTER)
                {
                    Chapter chap = new_chap;
                    if (chap.URL == info.URL_LAST_CHAPTER)
                    {
                        // The list is read in site order, so the stored last chapter and
                        // everything after it are skipped.
                        break;
                    }
                    else
                    {
                        // Chapters are downloaded one after another, each with its own
                        // page-by-page retries.
                        GetChapter(ref chap);
                        info.CHAPTER.Add(chap);
                    }
                }
            }
            catch (Exception ex) { Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace); }
        }
    }
}
