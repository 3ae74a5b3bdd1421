/*
 * Scrapes one manga site with HtmlAgilityPack: it downloads pages through Utils.HttpQuickGetStr,
 * selects nodes by XPath and maps them into MangaInfo, Search and Chapter objects. The static
 * fields describe the site for GetWEB and Detect, and Agent finds these static methods by name
 * through reflection. GetMangaList and Search both read the alphabetical list page, GetMangaInfo
 * reads a manga page into its details and chapter list, and GetChapter walks a chapter's pages to
 * collect image URLs. GetUpdateManga uses GetMangaInfo and GetChapter to fetch only the chapters
 * newer than the last known one. Errors are printed to the console, and partial results are
 * returned instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using Manga.Common;
using Manga.Objects;


namespace Manga.Website.ENG
{
    /// <summary>
    /// Agent matches class names against the site name stored in results, so this class name has to
    /// equal WEBSITE_NAME.
    /// </summary>
    public class MangaReader
    {
        public static string WEBSITE_NAME = "MangaReader";
        public static string WEBSITE_URL = "http://www.mangareader.net";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        public static string DESCRIPTION = "";
        public static bool LIMITED = false;
        /// <summary>
        /// Detect treats any URL containing this host string as belonging to this site.
        /// </summary>
        public static string DETECT_KEY = "www.mangareader.net";
        public static string DETECT_KEY_INFO = "";
        public static string URL_SEARCH = "http://www.mangareader.net/alphabetical";
        public static string MANGA_LIST_URL = "http://www.mangareader.net/alphabetical";

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        /// <summary>
        /// A URL on the host that ends in ".html" gives a MANGA Search, with the URL used as both
        /// name and URL. Any other URL on the host gives a Chapter. Other hosts give null, so
        /// Agent.Detect goes on to the next site.
        /// </summary>
        public static object Detect(string url)
        {
            if (url.Contains(DETECT_KEY))
            {
                if (url.EndsWith(".html"))
                {
                    return new Search(WEBSITE_NAME, url, url, Objects.Search.SEARCH_TYPE.MANGA);
                }
                return new Chapter(WEBSITE_NAME, url);
            }
            return null;
        }

        public static System.Collections.Generic.List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> list = new List<MangaInfo>();
            try
            {
                string url = MANGA_LIST_URL;
                // The whole list comes from a single page, with no paging.
                string raw = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(raw);


                // One MangaInfo per anchor in the list. The href is site-relative, so WEBSITE_URL
                // is prepended. If the markup has no match, nodes is null and the list stays
                // empty.
                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//ul[@class='series_alpha']//a");
                if (nodes != null)
                {
                    foreach (HtmlNode node in nodes)
                    {
                        MangaInfo info = new MangaInfo();
                        info.WEBSITE = WEBSITE_NAME;
                        info.NAME = HttpUtility.HtmlDecode(node.InnerText).Trim();
                        info.TOTAL_CHAPTER = "";
                        info.URL = WEBSITE_URL + node.Attributes["href"].Value;
                        info.TYPE = "Manga";
                        info.DESCRIPTION = "";

                        list.Add(info);
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return list;
        }

        /// <summary>
        /// There is no server-side search. Each call downloads the full list and keeps the entries
        /// whose decoded title contains the keyword, ignoring case, e.g. "love" matches "Lovely
        /// Days". An empty keyword matches every entry.
        /// </summary>
        public static List<Search> Search(string keyword)
        {
            List<Search> list = new List<Search>();
            try
            {
                string url = URL_SEARCH;
                string raw = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(raw);

                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//ul[@class='series_alpha']//a");
                if (nodes != null)
                {
                    foreach (HtmlNode node in nodes)
                    {
                        string link = WEBSITE_URL + node.Attributes["href"].Value;
                        string title = HttpUtility.HtmlDecode(node.InnerText).Trim();
                        if (title.ToLower().Contains(keyword.ToLower()))
                        {
                            list.Add(new Search(WEBSITE_NAME, title, link, Objects.Search.SEARCH_TYPE.MANGA));
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return list;
        }

        public static MangaInfo GetMangaInfo(Search search)
        {
            // Starts from the Search's name and URL, so a failed download still returns an info
            // with those fields and no chapters.
            MangaInfo info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;
            info.NAME = search.NAME;
            info.URL = search.URL;

            try
            {
                string url = search.URL;
                string raw = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(raw);

                HtmlNode node2 = doc.DocumentNode.SelectSingleNode("//div[@id='mangaimg']//img");
                if (node2 != null)
                {
                    info.IMG_URL = node2.Attributes["src"].Value;
                }

                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//div[@id='mangaproperties']//tr");
                // Rows are read by fixed index: 0 name, 1 alternate name, 3 status, 4 author, 5
                // artist, 7 genres; Count > 7 keeps index 7 valid. ChildNodes also counts
                // whitespace text nodes, so index 3 is the second cell when whitespace separates
                // the cells.
                if (nodes != null && nodes.Count > 7)
                {
                    info.NAME = nodes[0].ChildNodes[3].InnerText.Trim();
                    info.ALT_NAME = nodes[1].ChildNodes[3].InnerText.Trim();
                    info.STATUS = nodes[3].ChildNodes[3].InnerText.Trim();
                    info.AUTHOR = nodes[4].ChildNodes[3].InnerText.Trim();
                    info.ARTIST = nodes[5].ChildNodes[3].InnerText.Trim();
                    info.GENRES = nodes[7].ChildNodes[3].InnerText.Trim();
                }

                node2 = doc.DocumentNode.SelectSingleNode("//div[@id='readmangasum']//p");
                if (node2 != null)
                {
                    info.DESCRIPTION = node2.InnerText;
                }

                // Only rows without a class attribute are read as chapters. In each row, child 1
                // holds the title and, as its child 3, the link; child 3 of the row holds the
                // date.
                HtmlNodeCollection nodes2 = doc.DocumentNode.SelectNodes("//table[@id='listing']//tr[not(@class)]");
                if (nodes2 != null)
                {
                    foreach (HtmlNode node in nodes2)
                    {
                        {
                            Chapter chap = new Chapter();
                            chap.TITLE = HttpUtility.HtmlDecode(node.ChildNodes[1].InnerText).Trim();
                            chap.URL = WEBSITE_URL + node.ChildNodes[1].ChildNodes[3].Attributes["href"].Value;
                            chap.URL_DIRECT = "";
                            chap.LANGUAGE = LANGUAGE.ToString();
                            chap.GROUP = WEBSITE_NAME;
                            chap.CONTRIBUTOR = WEBSITE_NAME;
                            chap.DATE = HttpUtility.HtmlDecode(node.ChildNodes[3].InnerText).Trim();
                            chap.WEBSITE = WEBSITE_NAME;

                            info.CHAPTER.Add(chap);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
            }
            return info;
        }

        /// <summary>
        /// Fetches chap.URL first, and that response fills pages from the page menu. If chap.URL
        /// differs from pages[0], that fetch adds no image and the loop moves on to pages[0]. After
        /// that, each fetch of pages[i] adds image i, and the loop stops when the image count
        /// reaches the page count.
        /// </summary>
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                int retry = 0;
                List<string> pages = new List<string>();
                string url = chap.URL;

                while (true)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string raw = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    // An empty response counts as a failure. After more than Option.MAX_RETRY
                    // consecutive failures it gives up with "NOT FOUND" and an empty image list;
                    // otherwise it waits 3 s and fetches the same url again.
                    if (raw == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            return;
                        }
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }

                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(raw);

                    if (pages.Count == 0)
                    {
                        // If the page menu is missing, nodes is null and the foreach throws into
                        // the outer catch, which records the message and clears the images.
                        HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//select[@id='pageMenu']/option");
                        foreach (HtmlNode node in nodes)
                        {
                            pages.Add(WEBSITE_URL + node.Attributes["value"].Value);
                        }
                    }

                    try
                    {
                        // The name is derived only while it is still empty, so this runs on the
                        // first page and is skipped once a name is set.
                        if (chap.NAME == "")
                        {
                            HtmlNode node2 = doc.DocumentNode.SelectSingleNode("//div[@id='mangainfo']//h1");
                            string text = HttpUtility.HtmlDecode(node2.InnerText).Trim();
                            // For "Foo Bar 12", title is "Foo Bar" and num is "12". A heading with
                            // no space makes LastIndexOf return -1, Substring throws, and the
                            // catch falls back to TITLE.
                            int space = text.LastIndexOf(" ");

                            string title = text.Substring(0, space).Trim();
                            string num = text.Substring(space).Trim();
                            chap.NAME = Utils.FormatChapterName(title, "", num, "");
                            if (chap.NAME == "")
                            {
                                chap.NAME = chap.TITLE;
                            }
                            if (title != "")
                            {
                                chap.TITLE = title;
                            }
                        }
                    }
                    catch
                    {
                        chap.NAME = chap.TITLE;
                    }

                    // An image is added only when the fetched url is the page expected for the
                    // next slot; this keeps the image order aligned with pages.
                    if (url == pages[chap.IMG_LIST.Count])
                    {
                        HtmlNode img = doc.DocumentNode.SelectSingleNode("//img[@id='img']");
                        chap.IMG_LIST.Add(img.Attributes["src"].Value);
                    }
                    // Reset after every successful fetch, so MAX_RETRY limits consecutive
                    // failures, not the total.
                    retry = 0;

                    if (chap.IMG_LIST.Count >= pages.Count)
                    {
                        break;
                    }
                    url = pages[chap.IMG_LIST.Count];
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace);
                chap.ERR_MSG = ex.Message;
                chap.IMG_LIST.Clear();
            }
        }


        /// <summary>
        /// Replaces info.CHAPTER with only the chapters newer than URL_LAST_CHAPTER, each fully
        /// fetched. If the page lists c1 to c4 and the last chapter is c2, then c4 and then c3 are
        /// fetched and added, newest first. If the last URL is not found, every chapter is fetched.
        /// On an exception, the chapters already added stay in the list.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                info.CHAPTER = new List<Chapter>();
                // Built from info so that GetMangaInfo reads the manga page again.
                Search src = new Search(info.WEBSITE, info.NAME, info.URL);

                MangaInfo itemUpdate = GetMangaInfo(src);

                // chapters are listed oldest first: the new ones are at the end
                for (int i = itemUpdate.CHAPTER.Count - 1; i >= 0; i--)
                {
                    Chapter newChap = itemUpdate.CHAPTER[i];
                    if (newChap.URL == info.URL_LAST_CHAPTER)
                    {
                        break;
                    }
                    GetChapter(ref newChap);
                    info.CHAPTER.Add(newChap);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
        }
    }
}
