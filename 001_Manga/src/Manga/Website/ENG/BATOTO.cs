/*
 * Scrapes one manga site. It builds site metadata, sorts a pasted URL into a series page or a
 * reader page, pages through the full catalogue, runs keyword searches, parses a series page into
 * a MangaInfo with its chapter rows, and walks a chapter's reader pages to collect image URLs.
 * Every method fetches HTML through Utils.HttpQuickGetStr, treats an empty string as a failed
 * fetch, and queries the result with HtmlAgilityPack XPath. GetUpdateManga ties the parts
 * together: it reloads the series with GetMangaInfo and then calls GetChapter on each chapter
 * listed before the stored last-chapter URL. Errors are written to the console, and whatever was
 * already collected is returned.
 */
using System;
using System.Collections.Generic;
using Manga.Common;
using Manga.Objects;
using HtmlAgilityPack;
using System.Web;
namespace Manga.Website.ENG
{
    public class BATOTO
    {
        public static string WEBSITE_NAME = "BATOTO";
        public static string WEBSITE_URL = "http://www.batoto.net";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.MULTI;
        public static string DESCRIPTION = "";
        public static bool LIMITED = false;

        /// <summary>
        /// Detect looks for these substrings. The info marker is checked first, so a URL containing
        /// both markers is treated as a series page.
        /// </summary>
        public static string DETECT_KEY = "www.batoto.net/read/";
        public static string DETECT_KEY_INFO ="www.batoto.net/comic/";
        /// <summary>
        /// Search replaces [KEYWORD] with the URL-encoded keyword, and GetMangaList replaces [PAGE]
        /// with the page number.
        /// </summary>
        public static string URL_SEARCH = "http://www.batoto.net/search?name=[KEYWORD]&name_cond=c";
        public static string MANGA_LIST_URL = "http://www.batoto.net/search?&p=[PAGE]";

        /// <summary>
        /// Upper bound on the catalogue pages GetMangaList will request. The loop normally stops
        /// earlier, when a page has no show-more row.
        /// </summary>
        public static int LIMIT_PAGE = 9999;

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }
        /// <summary>
        /// Returns a Search for a series info page, a Chapter for a reader page, or null when
        /// neither marker appears, so callers must check the runtime type of the result.
        /// </summary>
        public static object Detect(string url)
        {
            if (url.Contains(DETECT_KEY_INFO))
            {
                return new Search(WEBSITE_NAME, url, url, Objects.Search.SEARCH_TYPE.MANGA);
            }
            if (url.Contains(DETECT_KEY))
            {
                return new Chapter(WEBSITE_NAME, url);
            }
            return null;
        }
        /// <summary>
        /// Requests catalogue pages from 1 upward and stops when a page lacks the show-more row,
        /// when LIMIT_PAGE is passed, or when fetches keep failing. Entries from all pages go into
        /// one list, so a stop midway still returns the pages already read.
        /// </summary>
        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> listManga = new List<MangaInfo>();

