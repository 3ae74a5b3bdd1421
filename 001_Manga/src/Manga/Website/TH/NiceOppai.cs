/*
 * Scraper for a single manga site, built from static settings and static methods that other code
 * calls by site name. Detect sorts a URL into a chapter or a manga search by how many '/' segments
 * it has. GetMangaList, Search and GetMangaInfo read pages with HtmlAgilityPack XPath queries and
 * follow "Next" pagination links until none remains. GetChapter fills a chapter's image list and
 * name, and the two update methods build on GetMangaInfo and GetChapter, retrying each chapter
 * until it yields images. Most failures are written to the console and partial results are
 * returned, but GetMangaInfo rethrows after logging.
 */
using System;
using System.Collections.Generic;
using HtmlAgilityPack;
using System.Web;

namespace Manga.Website.TH
{
    public class NiceOppai
    {
        public static string WEBSITE_NAME = "NiceOppai";
        public static string WEBSITE_URL = "http://www.niceoppai.net";
        public static Manga.Objects.WEB.GROUP_TYPE GROUP = Objects.WEB.GROUP_TYPE.MANGA;
        public static Manga.Objects.WEB.LANGUAGE_TYPE LANGUAGE = Objects.WEB.LANGUAGE_TYPE.THAI;
        public static string DESCRIPTION = "";
        public static bool LIMITED = false;

        /// <summary>
        /// Substring Detect looks for in a URL before counting its segments.
        /// </summary>
        public static string DETECT_KEY = "www.niceoppai.net/";
        public static string DETECT_KEY_INFO = "";

        public static string URL_SEARCH = "http://www.niceoppai.net/manga-list/search/";
        public static string MANGA_LIST_URL = "http://www.niceoppai.net/manga-list/";

        public static string WEBSITE_UPDATE_MANGA = "NiceOppai";
        public static string WEBSITE_UPDATE_MANGA_URL = "http://www.niceoppai.net/";

        public static Manga.Objects.WEB GetWEB()
        {
            return new Manga.Objects.WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static object Detect(string url)
        {
            if (url.Contains(DETECT_KEY))
            {
                if (url.Split('/').Length == 6)
                {
                    return new Manga.Objects.Chapter(WEBSITE_NAME, url);
                }
                if (url.Split('/').Length == 5)
                {
                    return new Manga.Objects.Search(WEBSITE_NAME, url, url, Objects.Search.SEARCH_TYPE.MANGA);
                }
                if (url.Split('/').Length == 7)
                {
                    return new Manga.Objects.Chapter(WEBSITE_NAME, url);
                }
            }
            return null;
        }

        public static List<Manga.Objects.MangaInfo> GetMangaList()
        {
            List<Manga.Objects.MangaInfo> MangaList = new List<Manga.Objects.MangaInfo>();
            try
            {
                string URL = MANGA_LIST_URL;
                // Each pass reads one list page and collects its links; the loop ends when the
                // page has no "Next" link, and an exception ends it too, keeping entries already
                // added.
                while (true)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + URL);
                    string html = Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(URL));
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(html);
                    HtmlNodeCollection c = doc.DocumentNode.SelectNodes("//div[@id='sct_col_l']//div[@class='det']//a");
                    // A page without matching links adds nothing but still lets the loop look for
                    // a "Next" link.
                    if (c != null)
                    foreach (HtmlNode child in c)
                    {
                        Manga.Objects.MangaInfo m = new Manga.Objects.MangaInfo();
                        m.WEBSITE = WEBSITE_NAME;
                        m.NAME = HttpUtility.HtmlDecode(child.InnerText).Trim();
                        m.TOTAL_CHAPTER = "";
                        m.URL = child.Attributes["href"].Value;
                        m.TYPE = "Manga";
                        m.DESCRIPTION = "";
                        MangaList.Add(m);
                    }
                    HtmlNode next = doc.DocumentNode.SelectSingleNode("//ul[@class='pgg']//a[.='Next']");
                    if (next != null)
                    {
                        URL = next.Attributes["href"].Value;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetMangaList():" + e.Message + ":" + e.StackTrace);
            }
            return MangaList;
        }

