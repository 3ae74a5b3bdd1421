/*
 * Scrapes the MangaVolume site with HtmlAgilityPack to list all series, search them, read a series
 * page into a MangaInfo with its chapters, and collect the image URL of every page of a chapter.
 * Each request goes through Utils.HttpQuickGetStr on a path-encoded URL, and an empty reply is the
 * only failure signal. The paginated loops follow 'Next' links or numbered page URLs. They wait 3
 * seconds between attempts and give up after more than Option.MAX_RETRY empty replies in a row.
 * GetUpdateManga chains the pieces: GetMangaInfo supplies a fresh chapter list, then GetChapter
 * runs for each chapter listed ahead of the last known one. Errors are logged to the console, not
 * thrown.
 */
using System;
using System.Collections.Generic;
using HtmlAgilityPack;
using Manga.Common;
using Manga.Objects;
using System.Web;

namespace Manga.Website.ENG
{
    #region SITE
    public class MangaVolume
    {
        /// <summary>
        /// Stamped into the WEBSITE and GROUP of every object built here and passed to WEB, Search
        /// and Chapter; it also prefixes each console log line.
        /// </summary>
        public static string WEBSITE_NAME = "MangaVolume";
        /// <summary>
        /// Every href read from the site is joined to this with no separator, so the hrefs must
        /// start with '/'.
        /// </summary>
        public static string WEBSITE_URL = "http://www.mangavolume.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        public static string DESCRIPTION = "Water Mark & LQ Image";
        public static bool LIMITED = false;
        public static string DETECT_KEY = "www.mangavolume.com/";
        /// <summary>
        /// DETECT_KEY is contained in this key, so Detect has to test this one first.
        /// </summary>
        public static string DETECT_KEY_INFO = "www.mangavolume.com/serie-archive/";
        /// <summary>
        /// Search replaces [KEYWORD] with the URL-encoded search text.
        /// </summary>
        public static string URL_SEARCH = "http://www.mangavolume.com/manga-archive/mangas/search-[KEYWORD]";
        public static string MANGA_LIST_URL = "http://www.mangavolume.com/manga-archive/mangas";
        /// <summary>
        /// Caps the number of 'Next' links GetMangaList follows; the first page is not counted, so
        /// up to 10000 pages can be read.
        /// </summary>
        public static int LIMIT_PAGE = 9999;

        /******************************************
        * get web info of plug-in
        ******************************************/
        public static WEB GetWEB()
        { return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED); }

