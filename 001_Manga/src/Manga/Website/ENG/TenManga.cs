/*
 * Scrapes one English manga site into the program's shared objects. GetWEB describes the site.
 * Detect sorts a URL into a book page or a chapter page. GetMangaList and Search both read the
 * anchors that point at book pages on the home page. GetMangaInfo turns one book page into a
 * MangaInfo with its chapter list, and GetChapter walks a chapter's numbered pages to collect one
 * image URL per page. GetUpdateManga refetches the info and runs GetChapter on each listed chapter
 * until it reaches the stored last chapter URL. Errors are written to the console and swallowed,
 * so callers get partial or empty results rather than exceptions.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using Manga.Objects;
using System.Web;
using System.Management;
using Manga.Common;

namespace Manga.Website.ENG
{
    public class TenManga
    {
        /// <summary>
        /// GetWEB passes these identity fields into the WEB descriptor as they are. WEBSITE_NAME is
        /// also stamped on every Search, Chapter and MangaInfo this class builds.
        /// </summary>
        public static string WEBSITE_NAME = "TenManga";
        public static string WEBSITE_URL = "http://www.tenmanga.com";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.ENG;
        public static String DESCRIPTION = "";
        public static Boolean LIMITED = false;


        /// <summary>
        /// Detect matches these as substrings anywhere in the URL, and it tests the book key first.
        /// </summary>
        public static String DETECT_KEY = "www.tenmanga.com/chapter/";
        public static String DETECT_KEY_INFO = "www.tenmanga.com/book/";
        /// <summary>
        /// Search and the list both load the home page. Search filters the links locally instead of
        /// sending the keyword to the site.
        /// </summary>
        public static String URL_SEARCH = "http://www.tenmanga.com/";
        public static String MANGA_LIST_URL = "http://www.tenmanga.com/";

  
        
        
        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
         
        }
        

        public static Object Detect(String url)
        {
            if (url.Contains(DETECT_KEY_INFO))
            {
                return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);
            }
            if (url.Contains(DETECT_KEY))
            {
                return new Chapter(WEBSITE_NAME, url);
            }
            return null;
        }

        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> list = new List<MangaInfo>();
            try
            {
           
                string url = MANGA_LIST_URL;
                string s = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(s);
                // The filter keeps only anchors inside the main_center div whose href starts with
                // the absolute book prefix. A book linked twice therefore appears twice in the
                // list.
                HtmlNodeCollection a_list = doc.DocumentNode.SelectNodes("//div[@class='main_center']//a[starts-with(@href,'http://www.tenmanga.com/book/')]");
                if (a_list != null)
                {
                    foreach (HtmlNode a in a_list)
                    {
                        MangaInfo infomanga = new MangaInfo();
                        infomanga.WEBSITE = WEBSITE_NAME;
                        infomanga.NAME = HttpUtility.HtmlDecode(a.InnerText).Trim();
                        // Only the name and URL come from the anchor. The chapter count and
                        // description are left empty.
                        infomanga.TOTAL_CHAPTER = "";
                        infomanga.URL = a.Attributes["href"].Value;
                        infomanga.TYPE = GROUP.ToString();
                        infomanga.DESCRIPTION = "";
                        list.Add(infomanga);
                    }
                }
            }
            catch (Exception ex)
            {
                // The list returned still holds every entry added before the exception.
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return list;
        }


        /// <summary>
        /// Matching is a case-insensitive substring test on each anchor's decoded text. An empty
        /// keyword matches every anchor, and a null keyword throws inside the try, so the result is
        /// an empty list.
        /// </summary>
        public static List<Search> Search(String keyword)
        {
            List<Search> list = new List<Search>();
            try
            {
             
                String url = URL_SEARCH;
                string s = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(s);
                HtmlNodeCollection a_list = doc.DocumentNode.SelectNodes("//div[@class='main_center']//a[starts-with(@href,'http://www.tenmanga.com/book/')]");
                if (a_list != null)
                {
                    foreach (HtmlNode a in a_list)
                    {
                        String result_url = a.Attributes["href"].Value;
                        String result_name = HttpUtility.HtmlDecode(a.InnerText).Trim();

                        if(result_name.ToLower().Contains(keyword.ToLower()))
                            list.Add(new Search(WEBSITE_NAME, result_name, result_url, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                    }
                }
            }
            catch (Exception ex) { 
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return list;
        }

        public static MangaInfo GetMangaInfo(Search search)
        {
            // The name and URL are seeded from the search, so they survive if the fetch or parse
            // fails.
            MangaInfo infomanga = new MangaInfo();
            infomanga.WEBSITE = WEBSITE_NAME;
            infomanga.NAME = search.NAME;
            infomanga.URL = search.URL;

            try
            {
                // A fixed query string is appended to the book URL before it is fetched.
                String url = search.URL + "?waring=1";
                string s = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(s);
                // When present, the second anchor inside the left_top_tab div replaces the name
                // taken from the search.
                HtmlNode name = doc.DocumentNode.SelectSingleNode("//div[@class='left_top_tab']//a[position()=2]");
                if(name!=null)
                    infomanga.NAME = HttpUtility.HtmlDecode(name.InnerText).Trim();

                // The cells are read by fixed position. The cover src sits in cell 0's second
                // child node's first child, and cells 3, 4 and 5 give genres, author and status
                // once their labels are removed. A shorter table throws, and the outer catch then
                // leaves the chapter list unread.
                HtmlNodeCollection infos = doc.DocumentNode.SelectNodes("//div[@class='cmtList']//td");
                if (infos != null)
                {
                    infomanga.IMG_URL = infos[0].ChildNodes[1].FirstChild.Attributes["src"].Value;
                    infomanga.GENRES = HttpUtility.HtmlDecode(infos[3].InnerText).Replace("Categories:", "").Replace("\n", "").Replace("\r","").Trim();
                    infomanga.AUTHOR = HttpUtility.HtmlDecode(infos[4].InnerText).Replace("Author:", "").Trim();
                    infomanga.STATUS = HttpUtility.HtmlDecode(infos[5].InnerText).Replace("Status:", "").Trim();
                }

                // The description is the whole text of the bold "Summary" element's parent, so it
                // starts with the word "Summary".
                name = doc.DocumentNode.SelectSingleNode("//b[.='Summary']");
                if(name!=null)
                    infomanga.DESCRIPTION = HttpUtility.HtmlDecode(name.ParentNode.InnerText).Trim();

                // ChildNodes counts text nodes as well as cells, so indices 1 and 5 are positions
                // among all child nodes. The row whose name cell reads "Chapter Name" is skipped.
                // Chapters are added in page order, and GetUpdateManga depends on that order.
                HtmlNodeCollection trs = doc.DocumentNode.SelectNodes("//div[@class='chapter_list']//tr");
                foreach (HtmlNode tr in trs)
                {
                    if (tr.ChildNodes[1].InnerText == "Chapter Name") continue;
                    Chapter chap = new Chapter();
                    chap.TITLE = HttpUtility.HtmlDecode(tr.ChildNodes[1].InnerText);
                    // The href is appended to the site root, so it is expected to be
                    // root-relative.
                    chap.URL = WEBSITE_URL + tr.ChildNodes[1].FirstChild.Attributes["href"].Value;
                    chap.LANGUAGE = LANGUAGE.ToString();
                    chap.GROUP = WEBSITE_NAME;
                    chap.CONTRIBUTOR = WEBSITE_NAME;
                    chap.DATE = tr.ChildNodes[5].InnerText;
                    chap.WEBSITE = WEBSITE_NAME;
                    infomanga.CHAPTER.Add(chap);
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
            }

            return infomanga;
        }

        /// <summary>
        /// Rebuilds the chapter's base URL, then fetches page 1, 2, … until the page count read
        /// from the first page is reached. Each page adds its image src to IMG_LIST.
        /// </summary>
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                int retry = 0;
                int i = 1,max=0;
                String url = "",content="";

                // A page URL is cut back to a base that ends in "/". For example,
                // ".../abc/12-3.html" becomes ".../abc/12/", and the loop then requests
                // ".../abc/12-1.html". A URL without ".html" must already end in the character the
                // loop drops.
                if (chap.URL.Contains(".html"))
                {
                    int idx = chap.URL.LastIndexOf("-");
                    chap.URL = chap.URL.Substring(0, idx)+"/";
                }

                while (true)
                {

                    url = chap.URL.Substring(0, chap.URL.Length-1) + "-" + i + ".html";
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    content = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    // An empty response counts as a failed attempt and is retried after 3 seconds.
                    // Once failures pass Option.MAX_RETRY, the chapter is marked NOT FOUND with no
                    // images. The counter is reset after each page that succeeds, so the limit
                    // applies to each page.
                    if (content == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG ="NOT FOUND";
                            chap.IMG_LIST.Clear();
                            return;
                        }
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }
                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(content);

                    // The page count is read once, from the first page that loads: half the option
                    // count of the page select. For example, 24 options give 12 pages, and a
                    // single option gives 0, which stops the loop after one page.
                    if (max == 0)
                    {
                        HtmlNodeCollection pages = doc.DocumentNode.SelectNodes("//select[@id='page']/option");
                        max = pages.Count/2;
                    }

                    try
                    {
                        // The name is parsed only when NAME is empty. The text after the selected
                        // chapter option is split at its last space, so "Some Title 45" gives the
                        // name "Some Title" and the number "45". If there is no option or no
                        // space, an exception is thrown and the fallback is TITLE.
                        if (chap.NAME == "")
                        {
                            String chap_name = "";
                            String vol = "";
                            String num = "";
                            String extra = "";
                            HtmlNode chap_node = doc.DocumentNode.SelectSingleNode("//select[@id='chapter']/option[@selected]");
                            String chap_text = chap_node.NextSibling.InnerText;
                            int space = chap_text.LastIndexOf(" ");
                          
                            chap_name = chap_text.Substring(0, space).Trim();
                            num = chap_text.Substring(space).Trim();
                            chap.NAME = Utils.FormatChapterName(chap_name, vol, num, extra);
                            if (chap.NAME == "")
                                chap.NAME = chap.TITLE;

                            if (chap_name != "")
                                chap.TITLE = HttpUtility.HtmlDecode(chap_name);
                        }
                    }
                    catch
                    {
                        chap.NAME = chap.TITLE;
                    } 


                    // A page without the comicpic image throws. The outer catch then stores the
                    // message and clears every image collected so far.
                    HtmlNode img = doc.DocumentNode.SelectSingleNode("//img[@id='comicpic']");
               
                    String img_url = img.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img_url);
                    retry = 0;

                    i++;
                    if (i > max)
                        break;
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
        /// Replaces the stored chapter list with the chapters that come before URL_LAST_CHAPTER in
        /// page order, each one downloaded. If that URL is not found, every chapter is fetched.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE,info.NAME,info.URL);
                MangaInfo infoManga = GetMangaInfo(search);
                foreach (Chapter chap1 in infoManga.CHAPTER)
                {
                    // A foreach variable cannot be passed by ref, so it is copied into a local
                    // first.
                    Chapter chap = chap1;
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
    }
}