        public static List<Manga.Objects.Search> Search(String keyword)
        {
            List<Manga.Objects.Search> SearchResult = new List<Manga.Objects.Search>();
            string html = "";
            try
            {
                // The search is a form POST of the keyword together with fixed submit fields; an
                // empty response returns the empty list.
                string data = "cmd_wpm_search=Search&txt_wpm_wgt_mng_sch_nme=" + HttpUtility.UrlEncode(keyword) + "&cmd_wpm_wgt_mng_sch_sbm=1&cmd_wpm_wgt_mng_sch_sbm_img.x=22&cmd_wpm_wgt_mng_sch_sbm_img.y=15";
                html = Common.Utils.HTTPPost(URL_SEARCH, data);
                if (html == "")
                {
                    return SearchResult;
                }
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);

                HtmlNodeCollection c = doc.DocumentNode.SelectNodes("//div[@class='nde']//div[@class='det']//a");
                if (c != null)
                {
                    foreach (HtmlNode a in c)
                    {
                        string URL = (a.Attributes["href"].Value);
                        string Name = HttpUtility.HtmlDecode(a.InnerText);
                        SearchResult.Add(new Manga.Objects.Search(WEBSITE_NAME, Name, URL, Objects.Search.SEARCH_TYPE.MANGA));
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Search():" + e.Message + ":" + e.StackTrace);
            }
            return SearchResult;
        }

        public static Manga.Objects.MangaInfo GetMangaInfo(Manga.Objects.Search search)
        {
            Manga.Objects.MangaInfo m = new Manga.Objects.MangaInfo();
            m.WEBSITE = WEBSITE_NAME;
            m.NAME = search.NAME;
            m.URL = search.URL;
            try
            {
                string URL = search.URL;
                // The manga page may be paginated; details and the name are read again on every
                // page, and the chapters of every page are appended to m.CHAPTER in page order.
                while (true)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + URL);
                    string html = Common.Utils.HttpQuickGetStr(URL);
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(html);

                    HtmlNodeCollection c1 = doc.DocumentNode.SelectNodes("//div[@class='det']//p");
                    // Requiring more than 9 paragraphs guarantees that indexes 3, 5 and 9 exist;
                    // each value has its Thai label prefix removed.
                    if (c1 != null && c1.Count > 9)
                    {
                        m.ARTIST = HttpUtility.HtmlDecode(c1[3].InnerText).Replace("ผู้เขียน:", "").Trim();
                        m.GENRES = HttpUtility.HtmlDecode(c1[5].InnerText).Replace("หมวดหมู่:", "").Trim();
                        m.STATUS = HttpUtility.HtmlDecode(c1[9].InnerText).Replace("สถานะ:", "").Trim();
                    }
                    HtmlNode n1 = doc.DocumentNode.SelectSingleNode("//h2[@class='ttl']");
                    if (n1 != null)
                    {
                        m.NAME = HttpUtility.HtmlDecode(n1.InnerText).Replace("รายชื่อตอนการ์ตูน ", "").Trim();
                    }
                    n1 = doc.DocumentNode.SelectSingleNode("//img[@class='cvr']");
                    if (n1 != null)
                    {
                        m.IMG_URL = n1.Attributes["src"].Value;
                    }

                    // If no chapter list is found, c2 is null and the foreach throws, which the
                    // catch below logs and rethrows to the caller.
                    HtmlNodeCollection c2 = doc.DocumentNode.SelectNodes("//ul[@class='lst']//a");
                    foreach (HtmlNode a in c2)
                    {
                        Manga.Objects.Chapter c = new Objects.Chapter();
                        c.TITLE = HttpUtility.HtmlDecode(a.Attributes["title"].Value);
                        c.URL = a.Attributes["href"].Value;
                        c.LANGUAGE = "TH";
                        c.GROUP = WEBSITE_NAME;
                        c.CONTRIBUTOR = WEBSITE_NAME;
                        // The date is the text of the link's sixth child node, so it depends on
                        // the page's exact markup, whitespace nodes included.
                        c.DATE = a.ChildNodes[5].InnerText;
                        c.WEBSITE = WEBSITE_NAME;
                        m.CHAPTER.Add(c);
                    }

                    HtmlNode n2 = doc.DocumentNode.SelectSingleNode("//ul[@class='pgg']//a[.='Next']");
                    if (n2 == null)
                    {
                        Console.Write("");
                        break;
                    }
                    URL = n2.Attributes["href"].Value;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetMangaInfo():" + e.Message + ":" + e.StackTrace);
                throw;
            }
            return m;
        }