        /******************************************
        * use to check if link belong to this plug-in
        * Search : if link is manga info
        * Chapter : if link is chapter
        ******************************************/
        public static object Detect(string url)
        {
            // Series-page URLs also contain DETECT_KEY, so this test must come first; any other
            // URL on the domain is taken as a chapter. The Search gets the URL as both its name
            // and its address.
            if (url.Contains(DETECT_KEY_INFO))
            { return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA); }
            else if (url.Contains(DETECT_KEY))
            { return new Chapter(WEBSITE_NAME, url); }
            // Null tells the caller that the URL belongs to no page of this site.
            return null;
        }

        /******************************************
        * Return list of Manga
        ******************************************/
        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> MANGA_LIST = new List<MangaInfo>();
            try
            {
                #region NEXT PAGE
                // Counts only pages that led to a next page; failed requests do not advance it.
                int NUM_REQUEST = 0;
                // Counts consecutive empty replies for the current URL; it is reset whenever a
                // page is parsed.
                int RETRY_COUNT = 0;
                string url = MANGA_LIST_URL;
                while (NUM_REQUEST <= LIMIT_PAGE)
                {
                    //Request
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    // An empty reply is retried on the same URL. For example, with MAX_RETRY 3 the
                    // loop makes three 3-second waits, and the fourth failure ends it with
                    // whatever was gathered so far.
                    if (html == "")
                    {
                        RETRY_COUNT++;
                        if (RETRY_COUNT > Option.MAX_RETRY)
                        { break; }
                        else
                        { System.Threading.Thread.Sleep(3000); }//wait 3 sec
                    }
                    else
                    {
                        //Parse HTML
                        HtmlDocument doc = new HtmlDocument();
                        doc.LoadHtml(html);

                        // Series links sit in the table with id MostPopular. SelectNodes gives
                        // null when nothing matches, so such a page adds nothing, but paging still
                        // continues.
                        HtmlNodeCollection manga_node_list = doc.DocumentNode.SelectNodes("//table[@id='MostPopular']//a");
                        if (manga_node_list != null)
                        {
                            foreach (HtmlNode manga_node in manga_node_list)
                            {
                                MangaInfo manga_info = new MangaInfo();
                                manga_info.WEBSITE = WEBSITE_NAME;
                                manga_info.NAME = HttpUtility.HtmlDecode(manga_node.InnerText).Trim();
                                // The listing page gives no chapter count or description, so both
                                // are left empty.
                                manga_info.TOTAL_CHAPTER = "";
                                manga_info.URL = WEBSITE_URL + manga_node.Attributes["href"].Value;
                                manga_info.TYPE = "Manga";
                                manga_info.DESCRIPTION = "";
                                MANGA_LIST.Add(manga_info);
                            }
                        }

                        //NEXT
                        HtmlNode NEXT_NODE = doc.DocumentNode.SelectSingleNode("//a[.='Next']");
                        // Paging is driven by the link whose whole text is 'Next'; when it is
                        // absent, the last page has been reached.
                        if (NEXT_NODE == null)
                        { break; }
                        else
                        {
                            url = WEBSITE_URL + NEXT_NODE.Attributes["href"].Value;
                            // A fresh page gets its own full set of retries.
                            RETRY_COUNT = 0;
                            NUM_REQUEST++;
                        }
                    }
                }
                Console.Write("");
                #endregion
            }
            catch (Exception ex)
            { Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace); }
            // Also reached after an exception, so callers get the entries parsed before the
            // failure.
            return MANGA_LIST;
        }

        /******************************************
        * Return list of search result
        ******************************************/
        public static List<Search> Search(string keyword)
        {
            List<Search> SEARCH_RESULT = new List<Search>();
            try
            {
                #region NEXT PAGE
                int RETRY_COUNT = 0;
                // The keyword is form-encoded into the [KEYWORD] slot before the whole URL is
                // path-encoded for the request.
                string url = URL_SEARCH.Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
                // Unlike GetMangaList there is no page cap: the loop ends only when no 'Next' link
                // is found or the retries run out.
                while (true)
                {
                    //Request
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    if (html == "")
                    {
                        RETRY_COUNT++;
                        if (RETRY_COUNT > Option.MAX_RETRY)
                        { break; }
                        else
                        { System.Threading.Thread.Sleep(3000); }//wait 3 sec
                    }
                    else
                    {
                        //Parse HTML
                        HtmlDocument doc = new HtmlDocument();
                        doc.LoadHtml(html);

                        // Results use the same MostPopular table layout as the full listing.
                        HtmlNodeCollection manga_node_list = doc.DocumentNode.SelectNodes("//table[@id='MostPopular']//a");
                        if (manga_node_list != null)
                        {
                            foreach (HtmlNode manga_node in manga_node_list)
                            {
                                string surl = WEBSITE_URL + manga_node.Attributes["href"].Value;
                                string sname = HttpUtility.HtmlDecode(manga_node.InnerText).Trim();
                                // Each hit is typed as a manga, with the decoded link text as its
                                // name.
                                SEARCH_RESULT.Add(new Search(WEBSITE_NAME, sname, surl, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                            }
                        }

                        //NEXT
                        HtmlNode NEXT_NODE = doc.DocumentNode.SelectSingleNode("//a[.='Next']");
                        if (NEXT_NODE == null)
                        { break; }
                        else
                        {
                            url = WEBSITE_URL + NEXT_NODE.Attributes["href"].Value;
                            RETRY_COUNT = 0;
                        }
                    }
                }
                Console.Write("");
                #endregion
            }
            catch (Exception ex)
            { Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace); }
            return SEARCH_RESULT;
        }

        /******************************************
        * Return Latest Information about manga
        ******************************************/
        public static MangaInfo GetMangaInfo(Search search)
        {
            // The defaults from the Search are set before the request, so a failed fetch or parse
            // still returns the name and URL the caller gave.
            MangaInfo manga_info = new MangaInfo();
            {
                //WRITE DEFAULT DATA
                manga_info.WEBSITE = WEBSITE_NAME;
                manga_info.NAME = search.NAME;
                manga_info.URL = search.URL;
            }

            try
            {
                //Request
                string url = search.URL;
                // A single attempt with no retry; an empty page leaves only the defaults.
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                //Parse HTML
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                HtmlNode node = null;

                // The first h1 replaces the caller's name when it is present.
                node = doc.DocumentNode.SelectSingleNode("//h1");
                if (node != null) //NAME
                { manga_info.NAME = HttpUtility.HtmlDecode(node.InnerText).Trim(); }

                node = doc.DocumentNode.SelectSingleNode("//table[@id='Sort']//img");
                if (node != null) //Url Image
                {
                    // The cover image's src is stored unchanged, without WEBSITE_URL, and its
                    // title attribute becomes the description.
                    manga_info.IMG_URL = node.Attributes["src"].Value;
                    manga_info.DESCRIPTION = HttpUtility.HtmlDecode(node.Attributes["title"].Value).Trim();
                }

                // The third paragraph of the Description div is taken as the genres.
                node = doc.DocumentNode.SelectSingleNode("//div[@id='Description']//p[position()=3]");
                if (node != null) //Genres
                { manga_info.GENRES = HttpUtility.HtmlDecode(node.InnerText).Trim(); }

                //List of Chapter
                HtmlNodeCollection chapter_node_list = doc.DocumentNode.SelectNodes("//table[@id='MainList']//tr[@class='alt']");
                // Only rows with class 'alt' are read. If none match, SelectNodes returns null,
                // the loop throws, and the catch returns what was set above.
                foreach (HtmlNode chapter_node in chapter_node_list)
                {
                    Chapter chapter = new Chapter();
                    // ChildNodes includes whitespace text nodes, so indexes 1 and 5 are positions
                    // in the raw markup. The first child of node 1 must be the chapter link.
                    chapter.TITLE = HttpUtility.HtmlDecode(chapter_node.ChildNodes[1].InnerText).Trim();
                    chapter.URL = WEBSITE_URL + chapter_node.ChildNodes[1].ChildNodes[0].Attributes["href"].Value;
                    // ToString on the enum gives its member name.
                    chapter.LANGUAGE = LANGUAGE.ToString();
                    chapter.GROUP = WEBSITE_NAME;
                    chapter.CONTRIBUTOR = HttpUtility.HtmlDecode(chapter_node.ChildNodes[5].InnerText).Trim();
                    chapter.DATE = "";
                    chapter.WEBSITE = WEBSITE_NAME;
                    manga_info.CHAPTER.Add(chapter);
                }
            }
            catch (Exception ex)
            { Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace); }
            return manga_info;
        }

        /******************************************
         * Request every page of chapter
         * and Return list of ChapterInfo of chapter
         ******************************************/
        public static void GetChapter(ref Chapter chap)
        {
            // Fills chap.IMG_LIST with one image URL per page. On any failure, ERR_MSG is set and
            // IMG_LIST is emptied, so no partial chapter is returned.
            try
            {
                int RETRY_COUNT = 0;
                // Pages are numbered from 1 and appended to the chapter's base URL.
                int NUM_REQUEST = 1;
                // Zero means the page count has not been read yet; it is set from the first page
                // fetched.
                int TOTAL_REQUEST = 0;
                string url = "";

                //REMOVE LAST NUMBER
                if (!chap.URL.EndsWith("/"))
                {
                    // Strips the trailing page number so numbering can restart at 1; for example,
                    // '.../abc/7' becomes '.../abc/'. Because chap is passed by ref, the caller
                    // sees the shortened URL.
                    int index = chap.URL.LastIndexOf("/");
                    chap.URL = chap.URL.Substring(0, index + 1);
                }

                while (true)
                {
                    //Request
                    url = chap.URL + NUM_REQUEST;
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    // After more than Option.MAX_RETRY empty replies for the same page, the whole
                    // chapter is marked NOT FOUND and the images already collected are dropped.
                    if (html == "")
                    {
                        RETRY_COUNT++;
                        if (RETRY_COUNT > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            break;
                        }
                        else
                        { System.Threading.Thread.Sleep(3000); }//wait 3 sec
                    }
                    else
                    {
                        HtmlDocument doc = new HtmlDocument();
                        doc.LoadHtml(html);
                        //GET TOTAL PAGE IN REQUEST
                        if (TOTAL_REQUEST == 0)
                        {
                            // The page count is the number of options in the pages dropdown. If
                            // the dropdown is missing, the null collection throws and the outer
                            // catch fails the chapter.
                            HtmlNodeCollection total_page_node_list = doc.DocumentNode.SelectNodes("//select[@id='pages']/option");
                            TOTAL_REQUEST = total_page_node_list.Count;
                        }

                        //GET NAME OF CHAPTER
                        try
                        {
                            // A name is worked out only once, from the first page, and only when
                            // the caller left it empty.
                            if (chap.NAME == "")
                            {
                                string DefChapterName = "";
                                string VolChapterName = "";
                                string ChapterNumber = "";
                                string ExtraChapterName = "";
                                HtmlNode node = doc.DocumentNode.SelectSingleNode("//a[starts-with(@title,'Series:')]");
                                // The link text is split at its last space: 'Some Title 12' gives
                                // the name 'Some Title' and the number '12'. Text without a space
                                // makes n -1, so Substring throws and the catch falls back to
                                // TITLE.
                                int n = node.InnerText.LastIndexOf(" ");
                                DefChapterName = node.InnerText.Substring(0, n);
                                ChapterNumber = node.InnerText.Substring(n + 1);

                                // If formatting yields an empty string, the chapter's TITLE is
                                // used as its name.
                                chap.NAME = Utils.FormatChapterName(DefChapterName, VolChapterName, ChapterNumber, ExtraChapterName);
                                if (chap.NAME == "")
                                    chap.NAME = chap.TITLE;

                                if (DefChapterName != "")
                                    chap.TITLE = HttpUtility.HtmlDecode(DefChapterName);
                            }
                        }
                        catch
                        { chap.NAME = chap.TITLE; }

                        // The page image is the first img under LeftPanel whose src starts with
                        // 'http:'; its src is stored as it is.
                        HtmlNode node_2 = doc.DocumentNode.SelectSingleNode("//div[@id='LeftPanel']//img[starts-with(@src,'http:')]");
                        string image_url = node_2.Attributes["src"].Value;
                        chap.IMG_LIST.Add(image_url);
                        RETRY_COUNT = 0;

                        NUM_REQUEST++;
                        // Stops once the page just read is the last one counted in the dropdown;
                        // with 12 options, that is after page 12.
                        if (NUM_REQUEST > TOTAL_REQUEST)
                        { break; }
                    }
                }
            }
            catch (Exception ex)
            { Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace); chap.ERR_MSG = ex.Message; chap.IMG_LIST.Clear(); }
        }

        /******************************************
        * Update NEW chapter of manga have NEW chapter
        ******************************************/
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // The chapter list is replaced, so afterwards it holds only the chapters listed
                // ahead of URL_LAST_CHAPTER, or nothing if the fetch fails.
                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo last_info = GetMangaInfo(search);
                //UPDATE CHAPTER
                foreach (Chapter c in last_info.CHAPTER)
                {
                    Chapter chap = c;
                    // Chapters are taken in the order GetMangaInfo lists them, up to but not
                    // including the one whose URL equals URL_LAST_CHAPTER; if none matches, every
                    // listed chapter is fetched.
                    if (chap.URL == info.URL_LAST_CHAPTER)
                    { break; }
                    else
                    {
                        // A chapter whose fetch fails is still added, carrying its ERR_MSG and an
                        // empty IMG_LIST.
                        GetChapter(ref chap);
                        info.CHAPTER.Add(chap);
                    }
                }
            }
            catch (Exception ex)
            { Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace); }
        }
    }//END
    #endregion
}
