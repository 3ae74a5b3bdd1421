/*
 * Scraper for one English manga site, written as static members that share the site's name, URLs
 * and detection key. Detect classifies a pasted link by how many parts it splits into.
 * GetMangaList and Search read the same list page, and GetMangaInfo scrapes a series page into
 * metadata and chapter entries. GetChapter walks a chapter's numbered pages and collects one image
 * URL from each. GetUpdateManga ties the last two together, downloading chapters listed ahead of
 * the stored last chapter. Errors are logged to the console, and only GetMangaInfo rethrows them.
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
    public class MangaCow
    {

        public static string WEBSITE_NAME = "MangaCow";
        public static string WEBSITE_URL = "http://mngacow.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        public static string DESCRIPTION = "";
        public static bool LIMITED = false;
        public static string DETECT_KEY = "mngacow.com/";
        public static string DETECT_KEY_INFO = "";

        public static string URL_SEARCH = "http://mngacow.com/manga-list/";
        public static string MANGA_LIST_URL = "http://mngacow.com/manga-list/";

        /// <summary>
        /// Packs the static descriptors into a WEB record with name, URL, group, language,
        /// description and the LIMITED flag.
        /// </summary>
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
                if (url.Split('/').Length == 6)
                {
                    return new Chapter(WEBSITE_NAME, url);
                }

                if (url.Split('/').Length == 5)
                {
                    return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);
                }

                if (url.Split('/').Length == 7)
                {
                    return new Chapter(WEBSITE_NAME, url);
                }
            }

            return null;
        }

        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> result = new List<MangaInfo>();
            try
            {
                string source = MANGA_LIST_URL;
                string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(full_html);

                // Only this one page is fetched. Every anchor inside the list's detail blocks
                // becomes a MangaInfo with a name and link, and no chapter count or description.
                HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//div[@class='wpm_pag mng_lst tbn']//div[@class='det']//a");
                if (nc != null)
                {
                    foreach (HtmlNode n in nc)
                    {
                        MangaInfo m = new MangaInfo();
                        m.WEBSITE = WEBSITE_NAME;
                        m.NAME = HttpUtility.HtmlDecode(n.InnerText).Trim();
                        m.TOTAL_CHAPTER = "";

                        // An anchor without href throws here; the catch logs it and the entries
                        // collected so far are still returned.
                        m.URL = n.Attributes["href"].Value;
                        m.TYPE = "Manga";

                        m.DESCRIPTION = "";

                        result.Add(m);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Fetches the same full list page as GetMangaList and filters it locally with a
        /// case-insensitive substring match. The keyword is never sent to the site, so an empty
        /// keyword matches every entry.
        /// </summary>
        public static List<Search> Search(string keyword)
        {
            List<Search> result = new List<Search>();
            try
            {
                string source = URL_SEARCH;
                string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(full_html);

                HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//div[@class='wpm_pag mng_lst tbn']//div[@class='det']//a");
                if (nc != null)
                {
                    foreach (HtmlNode n in nc)
                    {
                        string url = n.Attributes["href"].Value;
                        string name = HttpUtility.HtmlDecode(n.InnerText).Trim();

                        if (name.ToLower().Contains(keyword.ToLower()))
                        {
                            result.Add(new Search(WEBSITE_NAME, name, url, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Starts from the Search's name and URL so those survive a parse miss. Unlike the other
        /// methods, errors are logged and then rethrown to the caller.
        /// </summary>
        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo result = new MangaInfo();
            result.WEBSITE = WEBSITE_NAME;
            result.NAME = search.NAME;
            result.URL = search.URL;
            result.TYPE = GROUP.ToString();

            try
            {
                string source = search.URL;
                string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(full_html);

                HtmlNode n = doc.DocumentNode.SelectSingleNode("//div[@class='cvr_ara']//img");
                if (n != null)
                {
                    result.IMG_URL = n.Attributes["src"].Value;
                    // When the cover image exists, its alt text replaces the name that came from
                    // the Search.
                    result.NAME = HttpUtility.HtmlDecode(n.Attributes["alt"].Value).Trim();
                }

                // Paragraphs are mapped by position: 1 is the description, 2 author, 3 artist, 4
                // genres and 7 status, each with its label stripped. Paragraphs 5, 6 and any after
                // 7 are ignored. A page with fewer paragraphs just leaves the later fields empty.
                int x = 1;
                HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//div[@class='mng_ifo']/div[@class='det']//p");
                if (nc != null)
                {
                    foreach (HtmlNode n2 in nc)
                    {
                        if (x == 1)
                        {
                            result.DESCRIPTION = HttpUtility.HtmlDecode(n2.InnerText).Trim();
                        }
                        else if (x == 2)
                        {
                            result.AUTHOR = HttpUtility.HtmlDecode(n2.InnerText).Replace("Author:", "").Trim();
                        }
                        else if (x == 3)
                        {
                            result.ARTIST = HttpUtility.HtmlDecode(n2.InnerText).Replace("Artist:", "").Trim();
                        }
                        else if (x == 4)
                        {
                            result.GENRES = HttpUtility.HtmlDecode(n2.InnerText).Replace("Category:", "").Trim();
                        }
                        else if (x == 7)
                        {
                            result.STATUS = HttpUtility.HtmlDecode(n2.InnerText).Replace("Status:", "").Trim();
                        }

                        x++;
                    }
                }

                // Chapters are taken in page order from the list's anchors. The title comes from
                // the title attribute and the date from the anchor's fourth child node; a missing
                // attribute or child throws, which is logged and rethrown.
                nc = doc.DocumentNode.SelectNodes("//ul[@class='lst']//a");
                if (nc != null)
                {
                    foreach (HtmlNode n2 in nc)
                    {

                        Chapter chapter = new Chapter();
                        chapter.TITLE = HttpUtility.HtmlDecode(n2.Attributes["title"].Value);
                        chapter.URL = n2.Attributes["href"].Value;
                        chapter.LANGUAGE = LANGUAGE.ToString();
                        chapter.GROUP = WEBSITE_NAME;
                        chapter.CONTRIBUTOR = WEBSITE_NAME;
                        chapter.DATE = n2.ChildNodes[3].InnerText;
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
        /// per page into IMG_LIST. Every failure path sets ERR_MSG and clears IMG_LIST, so a
        /// chapter gets either all its images or none. Errors are caught here rather than passed to
        /// the caller.
        /// </summary>
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                int retry = 0;
                int page_cur = 1;
                int page_total = 0;
                if(chap.URL.Split('/').Length == 7)
                {
                    int pos = chap.URL.LastIndexOf("/", chap.URL.Length - 2);
                    chap.URL = chap.URL.Substring(0, pos + 1);
                }

                while (true)
                {
                    // Pages are requested as base, then page number, then "/", starting at 1.
                    string source = chap.URL + page_cur + "/";
                    Console.Write(WEBSITE_NAME + ":Request: " + source);
                    string full_html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(source));
                    // An empty response counts as a failed fetch, and the same page is retried
                    // after 3 seconds. Once consecutive failures exceed Option.MAX_RETRY, the
                    // chapter is marked NOT FOUND and its images dropped. The retry count resets
                    // after every page that loads.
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

                    // The page count is read once, from the first page that loads. Half the
                    // options matched under cbo_wpm_pag selects is taken, so 20 options give 10
                    // pages. Without those, the cmbpages options are counted instead; if that
                    // select is missing too, the null collection throws into the outer catch.
                    if (page_total == 0)
                    {
                        HtmlNodeCollection nc = doc.DocumentNode.SelectNodes("//select[@class='cbo_wpm_pag']/option");
                        if (nc != null)
                        {
                            page_total = nc.Count/2;
                        }
                        else
                        {
                            nc = doc.DocumentNode.SelectNodes("//select[@id='cmbpages']/option");
                            page_total = nc.Count;
                        }
                    }

                    try
                    {
                        // The name is built only once, because later pages find NAME already set.
                        // Any parse error in this block falls back to the chapter's TITLE instead
                        // of failing the download.
                        if (chap.NAME == "")
                        {
                            string title = "";
                            string vol = "";
                            string chap_num = "";
                            string chap_title = "";

                            HtmlNode n = doc.DocumentNode.SelectSingleNode("//h1[@class='ttl']//a");
                            title = HttpUtility.HtmlDecode(n.InnerText).Trim();

                            n = doc.DocumentNode.SelectSingleNode("//select[@class='cbo_wpm_chp']//option[@selected]");
                            // The text after the selected chapter option is split at the first " -
                            // ": "12 - Title" gives number "12" and title "Title". With no
                            // separator, IndexOf returns -1 and Substring throws, which lands in
                            // the TITLE fallback.
                            int seppos = n.NextSibling.InnerText.IndexOf(" - ");
                            chap_num = n.NextSibling.InnerText.Substring(0, seppos);
                            chap_title = n.NextSibling.InnerText.Substring(seppos + 3).Trim();

                            chap.NAME = Utils.FormatChapterName(title, vol, chap_num, chap_title);
                            if(chap.NAME == "")
                            {
                                chap.NAME = chap.TITLE;
                            }

                            // Once the name is formed, the series title read from the page
                            // replaces the title the chapter was listed with.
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

                    // Each page contributes one image, the first img in the preview block. A page
                    // without it throws, and the whole chapter is failed in the outer catch.
                    HtmlNode n2 = doc.DocumentNode.SelectSingleNode("//div[@class='prw']//img");
                    string img_url = n2.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img_url);

                    retry = 0;
                    page_cur++;

                    // Ends after the last counted page; with page_total 10, pages 1 through 10 are
                    // requested.
                    if(page_cur>page_total)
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
        /// until one's URL equals URL_LAST_CHAPTER; that chapter is not included, and if it never
        /// matches every listed chapter is fetched. GetChapter handles its own errors, so a failed
        /// chapter is still added with ERR_MSG set. A GetMangaInfo error lands in this catch and
        /// leaves the list empty.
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
                    // This is the same object held in m.CHAPTER; GetChapter fills it in place.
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