        public static void GetChapter(ref Manga.Objects.Chapter chap)
        {
            try
            {
                string URL = chap.URL;
                // A URL ending in '/' is requested with the "?all" query added.
                if (URL.EndsWith("/"))
                {
                    URL += "?all";
                }
                string html = Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(URL));
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);

                try
                {
                    // The name is derived only when empty, from a title shaped like "Series 950 TH
                    // Title - Site": x marks " TH ", the last space before it splits series
                    // "Series" from number "950", and the rest is the title.
                    if (chap.NAME == "")
                    {
                        HtmlNode h1 = doc.DocumentNode.SelectSingleNode("//title");
                        if (h1 != null)
                        {
                            string volume = "";
                            string series = "";
                            string number = "";
                            string title = "";

                            int i = h1.InnerText.LastIndexOf(" - ");
                            string s = h1.InnerText.Substring(0, i);
                            int x = s.IndexOf(" TH ");
                            i = h1.InnerText.Substring(0, x).Trim().LastIndexOf(' ');
                            series = s.Substring(0, i).Trim();
                            number = s.Substring(i, x - i).Trim();
                            title = s.Substring(x + " TH ".Length).Trim();

                            chap.NAME = Manga.Common.Utils.FormatChapterName(series, volume, number, title);
                            if (chap.NAME == "")
                            {
                                chap.NAME = chap.TITLE;
                            }
                            if (series != "")
                            {
                                chap.TITLE = HttpUtility.HtmlDecode(series);
                            }
                        }
                    }
                }
                catch
                {
                    chap.NAME = chap.TITLE;
                }

