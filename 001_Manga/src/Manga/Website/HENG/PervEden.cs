using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using HtmlAgilityPack;
using Manga.Common;
using Manga.Objects;

namespace Manga.Website.HENG
{
    public class PervEden
    {
        public static string WEBSITE_NAME = "PervEden";
        public static string WEBSITE_URL = "http://www.perveden.com";
        public static Manga.Objects.WEB.GROUP_TYPE GROUP = Manga.Objects.WEB.GROUP_TYPE.HMANGA;
        public static Manga.Objects.WEB.LANGUAGE_TYPE LANGUAGE = Objects.WEB.LANGUAGE_TYPE.ENG;
        public static string DESCRIPTION = "";
        public static bool LIMITED = true;
        public static string DETECT_KEY = "www.perveden.com/en-manga/";
        public static string DETECT_KEY_INFO = "";
        public static string URL_SEARCH = "http://www.perveden.com/en-directory/?title=[KEYWORD]";
        public static string MANGA_LIST_URL = "http://www.perveden.com/en-directory/";
        public static int LIMIT_PAGE = 9999;

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static object Detect(string url)
        {
            if (url.Contains(DETECT_KEY))
            {
                //Chapter
                if (url.Split('/').Length == 7)
                    return new Chapter(WEBSITE_NAME, url);
                else if (url.Split('/').Length == 8)
                    return new Chapter(WEBSITE_NAME, url);
                //Manga Info
                else if (url.Split('/').Length == 6)
                    return new Search(WEBSITE_NAME, url, url, Manga.Objects.Search.SEARCH_TYPE.MANGA);
            }
            return null;
        }

