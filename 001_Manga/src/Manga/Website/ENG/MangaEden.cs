/*
 * Scraper for an English manga directory site, written as static members that share the site name,
 * URLs and detection key. Detect sorts pasted links by how many parts they split into.
 * GetMangaList and Search page through directory tables by following each page's next link.
 * GetMangaInfo slices a series page's info box by its labels and reads the chapter table.
 * GetChapter steps through a chapter's numbered pages, taking one image from each. GetUpdateManga
 * combines the last two to download chapters listed ahead of the stored last chapter. Errors are
 * logged to the console, and only GetMangaInfo rethrows them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Manga.Objects;
using Manga.Common;
using System.Web;
using Chilkat;
using System.Threading;
using HtmlAgilityPack;

namespace Manga.Website.ENG
{
    public class MangaEden
    {

        public static string WEBSITE_NAME = "MangaEden";
        public static string WEBSITE_URL = "http://www.mangaeden.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        public static string DESCRIPTION = "";
        public static bool LIMITED = false;
        public static string DETECT_KEY = "www.mangaeden.com/en-manga/";
        public static string DETECT_KEY_INFO = "";

        public static string URL_SEARCH = "http://www.mangaeden.com/en-directory/?title=[KEYWORD]";
        public static string MANGA_LIST_URL = "http://www.mangaeden.com/en-directory/";

        /// <summary>
        /// Caps how many directory pages GetMangaList reads; Search has no such cap.
        /// </summary>
        public static int LIMIT_PAGE = 9999;

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME,
                           WEBSITE_URL,
                           GROUP,
                           LANGUAGE,
                           DESCRIPTION,
                           LIMITED);
        }

        public static object Detect(string url)
        {
            if (url.Contains(DETECT_KEY))
            {
                if (url.Split('/').Length == 7)
                {
                    return new Chapter(WEBSITE_NAME, url);
                }
                else if (url.Split('/').Length == 8)
                {
                    return new Chapter(WEBSITE_NAME, url);
                }
                else if (url.Split('/').Length == 6)
                {
                    return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);
                }
            }

            return null;
        }

        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> result = new List<MangaInfo>();
            try
            {
                // Keeps following next-page links until none is left, LIMIT_PAGE pages have been
                // read, or an empty response has been retried more than Option.MAX_RETRY times.
                // Entries parsed before stopping are returned in every case.
                int page = 1;
                int retry = 0;
                string source = MANGA_LIST_URL;
                while (page <= LIMIT_PAGE)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + source);
                    string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));
                    // The same URL is fetched again after 3 seconds without advancing the page.
                    // The retry count resets only after a page that has a next link.
                    if (full_html == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                        {
                            break;
                        }
                        Thread.Sleep(3000);
                        continue;
                    }

                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(full_html);

                    // Each table row is one series, and cells are picked by fixed child index:
                    // link at 1, chapter count at 5, description at 7. A row missing any of them
                    // throws and is skipped by the catch.
                    HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//table[@id='mangaList']/tbody//tr");
                    if (nc != null)
                    {
                        foreach (HtmlNode n in nc)
                        {
                            MangaInfo m = new MangaInfo();
                            m.WEBSITE = WEBSITE_NAME;
                            m.TYPE = GROUP.ToString();

                            try
                            {
                                m.NAME = HttpUtility.HtmlDecode(n.ChildNodes[1].ChildNodes[0].InnerText).Trim();
                                // The href is site-relative, so the site root is prefixed.
                                m.URL = WEBSITE_URL + n.ChildNodes[1].ChildNodes[0].Attributes["href"].Value;
                                m.TOTAL_CHAPTER = n.ChildNodes[5].InnerText.Trim();
                                m.DESCRIPTION = n.ChildNodes[7].InnerText.Trim();
                            }
                            catch
                            {
                                continue;
                            }

                            result.Add(m);
                        }
                    }

                    // The next marker is a span whose parent anchor holds the following page's
                    // relative link. A last page without it ends the walk.
                    HtmlNode nn = doc.DocumentNode.SelectSingleNode("//span[@class='next']");
                    if (nn == null)
                    {
                        break;
                    }
                    source = WEBSITE_URL + nn.ParentNode.Attributes["href"].Value;
                    retry = 0;
                    page++;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Sends the URL-encoded keyword to the site's own directory filter and collects every
        /// result page. Retry and next-link handling match GetMangaList, but there is no page
        /// limit.
        /// </summary>
        public static List<Search> Search(string keyword)
        {
            List<Search> result = new List<Search>();
            try
            {
                int retry = 0;
                string source = URL_SEARCH.Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
                while (true)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + source);
                    string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));
                    if (full_html == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                        {
                            break;
                        }
                        Thread.Sleep(3000);
                        continue;
                    }

                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(full_html);

                    HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//table[@id='mangaList']/tbody//tr");
                    if (nc != null)
                    {
                        foreach (HtmlNode n in nc)
                        {
                            try
                            {
                                string url = WEBSITE_URL + n.ChildNodes[1].ChildNodes[0].Attributes["href"].Value;
                                string name = HttpUtility.HtmlDecode(n.ChildNodes[1].ChildNodes[0].InnerText).Trim();

                                result.Add(new Search(WEBSITE_NAME, name, url, Manga.Objects.Search.SEARCH_TYPE.MANGA));

                            }
                            catch { }
                        }
                    }

                    HtmlNode nn = doc.DocumentNode.SelectSingleNode("//span[@class='next']");
                    if (nn == null)
                    {
                        break;
                    }
                    // The href is HTML-decoded first, so an entity such as &amp; in the query
                    // string becomes a real & before the next request.
                    source = WEBSITE_URL + HttpUtility.HtmlDecode(nn.ParentNode.Attributes["href"].Value);
                    retry = 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Starts from the Search's name and URL, and the cover's alt text replaces the name when
        /// the image is found. Any parse error is logged and rethrown.
        /// </summary>
        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo result = new MangaInfo();
            result.WEBSITE = WEBSITE_NAME;
            result.NAME = search.NAME;
            result.URL = search.URL;

            try
            {
                string source = search.URL;
                string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(full_html);

                HtmlNode n = doc.DocumentNode.SelectSingleNode("//div[@class='mangaImage2']//img");
                if(n != null)
                {
                    result.NAME = n.Attributes["alt"].Value;
                    result.IMG_URL = n.Attributes["src"].Value;
                }

                // position()=2 limits the match to rightBox divs that are the second div among
                // their siblings.
                HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//div[@class='rightBox' and position()=2]");
                if (nc != null)
                {
                    foreach (HtmlNode n2 in nc)
                    {
                        // Line breaks become ", " so multi-valued fields read as comma lists. The
                        // ", , " left by consecutive breaks is removed.
                        n2.InnerHtml = n2.InnerHtml.Replace("<br>", ", ").Replace(", , ", "");
                        string info = n2.InnerText;
                        // Fields are sliced from the flattened text between one label and the
                        // next. In "Author Foo Artist Bar", AUTHOR is the text after "Author" up
                        // to "Artist", trimmed to "Foo". The labels must appear in the order
                        // Author, Artist, Genres, Type, Status. A missing label makes IndexOf
                        // return -1, and Substring throws into the rethrowing catch. Only the
                        // alternative name is skipped when its label is absent.
                        int alt_name_pos = info.IndexOf("Alternative name(s)");
                        int rating_pos = info.IndexOf("Rating");

                        int alt_name_start = alt_name_pos + "Alternative name(s)".Length;
                        if (alt_name_pos != -1)
                        {
                            result.ALT_NAME = HttpUtility.HtmlDecode(info.Substring(alt_name_start, (rating_pos - alt_name_start))).Trim();
                        }

                        int author_pos = info.IndexOf("Author");
                        int artist_pos = info.IndexOf("Artist");

                        int author_start = author_pos + "Author".Length;
                        result.AUTHOR = info.Substring(author_start, (artist_pos - author_start)).Trim();

                        int artist_pos2 = info.IndexOf("Artist");
                        int geners_pos = info.IndexOf("Genres");

                        int artist_start = artist_pos2 + "Artist".Length;
                        result.ARTIST = info.Substring(artist_start, (geners_pos - artist_start)).Trim();

                        int geners_pos2 = info.IndexOf("Genres");
                        int type_pos = info.IndexOf("Type");

                        int geners_start = geners_pos2 + "Genres".Length;
                        result.GENRES = info.Substring(geners_start, (type_pos - geners_start)).Trim();

                        int type_pos2 = info.IndexOf("Type");
                        int status_pos = info.IndexOf("Status");

                        int type_start = type_pos2 + "Type".Length;
                        result.TYPE = info.Substring(type_start, (status_pos - type_start)).Trim();

                        int status_pos2 = info.IndexOf("Status");
                        int avg_release_pos = info.IndexOf("Average Release Time");

                        int status_start = status_pos2 + "Status".Length;
                        // Status runs up to "Average Release Time" when that label is shown;
                        // otherwise it runs to the end of the text with commas and newlines
                        // stripped.
                        if (avg_release_pos != -1)
                        {
                            result.STATUS = info.Substring(status_start, (avg_release_pos - status_start)).Trim();
                        }
                        else
                        {
                            result.STATUS = info.Substring(status_start).Replace(",", "").Replace("\n", "").Trim();
                        }
                    }
                }

                // Reads the chapter table, the one without an id, row by row in page order. Cells
                // are taken by child index: link at [1][1], group at 3, contributor at 5, date at
                // 7. The relative link gets the site root prefixed.
                nc = doc.DocumentNode.SelectNodes("//div[@id='leftContent']/table[not(@id)]/tbody//tr");
                if (nc != null)
                {
                    foreach (HtmlNode n2 in nc)
                    {
                        Chapter chapter = new Chapter();
                        chapter.TITLE = HttpUtility.HtmlDecode(n2.ChildNodes[1].ChildNodes[1].InnerText).Trim();
                        chapter.URL = WEBSITE_URL + n2.ChildNodes[1].ChildNodes[1].Attributes["href"].Value;
                        chapter.LANGUAGE = LANGUAGE.ToString();
                        chapter.GROUP = n2.ChildNodes[3].InnerText;
                        chapter.CONTRIBUTOR = n2.ChildNodes[5].InnerText;
                        chapter.DATE = n2.ChildNodes[7].InnerText;
                        chapter.WEBSITE = WEBSITE_NAME;

                        result.CHAPTER.Add(chapter);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Fills chap in place: NAME and TITLE from the first page that loads, then one image URL
        /// per page. Every failure path sets ERR_MSG and clears IMG_LIST, so partial image lists
        /// are never kept. Errors stop here instead of reaching the caller.
        /// </summary>
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                int retry = 0;
                int page_cur = 1;
                int page_total = 0;
                int pos = chap.URL.Substring(0, chap.URL.Length - 1).LastIndexOf('/');
                string dir = chap.URL.Substring(0, pos + 1);
                while (true)
                {
                    string source = dir + page_cur;
                    Console.Write(WEBSITE_NAME + ":Request: " + source);
                    
                    string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));
                    // An empty response means a failed fetch; the same page is retried after 3
                    // seconds. Once consecutive failures pass Option.MAX_RETRY, the chapter
                    // becomes NOT FOUND with no images. The retry count resets after each page
                    // that loads.
                    if (full_html == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            return;
                        }
                        Thread.Sleep(3000);
                        continue;
                    }

                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(full_html);
                    // The page count is read once: the pagination links minus two, so 12 links
                    // give 10 pages. Without pagination, page_total stays 0 and the loop ends
                    // after the first page with a single image.
                    if(page_total == 0)
                    {
                        HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//div[@class='pagination ']//a");
                        if (nc != null)
                        {
                            page_total = nc.Count - 2;
                        }
                    }

                    try
                    {
                        // The name is formed only once, since later pages find NAME set. Any parse
                        // failure here falls back to TITLE rather than failing the chapter.
                        if (chap.NAME == "")
                        {
                            string title = "";
                            string vol = "";
                            string chap_num = "";
                            string chap_title = "";

                            // In the top bar, child node 5 holds the series title and child node 6
                            // the chapter number, with the » separator removed. The volume and
                            // chapter title are left empty.
                            HtmlNode n = doc.DocumentNode.SelectSingleNode("//div[@id='top']");
                            title = HttpUtility.HtmlDecode(n.ChildNodes[5].InnerText).Trim();
                            chap_num = n.ChildNodes[6].InnerText.Replace("»", "").Trim();

                            chap.NAME = Utils.FormatChapterName(title, vol, chap_num, chap_title);
                            if (chap.NAME == "")
                            {
                                chap.NAME = chap.TITLE;
                            }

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

                    // Each page gives one image, the img with id mainImg. A page without it
                    // throws, and the whole chapter is failed in the outer catch.
                    HtmlNode n2 = doc.DocumentNode.SelectSingleNode("//img[@id='mainImg']");
                    string img_url = n2.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img_url);

                    retry = 0;
                    page_cur++;

                    // With page_total 10, pages 1 to 10 are requested and the loop stops when
                    // page_cur reaches 11.
                    if(page_cur > page_total)
                    {
                        break;
                    }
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
        /// Rebuilds info.CHAPTER from the live series page. Chapters are downloaded in page order
        /// until one's URL equals URL_LAST_CHAPTER, which is itself excluded; without a match,
        /// every listed chapter is fetched. Because GetChapter catches its own errors, a failed
        /// chapter is still added with ERR_MSG set. An exception from GetMangaInfo is logged here
        /// and leaves the list empty.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo m = GetMangaInfo(search);

                foreach (Chapter c in m.CHAPTER)
                {
                    // The same chapter object stays referenced by m.CHAPTER, and GetChapter fills
                    // it in place.
                    Chapter chap = c;
                    if (chap.URL == info.URL_LAST_CHAPTER)
                    {
                        break;
                    }
                    GetChapter(ref chap);
                    info.CHAPTER.Add(chap);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
        }
    }
}
