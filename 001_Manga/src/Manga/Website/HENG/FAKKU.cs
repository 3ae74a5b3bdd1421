/*
 * Scrapes one site that offers manga and doujinshi galleries. GetWEB marks the site as LIMITED.
 * Detect treats reader URLs ("/read") as chapters and other gallery URLs as searches. GetMangaList
 * and Search follow "Next" links from page to page, turning each content-meta block into an entry.
 * GetMangaInfo reads a gallery page for its cover, metadata and "Read Online" links, which become
 * chapters. GetChapter fetches the reader page once and builds the image URLs from an inline
 * script instead of loading each page. GetUpdateManga refetches the info and downloads each
 * chapter until it reaches the stored last chapter URL. Errors are logged to the console and
 * swallowed.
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

namespace Manga.Website.HENG
{
    public class FAKKU
    {
        /// <summary>
        /// GetWEB passes these into the WEB descriptor. The language is MULTI, so each chapter's
        /// language is read from its gallery page instead.
        /// </summary>
        public static string WEBSITE_NAME = "FAKKU";
        public static string WEBSITE_URL = "http://www.fakku.net";
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.HMANGA;
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.MULTI;
        public static String DESCRIPTION = "";
        public static Boolean LIMITED = true;

        /// <summary>
        /// The [KEYWORD] placeholder is replaced with the URL-encoded keyword.
        /// </summary>
        public static String URL_SEARCH = "http://www.fakku.net/search/[KEYWORD]";

        public static String MANGA_DETECT_KEY = "www.fakku.net/manga/";
        public static String DOUJINSHI_DETECT_KEY = "http://www.fakku.net/doujinshi/";

        public static String MANGA_LIST_URL = "http://www.fakku.net/manga/newest";
        public static String DOUJINSHI_LIST_URL = "http://www.fakku.net/doujinshi/newest";


        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
         
        }

        /// <summary>
        /// Any matching URL that contains "/read" is a chapter. Otherwise it becomes a Search whose
        /// name and URL are both the input URL.
        /// </summary>
        public static Object Detect(String url)
        {
            if (url.Contains(MANGA_DETECT_KEY) || url.Contains(DOUJINSHI_DETECT_KEY))
            {               
                if (url.Contains("/read")) 
                    return new Chapter(WEBSITE_NAME,url);
                return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);
            }      
            return null;
        }

        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> list = new List<MangaInfo>();
            try
            {
                int retry = 0;
                String url = MANGA_LIST_URL;
                // Pages are requested until no anchor with the exact text "Next" remains. An empty
                // response is retried after 3 seconds. Once failures pass Option.MAX_RETRY in a
                // row, the loop stops and the entries gathered so far are returned. The retry
                // count resets after each page that succeeds.
                while (true)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string s = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    if (s == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                            break;
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }
                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(s);
                    HtmlNodeCollection div_list = doc.DocumentNode.SelectNodes("//div[@class='content-meta']");
                    if (div_list != null)
                    {
                        foreach (HtmlNode div in div_list)
                        {
                            MangaInfo infomanga = new MangaInfo();
                            infomanga.WEBSITE = WEBSITE_NAME;
                            // ChildNodes includes text nodes, so [1].[1] is the second child node
                            // of the block's second child node, the title anchor. Its href is
                            // root-relative and gets the site root prepended.
                            infomanga.NAME = HttpUtility.HtmlDecode(div.ChildNodes[1].ChildNodes[1].InnerText).Trim();
                            infomanga.URL = WEBSITE_URL + div.ChildNodes[1].ChildNodes[1].Attributes["href"].Value;
                            infomanga.TYPE = GROUP.ToString();
                            // The description joins child nodes 11 and 13 with ", ". If they are
                            // missing, the exception is swallowed and the entry is still added
                            // without a description.
                            try
                            {
                                infomanga.TOTAL_CHAPTER = "";
                                infomanga.DESCRIPTION = HttpUtility.HtmlDecode(div.ChildNodes[11].InnerText + ", " + div.ChildNodes[13].InnerText).Trim();
                            }
                            catch { }
                            list.Add(infomanga);
                        }
                    }
                    HtmlNode next = doc.DocumentNode.SelectSingleNode("//a[.='Next']");
                    if (next == null)
                        break;
                    url = WEBSITE_URL + next.Attributes["href"].Value;
                    retry = 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);

            }
            return list;
        }


        /// <summary>
        /// The site does the matching. Every result on every result page is appended, with no local
        /// filtering and no removal of duplicates. The loop has the same retry and "Next" paging as
        /// GetMangaList.
        /// </summary>
        public static List<Search> Search(String keyword)
        {
            List<Search> list = new List<Search>();
            try
            {
                int retry = 0;
                String url = URL_SEARCH.Replace("[KEYWORD]",HttpUtility.UrlEncode(keyword));
                while (true)
                {
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    string s = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                    if (s == "")
                    {
                        retry++;
                        if (retry > Option.MAX_RETRY)
                            break;
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }
                    HtmlDocument doc = new HtmlDocument();
                    doc.LoadHtml(s);
                    HtmlNodeCollection div_list = doc.DocumentNode.SelectNodes("//div[@class='content-meta']");
                    if (div_list != null)
                    {
                        foreach (HtmlNode div in div_list)
                        {
                            String result_url = WEBSITE_URL + div.ChildNodes[1].ChildNodes[1].Attributes["href"].Value;
                            String result_name = HttpUtility.HtmlDecode(div.ChildNodes[1].ChildNodes[1].InnerText).Trim();
                            list.Add(new Search(WEBSITE_NAME, result_name,result_url,Manga.Objects.Search.SEARCH_TYPE.MANGA));
                        }
                    }
                    HtmlNode next = doc.DocumentNode.SelectSingleNode("//a[.='Next']");
                    if (next == null)
                        break;
                    url = WEBSITE_URL + next.Attributes["href"].Value;
                    retry = 0;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return list;
        }


        /// <summary>
        /// Makes a single fetch with no retry. The name and URL from the search stay in place
        /// unless the page supplies a cover.
        /// </summary>
        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo infomanga = new MangaInfo();
            infomanga.WEBSITE = WEBSITE_NAME;
            infomanga.NAME = search.NAME;
            infomanga.URL = search.URL;

            try
            {
                String url = search.URL;
                string s = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(s);

                // The cover's alt text becomes the name. When the img has no src attribute, the
                // indexer gives null and .Value throws, so the catch reads data-cfsrc instead.
                HtmlNode img = doc.DocumentNode.SelectSingleNode("//img[@class='cover']");
                if (img != null)
                {
                    infomanga.NAME = img.Attributes["alt"].Value;
                    try
                    {
                        infomanga.IMG_URL = WEBSITE_URL + img.Attributes["src"].Value;
                    }catch
                    {
                        infomanga.IMG_URL = WEBSITE_URL + img.Attributes["data-cfsrc"].Value;
                    }
                }

                // Child divs of the wrap block are counted from 1. Positions 2, 3, 6 and 7 give
                // language, artist, description and tags, and the rest are ignored. The counter
                // only advances when the body finishes, so a div that throws shifts every later
                // position by one.
                int its = 1;
                HtmlNodeCollection wrap = doc.DocumentNode.SelectNodes("//div[@id='right']//div[@class='wrap']/div");
                if (wrap != null)
                    foreach (HtmlNode it in wrap)
                    {
                        try
                        {
                            String it_str = it.InnerText;
                            if (its == 2)
                            {
                                // TYPE ends up holding the language text, not the group that
                                // listings store. Each chapter below copies it into LANGUAGE.
                                infomanga.TYPE = HttpUtility.HtmlDecode(it_str).Replace("Language:", "").Replace("\n", "").Trim();
                            }
                            else if (its == 3)
                            {
                                infomanga.ARTIST = HttpUtility.HtmlDecode(it_str).Replace("Artist:", "").Trim();
                            }
                            else if (its == 6)
                            {
                                infomanga.DESCRIPTION = HttpUtility.HtmlDecode(it_str).Replace("Description:", "").Trim();
                            }
                            else if (its == 7)
                            {
                                infomanga.GENRES = HttpUtility.HtmlDecode(it_str).Replace("Tags:", "").Trim();
                            }
                            its++;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
                        }
                    }
                // Each "Read Online" anchor becomes one chapter, titled "Read Online" until
                // GetChapter replaces the title with the name from the reader page.
                foreach (HtmlNode a in doc.DocumentNode.SelectNodes("//a[.='Read Online']"))
                {
                    Chapter chap = new Chapter();
                    chap.TITLE = HttpUtility.HtmlDecode(a.InnerText).Trim();
                    chap.URL = WEBSITE_URL + a.Attributes["href"].Value;
                    chap.LANGUAGE = infomanga.TYPE;
                    chap.GROUP = WEBSITE_NAME;
                    chap.CONTRIBUTOR = WEBSITE_NAME;
                    chap.DATE = "";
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

        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                int retry = 0;
                // Anything from "#" on is dropped, so ".../read#page=3" becomes ".../read".
                int idx = chap.URL.LastIndexOf('#');
                if (idx != -1)
                    chap.URL = chap.URL.Substring(0, idx);

               
                String url = "";
                String content = "";
                // Only this one page is fetched, retried like the list pages. After more than
                // Option.MAX_RETRY empty responses, the chapter is marked NOT FOUND with no
                // images.
                while (true)
                {
                    url = chap.URL;
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
                    content = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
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
                    break;
                }
               
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(content);

                try
                {
                    // The name comes from the text of the chapter div's left div. Vol, number and
                    // extra are passed empty, and a failure falls back to TITLE.
                    if (chap.NAME == "")
                    {
                        String chap_name = "";
                        String vol = "";
                        String num = "";
                        String extra = "";
                        HtmlNode chap_node = doc.DocumentNode.SelectSingleNode("//div[@class='chapter']/div[@class='left']");
                        
                        chap_name = HttpUtility.HtmlDecode(chap_node.InnerText).Trim();
                        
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

                int i1 = content.IndexOf("return 'http");
                int i2 = content.IndexOf("' + x + '", i1);
                String path = content.Substring(i1+ 8, i2 - i1-8);

                // The page count is the number of comma-separated pieces in the thumbs array text.
                // Three entries give path+"001.jpg", "002.jpg" and "003.jpg". An empty array still
                // counts as 1 because Split returns one piece.
                i1 = content.IndexOf("window.params.thumbs = [");
                i2 = content.IndexOf("];", i1);
                String params_thumbs = content.Substring(i1,i2-i1);

                int len = params_thumbs.Split(',').Length;
                for (int i = 1; i <=len; i++)
                {
                    String img = path + i.ToString().PadLeft(3, '0') + ".jpg";
                    chap.IMG_LIST.Add(img);
                }

            }
            catch (Exception ex)
            {
                // This catch only logs. ERR_MSG stays unset and any images already added remain in
                // IMG_LIST.
                Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace);
            }

        }

        /// <summary>
        /// Rebuilds the chapter list from the gallery's "Read Online" links in page order. Each one
        /// is downloaded until a URL equals URL_LAST_CHAPTER, and if none does, every one is
        /// fetched.
        /// </summary>
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {

                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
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
