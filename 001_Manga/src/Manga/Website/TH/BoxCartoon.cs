/*
 * Scrapes the BoxCartoon site with HtmlAgilityPack; each chapter is read from a single 'all' page
 * that carries every image. The manga list and the search both read the same /allmanga page, and
 * search filters it locally by a case-insensitive substring of the title. Detect and GetChapter
 * classify URLs by how many parts they split into on '/'. GetUpdateManga calls GetMangaInfo for
 * the current chapter list, then GetChapter for each chapter listed ahead of URL_LAST_CHAPTER.
 * Each method makes one request without retries and logs errors to the console; GetMangaInfo also
 * rethrows them.
 */
using System;
using System.Collections.Generic;
using HtmlAgilityPack;
using Manga.Common;
using Manga.Objects;
using System.Web;

namespace Manga.Website.TH
{
    /******************************************
     * 
     * Only single page manga chapter
     * 
     ******************************************/
    #region SITE
    public class BoxCartoon
    {
        public static string WEBSITE_NAME = "BoxCartoon";
        public static string WEBSITE_URL = "http://www.boxcartoon.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.THAI;
        public static string DESCRIPTION = "";
        public static bool LIMITED = false;
        public static string DETECT_KEY = "www.boxcartoon.com";
        /// <summary>
        /// Both keys are the bare domain, so Detect tells pages apart by the URL's shape, not by
        /// the key.
        /// </summary>
        public static string DETECT_KEY_INFO = "www.boxcartoon.com";
        /// <summary>
        /// Has no keyword slot: Search downloads the full list and filters it.
        /// </summary>
        public static string URL_SEARCH = "http://www.boxcartoon.com/allmanga";
        public static string MANGA_LIST_URL = "http://www.boxcartoon.com/allmanga";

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
            if (url.Contains(DETECT_KEY))
            {
                //manga
                if (url.Split('/').Length == 5)
                { return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA); }
                //chapter
                if (url.Split('/').Length == 6)
                { return new Chapter(WEBSITE_NAME, url); }
                //chapter
                if (url.Split('/').Length == 7)
                { return new Chapter(WEBSITE_NAME, url); }
            }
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
                //Request
                string url = MANGA_LIST_URL;
                // One attempt only; an empty reply parses to no nodes and yields an empty list.
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                //Parse HTML
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                // Every series link lives in the div with id char_manga on a single page, so no
                // paging is needed.
                HtmlNodeCollection manga_node_list = doc.DocumentNode.SelectNodes("//div[@id='char_manga']//a");
                if (manga_node_list != null)
                {
                    foreach (HtmlNode manga_node in manga_node_list)
                    {
                        MangaInfo manga_info = new MangaInfo();
                        manga_info.WEBSITE = WEBSITE_NAME;
                        // The name comes from the link's title attribute, not its text. A link
                        // without that attribute throws, and the catch returns the entries read
                        // before it.
                        manga_info.NAME = HttpUtility.HtmlDecode(manga_node.Attributes["title"].Value).Trim();
                        manga_info.TOTAL_CHAPTER = "";
                        // Hrefs are joined to the site root with an added '/'.
                        manga_info.URL = WEBSITE_URL + "/" + manga_node.Attributes["href"].Value;
                        manga_info.TYPE = "Manga";
                        manga_info.DESCRIPTION = "";
                        MANGA_LIST.Add(manga_info);
                    }
                }
            }
            catch (Exception ex)
            { Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace); }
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
                string url = URL_SEARCH;
                // The keyword is not sent; the whole list is fetched every time.
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                //Parse HTML
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                HtmlNodeCollection manga_node_list = doc.DocumentNode.SelectNodes("//div[@id='char_manga']//a");
                if (manga_node_list != null)
                {
                    foreach (HtmlNode manga_node in manga_node_list)
                    {
                        string surl = WEBSITE_URL + "/" + manga_node.Attributes["href"].Value;
                        string sname = HttpUtility.HtmlDecode(manga_node.Attributes["title"].Value);
                        // Matches a case-insensitive substring of the decoded title; for example,
                        // 'one' matches 'One Piece', and an empty keyword matches every entry.
                        if (sname.ToLower().Contains(keyword.ToLower()))
                        {
                            SEARCH_RESULT.Add(new Search(WEBSITE_NAME, sname, surl, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                        }
                    }
                }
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
            // The defaults from the Search are set first, so they remain when some nodes are
            // missing.
            MangaInfo manga_info = new MangaInfo();
            {
                //WRITE DEFAULT DATA
                manga_info.WEBSITE = WEBSITE_NAME;
                manga_info.NAME = search.NAME;
                manga_info.URL = search.URL;
            }

            // Unlike the other methods, a failure here is logged and then rethrown, so callers
            // such as GetUpdateManga get the exception and no MangaInfo.
            try
            {
                //Request
                string url = search.URL;
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                //Parse HTML
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                HtmlNode node = null;

                //Thumbnail
                node = doc.DocumentNode.SelectSingleNode("//div[@class='img_recom']//img");
                if (node != null)
                { manga_info.IMG_URL = WEBSITE_URL + node.Attributes["src"].Value.Substring(2); }

                node = doc.DocumentNode.SelectSingleNode("//div[@class='name_recom']//a");
                if (node != null) //NAME
                { manga_info.NAME = HttpUtility.HtmlDecode(node.InnerText); }

                node = doc.DocumentNode.SelectSingleNode("//div[@class='detail_recom']");
                if (node != null) //DETAIL/DESCRITPTION
                { manga_info.DESCRIPTION = HttpUtility.HtmlDecode(node.InnerText); }

                //List of Chapter
                HtmlNodeCollection chapter_node_list = doc.DocumentNode.SelectNodes("//div[@id='char_manga']//a");
                foreach (HtmlNode chapter_node in chapter_node_list)
                {
                    Chapter chapter = new Chapter();
                    chapter.TITLE = HttpUtility.HtmlDecode(chapter_node.InnerText);
                    // Hrefs are appended to the manga page URL, not to WEBSITE_URL. A manga URL
                    // ending in '/' with an href such as '12/' gives a 6-part chapter URL that
                    // Detect recognises.
                    chapter.URL = url + chapter_node.Attributes["href"].Value;
                    // A fixed 'TH', not the LANGUAGE enum name.
                    chapter.LANGUAGE = "TH";
                    chapter.GROUP = WEBSITE_NAME;
                    chapter.CONTRIBUTOR = WEBSITE_NAME;
                    chapter.DATE = "";
                    chapter.WEBSITE = WEBSITE_NAME;
                    manga_info.CHAPTER.Add(chapter);
                }
            }
            catch (Exception ex)
            { Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace); throw; }
            return manga_info;
        }

        /******************************************
         * Check if it multi paging
         * Add ALL if not
         * and Return list of ChapterInfo of chapter
         ******************************************/
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                //CHECK IF IT HAVE /all/
                if (chap.URL.Split('/').Length == 7)
                {
                    // A 7-part URL has one segment after the chapter. Searching back from Length-2
                    // skips the trailing '/', so '.../x/1/all/' is cut to '.../x/1/'.
                    int index = chap.URL.LastIndexOf("/", chap.URL.Length - 2);
                    chap.URL = chap.URL.Substring(0, index + 1);
                }

                //Request
                string url = chap.URL;
                // Each chapter is read through its 'all/' page, which holds every image; there is
                // one request and no retry.
                if (!url.EndsWith("all/")) { url += "all/"; }
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                //Parse HTML
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                //GET NAME OF CHAPTER
                try
                {
                    // The name is derived only when the caller left it empty.
                    if (chap.NAME == "")
                    {
                        string DefChapterName = "";
                        string VolChapterName = "";
                        string ChapterNumber = "";
                        string ExtraChapterName = "";
                        HtmlNode node = doc.DocumentNode.SelectSingleNode("//title");
                        // The page title is cut before ' TH ' and then split at its last space:
                        // 'Some Title 12 TH ...' gives the name 'Some Title' and the number '12'.
                        // If ' TH ' or the space is missing, Substring throws and the catch uses
                        // TITLE as the name.
                        int n = node.InnerText.IndexOf(" TH ");
                        string def_title = HttpUtility.HtmlDecode(node.InnerText.Substring(0, n).Trim());
                        int nn = def_title.LastIndexOf(' ');
                        DefChapterName = def_title.Substring(0, nn).Trim();
                        ChapterNumber = def_title.Substring(nn).Trim();

                        chap.NAME = Utils.FormatChapterName(DefChapterName, VolChapterName, ChapterNumber, ExtraChapterName);
                        if (chap.NAME == "")
                            chap.NAME = chap.TITLE;

                        if (DefChapterName != "")
                            chap.TITLE = HttpUtility.HtmlDecode(DefChapterName);
                    }
                }
                catch
                { chap.NAME = chap.TITLE; }

                //IMAGE LIST
                HtmlNodeCollection image_node_list = doc.DocumentNode.SelectNodes("//div[@id='cartoon_page']//div[@id='pic_img']//img");
                // Every img under the pic_img div is one page, kept in document order with its src
                // unchanged. If none match, the null collection throws and the outer catch marks
                // the chapter failed.
                foreach (HtmlNode image_node in image_node_list)
                {
                    string image_url = image_node.Attributes["src"].Value;
                    chap.IMG_LIST.Add(image_url);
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
                // The chapter list is replaced. Because GetMangaInfo rethrows, a failed fetch
                // lands in the catch below and leaves the list empty.
                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo last_info = GetMangaInfo(search);
                //UPDATE CHAPTER
                foreach (Chapter c in last_info.CHAPTER)
                {
                    Chapter chap = c;
                    // Chapters are fetched in listed order up to, but not including, the one whose
                    // URL equals URL_LAST_CHAPTER; if none matches, all are fetched.
                    if (chap.URL == info.URL_LAST_CHAPTER)
                    { break; }
                    else
                    {
                        // A failed chapter is still added, with its ERR_MSG set and an empty
                        // IMG_LIST.
                        GetChapter(ref chap);
                        info.CHAPTER.Add(chap);
                    }
                }
            }
            catch (Exception ex)
            { Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace); }
        }
    }
    #endregion
}
