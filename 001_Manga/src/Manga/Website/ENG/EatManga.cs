/*
 * Static adapter for one manga site. The fetching methods download a page with
 * Utils.HttpQuickGetStr, parse it with HtmlAgilityPack and fill the project's MangaInfo, Search
 * and Chapter objects. Detect sorts a pasted URL into a chapter or a manga by its number of path
 * pieces. GetMangaList and Search read the rows of the same listing page, GetMangaInfo collects a
 * manga's chapter links, and GetChapter walks a chapter page by page gathering image URLs.
 * GetUpdateManga chains GetMangaInfo and GetChapter to download only the chapters listed before
 * the last one already known.
 */
using System;
using System.Collections.Generic;
using HtmlAgilityPack;
using Manga.Common;
using Manga.Objects;
using System.Web;

namespace Manga.Website.ENG
{
    public class EatManga
    {
        public static string WEBSITE_NAME = "EatManga";
        public static string WEBSITE_URL = "http://eatmanga.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        public static string DESCRIPTION = "HQ";
        public static bool LIMITED = false;

        public static string DETECT_KEY = "eatmanga.com/Manga-Scan";
        public static string DETECT_KEY_INFO = "";
        /// <summary>
        /// Search and GetMangaList fetch this same listing page, because both URLs are identical.
        /// </summary>
        public static string URL_SEARCH = "http://eatmanga.com/Manga-Scan/";
        public static string MANGA_LIST_URL = "http://eatmanga.com/Manga-Scan/";

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static object Detect(string url)
        {
            if (url.Contains(DETECT_KEY))
            {
                if (url.Split('/').Length == 7)
                    return new Manga.Objects.Chapter(WEBSITE_NAME, url);
                else if (url.Split('/').Length == 6)
                    return new Manga.Objects.Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);
            }
            return null;
        }

        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> arr = new List<MangaInfo>();
            try
            {
                string url = MANGA_LIST_URL;
                string res = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(res);
                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//table[@id='updates']//tr");
                if (nodes != null)
                {
                    MangaInfo mi;
                    // Rows with exactly one child node are skipped. For any other row a missing
                    // child or link throws, and the catch then ends the whole loop, returning only
                    // the rows read so far.
                    foreach (HtmlNode node in nodes)
                        if (node.ChildNodes.Count != 1)
                        {
                            mi = new MangaInfo();

                            mi.WEBSITE = WEBSITE_NAME;
                            // The name comes from the second child node, with the first child's
                            // text used when it is empty; the link is the first child's href
                            // joined to WEBSITE_URL, so hrefs are taken to be site-relative paths.
                            mi.NAME = HttpUtility.HtmlDecode(node.ChildNodes[1].FirstChild.InnerText).Trim();
                            if (mi.NAME == "")
                                mi.NAME = HttpUtility.HtmlDecode(node.ChildNodes[0].InnerText).Trim();
                            mi.TOTAL_CHAPTER = "";

                            mi.URL = WEBSITE_URL + node.ChildNodes[0].FirstChild.Attributes["href"].Value;
                            mi.TYPE = GROUP.ToString();
                            mi.DESCRIPTION = node.ChildNodes[2].FirstChild.InnerText;

                            arr.Add(mi);
                        }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetMangaList():" + e.Message + ":" + e.StackTrace);
            }
            return arr;
        }