        //Manga List
        public static List<MangaInfo> GetMangaList()
        {
            var list = new List<MangaInfo>();
            try
            {
                var PAGE = 1;
                var ERROR = 0;
                var URL_PAGE = MANGA_LIST_URL;
                while (PAGE <= LIMIT_PAGE)
                {
#if DEBUG
                Console.Write(WEBSITE_NAME + ":Request: " + URL_PAGE);
#endif

                    var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(URL_PAGE));

                    if (data.Equals(""))
                    {
                        ERROR++;
                        if (ERROR > Option.MAX_RETRY)
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(3000);
                        } 
                        continue;
                    }

                    var doc = new HtmlDocument();
                    doc.LoadHtml(data);
                    var rows = doc.DocumentNode.SelectNodes("//table[@id='mangaList']/tbody//tr");
                    if (rows != null)
                        foreach (var row in rows)
                        {
                            var ninfo = new MangaInfo();
                            ninfo.WEBSITE = WEBSITE_NAME;
                            ninfo.NAME = HttpUtility.HtmlDecode(row.ChildNodes[1].ChildNodes[0].InnerText).Trim();
                            ninfo.URL = WEBSITE_URL + row.ChildNodes[1].ChildNodes[0].Attributes["href"].Value;
                            ninfo.TYPE = GROUP.ToString();
                            try
                            {
                                ninfo.TOTAL_CHAPTER = row.ChildNodes[5].InnerText.Trim();
                                ninfo.DESCRIPTION = row.ChildNodes[7].InnerText.Trim();
                            }
                            catch { }
                            list.Add(ninfo);
                        }
                    var node = doc.DocumentNode.SelectSingleNode("//span[@class='next']");
                    if (node == null)
                    {
                        break;
                    }
                    else
                    {
                        URL_PAGE = WEBSITE_URL + (node.ParentNode.Attributes["href"].Value);
                        ERROR = 0;
                        PAGE += 1;
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return list;
        }

        //Search
        public static List<Search> Search(string keyword)
        {
            var list = new List<Search>();
            try
            {
                var ERROR = 0;
                var URL_PAGE = URL_SEARCH.Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
                while (true)
                {
#if DEBUG
                Console.Write(WEBSITE_NAME + ":Request: " + URL_PAGE);
#endif

                    var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(URL_PAGE));

                    if (data.Equals(""))
                    {
                        ERROR++;
                        if (ERROR > Option.MAX_RETRY)
                        {
                            break;
                        }
                        else
                        {
                            Thread.Sleep(3000);
                        } 
                        continue;
                    }

                    var doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(data);
                    var root = doc.DocumentNode.SelectNodes("//table[@id='mangaList']/tbody//tr");
                    if (root != null)
                        foreach (var link in root)
                        {
                            try
                            {
                                var url = WEBSITE_URL + link.ChildNodes[1].ChildNodes[0].Attributes["href"].Value;
                                var name = HttpUtility.HtmlDecode(link.ChildNodes[1].ChildNodes[0].InnerText).Trim();
                                list.Add(new Search(WEBSITE_NAME, name, url, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                            }
                            catch { }
                        }
                    var node = doc.DocumentNode.SelectSingleNode("//span[@class='next']");
                    if (node == null)
                    {
                        break;
                    }
                    else
                    {
                        URL_PAGE = WEBSITE_URL + HttpUtility.HtmlDecode(node.ParentNode.Attributes["href"].Value);
                        ERROR = 0;
                    }

                }
                Console.Write("");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message+":"+ex.StackTrace);
            }
            return list;
        }

        //information
        public static MangaInfo GetMangaInfo(Search search)
        {
            var info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;
            info.NAME = search.NAME;
            info.URL = search.URL;
            try
            {
                var url = search.URL;
                var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(data);
                var node = doc.DocumentNode.SelectSingleNode("//div[@class='mangaImage2']//img");
                if (node != null)
                {
                    info.NAME = node.Attributes["alt"].Value;
                    info.IMG_URL = node.Attributes["src"].Value;
                }
                var rightBox = doc.DocumentNode.SelectNodes("//div[@class='rightBox' and position()=2]");
                if (rightBox != null)
                    foreach (var item in rightBox)
                    {
                        try
                        {
                            item.InnerHtml = item.InnerHtml.Replace("<br>", ", ").Replace(", , ", "");
                            var detail = item.InnerText;
                            var idx = detail.IndexOf("Alternative name(s)");
                            var end = detail.IndexOf("Rating");
                            var first = idx + "Alternative name(s)".Length;
                            if (idx != -1 && end != -1)
                                info.ALT_NAME = HttpUtility.HtmlDecode(detail.Substring(first, end - first)).Trim();
                            idx = detail.IndexOf("Author");
                            end = detail.IndexOf("Artist");
                            first = idx + "Author".Length;
                            if(idx!=-1 && end!=-1)
                                info.AUTHOR = detail.Substring(first, end - first).Trim();
                            idx = detail.IndexOf("Artist");
                            end = detail.IndexOf("Genres");
                            first = idx + "Artist".Length;
                            if (idx != -1 && end != -1)
                                info.ARTIST = detail.Substring(first, end - first).Trim();
                            idx = detail.IndexOf("Genres");
                            end = detail.IndexOf("Type");
                            first = idx + "Genres".Length;
                            if (idx != -1 && end != -1)
                                info.GENRES = detail.Substring(first, end - first).Trim();
                            idx = detail.IndexOf("Type");
                            end = detail.IndexOf("Status");
                            first = idx + "Type".Length;
                            if (idx != -1 && end != -1)
                                info.TYPE = detail.Substring(first, end - first).Trim();
                            idx = detail.IndexOf("Status");
                            end = detail.IndexOf("Average Release Time");
                            first = idx + "Status".Length;
                            if (idx != -1 && end != -1)
                            {
                                info.STATUS = detail.Substring(first, end - first).Trim();
                            }
                            else if (idx != -1)
                            {
                                info.STATUS = detail.Substring(first).Replace(",", "").Replace("\n", "").Trim();
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
                        }
                    }

                var items = doc.DocumentNode.SelectNodes("//div[@id='leftContent']/table[not(@id)]/tbody//tr");
                foreach (var item in items)
                {
                    var c= new Chapter();
                    c.TITLE = HttpUtility.HtmlDecode(item.ChildNodes[1].ChildNodes[1].InnerText).Trim();
                    c.URL = WEBSITE_URL + item.ChildNodes[1].ChildNodes[1].Attributes["href"].Value;
                    c.LANGUAGE = LANGUAGE.ToString();
                    c.GROUP = item.ChildNodes[3].InnerText;
                    c.CONTRIBUTOR = item.ChildNodes[5].InnerText;
                    c.DATE = item.ChildNodes[7].InnerText;
                    c.WEBSITE = WEBSITE_NAME;
                    info.CHAPTER.Add(c);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
            }
            return info;
        }

        //Chapter
        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                var ERROR = 0;
                var PAGECUR = 1;
                var PAGEMAX = 0;
                var len = chap.URL.Substring(0, chap.URL.Length - 1).LastIndexOf('/');
                var dir = chap.URL.Substring(0, len + 1);
                while (true)
                {
                    var url = dir + PAGECUR;

#if DEBUG
                Console.Write(WEBSITE_NAME + ":Request: " + url);
#endif
                    var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));

                    if (data.Equals(""))
                    {
                        ERROR++;
                        if (ERROR > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            return;
                        }
                        else
                        {
                            Thread.Sleep(3000);
                        } 
                        continue;
                    }

                    var doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(data);
                    if (PAGEMAX == 0)
                    {
                        var nodes = doc.DocumentNode.SelectNodes("//div[@class='pagination ']//a");
                        if (nodes != null)
                            PAGEMAX = nodes.Count - 2;

                    }

                    //title
                    try
                    {
                        if (chap.NAME == "")
                        {
                            string fileName = "", title = "", vol = "", ch = "";

                            var node = doc.DocumentNode.SelectSingleNode("//div[@id='top']");
                            title = HttpUtility.HtmlDecode(node.ChildNodes[5].InnerText).Trim();
                            ch = node.ChildNodes[6].InnerText.Replace("»", "").Trim();

                            chap.NAME = Utils.FormatChapterName(title, vol, ch, "");
                            if (chap.NAME == "")
                            {
                                chap.NAME = chap.TITLE;
                            }
                            if ((title != ""))
                                chap.TITLE = HttpUtility.HtmlDecode(title);
                        }
                    }
                    catch
                    {
                        chap.NAME = chap.TITLE;
                    }
                    var tmp = doc.DocumentNode.SelectSingleNode("//img[@id='mainImg']");
                    var img = tmp.Attributes["src"].Value;
                    chap.IMG_LIST.Add(img);

                    ERROR = 0;
                    PAGECUR += 1;
                    if (PAGECUR > PAGEMAX)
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
            return;
        }

        //Update Manga
        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                info.CHAPTER = new List<Chapter>();
                var search = new Search(info.WEBSITE, info.NAME, info.URL);
                var hinfo = PervEden.GetMangaInfo(search);
                foreach (Chapter chap in hinfo.CHAPTER)
                {
                    if (chap.URL == info.URL_LAST_CHAPTER) break;

                    var updated = chap;
                    GetChapter(ref updated);
                    info.CHAPTER.Add(updated);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
                info.CHAPTER.Clear();
            }
        }
    }
}
