/*
 * Scraper skeleton that has the same static members and method signatures as the site scrapers,
 * with its URLs and detection keys left empty. GetMangaList reads a single listing page, and
 * Search fetches URL_SEARCH and filters its links locally by title. GetMangaInfo maps the page's
 * subtext divs and release rows onto a MangaInfo and its Chapter objects. None of these methods
 * retries or checks for an empty response. Failures are written to the console and the partly
 * filled result is returned.
 */
using System;
using System.Collections.Generic;
using Manga.Common;
using Manga.Objects;
using HtmlAgilityPack;
using System.Web;
namespace Manga.Website
{
    public class Template
    {
        public static string WEBSITE_NAME = "Template";
        public static string WEBSITE_URL = "";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.NONE;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.NONE;
        public static string DESCRIPTION = "";
        public static bool LIMITED = true;

        public static string DETECT_KEY = "";
        public static string DETECT_KEY_INFO = "";
        public static string URL_SEARCH = "";
        public static string MANGA_LIST_URL = "";

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME,WEBSITE_URL,GROUP,LANGUAGE, DESCRIPTION,LIMITED);
        }
        /// <summary>
        /// The info-page key is checked before the reader-page key, so a URL matching both gives a
        /// Search. Null means the URL is not recognised.
        /// </summary>
        public static object Detect(string url)
        {
            //Return Search MangaInfo if it is Manga Information Page
            if (url.Contains(DETECT_KEY_INFO))
            {
                return new Search(WEBSITE_NAME, url, url, Objects.Search.SEARCH_TYPE.MANGA);
            }
            //Return Chapter if it is Manga Page
            else if (url.Contains(DETECT_KEY))
            {
                return new Chapter(WEBSITE_NAME, url);
            }
            return null;
        }
        /// <summary>
        /// One request with no paging. Every link under the id-less divs of a serie_list div
        /// becomes a MangaInfo in which only the name and URL are really filled.
        /// </summary>
        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> listManga = new List<MangaInfo>();

            try
            {
                string url = MANGA_LIST_URL;
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                HtmlNodeCollection mangaList = doc.DocumentNode.SelectNodes("//div[@class='serie_list']//div[not(@id)]//a");
                if (mangaList != null)
                {
                    foreach (HtmlNode d in mangaList)
                    {
                        MangaInfo info = new Objects.MangaInfo();
                        info.WEBSITE = WEBSITE_NAME;
                        info.NAME =HttpUtility.HtmlDecode( d.InnerText).Trim();
                        info.TOTAL_CHAPTER = "";
                        // A link without an href throws here. There is no per-item catch, so the
                        // loop ends, and the entries added so far are still returned.
                        info.URL = d.Attributes["href"].Value;
                        info.TYPE = "Manga";
                        info.DESCRIPTION = "";

                        listManga.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return listManga;
        }
        public static List<Search> Search(string keyword)
        {
            List<Search> listManga = new List<Search>();

            try
            {
                string url = URL_SEARCH;
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                HtmlNodeCollection mangaList = doc.DocumentNode.SelectNodes("//div[@class='serie_list']//div[not(@id)]//a");
                if (mangaList != null)
                {
                    foreach (HtmlNode d in mangaList)
                    {
                        string mangaURL = d.Attributes["href"].Value;
                        string title = HttpUtility.HtmlDecode(d.InnerText).Trim();
                        // The keyword never reaches the request. A link is kept when its decoded
                        // title contains the keyword regardless of case, so "one" matches "Stone
                        // Ones".
                        if (title.ToLower().Contains(keyword.ToLower()))
                        {
                            listManga.Add(new Search(WEBSITE_NAME, title, mangaURL, Objects.Search.SEARCH_TYPE.MANGA));
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return listManga;
        }
        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;

            info.NAME = search.NAME;
            info.URL = search.URL;

            try
            {
                string url = search.URL;
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                // mode counts subtext divs from 1: the first is the name, the third the genres and
                // the fourth the artist. The second div and any after the fourth are ignored.
                int mode = 1;

                HtmlAgilityPack.HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(html);

                HtmlNodeCollection divData = doc.DocumentNode.SelectNodes("//table[@id='manga_details_container']//div[@class='subtext']");
                if (divData != null)
                {
                    foreach (HtmlNode val in divData)
                    {
                        string text =HttpUtility.HtmlDecode( val.InnerText);
                        if (mode == 1)
                        {
                            info.NAME = text.Trim();
                        }
                        else if (mode == 3)
                        {
                            info.GENRES = text.Trim();
                        }
                        else if (mode == 4)
                        {
                            info.ARTIST = text;
                        }
                        mode++;
                    }
                }
                // When several description divs match, each overwrites the previous one, so the
                // last one wins.
                divData = doc.DocumentNode.SelectNodes("//div[@class='serie_description subtext']");

                foreach (HtmlNode val in divData)
                {
                    
                    info.DESCRIPTION = HttpUtility.HtmlDecode(val.InnerText);
                }

                HtmlNode img = doc.DocumentNode.SelectSingleNode("//img[@class='serie_image']");
                if (img != null)
                {
                    info.IMG_URL = img.Attributes["src"].Value;
                }

                // In each release row, ChildNodes positions 2, 4 and 6 (text nodes included) hold
                // the link, the title and the date. The href is prefixed with WEBSITE_URL to build
                // chap.URL.
                HtmlNodeCollection trData = doc.DocumentNode.SelectNodes("//table[@class='latestreleases']//tbody//tr");
                foreach (HtmlNode val in trData)
                {
                    Chapter chap = new Chapter();
                    chap.TITLE =HttpUtility.HtmlDecode( val.ChildNodes[4].InnerText).Trim();
                    chap.URL = WEBSITE_URL + val.ChildNodes[2].FirstChild.FirstChild.Attributes["href"].Value;
                    chap.URL_DIRECT = "";
                    // Language, group and contributor are not read from the row; they come from
                    // the site constants.
                    chap.LANGUAGE = LANGUAGE.ToString();
                    chap.GROUP = WEBSITE_NAME;
                    chap.CONTRIBUTOR = WEBSITE_NAME;
                    chap.DATE = HttpUtility.HtmlDecode( val.ChildNodes[6].InnerText).Trim();
                    chap.WEBSITE = WEBSITE_NAME;

                    info.CHAPTER.Add(chap);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
            }
            return info;
        }

    }
}
