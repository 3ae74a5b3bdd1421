using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Chilkat;
using HtmlAgilityPack;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;
using Manga.Common;
using Manga.Objects;

namespace Manga.Website.HENG
{
    public class EXHentaiGalleries
    {
        public static string WEBSITE_NAME = "EXHentaiGalleries";
        public static string WEBSITE_URL = "http://exhentai.org/";
        public static Manga.Objects.WEB.GROUP_TYPE GROUP = Manga.Objects.WEB.GROUP_TYPE.HMANGA;
        public static Manga.Objects.WEB.LANGUAGE_TYPE LANGUAGE = Objects.WEB.LANGUAGE_TYPE.MULTI;
        public static string DESCRIPTION = "";
        public static bool LIMITED = true;
        public static string DETECT_KEY = "exhentai.org/s/";
        public static string DETECT_KEY_INFO = "exhentai.org/g/";
        public static string URL_SEARCH = "http://exhentai.org/?page=[PAGE]&f_search=[KEYWORD]";
        public static string MANGA_LIST_URL = "http://exhentai.org/?page=[PAGE]";
        public static int LIMIT_PAGE = 9999;
        public static int DELAY_PAGE = 3000;

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static bool Login()
        {
            using (var req = new Chilkat.HttpRequest())
            using (var Http = new Http())
            {
                bool success = Http.UnlockComponent(Option.CHILKAT_SERIAL_HTTP);
                Http.UserAgent = Option.USER_AGENT;
                Http.UpdateCache = false;
                Http.FetchFromCache = false;
                Http.CookieDir = Option.SAVE_PATH + "\\Cookies";
                Http.SendCookies = true;
                Http.SaveCookies = true;

                using (var exist = Http.GetHead(WEBSITE_URL))
                {
                    if (exist == null) return false;
                    if (exist.StatusCode == 302) {
                        var result = Http.QuickGetStr("http://forums.e-hentai.org/index.php?act=Login&CODE=00");
                        if (result == null) return false;
                        var form = new FormLogin(WEBSITE_NAME);
                        if (form.ShowDialog() != DialogResult.OK)
                        {
                            return false;
                        }
                        req.UsePost();
                        req.Path = "/index.php?act=Login&CODE=01";
                        req.AddParam("UserName", form.user);
                        req.AddParam("PassWord", form.password);
                        req.AddParam("CookieDate", "1");
                        req.AddParam("submit", "Log me in");
                        req.AddHeader("Referer", "http://forums.e-hentai.org/index.php");

                        var domain = "forums.e-hentai.org";
                        var port = 443;
                        var ssl = true;
                        var response = Http.SynchronousRequest(domain, port, ssl, req);
                        if (response == null) return false;
                        response.Dispose();
                        result = Http.QuickGetStr(WEBSITE_URL);
                        if (result == null) return false;
                    }
                    return true;
                }
            }
        }

        public static object Detect(string url)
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
            var list = new List<MangaInfo>();
            if (!Login())
            {
                return list;
            }
            Chilkat.Http http = null;
            try
            {
                var begin = 0;
                var end = 1;
                var f = new FormPage();
                if (f.ShowDialog() == DialogResult.OK)
                {
                    begin = f.from;
                    end = f.to;
                }
                var ERROR = 0;
                for (var PAGE = begin; PAGE <= end; )
                {
                    var url = MANGA_LIST_URL.Replace("[PAGE]", PAGE.ToString());
#if DEBUG
                    Console.Write(WEBSITE_NAME + ":Request: " + url);
#endif

                    var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url), true, ref http);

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
                    if (data.Contains("three seconds"))
                    {
                        Console.Write("-");
                        Thread.Sleep(DELAY_PAGE);
                        continue;
                    }

                    var doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(data);
                    var links = doc.DocumentNode.SelectNodes("//table[@class='itg']//tr[starts-with(@class,'gtr')]//div[@class='it5']//a");

