/*
 * Scrapes one Thai manga site into the program's shared MangaInfo, Search and Chapter objects,
 * using HtmlAgilityPack XPath queries over pages fetched with Utils.HttpQuickGetStr. Detect sorts
 * a URL into a label listing (a Search) or a post page (a Chapter). GetMangaList and Search read
 * the same link list from the home page, and Search filters it by name. GetMangaInfo walks a label
 * listing twenty posts at a time, turning each post heading into a Chapter, and GetChapter fills
 * in one chapter's name and image URLs. GetUpdateManga chains the two and stops at the chapter
 * stored in URL_LAST_CHAPTER; each public method logs its own exceptions and returns what it
 * gathered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using Manga.Common;
using Manga.Objects;


namespace Manga.Website.TH
{
    #region Progress in ChapGet
    //http://www.kingsmanga.net/2014/01/03.html
    // => Get TableBlog (use link in blog note)
    //http://www.kingsmanga.net/search/label/จีน>Shaoxiandao
    // => Get Chapter in Manga Page
    //from start need to at most 20 noted index
    //http://www.kingsmanga.net/search/label/จีน?max-results=20&start=149
    //http://www.kingsmanga.net/search/label/จีน?updated-max=2014-08-12T09:49:00%2B07:00&max-results=20&start=128&by-date=false
    #endregion
    public class KingsManga
    {
        public static String WEBSITE_NAME = "KingsManga"; //Fix
        public static String WEBSITE_URL = "http://www.kingsmanga.net"; //Fix
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA; //Fix
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.THAI; //Fix
        public static String DESCRIPTION = ""; //Fix
        public static Boolean LIMITED = false; //Fix

        /// <summary>
        /// Builds the descriptor from the current values of the public static fields above, so
        /// changing any of them changes what later calls return.
        /// </summary>
        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static String DETECT_KEY = "www.kingsmanga.net/"; //Fix
        public static String DETECT_KEY_INFO = "www.kingsmanga.net/search/label"; //Fix
        public static object Detect(string url)
        {
            // The label test runs first, so a listing URL is classed as a Search even though it
            // also contains DETECT_KEY.
            if (url.Contains(DETECT_KEY_INFO))
            {
                //http://www.kingsmanga.net/search/label/ยุทธจักร?updated-max=2015-05-22T20:22:00%2B07:00&max-results=20
                return new Search(WEBSITE_NAME, url, url, Objects.Search.SEARCH_TYPE.MANGA);
            }
            // Other pages on the host count as a chapter only when the whole string ends in
            // ".html", so a post URL with a query string appended returns null.
            if (url.Contains(DETECT_KEY) && url.EndsWith(".html"))
            {
                //http://www.kingsmanga.net/2014/04/ntr.html
                return new Chapter(WEBSITE_NAME, url);
            }
            return null;
        }

        /// <summary>
        /// Search fetches this same home page rather than a query URL, and does the keyword
        /// matching locally.
        /// </summary>
        public static String URL_SEARCH = "http://www.kingsmanga.net/"; //Fix
        public static String MANGA_LIST_URL = "http://www.kingsmanga.net/";
        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> MANGA_LIST = new List<MangaInfo>();
            try
            {
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(MANGA_LIST_URL));
                if (html == "") return MANGA_LIST;

                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);
                // Each anchor inside the list with id KingsManga becomes one entry, and no matches
                // leaves the list empty. An anchor without href throws; the catch logs it and the
                // entries added before it are kept.
                HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//ul[@id='KingsManga']//a");
                if (nodes != null)
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        MangaInfo mangaInfo = new MangaInfo();
                        mangaInfo.WEBSITE = KingsManga.WEBSITE_NAME;
                        mangaInfo.NAME = HttpUtility.HtmlDecode(node.InnerText).Trim();

                        // The home-page list gives no chapter count or description, so these stay
                        // empty and the type is fixed.
                        mangaInfo.TOTAL_CHAPTER = "";
                        mangaInfo.URL = node.Attributes["href"].Value;
                        mangaInfo.TYPE = "Manga";
                        mangaInfo.DESCRIPTION = "";

                        MANGA_LIST.Add(mangaInfo);
                    }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return MANGA_LIST;
        }

        public static List<Search> Search(string keyword)
        {
            List<Search> SEARCH_LIST = new List<Search>();
            try
            {
                String url = URL_SEARCH;
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                if (html == "") return SEARCH_LIST;

                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);
                HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//ul[@id='KingsManga']//a");
                if (nodes != null)
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        string _url = node.Attributes["href"].Value;
                        string _name = HttpUtility.HtmlDecode(node.InnerText);
                        // Both sides are lower-cased, so the match ignores case, and an empty
                        // keyword matches every entry. Unlike GetMangaList, the name is not
                        // trimmed.
                        if (_name.ToLower().Contains(keyword.ToLower()))
                        {
                            SEARCH_LIST.Add(new Search(WEBSITE_NAME, _name, _url));
                        }
                    }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return SEARCH_LIST;
        }

        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;
            info.NAME = search.NAME;
            info.URL = search.URL;

            try
            {
                string info_url = search.URL;
                // Any query string is cut off and replaced with max-results=20, so a label URL
                // carrying an updated-max position still starts from the first page. For example,
                // "label?updated-max=X&max-results=20" becomes "label?max-results=20".
                int idx = search.URL.IndexOf("?");
                if (idx != -1)
                {
                    info_url = search.URL.Substring(0, idx);
                }
                info_url += "?max-results=20";
                string url = info_url;
                // Each pass fetches one listing page. The loop ends on a page with no post
                // headings, on a page with fewer than 20 posts, or on any exception.
                while (true)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string last = "";
                    DateTime day = DateTime.Now;
                    string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(html);
                    HtmlAgilityPack.HtmlNodeCollection chapters = doc.DocumentNode.SelectNodes("//div[@class='blog-posts hfeed']//h3//a");
                    if (chapters == null) break;
                    foreach (HtmlAgilityPack.HtmlNode node in chapters)
                    {
                        Chapter _chap = new Chapter();
                        // Removes a fixed prefix string from the heading text before trimming, so
                        // the chapter title is what remains.
                        _chap.TITLE = HttpUtility.HtmlDecode(node.InnerText).Replace("อ่านการ์ตูน", "").Trim();
                        _chap.URL = node.Attributes["href"].Value;
                        _chap.LANGUAGE = "TH";
                        _chap.GROUP = WEBSITE_NAME;
                        _chap.CONTRIBUTOR = WEBSITE_NAME;
                        _chap.DATE = "";
                        _chap.WEBSITE = WEBSITE_NAME;

                        // Chapters are de-duplicated by URL with a linear scan, so a post that
                        // shows up on two consecutive pages is added only once, and the first copy
                        // is kept.
                        Boolean bFound = false;
                        foreach (Chapter ch in info.CHAPTER)
                        {
                            if (_chap.URL == ch.URL)
                            {
                                bFound = true;
                            }
                        }


                        if (!bFound)
                        {
                            info.CHAPTER.Add(_chap);

                        }

                        // The text after each link, with "Update" removed, is parsed as
                        // day/month/two-digit year in the current thread culture. If parsing
                        // fails, day moves back seven days from its previous value. A link with no
                        // next sibling throws, which ends the whole walk through the outer catch.
                        last = node.NextSibling.InnerText.Replace("Update", "").Trim();
                        try
                        {
                            day = DateTime.ParseExact(last, "d/M/yy", Thread.CurrentThread.CurrentCulture);
                        }
                        catch
                        {
                            day = day.AddDays(-7);

                        }
                    }
                    // A short page is taken as the last one. With exactly 20 posts another request
                    // follows; if that page is empty, the null check ends the loop.
                    if (chapters.Count < 20)
                    {
                        break;
                    }
                    // The next URL puts the title attribute of the last post's published abbr into
                    // updated-max, URL-encoded, so each request continues after the oldest post
                    // seen. If that abbr is missing, the null dereference ends the walk through
                    // the catch.
                    HtmlAgilityPack.HtmlNode published = chapters[chapters.Count - 1].SelectSingleNode("../..//abbr[@class='published']");
                    url = info_url + "&updated-max=" + HttpUtility.UrlEncode(published.Attributes["title"].Value);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
            }
            return info;
        }

        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                string chaptUrl = chap.URL;
                string mangaHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(chaptUrl));
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(mangaHtml);

                #region MyRegion
                try
                {
                    // The name is only worked out when it is empty, so a NAME the caller already
                    // set is kept.
                    if (chap.NAME == "")
                    {
                        string title = "";
                        string chapNumber = "";
                        string aliasName = "";
                        string aliasTitle = "";
                        HtmlAgilityPack.HtmlNode rootNode = doc.DocumentNode.SelectSingleNode("//h3[@class='post-title entry-title']//a");
                        // The last space splits the title from the chapter number. For example,
                        // "Some Title Ch.12" gives the title "Some Title" and the number "12".
                        // With no space, idx is -1, Substring throws, and the catch falls back to
                        // TITLE.
                        int idx = rootNode.InnerText.LastIndexOf(' ');
                        title = rootNode.InnerText.Substring(0, idx).Trim();
                        chapNumber = rootNode.InnerText.Substring(idx).Replace("Ch.", "").Trim();
                        chap.NAME = Utils.FormatChapterName(title, aliasName, chapNumber, aliasTitle);
                        if (chap.NAME == "") chap.NAME = chap.TITLE;
                        if (title != "") chap.TITLE = HttpUtility.HtmlDecode(title);
                    }
                }
                catch
                {
                    chap.NAME = chap.TITLE;
                }
                #endregion

                // Every img under the post body is added in document order. With no images the
                // collection is null, foreach throws, and the outer catch records the error.
                HtmlAgilityPack.HtmlNodeCollection imgNodes = doc.DocumentNode.SelectNodes("//div[@class='post-body entry-content']//img");
                foreach (HtmlAgilityPack.HtmlNode node in imgNodes)
                {
                    string img = node.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace);
                chap.ERR_MSG = ex.Message;
                // Images added before the failure are dropped, so a chapter carrying ERR_MSG has
                // an empty image list.
                chap.IMG_LIST.Clear();
            }
        }

        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // CHAPTER is replaced, so afterwards it holds only the chapters newer than the
                // stored one.
                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo nfo = GetMangaInfo(search);
                foreach (Chapter ch in nfo.CHAPTER)
                {
                    Chapter aChap = ch;
                    // Chapters are fetched in listing order until the stored last-chapter URL is
                    // reached. If that URL never appears, every listed chapter is downloaded.
                    if (aChap.URL == info.URL_LAST_CHAPTER)
                    {
                        break;
                    }
                    GetChapter(ref aChap);
                    info.CHAPTER.Add(aChap);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
        }
    }
}