            try
            {
                int page = 1;
                int retry = 0;
                while (true)
                {

                    if (page > LIMIT_PAGE)
                    {
                        break;
                    }

                    string url = MANGA_LIST_URL.Replace("[PAGE]", page.ToString());
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    // An empty response counts as a failure, and the same page is retried after a
                    // 3 second pause. With Option.MAX_RETRY at 3, the fourth empty response in a
                    // row makes retry 4, which is greater than 3, and that ends the whole listing.
                    string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    if (html == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }
                    // Reset after each successful fetch so the retry budget applies to each page
                    // rather than to the whole run.
                    retry = 0;


                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(html);

                    // Data rows are the rows that have neither an id nor a class, which excludes
                    // the show-more row queried below because that row carries an id.
                    HtmlNodeCollection mangaList = doc.DocumentNode.SelectNodes("//table[@class='ipb_table chapters_list']//tr[not(@id) and not(@class)]");
                    if (mangaList != null)
                    {
                        foreach (HtmlNode d in mangaList)
                        {
                            try
                            {
                                MangaInfo info = new Objects.MangaInfo();
                                info.WEBSITE = WEBSITE_NAME;
                                // ChildNodes includes text nodes, which is why only odd indices
                                // are read. A row with a different layout throws on one of these
                                // lookups, and the catch skips that row while the rest of the page
                                // continues.
                                info.NAME = HttpUtility.HtmlDecode(d.ChildNodes[1].InnerText).Trim();
                                info.TOTAL_CHAPTER = "";
                                // The href comes from two levels below the name cell. A missing
                                // node or a missing attribute throws, and only this row is
                                // dropped.
                                info.URL = d.ChildNodes[1].ChildNodes[0].ChildNodes[0].Attributes["href"].Value;
                                info.TYPE = "Manga";
                                // DESCRIPTION joins the texts of cells 3 and 11 with a comma and a
                                // space.
                                info.DESCRIPTION = HttpUtility.HtmlDecode(d.ChildNodes[3].InnerText).Trim() +", ";
                                info.DESCRIPTION += HttpUtility.HtmlDecode(d.ChildNodes[11].InnerText).Trim();

                                listManga.Add(info);
                            }
                            catch
                            {
                                continue;
                            }
                        }
                    }

                    // This row is the only signal that another page exists. Without it the loop
                    // ends after the current page.
                    HtmlNode showMore = doc.DocumentNode.SelectSingleNode("//table[@class='ipb_table chapters_list']//tr[@id='show_more_row']");
                    if (showMore == null)
                    {
                        break;
                    }
                    page++;
                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-row catch ends the listing but keeps the rows
                // already collected.
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return listManga;
        }
        /// <summary>
        /// Makes a single request with no paging or retry. Every link inside the results container
        /// becomes a Search, and an empty response returns an empty list.
        /// </summary>
        public static List<Search> Search(string keyword)
        {
            List<Search> listManga = new List<Search>();

            try
            {
                string url = URL_SEARCH.Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                if (html == "")
                {
                    return listManga;
                }
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                HtmlNodeCollection mangaList = doc.DocumentNode.SelectNodes("//div[@id='comic_search_results']//a[@href]");
                if (mangaList != null)
                {
                    foreach (HtmlNode d in mangaList)
                    {
                        string mangaURL = d.Attributes["href"].Value;
                        string title = HttpUtility.HtmlDecode(d.InnerText).Trim();
                        listManga.Add(new Search(WEBSITE_NAME,title,mangaURL));
                    }
                }

               
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return listManga;
        }
        /// <summary>
        /// The name and URL come from search first, so a failed fetch still returns an identifiable
        /// MangaInfo. Details and chapters are filled in only when the page parses.
        /// </summary>
        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;

            info.NAME = search.NAME;
            info.URL = search.URL;

            try
            {
                // Rewrites this path segment before fetching. A URL without the segment is fetched
                // unchanged.
                string url = search.URL.Replace("comic/_", "comic/_/comics");
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                if (html == "")
                {
                    return info;
                }

                HtmlAgilityPack.HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                // The cells are read by position, and only odd positions are kept: 1 alt name, 3
                // author, 5 artist, 7 genres, 9 type, 11 status, 13 description. An extra or
                // missing cell shifts every later field.
                HtmlNodeCollection divData = doc.DocumentNode.SelectNodes("//table[@class='ipb_table']//td");
                if (divData != null)
                {
                    int iPos = 0;

                    foreach(HtmlNode val in divData)
                    {
                        string text = HttpUtility.HtmlDecode(val.InnerText);
                        if (iPos == 1)
                        {
                            info.ALT_NAME = text;
                        }
                        else if (iPos == 3)
                        {
                            info.AUTHOR = text;
                        }
                        else if (iPos == 5)
                        {
                            info.ARTIST = text;
                        }
                        else if (iPos == 7)
                        {

                            // Every space becomes a comma separator, so "Action Comedy" becomes
                            // "Action, Comedy". A genre made of several words is split the same
                            // way.
                            info.GENRES = text.Trim().Replace(" ", ", ");
                        }
                        else if (iPos == 9)
                        {
                            info.TYPE = text;
                        } 
                        else if (iPos == 11)
                        {
                            info.STATUS = text;
                        }
                        else if (iPos == 13)
                        {
                            info.DESCRIPTION = text;
                        }
                        iPos++;
                    }


                    HtmlNode img = doc.DocumentNode.SelectSingleNode("//div[@class='ipsBox']//div[position()=1]//img[@src]");
                    if (img != null)
                    {
                        info.IMG_URL = img.Attributes["src"].Value;
                    }

                    // Chapter rows are those whose class starts with "row ". They are added to
                    // info.CHAPTER in page order, and GetUpdateManga depends on that order when it
                    // stops at the last known chapter.
                    HtmlNodeCollection trData = doc.DocumentNode.SelectNodes("//table[@class='ipb_table chapters_list']//tr[starts-with(@class,'row ')]");
                    if (trData != null)
                    {
                        foreach(HtmlNode val in trData)
                        {
                            Chapter chap = new Chapter();
                            chap.WEBSITE = WEBSITE_NAME;

                            HtmlAgilityPack.HtmlDocument trDoc = new HtmlDocument();
                            // Each row is reparsed as its own document so the //td queries below
                            // see only this row's cells. Run on the original node, a query
                            // starting with // would search the whole page.
                            trDoc.LoadHtml(val.OuterHtml);
                            // Cells are read by position: 1 title link, 2 language flag title, 3
                            // group, 4 contributor, 5 date. A missing cell leaves that field at
                            // its default.
                            HtmlNodeCollection ev = trDoc.DocumentNode.SelectNodes("//td[position()=1]/a[@href]");
                            if (ev != null)
                            {
                                chap.TITLE = ev[0].InnerText.Trim();
                                chap.URL = ev[0].Attributes["href"].Value;
                            }
                            
                            ev = trDoc.DocumentNode.SelectNodes("//td[position()=2]/div[@title]");
                            if (ev != null)
                            {
                                chap.LANGUAGE = ev[0].Attributes["title"].Value;
                            }
                            ev = trDoc.DocumentNode.SelectNodes("//td[position()=3]/a");
                            if (ev != null)
                            {
                                chap.GROUP = ev[0].InnerText.Trim();
                            }
                            ev = trDoc.DocumentNode.SelectNodes("//td[position()=4]/a");
                            if (ev != null)
                            {
                                chap.CONTRIBUTOR = ev[0].InnerText.Trim();
                            }
                            ev = trDoc.DocumentNode.SelectNodes("//td[position()=5]");
                            if (ev != null)
                            {
                                chap.DATE = ev[0].InnerText.Trim();
                            }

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
        /// Follows the reader one page at a time. Each page's comic_page image goes into IMG_LIST,
        /// and the link wrapping the image gives the next page to fetch. The method returns
        /// normally when that link leaves BASE_URL. Repeated empty responses, repeated pages
        /// without the image, or an exception clear IMG_LIST and set ERR_MSG.
        /// </summary>
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                int retry = 0;
                string BASE_URL = chap.URL;
                // Cuts the URL back to its last slash so BASE_URL is the chapter's directory. For
                // example, a/b/c/5 becomes a/b/c/.
                if (!BASE_URL.EndsWith("/"))
                {
                    int lastIndex = BASE_URL.LastIndexOf("/");
                    BASE_URL = BASE_URL.Substring(0, lastIndex + 1);
                }
                string URL = BASE_URL;
                while (true)
                {

                    Console.Write(WEBSITE_NAME + ":Request: " + URL);
                    string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(URL));

                    // Works like the retry in GetMangaList, except that giving up marks the
                    // chapter NOT FOUND and discards the images gathered so far.
                    if (html == "")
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

                    HtmlAgilityPack.HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(html);

                    HtmlNode image = doc.DocumentNode.SelectSingleNode("//img[@id='comic_page']");

                    if (image != null)
                    {
                        try
                        {
                            // The name is derived only when the caller left NAME empty, and in
                            // practice from the first page, because NAME is set by then.
                            if (chap.NAME == "")
                            {
                                string title = "";
                                string vol = "";
                                string ch = "";
                                string name = "";

                                // The series title is the alt text up to its last hyphen, so "A -
                                // B - C" gives "A - B". Alt text with no hyphen makes LastIndexOf
                                // return -1, Substring throws, and the catch falls back to TITLE.
                                int endTitleIndex = image.Attributes["alt"].Value.LastIndexOf("-");
                                title = HttpUtility.HtmlDecode(image.Attributes["alt"].Value.Substring(0, endTitleIndex)).Trim();

                                // The text after the selected option is split on "Vol.", "Ch." and
                                // ": ". For "Vol.2 Ch.15: Name" the parts are "2 ", "15" and
                                // "Name", which gives vol "002", ch "15" and name "Name". A label
                                // without a volume leaves two parts, and any other count leaves
                                // all three fields empty.
                                HtmlNode selectComboBox = doc.DocumentNode.SelectSingleNode("//option[@selected='selected']");
                                string chapterNameText = selectComboBox.NextSibling.InnerText;
                                string[] chapterNameSplit = new string[] { "Vol.", "Ch.", ": " };
                                string[] chapterNamePath = chapterNameText.Split(chapterNameSplit, StringSplitOptions.RemoveEmptyEntries);

                                if (chapterNamePath.Length == 3)
                                {
                                    vol = chapterNamePath[0].Trim().PadLeft(3, '0');
                                    ch = chapterNamePath[1].Trim();
                                    name = chapterNamePath[2];
                                }

                                else if (chapterNamePath.Length == 2)
                                {
                                    ch = chapterNamePath[0].Trim();
                                    name = chapterNamePath[1];
                                }

                                // If FormatChapterName returns an empty string, the TITLE from the
                                // listing is used as the name instead.
                                chap.NAME = Utils.FormatChapterName(title, vol, ch, name);

                                if (chap.NAME == "")
                                {
                                    chap.NAME = chap.TITLE;
                                }

                                // TITLE is replaced by the series title only when one was parsed.
                                if (title != "")
                                {
                                    chap.TITLE = HttpUtility.HtmlDecode(title);
                                }

                            }
                        }
                        catch
                        {
                            chap.NAME = chap.TITLE;
                        }
                        string img = image.Attributes["src"].Value;
                        chap.IMG_LIST.Add(img);

                       
                        // The page image is wrapped in a link to the next page. Once that link no
                        // longer starts with BASE_URL, the last page has been read and the method
                        // returns with the collected images.
                        string url = image.ParentNode.Attributes["href"].Value;
                        if (!url.StartsWith(BASE_URL))
                        {
                            Console.Write("");
                            return;
                        }
                        URL = url;
                        // Resetting after every page found makes the retry limit apply to each
                        // page.
                        retry = 0;
                    }
                    else
                    {
                        // A page without the image is requested again after 3 seconds. The fourth
                        // such miss in a row, with retry already at 3, leaves the loop and marks
                        // the chapter NOT FOUND. The same counter also counts empty responses.
                        System.Threading.Thread.Sleep(3000);
                        if (retry >= 3)
                        {
                            break;
                        }
                        retry++;
                    }
                }
                chap.ERR_MSG = "NOT FOUND";
                chap.IMG_LIST.Clear();
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace);
                chap.ERR_MSG = ex.Message;
                chap.IMG_LIST.Clear();
            }
            return;
        }
        /// <summary>
        /// Replaces info.CHAPTER with fully fetched chapters. Chapters are taken in the order
        /// GetMangaInfo lists them until one has a URL equal to URL_LAST_CHAPTER. If none matches,
        /// every listed chapter is fetched.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // info.CHAPTER is emptied first, so if an exception occurs it holds only the
                // chapters fetched so far.
                info.CHAPTER = new List<Chapter>();
                Search src = new Search(info.WEBSITE, info.NAME, info.URL);

                MangaInfo itemUpdate = GetMangaInfo(src);

                foreach (Chapter chap in itemUpdate.CHAPTER)
                {
                    // Copied into a local because a foreach iteration variable cannot be passed by
                    // ref.
                    Chapter newChap = chap;
                    if (newChap.URL == info.URL_LAST_CHAPTER)
                    {
                        break;
                    }
                    else
                    {
                        GetChapter(ref newChap);
                        info.CHAPTER.Add(newChap);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
            return;

        }
    }
}