                // Every img inside a center element is taken as a page image in document order; on
                // any failure the list is cleared, so an empty IMG_LIST signals failure to
                // callers.
                HtmlNodeCollection c4 = doc.DocumentNode.SelectNodes("//center//img");
                foreach (HtmlNode n1 in c4)
                {
                    string img = n1.Attributes["src"].Value;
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

        public static void GetUpdateManga(ref Manga.Objects.MangaInfo info)
        {
            try
            {
                // Replaces the chapter list with only new chapters: those listed before the one
                // whose URL equals URL_LAST_CHAPTER, which stops the loop.
                info.CHAPTER = new List<Manga.Objects.Chapter>();
                Manga.Objects.Search s = new Objects.Search(info.WEBSITE, info.NAME, info.URL);
                Manga.Objects.MangaInfo m = GetMangaInfo(s);
                foreach (Manga.Objects.Chapter c in m.CHAPTER)
                {
                    Manga.Objects.Chapter chap = c;
                    if (chap.URL == info.URL_LAST_CHAPTER)
                    {
                        break;
                    }
                    else
                    {
                        // Each chapter is tried up to MAX_RETRY + 1 times with a 1 s pause; for
                        // MAX_RETRY 3 the fourth failure makes retry 4 and gives up, and a chapter
                        // that never yields images is left out.
                        int retry = 0;
                        while (true)
                        {
                            try { GetChapter(ref chap); }
                            catch (Exception ex) { chap.ERR_MSG = ex.Message; }
                            if (chap.IMG_LIST.Count > 0)
                            {
                                info.CHAPTER.Add(chap);
                                break;
                            }
                            else
                            {
                                retry++;
                                if (retry > Common.Option.MAX_RETRY) break;
                                System.Threading.Thread.Sleep(1000);
                                Console.WriteLine("RETRY:GetChapter():" + chap.URL);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetUpdateManga():" + e.Message + ":" + e.StackTrace);
            }
        }

        /// <summary>
        /// Collects chapters from the site's update pages that are newer than last_update, fetching
        /// each one's images; before 04:00 local time it returns an empty list without any request.
        /// </summary>
        public static List<Manga.Objects.Chapter> GetLastUpdateManga(Manga.Objects.Chapter last_update)
        {
            List<Manga.Objects.Chapter> UpdateList = new List<Manga.Objects.Chapter>();
            DateTime n = DateTime.Now;
            if (n.Hour < 4)
            {
                Console.WriteLine(WEBSITE_NAME + " Off Hour");
                return UpdateList;
            }
            // The thread culture is switched to en-US so "MMM dd, yyyy" parses English month
            // names, and the finally block restores it even when parsing throws.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                string date_format = "MMM dd, yyyy";
                System.Threading.Thread.CurrentThread.CurrentCulture =
                new System.Globalization.CultureInfo("en-US");
                // With no stored date the cutoff is seven days before now.
                DateTime d = DateTime.Now.AddDays(-7);

                if (last_update.DATE != "")
                {
                    d = DateTime.ParseExact(last_update.DATE, date_format, System.Threading.Thread.CurrentThread.CurrentCulture);
                }
                // retry is shared by page fetches and chapter fetches and reset after each
                // successful chapter, so failures on a page and on its chapters count toward one
                // limit until a chapter succeeds.
                int retry = 0;
                bool stop = false;
                string URL = WEBSITE_UPDATE_MANGA_URL;
                while (true)
                {
                    string html = Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(URL));
                    if (html == "")
                    {
                        retry++;
                        if (retry > Common.Option.MAX_RETRY) return UpdateList;
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }
                    // The Thai word for "today" in the page is replaced with today's date in the
                    // same format so those rows parse like the others.
                    html = html.Replace("วันนี้", DateTime.Now.ToString(date_format));
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(html);
                    HtmlNodeCollection c2 = doc.DocumentNode.SelectNodes("//div[@class='row']//a[@class='lst']");

                    foreach (HtmlNode c in c2)
                    {
                        string url = c.Attributes["href"].Value;
                        string datetime = c.ChildNodes[5].InnerText.Trim();
                        DateTime dd = DateTime.ParseExact(datetime, date_format, System.Threading.Thread.CurrentThread.CurrentCulture); ;
                        // A row is fetched when its date is after the cutoff, or on the same date
                        // with a URL other than last_update's; a row matching both date and URL
                        // ends the whole scan.
                        if ((d.CompareTo(dd) < 0) || (d.CompareTo(dd) == 0 && url != last_update.URL))
                        {
                            Manga.Objects.Chapter chap = new Manga.Objects.Chapter(WEBSITE_NAME, url);
                            chap.DATE = datetime;
                            while (true)
                            {
                                try
                                {
                                    GetChapter(ref chap);
                                }
                                catch (Exception ex)
                                {
                                    chap.ERR_MSG = ex.Message;
                                }
                                if (chap.IMG_LIST.Count > 0)
                                {
                                    UpdateList.Add(chap);
                                    retry = 0;
                                    break;
                                }
                                else
                                {
                                    retry++;
                                    if (retry > Common.Option.MAX_RETRY) { retry = 0; break; }
                                    System.Threading.Thread.Sleep(1000);
                                    Console.WriteLine("RETRY:GetChapter():" + chap.URL);
                                }
                            }
                        }
                        if (d.CompareTo(dd) == 0 && url == last_update.URL)
                        {
                            stop = true;
                            break;
                        }
                    }
                    if (stop) break;
                    HtmlNode next = doc.DocumentNode.SelectSingleNode("//ul[@class='pgg']//a[.='Next']");
                    if (next != null)
                    {
                        URL = next.Attributes["href"].Value;
                    }
                    else
                    {
                        break;
                    }
                }
                // The first collected chapter gets today's date, a value in the same format that a
                // later call can parse back as last_update.DATE.
                if (UpdateList.Count > 0)
                {
                    Manga.Objects.Chapter c = UpdateList[0];
                    c.DATE = DateTime.Now.ToString(date_format);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetLastUpdateManga():" + e.Message + ":" + e.StackTrace);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            return UpdateList;
        }
    }
}