                    foreach (var link in links)
                    {
                        MangaInfo info = new MangaInfo();
                        info.WEBSITE = WEBSITE_NAME;
                        info.NAME = HttpUtility.HtmlDecode(link.InnerText).Trim();
                        info.TOTAL_CHAPTER = "";
                        info.URL = link.Attributes["href"].Value;
                        info.TYPE = GROUP.ToString();
                        info.DESCRIPTION = "";
                        list.Add(info);
                    }
                    Thread.Sleep(DELAY_PAGE);
                    var node = doc.DocumentNode.SelectSingleNode("//table[@class='ptb']//a[.='&gt;']");
                    if (node == null)
                    {
                        break;
                    }
                    else
                    {
                        ERROR = 0;
                        PAGE += 1;
                    }

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            finally
            {
                if (http != null)
                    http.Dispose();
            }
            return list;
        }

        public static List<Search> Search(string keyword)
        {

            return Search(keyword, 15);
        }

        public static List<Search> Search(string keyword, int to_page)
        {
            var list = new List<Search>();
            if (!Login())
            {
                return list;
            }
            Chilkat.Http http = null;
            try
            {
                var PAGE = 0;
                var ERROR = 0;
                for (; PAGE <= to_page; )
                {
                    var url = URL_SEARCH.Replace("[PAGE]", PAGE.ToString()).Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
#if DEBUG
                Console.Write(WEBSITE_NAME + ":Request: " + url);
#endif

                    var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url), true, ref http);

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
                    if (data.Contains("three seconds"))
                    {
                        Console.Write("-");
                        Thread.Sleep(DELAY_PAGE);
                        continue;
                    }

                    var doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(data);
                    var links = doc.DocumentNode.SelectNodes("//table[@class='itg']//tr[starts-with(@class,'gtr')]//div[@class='it5']//a");

                    foreach (var link in links)
                    {
                        var href = link.Attributes["href"].Value;
                        var name = HttpUtility.HtmlDecode(link.InnerText).Trim();
                        list.Add(new Search(WEBSITE_NAME, name, href, Manga.Objects.Search.SEARCH_TYPE.MANGA));
                    }
                    Thread.Sleep(DELAY_PAGE);
                    var node = doc.DocumentNode.SelectSingleNode("//table[@class='ptb']//a[.='&gt;']");
                    if (node == null)
                    {
                        break;
                    }
                    else
                    {
                        ERROR = 0;
                        PAGE += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            finally
            {
                if (http != null)
                    http.Dispose();
            }
            return list;
        }

        public static MangaInfo GetMangaInfo(Search search)
        {
            var info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;
            info.NAME = search.NAME;
            info.URL = search.URL;
            if (!Login())
            {
                return info;
            }
            Chilkat.Http http = null;
            try
            {
                string url = search.URL;

                var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url), true, ref http);
                var doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(data);

                var chapter = new Chapter();
                chapter.WEBSITE = WEBSITE_NAME;
                chapter.GROUP = WEBSITE_NAME;
                chapter.CONTRIBUTOR = WEBSITE_NAME;

                var node = doc.DocumentNode.SelectSingleNode("//div[@id='gd1']//img");

                if (node != null)
                {
                    info.IMG_URL = node.Attributes["src"].Value;
                }

                node = doc.DocumentNode.SelectSingleNode("//div[@id='gd2']//h1");
                if (node != null)
                {
                    info.NAME = node.InnerText;
                    chapter.TITLE = info.NAME;
                }

                //description

                node = doc.DocumentNode.SelectSingleNode("//div[@id='taglist']");
                if (node != null)
                {
                    info.DESCRIPTION = HttpUtility.HtmlDecode(node.InnerText).Replace(")", ")\n");
                }

                //date
                node = doc.DocumentNode.SelectSingleNode("//div[@id='gdd']//td[@class='gdt2']");
                if (node != null)
                {
                    chapter.DATE = node.InnerText;
                }

                var nodes = doc.DocumentNode.SelectNodes("//div[@id='gdd']//td");
                if (nodes != null)
                {
                    chapter.LANGUAGE = nodes[11].InnerText;
                }

                var rows = doc.DocumentNode.SelectNodes("//div[@class='gdtm']//a");
                if (rows != null)
                    foreach (var row in rows)
                    {
                        chapter.URL = row.Attributes["href"].Value;
                        break;
                    }
                info.CHAPTER.Add(chapter);

            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
            }
            finally
            {
                if (http != null)
                    http.Dispose();
            }
            return info;
        }

        public static void GetChapter(ref Chapter chap)
        {

            if (!Login())
            {
                return;
            }
            Chilkat.Http http = null;
            try
            {
                var PAGE = 1;
                var ERROR = 0;
                var lastUrl = "";
                if (!chap.URL.EndsWith("-1"))
                {
                    var len = chap.URL.LastIndexOf("-");
                    chap.URL = chap.URL.Substring(0, len) + "-1";
                }
                var URL_PAGE = chap.URL;
                while (true)
                {
#if DEBUG
                Console.Write(WEBSITE_NAME + ":Request: " + URL_PAGE);
#endif
                    
                    var data = Manga.Common.Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(URL_PAGE), true, ref http);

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

                    //title
                    try
                    {
                        if (chap.NAME == "")
                        {
                            string fileName = "", title = "", vol = "", ch = "";

                            var node = doc.DocumentNode.SelectSingleNode("//h1");
                            title = HttpUtility.HtmlDecode(node.InnerText).Trim();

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

                    var tmp = doc.DocumentNode.SelectSingleNode("//img[@id='img']");
                    if (tmp != null)
                    {
                        var img = tmp.Attributes["src"].Value;
                        chap.IMG_LIST.Add(img);

                        var fileName = chap.NAME;
                        var invalids = new string(System.IO.Path.GetInvalidFileNameChars()) + new string(System.IO.Path.GetInvalidPathChars());
                        var regIllegalTitle = new System.Text.RegularExpressions.Regex(string.Format("[{0}]", System.Text.RegularExpressions.Regex.Escape(invalids)));
                        var save = regIllegalTitle.Replace(fileName, "").Replace("  ", " ").Trim();
                        var save_path = Option.SAVE_PATH + "\\Caches\\" + save;
                        if (!System.IO.Directory.Exists(save_path))
                            System.IO.Directory.CreateDirectory(save_path);
                        chap.SAVE_PATH = save_path;

                        var file_name = save_path + "\\" + PAGE.ToString().PadLeft(4, '0') + ".jpg";
                        try
                        {
                            System.Drawing.Image.FromFile(file_name).Dispose();
                        }
                        catch
                        {
                            var success = http.Download(img, file_name);
                            if (!success)
                            {
                                ERROR++;
                                if (ERROR > Option.MAX_RETRY)
                                {
                                    chap.ERR_MSG = "NOT FOUND";
                                    chap.IMG_LIST.Clear();
                                    return;
                                }
                                Thread.Sleep(EXHentaiGalleries.DELAY_PAGE);
                                continue;
                            }
                        }

                        ERROR = 0;
                        PAGE += 1;
                        tmp = doc.DocumentNode.SelectSingleNode("//a[@id='next']");
                        if (tmp == null)
                        {
                            break;
                        }
                        lastUrl = URL_PAGE;
                        URL_PAGE = tmp.Attributes["href"].Value;
                        if (lastUrl == URL_PAGE)
                            break;
                    }
                    else
                    {
                        ERROR++;
                        if (ERROR > Option.MAX_RETRY)
                        {
                            chap.ERR_MSG = "NOT FOUND";
                            chap.IMG_LIST.Clear();
                            return;
                        }
                    }


                    Thread.Sleep(EXHentaiGalleries.DELAY_PAGE);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetChapter():" + ex.Message + ":" + ex.StackTrace);
            }
            finally
            {
                if (http != null)
                    http.Dispose();
            }
        }


        public static List<Chapter> GetLastUpdateManga(Chapter last_update)
        {
            var list = new List<Chapter>();
            try
            {
                var searchs = Search(last_update.KEYWORD, 1);
                foreach (var search in searchs)
                {
                    if (last_update.URL == "")
                    {
                        var info = GetMangaInfo(search);
                        var chap = info.CHAPTER[0];
                        chap.KEYWORD = last_update.KEYWORD;
                        GetChapter(ref chap);
                        list.Add(chap);
                        break;
                    }
                    else
                    {
                        var info = GetMangaInfo(search);
                        var chap = info.CHAPTER[0];
                        if (last_update.URL == chap.URL) break;
                        chap.KEYWORD = last_update.KEYWORD;
                        GetChapter(ref chap);
                        list.Add(chap);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateTag():" + ex.Message + ":" + ex.StackTrace);
            }
            return list;
        }
    }
}
