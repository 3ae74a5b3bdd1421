/*
 * Scrapes a Thai manga site with HtmlAgilityPack. Static methods fetch pages through Utils, select
 * nodes by XPath and fill MangaInfo, Search and Chapter objects from fixed table positions. Detect
 * routes a URL to a Search for a series page or to a Chapter for a reading page. GetMangaInfo
 * lists a series' chapters for each team tab, and GetChapter fills one chapter's name and image
 * URLs. GetUpdateManga and GetLastUpdateManga chain those two to collect new chapters. Most
 * methods catch failures, log them to the console and return what they gathered so far, while
 * GetMangaInfo logs and rethrows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using HtmlAgilityPack;
using System.Net;
using System.Web;
using Manga.Common;
using Manga.Objects;

namespace Manga.Website.TH
{
    /// <summary>
    /// Has no instance state: every member is static, and the settings below are read by the
    /// methods of this class.
    /// </summary>
    public class Anity
    {
        public static string WEBSITE_NAME = "Anity";
        public static string WEBSITE_URL = "http://www.anity.net";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.THAI;
        public static string DESCRIPTION = "HQ";
        public static Boolean LIMITED = false;
        public static string DETECT_KEY = "www.anity.net/read";
        public static string DETECT_KEY_INFO = "www.anity.net/manga";
        public static string URL_SEARCH = @"http://www.anity.net/search?text=[KEYWORD]";
        public static string MANGA_LIST_URL = @"http://www.anity.net/directory~ALL-1";
        public static string WEBSITE_UPDATE_MANGA = "Anity";
        public static string WEBSITE_UPDATE_MANGA_URL = "http://www.anity.net/update.php";
        /// <summary>
        /// Prefix that GetChapter joins to each image path pulled from a chapter page.
        /// </summary>
        private static string DATA_URL = "http://data.anity.net:80//manga/";
        /// <summary>
        /// IMG_REGION_START and IMG_REGION_END bound the script call whose arguments list the page
        /// images; GetChapter cuts the text between them, with the end marker included.
        /// </summary>
        private static string IMG_REGION_START = "MM_preloadImages(img_svr";
        private static string IMG_REGION_END = ")";
        /// <summary>
        /// Caps the pages GetMangaList follows; the loop otherwise stops when a page has no next
        /// link.
        /// </summary>
        public static int LIMIT_PAGE = 9999;

        //Common
        public static WEB GetWEB()
        {
            WEB web = new WEB(WEBSITE_NAME, Anity.WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
            return web;
        }

        /// <summary>
        /// Checks the series-page key before the reading key and returns null when neither matches.
        /// Collapsing "//read" lets URLs built as site + "/" + a path that keeps its own leading
        /// slash still match the reading key.
        /// </summary>
        public static Object Detect(string url)
        {
            if (url.Contains(DETECT_KEY_INFO))
            {
                //Key for Info
                return new Search(WEBSITE_NAME, url, url, global::Manga.Objects.Search.SEARCH_TYPE.MANGA);
            }
            else if (url.Replace("//read", "/read").Contains(DETECT_KEY))
            {
                //Key for Read
                return new Chapter(WEBSITE_NAME, url);
            }
            return null;
        }

        /// <summary>
        /// Walks the directory by following its next links and builds one MangaInfo per series
        /// link, with name, chapter count and description taken from the link's table row.
        /// </summary>
        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> manga_list = new List<MangaInfo>();
            try
            {
                String Url = MANGA_LIST_URL;
                // i counts fetched pages and only advances after a next link is found, so at most
                // LIMIT_PAGE pages are read.
                for (Int32 i = 1; i <= LIMIT_PAGE; )
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + Url);
                    String strHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(Url));

                    // An empty response ends the walk and returns the rows collected from earlier
                    // pages.
                    if (strHtml == "") return manga_list;
                    HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
                    html.LoadHtml(strHtml);

                    // SelectNodes returns null when nothing matches, which is why the result is
                    // checked before the loop.
                    HtmlNodeCollection list = html.DocumentNode.SelectNodes("//table//a[starts-with(@href,'./manga')]");
                    if (list != null)
                    {
                        foreach (HtmlNode a in list)
                        {
                            MangaInfo mangaInfo = new MangaInfo();
                            mangaInfo.WEBSITE = WEBSITE_NAME;
                            mangaInfo.NAME = HttpUtility.HtmlDecode(a.InnerText).Trim();
                            // ChildNodes counts text nodes as well as elements, so indices 4 and 6
                            // depend on the row's exact markup, whitespace included.
                            mangaInfo.TOTAL_CHAPTER = a.ParentNode.ParentNode.ChildNodes[4].InnerText.Trim();
                            // The XPath only accepts hrefs starting with ./manga, so dropping the
                            // first character turns ./manga/x into the site URL + /manga/x.
                            mangaInfo.URL = WEBSITE_URL + a.Attributes["href"].Value.Substring(1);
                            mangaInfo.TYPE = "Manga";
                            mangaInfo.DESCRIPTION = HttpUtility.HtmlDecode(a.ParentNode.ParentNode.ChildNodes[6].InnerText).Trim();
                            manga_list.Add(mangaInfo);
                        }
                    }

                    // The next link is matched by its exact text; when the last page has no such
                    // link, the loop ends.
                    HtmlNode nextpage = html.DocumentNode.SelectSingleNode("//div[@id='pageLinks']//a[.='Next »']");
                    if (nextpage == null) break;
                    i++;
                    Url = WEBSITE_URL + nextpage.Attributes["href"].Value.Substring(1);
                }
                Console.Write("");
            }
            catch (Exception ex)
            {
                // Errors are logged and the list gathered up to the failure is returned.
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return manga_list;
        }

        /// <summary>
        /// Uses the same paging as GetMangaList but has no page cap, collecting the title and
        /// absolute URL of every series link across all result pages.
        /// </summary>
        public static List<Search> Search(String keyword)
        {
            List<Search> search_list = new List<Search>();
            try
            {
                // The keyword is form-encoded into the template, and the whole URL is path-encoded
                // again on each request.
                string Url = URL_SEARCH.Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
                while (true)
                {
                    string strHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(Url));
                    if (strHtml == "") return search_list;

                    HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
                    html.LoadHtml(strHtml);

                    HtmlNodeCollection list = html.DocumentNode.SelectNodes("//table//a[starts-with(@href,'./manga')]");
                    if (list != null)
                    {
                        foreach (HtmlNode a in list)
                        {
                            String url = WEBSITE_URL + a.Attributes["href"].Value.Substring(1);
                            String title = HttpUtility.HtmlDecode(a.InnerText);
                            search_list.Add(new Search(WEBSITE_NAME, title, url));
                        }
                    }

                    HtmlNode nextpage = html.DocumentNode.SelectSingleNode("//div[@id='pageLinks']//a[.='Next »']");
                    if (nextpage == null) break;
                    Url = WEBSITE_URL + nextpage.Attributes["href"].Value.Substring(1);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return search_list;
        }

        /// <summary>
        /// NAME and URL are copied from search first; the page's own title replaces NAME when the
        /// info table has a second cell.
        /// </summary>
        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo mangaInfo = new MangaInfo();
            mangaInfo.WEBSITE = WEBSITE_NAME;
            mangaInfo.NAME = search.NAME;
            mangaInfo.URL = search.URL;
            try
            {
                string Url = search.URL;
                string strHtml = Utils.HttpWebRequest(HttpUtility.UrlPathEncode(Url));
                HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
                html.LoadHtml(strHtml);

                HtmlNode img = html.DocumentNode.SelectSingleNode("//img[@alt='avatar']"); // Get Image URL
                if (img != null)
                {
                    mangaInfo.IMG_URL = WEBSITE_URL + "/" + img.Attributes["src"].Value;
                }
                // i is a 1-based count over every td in the info table: cells 2, 4, 7, 9 and 19
                // give name, author, artist, genres and description.
                int i = 0;
                HtmlNodeCollection info = html.DocumentNode.SelectNodes("//table[@width='888']//td");
                if (info != null)
                foreach (HtmlNode node in info)
                {
                    i++;
                    if (i == 2)
                    {
                        mangaInfo.NAME = HttpUtility.HtmlDecode(node.InnerText).Trim();
                    }
                    else if (i == 4)
                    {
                        mangaInfo.AUTHOR = HttpUtility.HtmlDecode(node.InnerText);
                    }
                    else if (i == 7)
                    {
                        mangaInfo.ARTIST = HttpUtility.HtmlDecode(node.InnerText);
                    }
                    else if (i == 9)
                    {
                        mangaInfo.GENRES = HttpUtility.HtmlDecode(node.InnerText);
                    }
                    else if (i == 19)
                    {
                        mangaInfo.DESCRIPTION = HttpUtility.HtmlDecode(node.InnerText).Trim();
                    }
                }

                // TeamList and UrlTeamList are filled in step, so index j in the loop below pairs
                // each team page with its team name.
                ArrayList TeamList = new ArrayList();
                ArrayList UrlTeamList = new ArrayList();
                // Each tab anchor with a non-empty id gives one team name and the URL of that
                // team's chapter list.
                info = html.DocumentNode.SelectNodes("//div[@id='tabs']//a[@id!='']");
                foreach (HtmlNode a in info)
                {
                    TeamList.Add(a.InnerText);
                    UrlTeamList.Add(WEBSITE_URL + "/" + a.Attributes["href"].Value);
                }

                Int32 j = 0;
                foreach (String TeamUrl in UrlTeamList)
                {
                    strHtml = Utils.HttpWebRequest(HttpUtility.UrlPathEncode(TeamUrl));
                    html = new HtmlAgilityPack.HtmlDocument();
                    html.LoadHtml(strHtml);

                    // Rows with a non-empty class are read as chapter rows. In each row, child 1
                    // is the title cell whose child 1 is the link, and child 7 holds the date,
                    // with text nodes counted.
                    HtmlNodeCollection list_chap = html.DocumentNode.SelectNodes("//table//tr[@class!='']");

                    if (list_chap != null)
                    {
                        foreach (HtmlNode trs in list_chap)
                        {
                            Chapter chap = new Chapter();
                            chap.TITLE = HttpUtility.HtmlDecode(trs.ChildNodes[1].InnerText.Trim());
                            chap.URL = WEBSITE_URL + "/" + trs.ChildNodes[1].ChildNodes[1].Attributes["href"].Value.Substring(1);
                            chap.LANGUAGE = "TH";
                            chap.GROUP = TeamList[j].ToString();
                            chap.CONTRIBUTOR = TeamList[j].ToString();
                            chap.DATE = HttpUtility.HtmlDecode(trs.ChildNodes[7].InnerText).Trim();
                            chap.WEBSITE = WEBSITE_NAME;
                            mangaInfo.CHAPTER.Add(chap);
                        }
                    }
                    // j advances for every team page even when no rows matched, which keeps it
                    // aligned with TeamList.
                    j++;
                }

            }
            catch (Exception ex)
            {
                // This method rethrows after logging, so callers see the failure; GetUpdateManga
                // catches it in its own handler.
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
                throw;
            }
            return mangaInfo;
        }

        /// <summary>
        /// Fills chap in place: first a derived NAME when NAME is empty, then IMG_LIST from the
        /// image preload script. On any failure, ERR_MSG gets the message and IMG_LIST is cleared,
        /// so a failed chapter is left with an empty image list.
        /// </summary>
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                String Url = chap.URL;
                String strHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(Url));
                HtmlNode nTitle = null;
                HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
                html.LoadHtml(strHtml);

                //Get Chapter Name From Title
                try
                {
                    // Name parsing runs only when NAME is exactly the empty string; any parse
                    // error falls to the catch below, which copies TITLE into NAME.
                    if (chap.NAME == "")
                    {
                        String Name = "";
                        String Tankhon = "";
                        String NoName = "";
                        String Volume = "";
                        nTitle = html.DocumentNode.SelectSingleNode(@"//title");
                        // Two fixed phrases are stripped from the page title before it is split.
                        String Title = HttpUtility.HtmlDecode(nTitle.InnerText).Replace("อ่าน ", "").Replace(" แปลไทย ", "").Trim();

                        // Example: for a title X - M12 Sub : site, where M is the chapter marker,
                        // OnlyChapter is X - M12 Sub and LastIndex is the dash, so Name is X,
                        // OnlyChapter becomes M12 Sub, Tankhon is 12 and NoName is Sub. LastIndex
                        // comes from Title but is applied to OnlyChapter, which works because
                        // OnlyChapter is a prefix of Title. A title with no colon or no marker
                        // makes Substring throw into the catch.
                        String OnlyChapter = Title.Substring(0, Title.LastIndexOf(':'));
                        Int32 LastIndex = Title.LastIndexOf("- ตอนที่");

                        Name = OnlyChapter.Substring(0, LastIndex).Trim();
                        OnlyChapter = OnlyChapter.Substring(LastIndex + 1).Trim();

                        // Only the first word after the marker is taken as the chapter number;
                        // when OnlyChapter has no space, IndexOf gives -1 and Substring throws
                        // into the catch.
                        Tankhon = OnlyChapter.Substring(0, OnlyChapter.IndexOf(" ")).Replace("ตอนที่", "");
                        NoName = OnlyChapter.Substring(OnlyChapter.IndexOf(" ")).Trim();

                        //Set CHAP_NAME IN TITLE
                        chap.NAME = Utils.FormatChapterName(Name, Volume, Tankhon, NoName);
                        // TITLE is replaced with the series name only after NAME is settled, so
                        // this fallback still copies the original title.
                        if (chap.NAME == "")
                            chap.NAME = chap.TITLE;

                        if (Name != "")
                            chap.TITLE = HttpUtility.HtmlDecode(Name);
                    }
                }
                catch
                {
                    chap.NAME = chap.TITLE;
                }

                // If the start marker is absent, start_index is -1 and the next IndexOf throws,
                // which reaches the outer catch; end_index is the first ) after the start.
                int start_index = strHtml.IndexOf(IMG_REGION_START);
                int end_index = strHtml.IndexOf(IMG_REGION_END, start_index);
                strHtml = strHtml.Substring(start_index, end_index - start_index + IMG_REGION_END.Length);

                // Example: MM_preloadImages(img_svr+"a/1.jpg",img_svr+"a/2.jpg") loses its
                // wrapper, prefixes and quotes to become a/1.jpg,a/2.jpg, which gives DATA_URL +
                // a/1.jpg and DATA_URL + a/2.jpg.
                String img_list = strHtml;
                img_list = img_list.Replace("MM_preloadImages(", "");
                img_list = img_list.Replace(")", "");
                img_list = img_list.Replace("img_svr+", "");
                img_list = img_list.Replace("\"", "");
                String[] arrImgList = img_list.Split(',');
                for (int i = 0; i < arrImgList.Length; i++)
                {
                    chap.IMG_LIST.Add(DATA_URL + arrImgList[i].Trim());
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
        /// Replaces info.CHAPTER with a fresh list. It re-reads the series through GetMangaInfo and
        /// takes chapters in listed order until one's URL equals URL_LAST_CHAPTER, loading the
        /// images of each. When none matches, every listed chapter is loaded, and a failure
        /// part-way keeps the chapters added so far.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                info.CHAPTER = new List<Chapter>();

                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo mangaInfo = GetMangaInfo(search);
                foreach (Chapter c in mangaInfo.CHAPTER)
                {
                    // A foreach variable cannot be passed by ref, so it is copied to a local
                    // first.
                    Chapter chap = c;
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

        /// <summary>
        /// Reads the update page and returns the chapters dated strictly after last_update.DATE, or
        /// after seven days ago when DATE is empty, each loaded through GetChapter. Before 4 a.m.
        /// local time it returns an empty list without making any request.
        /// </summary>
        public static List<Chapter> GetLastUpdateManga(Chapter last_update)
        {
            List<Chapter> result = new List<Chapter>();
            //Off-Hour
            DateTime dt = DateTime.Now;
            if (dt.Hour < 4)
            {
                Console.WriteLine(WEBSITE_NAME + " Off Hour");
                return result;
            }

            // The thread culture is switched to th-TH for date parsing and formatting and restored
            // in finally, which also runs on the early return below.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // th-TH uses the Thai Buddhist calendar by default, so yyyy here reads and writes
                // Buddhist-era years; a last_update.DATE that ParseExact rejects ends in the catch
                // with an empty list.
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("th-TH");
                DateTime LastUpdate = System.DateTime.Now.AddDays(-7);
                if (last_update.DATE != "")
                {
                    LastUpdate = DateTime.ParseExact(last_update.DATE, "dd/MM/yyyy HH:mm", System.Threading.Thread.CurrentThread.CurrentCulture);
                }
                String Url = WEBSITE_UPDATE_MANGA_URL;
                String strHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(Url));
                if (strHtml == "") return result;
                // Four fixed phrases are replaced with today's date and the dates one, two and
                // three days back, so those rows can parse below; rows with other date text fail
                // TryParseExact and are skipped.
                strHtml = strHtml.Replace("วันนี้", DateTime.Now.ToString("dd/MM/yyyy"));
                strHtml = strHtml.Replace("เมื่อวาน", DateTime.Now.AddDays(-1).ToString("dd/MM/yyyy"));
                strHtml = strHtml.Replace("2 วันที่แล้ว", DateTime.Now.AddDays(-2).ToString("dd/MM/yyyy"));
                strHtml = strHtml.Replace("3 วันที่แล้ว", DateTime.Now.AddDays(-3).ToString("dd/MM/yyyy"));

                HtmlAgilityPack.HtmlDocument html = new HtmlAgilityPack.HtmlDocument();
                html.LoadHtml(strHtml);

                // In each matched cell, child 1 is the chapter link, and in the cell's row, child
                // 2 is the date text.
                HtmlNodeCollection list = html.DocumentNode.SelectNodes("//table[@width='100%' and @cellspacing='1']//td[@width='450']");
                foreach (HtmlNode td in list)
                {
                    String ChapUrl = WEBSITE_URL + td.ChildNodes[1].Attributes["href"].Value.Substring(1).Trim();
                    String Date = td.ParentNode.ChildNodes[2].InnerText.Trim();
                    DateTime CheckDate;
                    if (!DateTime.TryParseExact(Date, "dd/MM/yyyy HH:mm", System.Threading.Thread.CurrentThread.CurrentCulture, System.Globalization.DateTimeStyles.None, out CheckDate)) continue;

                    // A negative CompareTo means the row's date is later than LastUpdate, so a row
                    // with exactly that time is left out.
                    if (LastUpdate.CompareTo(CheckDate) < 0)
                    {
                        Chapter chap = new Chapter(WEBSITE_NAME, ChapUrl);
                        chap.DATE = Date;
                        try
                        {
                            GetChapter(ref chap);
                        }
                        catch (Exception ex)
                        {
                            chap.ERR_MSG = ex.Message;
                        }
                        result.Add(chap);
                    }
                }

                // The first collected chapter gets the current time as its DATE, in the th-TH
                // format, so a caller that passes it back as last_update compares against the time
                // of this run.
                if (result.Count > 0)
                {
                    Chapter chap = result[0];
                    chap.DATE = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm");
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetLastUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            return result;
        }

    }
}