        //Normal Search
        public static List<Search> Search(string keyword)
        {
            List<Search> arr = new List<Search>();
            try
            {
                // The keyword is never sent to the site: the whole listing is downloaded and
                // filtered here by a case-insensitive substring match on the title, so an empty
                // keyword returns every row.
                string url = URL_SEARCH;
                string res = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(res);
                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//table[@id='updates']//tr");
                if (nodes != null)
                    foreach (HtmlNode node in nodes)
                        if (node.ChildNodes.Count != 1)
                        {
                            string u, t;

                            u = WEBSITE_URL + node.ChildNodes[1].FirstChild.Attributes["href"].Value;
                            t = HttpUtility.HtmlDecode(node.ChildNodes[1].FirstChild.InnerText).Trim();
                            if (t.ToLower().Contains(keyword.ToLower()))
                                arr.Add(new Search(WEBSITE_NAME, t, u, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                        }
            }
            catch (Exception e)
            {
                Console.WriteLine("Search():" + e.Message + ":" + e.StackTrace);
            }
            return arr;
        }

        public static MangaInfo GetMangaInfo(Search search)
        {
            // Name and URL are set before the request, so after a failure the caller still
            // receives them along with any chapters added before the failure.
            MangaInfo mi = new MangaInfo();

            mi.WEBSITE = WEBSITE_NAME;
            mi.NAME = search.NAME;
            mi.URL = search.URL;

            try
            {
                string url = search.URL;
                string res = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(res);
                // Chapters are the links in the updates table whose href starts with /Manga-Scan,
                // kept in page order. SelectNodes returns null when nothing matches; the loop then
                // throws and the catch leaves the chapter list empty.
                HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//table[@id='updates']//a[starts-with(@href,'/Manga-Scan')]");
                Chapter c;
                foreach (HtmlNode node in nodes)
                {
                    c = new Chapter();
                    c.TITLE = HttpUtility.HtmlDecode(node.InnerText);
                    c.URL = WEBSITE_URL + node.Attributes["href"].Value;
                    c.LANGUAGE = LANGUAGE.ToString();
                    c.GROUP = WEBSITE_NAME;
                    c.CONTRIBUTOR = WEBSITE_NAME;
                    c.DATE = "";
                    c.WEBSITE = WEBSITE_NAME;
                    mi.CHAPTER.Add(c);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetMangaInfo():" + e.Message + ":" + e.StackTrace);
            }
            return mi;
        }

        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                int retryCount = 0, page = 1, pages = 0;
                string url = "";

                // Cuts a page suffix so the loop can add its own: ".../Name/Ch/page-3" becomes
                // ".../Name/Ch/". The shortened URL is written back to chap.URL.
                if (chap.URL.Contains("page-"))
                {
                    int d = chap.URL.LastIndexOf("/");
                    chap.URL = chap.URL.Substring(0, d + 1);
                }

                while (true)
                {
                    url = chap.URL + "page-" + page;

                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string res = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                    // An empty response counts as a failure: the same page is retried after a 3
                    // second pause, and once consecutive failures exceed Option.MAX_RETRY the
                    // chapter is marked NOT FOUND with no images. retryCount goes back to zero
                    // after each page that loads.
                    if (res == "")
                    {
                        retryCount++;
                        if (retryCount > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            return;
                        }
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }

                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(res);
                    HtmlNodeCollection nodes;

                    // The page count is read only from the first page that loads, as half the
                    // options matched: for example, 40 options give 20 pages. With fewer than two
                    // options it stays 0 and the loop stops after one page; a missing select makes
                    // SelectNodes return null and the outer catch records the error.
                    if (pages == 0)
                    {
                        nodes = doc.DocumentNode.SelectNodes("//select[@id='pages']/option");
                        pages = nodes.Count / 2;
                    }

                    string k;
                    k = "<img id=\"eatmanga_image\"";
                    int ind = res.IndexOf(k);
                    if (ind == -1)
                    {
                        k = "<img id=\"eatmanga_image_big\"";
                        ind = res.IndexOf(k);
                    }
                    int ind2 = res.IndexOf("alt=", ind);
                    int size = k.Length;
                    string img = res.Substring(ind + size, ind2 - ind - size).Replace("\"", "").Replace("src=", "").Trim();
                    chap.IMG_LIST.Add(img);

                    try
                    {
                        if (chap.NAME == "")
                        {
                            string T = "", V = "", C = "", NT = "";

                            ind = img.LastIndexOf("/");
                            ind2 = img.LastIndexOf("/", ind - 1);
                            string n = img.Substring(ind2 + 1, ind - ind2 - 1).Trim().Replace("-", " ");
                            ind = n.LastIndexOf(" ");
                            T = n.Substring(0, ind).Trim();
                            C = n.Substring(ind).Trim();

                            chap.NAME = Utils.FormatChapterName(T, V, C, NT);
                            if (chap.NAME == "")
                                chap.NAME = chap.TITLE;
                            if (T != "")
                                chap.TITLE = HttpUtility.HtmlDecode(T);
                        }
                    }
                    catch
                    {
                        chap.NAME = chap.TITLE;
                    }

                    retryCount = 0;
                    page++;
                    if (page > pages)
                        break;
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
                // The list is replaced rather than appended to, so afterwards it holds only
                // chapters newer than URL_LAST_CHAPTER.
                info.CHAPTER = new List<Chapter>();
                Search s = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo mi = GetMangaInfo(s);
                Chapter c;
                // Chapters are taken in the order GetMangaInfo returns them, until one matches
                // URL_LAST_CHAPTER, and each earlier one is fully downloaded. If no URL matches,
                // every listed chapter is fetched.
                foreach (Chapter chap in mi.CHAPTER)
                {
                    // The chapter is copied into a local because a foreach iteration variable
                    // cannot be passed by ref.
                    c = chap;
                    if (c.URL == info.URL_LAST_CHAPTER)
                        break;
                    else
                    {
                        GetChapter(ref c);
                        info.CHAPTER.Add(c);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetUpdateManga():" + e.Message + ":" + e.StackTrace);
            }
        }
    }
}
