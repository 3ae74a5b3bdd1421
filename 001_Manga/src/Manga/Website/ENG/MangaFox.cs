/*
 * A MangaFox site adapter. Its public static fields hold the site settings, and its static methods
 * read those fields directly. Detect sorts a pasted URL into a Search or a Chapter. GetMangaList
 * and Search both scrape the same listing page. GetMangaInfo turns a manga page into a MangaInfo
 * with its chapter list. GetChapter fills one Chapter's image list by requesting numbered pages
 * one at a time. GetUpdateManga chains GetMangaInfo and GetChapter. Most methods log exceptions to
 * the console and return whatever they had built, so a caller receives partial results instead of
 * an exception.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using System.Threading;
using Manga.Objects;
using Manga.Common;

namespace Manga.Website.ENG
{
    public class MangaFox
    {       
        /// <summary>Site Name</summary>
        public static string WEBSITE_NAME = "MangaFox";
        /// <summary>Root URL of site, to use for calling other URLs at site.</summary>
        public static string WEBSITE_URL = "http://mangafox.me/";
        /// <summary>manga , anime , other</summary>
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        /// <summary>TH : thai, ENG : english, JP : japanese</summary>
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        /// <summary>Additional Infomation</summary>
        public static string DESCRIPTION = "";
        /// <summary>True : limited chapter to 10 chapters, False : no limited</summary>
        public static bool LIMITED = false;

        /// <summary>URL that use to detect of Names (Check if the URL is valid)</summary>
        public static string DETECT_KEY = "mangafox.me/manga";
        /// <summary>
        /// Empty here, and Detect in this class tests only DETECT_KEY.
        /// </summary>
        public static string DETECT_KEY_INFO = "";

        /// <summary>URL that specified for searching</summary>
        public static string URL_SEARCH = "http://mangafox.me/manga/";
        /// <summary>
        /// Same address as URL_SEARCH: listing and searching both download this one index page.
        /// </summary>
        public static string MANGA_LIST_URL = "http://mangafox.me/manga/";

        //--------------------------------------------------------------
        /// <summary>
        ///  Get the properties information of the Website
        /// </summary>
        /// <returns>Web class that defines above properties</returns>
        public static WEB GetWEB()
        {
            // Built from the current static values, so changes to the public fields show up on the
            // next call.
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static bool RemoveWatermark(string filename)
        {
            // The file is read fully into memory before decoding, so no handle on the file stays
            // open when File.Create overwrites it below.
            System.Drawing.Image image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(System.IO.File.ReadAllBytes(filename)));
            // Keeps the full width and drops the bottom 85 rows. For example, an 800x1200 page is
            // cropped to the rectangle (0, 0, 800, 1115).
            System.Drawing.Image cropImage = Utils.ImageCrop(ref image, new System.Drawing.Rectangle(0, 0, image.Width, image.Height - 85));
            if (cropImage != null)
            {
                // The crop is written back over the same path as JPEG, whatever the original
                // format was.
                using (System.IO.Stream file = System.IO.File.Create(filename))
                    cropImage.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
                cropImage.Dispose();
                return true;
            }
            // False means Utils.ImageCrop returned null and the file on disk was left unchanged.
            return false;
        }
        /// <summary>
        ///  Check if the URL is valid. Return the chapter|Manga information found on the specfied URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns>May return Search class or Chapter class depending on the URL</returns>
        public static object Detect(string url)
        {
            if (url.Contains(DETECT_KEY)) {
                if (url.EndsWith(".html") || url.Split('/').Length == 8 ) {
                    return new Chapter(WEBSITE_NAME, url);
                }else if( url.EndsWith(".html") || url.Split('/').Length == 7){
                    return new Chapter(WEBSITE_NAME, url);
                }else if( url.Split('/').Length == 6) {
                    // The URL is passed as both name and address, because the real title is only
                    // known after GetMangaInfo runs.
                    return new Search(WEBSITE_NAME, url, url,  Manga.Objects.Search.SEARCH_TYPE.MANGA);
                }
            }
            return null;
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

                //Get the URL and name of the manga
                HtmlDocument hDoc = new HtmlDocument();
                hDoc.LoadHtml(sHtml);

                // SelectNodes returns null instead of an empty collection when nothing matches, so
                // a changed page layout yields an empty list.
                HtmlNodeCollection hNodeList = hDoc.DocumentNode.SelectNodes("//div[@class='manga_list']//li/a");
                if (hNodeList != null)
                {
                    foreach (HtmlNode hNode in hNodeList)
                    {
                        MangaInfo info = new MangaInfo();
                        info.WEBSITE = WEBSITE_NAME;
                        info.NAME = System.Web.HttpUtility.HtmlDecode(hNode.InnerText).Trim();
                        info.TOTAL_CHAPTER = "";
                        // An anchor without href throws here, and the catch then returns only the
                        // entries added before it.
                        info.URL = hNode.Attributes["href"].Value;
                        info.TYPE = GROUP.ToString();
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
                string URL = URL_SEARCH;
                // No query is sent to the site: the whole listing is fetched and filtered locally
                // by name.
                string sHtml = Utils.HttpQuickGetStr(System.Web.HttpUtility.UrlPathEncode(URL));

                //Get the URL and name of the manga
                HtmlDocument hDoc = new HtmlDocument();
                hDoc.LoadHtml(sHtml);

                HtmlNodeCollection hNodeList = hDoc.DocumentNode.SelectNodes("//div[@class='manga_list']//li/a");
                if (hNodeList != null)
                {
                    foreach (HtmlNode hNode in hNodeList)
                    {
                        string url = hNode.Attributes["href"].Value;
                        string name = System.Web.HttpUtility.HtmlDecode(hNode.InnerText).Trim();

                        // The match is a case-insensitive substring test, so an empty keyword
                        // matches every entry, and a null keyword throws and returns an empty
                        // list.
                        if (name.ToLower().Contains(keyword.ToLower()))
                            search.Add(new Search(WEBSITE_NAME, name, url, Manga.Objects.Search.SEARCH_TYPE.MANGA));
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
            // Name and URL come from the search first, so they survive if the download or parsing
            // below fails.
            MangaInfo mangaInfo = new MangaInfo();
            mangaInfo.WEBSITE = WEBSITE_NAME;
            mangaInfo.NAME = search.NAME;
            mangaInfo.URL = search.URL;

            try
            {
                string mangaUrl = search.URL;
                string sHtml = Utils.HttpQuickGetStr(System.Web.HttpUtility.UrlPathEncode(mangaUrl));

                //Get the URL and name of the manga
                HtmlDocument hDoc = new HtmlDocument();
                hDoc.LoadHtml(sHtml);

                HtmlNode hNode = hDoc.DocumentNode.SelectSingleNode("//h1");
                if (hNode != null)
                {
                    mangaInfo.NAME = System.Web.HttpUtility.HtmlDecode(hNode.InnerText);
                }

                hNode = hDoc.DocumentNode.SelectSingleNode("//div[@class='cover']//img");
                if (hNode != null)
                {
                    mangaInfo.IMG_URL = hNode.Attributes["src"].Value;
                }

                //title
                HtmlNodeCollection hNodeList = hDoc.DocumentNode.SelectNodes("//div[@id='title']//td");
                if (hNodeList != null)
                {
                    // Cells are read by position 1 to 3 with cell 0 skipped. A table with fewer
                    // than four cells throws, and then the summary and chapters are never filled.
                    mangaInfo.AUTHOR = System.Web.HttpUtility.HtmlDecode(hNodeList[1].InnerText).Trim();
                    mangaInfo.ARTIST = System.Web.HttpUtility.HtmlDecode(hNodeList[2].InnerText).Trim();
                    mangaInfo.GENRES = System.Web.HttpUtility.HtmlDecode(hNodeList[3].InnerText).Trim();
                }

                hNode = hDoc.DocumentNode.SelectSingleNode("//p[@class='summary']");
                if (hNode != null)
                {
                    mangaInfo.DESCRIPTION = System.Web.HttpUtility.HtmlDecode(hNode.InnerText);
                }

                //Get the chapter list
                hNodeList = hDoc.DocumentNode.SelectNodes("//ul[@class='chlist']//h3");
                // When the page has no chlist headings the loop throws, and the catch returns the
                // MangaInfo without chapters.
                foreach (HtmlNode hNode2 in hNodeList)
                {
                    Chapter chap = new Chapter();
                    // The second child node of each heading must be the chapter link; its text
                    // becomes TITLE and its href becomes URL.
                    chap.TITLE = System.Web.HttpUtility.HtmlDecode(hNode2.ChildNodes[1].InnerText);
                    chap.URL = hNode2.ChildNodes[1].Attributes["href"].Value;
                    chap.LANGUAGE = LANGUAGE.ToString();
                    chap.GROUP = WEBSITE_NAME;
                    chap.CONTRIBUTOR = WEBSITE_NAME;
                    // The date is the second child of the heading's parent element.
                    chap.DATE = hNode2.ParentNode.ChildNodes[1].InnerText;
                    chap.WEBSITE = WEBSITE_NAME;

                    mangaInfo.CHAPTER.Add(chap);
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
                int nCount = 0;
                int nPage = 1;
                int nTotalPage = 0;

                int nLastIndex = chap.URL.LastIndexOf("/");
                // Keeps everything up to the last slash. For example, ".../c001/1.html" becomes
                // ".../c001/", and pages are then requested as 1.html, 2.html and so on.
                string sBaseURL = chap.URL.Substring(0, nLastIndex + 1);

                while (true)
                {
                    string URL = sBaseURL + nPage + ".html";

                    Console.Write(WEBSITE_NAME + ":Request: " + URL);


                    string sHtml = Utils.HttpQuickGetStr(System.Web.HttpUtility.UrlPathEncode(URL));

                    // An empty response retries the same page after a three-second pause. After
                    // more than Option.MAX_RETRY empty responses in a row, the chapter is marked
                    // "NOT FOUND" and any images already collected are dropped.
                    if (sHtml == "")
                    {
                        nCount++;
                        if (nCount > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            break;
                        }
                        else
                        {
                            Thread.Sleep(3000);
                            continue;
                        }
                    }
                    HtmlDocument hDoc = new HtmlDocument();
                    hDoc.LoadHtml(sHtml);

                    //Get the number of pages
                    if (nTotalPage == 0)
                    {
                        HtmlNodeCollection hNodeList2 = hDoc.DocumentNode.SelectNodes("//select[@class='m']/option");
                        // Computed once, from the first page that loads. For example, 42 option
                        // nodes give 42/2-1 = 20 pages; a missing select box throws and clears the
                        // chapter.
                        nTotalPage = (hNodeList2.Count / 2) - 1;
                    }

                    //Title , Number , ...
                    if (chap.NAME == "")
                    {
                        string title = "";
                        string vol = "";
                        string chapNum = "";
                        string chapTitle = "";

                        try
                        {
                            string[] s = URL.Split('/');
                            vol = s.Length == 8 ? s[5].TrimStart('v') : "";
                            chapNum = s[s.Length - 2].TrimStart('c');

                            HtmlNode hNode2 = hDoc.DocumentNode.SelectSingleNode("//div[@id='series']//a");

                            // Drops the last word of the series link text, so "Some Title Manga"
                            // becomes "Some Title". Text with no space makes Substring throw, and
                            // the catch falls back to TITLE.
                            int lastIndex = hNode2.InnerText.LastIndexOf(' ');
                            title = System.Web.HttpUtility.HtmlDecode(hNode2.InnerText.Substring(0, lastIndex)).Trim();


                            chap.NAME = Utils.FormatChapterName(title, vol, chapNum, chapTitle);
                            if (chap.NAME == "") chap.NAME = chap.TITLE;

                            if(title != "") chap.TITLE = System.Web.HttpUtility.HtmlDecode(title);

                        }
                        catch
                        {
                            chap.NAME = chap.TITLE;
                        }
                    }
                    
                    //Get the image
                    HtmlNode hNode = hDoc.DocumentNode.SelectSingleNode("//img[@id='image']");

                    string img = hNode.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img);

                    // The retry counter is reset after each page that loads, so the MAX_RETRY
                    // limit applies to each page separately.
                    nCount = 0;
                    nPage++;
                    // The loop ends after page nTotalPage. If nTotalPage works out to zero or
                    // less, only page 1 is fetched.
                    if (nPage > nTotalPage) break;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GetChapter():" + e.Message + ":" + e.StackTrace);
                // Any failure, such as a page without the image element, leaves ERR_MSG set and an
                // empty IMG_LIST, which the caller can test for.
                chap.ERR_MSG = e.Message;
                chap.IMG_LIST.Clear();
            }
        }

        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // Earlier chapters are discarded, so after the call CHAPTER holds only the
                // chapters found new in this run.
                info.CHAPTER = new List<Chapter>();
                Search s = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo x = GetMangaInfo(s);

                foreach (Chapter c in x.CHAPTER)
                {
                    Chapter chapter = c;
                    // Chapters are taken in page order until the one whose URL equals
                    // URL_LAST_CHAPTER. If no URL matches, every listed chapter is downloaded.
                    if (chapter.URL == info.URL_LAST_CHAPTER) break;
                    GetChapter(ref chapter);

                    info.CHAPTER.Add(chapter);
                }
            }
            catch (Exception e) { Console.WriteLine("GetUpdateManga():" + e.Message + ":" + e.StackTrace); }
        }
    }
}
