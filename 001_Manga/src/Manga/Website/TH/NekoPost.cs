/*
 * Scrapes a second Thai manga site into the same MangaInfo, Search and Chapter objects, mixing
 * HtmlAgilityPack queries on full pages with ajax endpoints that return HTML fragments. Detect
 * treats a site URL ending in digits as a chapter and any other as a project page. GetMangaList
 * and Search read the project-directory endpoint, and GetMangaInfo scrapes a project page's
 * metadata and chapter links. GetChapter pulls ids and paths out of inline script text by plain
 * string search, then calls two ajax endpoints for the chapter label and the image file names.
 * GetUpdateManga and the GetLastUpdate methods feed chapter URLs to GetChapter until a known
 * chapter URL is met; the latter recurse through further listing pages up to
 * Common.Option.UPDATE_LEVEL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Manga.Common;
using Manga.Objects;


namespace Manga.Website.TH
{
    public class NekoPost
    {
        public static String WEBSITE_NAME = "NekoPost"; //Fix
        public static String WEBSITE_URL = "http://www.nekopost.net"; //Fix
        public static WEB.GROUP_TYPE GROUP = WEB.GROUP_TYPE.MANGA; //Fix
        public static WEB.LANGUAGE_TYPE LANGUAGE = WEB.LANGUAGE_TYPE.THAI; //Fix
        public static String DESCRIPTION = "HQ"; //Fix
        public static Boolean LIMITED = false; //Fix

        public static WEB GetWEB()
        {
            return new WEB(WEBSITE_NAME, WEBSITE_URL, GROUP, LANGUAGE, DESCRIPTION, LIMITED);
        }

        public static String DETECT_KEY = "www.nekopost.net/"; //Fix
        public static String DETECT_KEY_INFO = ""; //Fix
        public static object Detect(string url)
        {
            // Any URL on the host is claimed. Only trailing digits decide between chapter and
            // project: a path ending in "/44" becomes a Chapter, while a path with no number, or
            // with a slash after the number, becomes a Search.
            if (url.Contains(DETECT_KEY))
            {
                //www.nekopost.net/manga/PowerInverseSyndrome/44 => Chapter
                System.Text.RegularExpressions.Regex r1 = new System.Text.RegularExpressions.Regex(@"(\d+)$",
                    System.Text.RegularExpressions.RegexOptions.Compiled |
                    System.Text.RegularExpressions.RegexOptions.CultureInvariant);
                System.Text.RegularExpressions.Match m1 = r1.Match(url);
                if (m1.Success)
                {
                    return new Chapter(WEBSITE_NAME, url);
                }
                return new Search(WEBSITE_NAME, url, url, Objects.Search.SEARCH_TYPE.MANGA);
            }
            return null;
        }

        /// <summary>
        /// Search replaces [KEYWORD] with the URL-encoded term. MANGA_LIST_URL is the same endpoint
        /// with that slot already filled.
        /// </summary>
        public static String URL_SEARCH = "http://www.nekopost.net/ajax/ajax_project_dir/[KEYWORD]/1"; //Fix
        public static String MANGA_LIST_URL = "http://www.nekopost.net/ajax/ajax_project_dir/All/1"; //Fix
        public static List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> MANGA_LIST = new List<MangaInfo>();
            try
            {
                // Unlike Search, there is no empty-response check here; an empty page simply
                // yields no matching items.
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(MANGA_LIST_URL));
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);
                HtmlAgilityPack.HtmlNodeCollection nodes_manga = doc.DocumentNode.SelectNodes("//li[@class='bgeven']");
                if (nodes_manga != null)
                    foreach (HtmlAgilityPack.HtmlNode node_manga in nodes_manga)
                    {
                        MangaInfo mangaInfo = new MangaInfo();
                        mangaInfo.WEBSITE = NekoPost.WEBSITE_NAME;
                        // Fields are read by fixed child positions: the third child of each bgeven
                        // item holds, at indexes 0, 2 and 4, the name link, the type and the
                        // chapter count. Whitespace text nodes count as children in ChildNodes, so
                        // any markup change shifts these indexes. An index out of range throws and
                        // ends the list through the catch.
                        mangaInfo.NAME = HttpUtility.HtmlDecode(node_manga.ChildNodes[2].ChildNodes[0].InnerText).Trim();

                        mangaInfo.TOTAL_CHAPTER = node_manga.ChildNodes[2].ChildNodes[4].InnerText.Trim();
                        // The href is relative, so the site root and a slash are put in front of
                        // it.
                        mangaInfo.URL = WEBSITE_URL + "/" + node_manga.ChildNodes[2].ChildNodes[0].Attributes["href"].Value;
                        mangaInfo.TYPE = node_manga.ChildNodes[2].ChildNodes[2].InnerText.Trim();
                        // Novel entries are skipped after their fields have been read, so only
                        // other types reach the list.
                        if (mangaInfo.TYPE == "Novel")
                        {
                            continue;
                        }
                        // Only items with exactly five children get a description from the fifth;
                        // all others keep the default.
                        if (node_manga.ChildNodes.Count == 5)
                        {
                            mangaInfo.DESCRIPTION = HttpUtility.HtmlDecode(node_manga.ChildNodes[4].InnerText);
                        }
                        MANGA_LIST.Add(mangaInfo);
                    }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaList():" + ex.Message + ":" + ex.StackTrace);
            }
            return MANGA_LIST;
        }

        public static List<Search> Search(string keyword)
        {
            List<Search> SEARCH_LIST = new List<Search>();
            try
            {
                string url = URL_SEARCH.Replace("[KEYWORD]", HttpUtility.UrlEncode(keyword));
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                if (html == "") return SEARCH_LIST;

                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);
                // Every b element in the response is taken as a result whose parent is the link. A
                // b without an href-bearing parent throws and stops collecting, keeping the
                // earlier results.
                HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//b");
                if (nodes != null)
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        string _url = WEBSITE_URL + "/" + node.ParentNode.Attributes["href"].Value;
                        string _name = HttpUtility.HtmlDecode(node.InnerText);
                        SEARCH_LIST.Add(new Search(WEBSITE_NAME, _name, _url));
                    }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Search():" + ex.Message + ":" + ex.StackTrace);
            }
            return SEARCH_LIST;
        }


        public static MangaInfo GetMangaInfo(Search search)
        {
            MangaInfo info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;
            info.NAME = search.NAME;
            info.URL = search.URL;

            try
            {
                string search_url = search.URL;
                // The project page is fetched once. Each metadata lookup below may be missing
                // without harm, but the chapter list may not.
                string html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(search_url));
                HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                doc.LoadHtml(html);

                HtmlAgilityPack.HtmlNode info_node = doc.DocumentNode.SelectSingleNode("//div[@class='project_desc']//img");
                if (info_node != null)
                {
                    info.IMG_URL = info_node.Attributes["src"].Value;
                }

                info_node = doc.DocumentNode.SelectSingleNode("//div[@class='project_desc']//em");
                if (info_node != null)
                {
                    info.NAME = HttpUtility.HtmlDecode(info_node.InnerText).Replace("Favorite", "").Trim();
                }

                // idx counts table cells from 1 in document order. Cells 3, 5 and 14 are read as
                // author, artist and description, so the mapping depends on the table's exact
                // layout.
                int idx = 0;
                HtmlAgilityPack.HtmlNodeCollection info_table = doc.DocumentNode.SelectNodes("//div[@class='project_desc']//table//td");
                if (info_table != null)
                foreach (HtmlAgilityPack.HtmlNode info_nl in info_table)
                {
                    idx++;
                    if (idx == 3) //作者
                    {
                        info.AUTHOR = HttpUtility.HtmlDecode(info_nl.InnerText);
                    }
                    if (idx == 5) //画师
                    {
                        info.ARTIST = HttpUtility.HtmlDecode(info_nl.InnerText);
                    }
                    if (idx == 14) //简介
                    {
                        info.DESCRIPTION = HttpUtility.HtmlDecode(info_nl.InnerText).Replace("Describe", "").Trim();
                    }

                }
                // The second pre inside the block holds the genres. Its label is removed, but the
                // text is not trimmed.
                info_node = doc.DocumentNode.SelectSingleNode("//div[@class='project_desc']//pre[position()=2]");
                if (info_node != null)
                {
                    info.GENRES = HttpUtility.HtmlDecode(info_node.InnerText).Replace("Category :", "");
                }

                // A missing chapter list is null and makes foreach throw. This method rethrows
                // after logging, so callers such as GetUpdateManga see the failure.
                HtmlAgilityPack.HtmlNodeCollection chapters = doc.DocumentNode.SelectNodes("//div[@id='chapter_list']//a");
                foreach (HtmlAgilityPack.HtmlNode node in chapters)
                {
                    Chapter _chap = new Chapter();
                    // The title is taken from the grandparent's text with "Read" removed, not from
                    // the link text itself.
                    _chap.TITLE = HttpUtility.HtmlDecode(node.ParentNode.ParentNode.InnerText.Replace("Read", ""));
                    // Unlike the directory links, this href is stored exactly as given, with no
                    // site root added.
                    _chap.URL = node.Attributes["href"].Value;
                    _chap.LANGUAGE = "TH";
                    _chap.GROUP = WEBSITE_NAME;
                    _chap.CONTRIBUTOR = WEBSITE_NAME;
                    _chap.DATE = "";
                    _chap.WEBSITE = WEBSITE_NAME;
                    info.CHAPTER.Add(_chap);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetMangaInfo():" + ex.Message + ":" + ex.StackTrace);
                throw;
            }
            return info;
        }

        public static void GetChapter(ref Chapter chap)
        {
            try
            {
                string chaptUrl = chap.URL;//Ex:http://www.nekopost.net/manga/BLOOD/57
                string mangaHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(chaptUrl));

                string title, chapTitle;

                //Key:<script type="text/javascript">var pid="63071a20effe26";var cid="53952a8ec1f183.80983632";var cname="01";var page_server="fs003";var page_dir="nekopost_bak/project_list/"; var page_gid="53952a8ec1f183.80983632";var page_drm="0";</script>

                string html = mangaHtml;


                //Get _PID
                //var pid="63071a20effe26";
                string _PID = "";
                // Each value is cut from just after its start marker up to the next
                // quote-semicolon, so 'var pid="abc";' yields abc. If a start marker is missing,
                // start is -1 and the next IndexOf or Substring throws, which the catch records in
                // ERR_MSG.
                int start = html.IndexOf(MANGAID_REGION_START);
                int finish = html.IndexOf(MANGAID_REGION_END, start);
                _PID = html.Substring(start + MANGAID_REGION_START.Length, finish - start - MANGAID_REGION_START.Length);

                //Get _CID
                //var cid="53952a8ec1f183.80983632";
                string _CID = "";
                start = html.IndexOf(CHAPTERID_REGION_START);
                finish = html.IndexOf(CHAPTERID_REGION_END, start);
                _CID = html.Substring(start + CHAPTERID_REGION_START.Length, finish - start - CHAPTERID_REGION_START.Length);

                //Get _PAGESERVER
                //var page_server="fs003";
                string _PAGESERVER = "";
                // This marker has no "var " prefix, so it matches page_server=" anywhere in the
                // page.
                start = html.IndexOf(PAGE_SERVER_REGION_START);
                finish = html.IndexOf(PAGE_SERVER_REGION_END, start);
                _PAGESERVER = html.Substring(start + PAGE_SERVER_REGION_START.Length, finish - start - PAGE_SERVER_REGION_START.Length);

                //Get _PAGEDIR
                //var page_dir="nekopost_bak/project_list/";
                string _PAGEDIR = "";
                start = html.IndexOf(PAGE_DIR_REGION_START);
                finish = html.IndexOf(PAGE_DIR_REGION_END, start);
                _PAGEDIR = html.Substring(start + PAGE_DIR_REGION_START.Length, finish - start - PAGE_DIR_REGION_START.Length);

                string _MANGANAME = "";
                string _ALIASNAME = "";
                string _ALIASTITLE = "";
                string _ALIASCHAPTER = "";

                // The last URL segment is the chapter number (a URL ending in "/57" gives 57). It
                // also selects the matching option below.
                start = chaptUrl.LastIndexOf('/');
                _ALIASCHAPTER = chaptUrl.Substring(start + 1);

                HtmlAgilityPack.HtmlDocument conv = new HtmlAgilityPack.HtmlDocument();
                conv.LoadHtml(mangaHtml);
                HtmlAgilityPack.HtmlNode rootN = conv.DocumentNode.SelectSingleNode("//title");


                title = rootN.InnerText;
                // The page title up to the first '|' is taken as the manga name.
                _MANGANAME = title.Split(new char[] { '|' })[0].Trim();
                // The chapter-data response lists chapters as option elements. The one whose value
                // equals the chapter number supplies the label, read from the node after it; if
                // there is no match, rootN is null and the lookup throws.
                string chapterDataUrl = "http://www.nekopost.net/project/ajaxChapterData/" + _PID + "/0";
                mangaHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(chapterDataUrl));
                conv.LoadHtml(mangaHtml);
                rootN = conv.DocumentNode.SelectSingleNode("//option[@value='" + _ALIASCHAPTER + "']");
                chapTitle = rootN.NextSibling.InnerText;
                start = chapTitle.IndexOf("- ");
                // Text after the first "- " becomes the alias title, so "Ch.5 - Title" gives
                // "Title"; without "- " the alias title is empty.
                _ALIASTITLE = start == -1 ? "" : chapTitle.Substring(start + 2);

                //CHAP NAME
                chap.NAME = Utils.FormatChapterName(_MANGANAME, _ALIASNAME, _ALIASCHAPTER, _ALIASTITLE);
                // Falls back to the listing title if FormatChapterName returns nothing.
                if (chap.NAME == "") chap.NAME = chap.TITLE;

                if (_MANGANAME != "") chap.TITLE = HttpUtility.HtmlDecode(_MANGANAME);

                //IMG
                string pageDataUrl = "http://www.nekopost.net/project/ajaxPageData/" + _CID + "/" + _PAGESERVER;
                // Image URLs are built rather than scraped: a fixed image host, then page_dir, pid
                // and cid, then each option's alt file name. For example, dir "d/", pid "p", cid
                // "c" and alt "01.jpg" give the host followed by "d/p/c/01.jpg". _PAGESERVER is
                // used only in the page-data request.
                string pathImage = "http://fs2.nekopost.net/" + _PAGEDIR + _PID + "/" + _CID + "/";
                mangaHtml = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(pageDataUrl));
                conv.LoadHtml(mangaHtml);
                var rootNodes = conv.DocumentNode.SelectNodes("//option");//<option alt="01.jpg" value="2">Ch.1-P.0{ 1/102 }</option>

                // Each option adds one image, in response order. No options means a null
                // collection, and the catch then clears the list.
                foreach (var nn in rootNodes)
                {
                    String name = nn.Attributes["alt"].Value;
                    string jpg = pathImage + name;
                    chap.IMG_LIST.Add(jpg);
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
        /// The start markers include the opening quote and the end markers the closing
        /// quote-semicolon, so the extracted values contain neither.
        /// </summary>
        private static String MANGAID_REGION_START = "var pid=\"";
        private static String MANGAID_REGION_END = "\";";
        private static String CHAPTERID_REGION_START = "var cid=\"";
        private static String CHAPTERID_REGION_END = "\";";
        private static String PAGE_SERVER_REGION_START = "page_server=\"";
        private static String PAGE_SERVER_REGION_END = "\";";
        private static String PAGE_DIR_REGION_START = "var page_dir=\"";//page_dir="nekopost_bak/project_list/";
        private static String PAGE_DIR_REGION_END = "\";";

        /// <summary>
        /// The *_URL values are the first listing pages for the update scans below. The *_NEXT URLs
        /// take a page number in place of [NEXT].
        /// </summary>
        public static String WEBSITE_UPDATE_MANGA = "NekoPostM";
        public static String WEBSITE_UPDATE_DOUJIN = "NekoPostD";
        public static String WEBSITE_UPDATE_MANGA_URL = "http://www.nekopost.net/project/manga";
        public static String WEBSITE_UPDATE_MANGA_URL_NEXT = "http://www.nekopost.net/ajax/ajax_project_list_more/[NEXT]/m";
        public static String WEBSITE_UPDATE_DOUJIN_URL = "http://www.nekopost.net/project/doujin";
        public static String WEBSITE_UPDATE_DOUJIN_URL_NEXT = "http://www.nekopost.net/ajax/ajax_project_list_more/[NEXT]/d";


        public static void GetUpdateManga(ref MangaInfo info)
        {
            try
            {
                // CHAPTER is reset first. Because GetMangaInfo rethrows, a failed project fetch
                // lands in this catch and leaves CHAPTER empty.
                info.CHAPTER = new List<Chapter>();
                Search search = new Search(info.WEBSITE, info.NAME, info.URL);
                MangaInfo nfo = GetMangaInfo(search);
                foreach (Chapter ch in nfo.CHAPTER)
                {
                    Chapter aChap = ch;
                    // Stops at the stored last chapter, so only chapters listed before it are
                    // fetched. If it is never found, all listed chapters are downloaded.
                    if (aChap.URL == info.URL_LAST_CHAPTER)
                    {
                        break;
                    }
                    GetChapter(ref aChap);
                    info.CHAPTER.Add(aChap);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Starts the manga update scan at the full listing page, as level 1.
        /// </summary>
        public static List<Chapter> GetLastUpdateManga(Chapter old_chap)
        {
            return GetLastUpdateManga(old_chap, WEBSITE_UPDATE_MANGA_URL, 1);
        }

        /// <summary>
        /// ref_num is both the recursion level and the page number passed to the next request:
        /// level 1 parses the full page, and deeper levels parse ajax fragments. Chapters are
        /// gathered until a built chapter URL equals old_chap.URL, and the list so far is then
        /// returned without going deeper.
        /// </summary>
        public static List<Chapter> GetLastUpdateManga(Chapter old_chap, String url, Int32 ref_num)
        {
            List<Chapter> CHAPTER_LIST = new List<Chapter>();
            try
            {
                String html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                // Only the first level returns early on an empty response. A deeper level wraps it
                // in a body, finds no nodes, throws in foreach, and the catch returns an empty
                // list.
                if (html == "" && ref_num == 1) return CHAPTER_LIST;
                if (ref_num == 1)
                {
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(html);
                    HtmlAgilityPack.HtmlNodeCollection nodes = null;
                    nodes = doc.DocumentNode.SelectNodes("//ul[@id='project_list']//li//div[@class='pull-left']");
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        // On the full page, the link is the second child of the pull-left div, and
                        // a trailing slash is added for the chapter number.
                        String url_manga = WEBSITE_URL + "/" + node.ChildNodes[1].Attributes["href"].Value + "/";

                        //Mix node to array (avoid "'HtmlAgilityPack.HtmlNode' does not contain a definition for 'Descendants'")
                        Chilkat.HtmlToXml xWriter = new Chilkat.HtmlToXml();
                        // Chilkat turns the div's HTML into XML so that System.Xml XPath can pick
                        // out every text element starting with "Ch."; the component is unlocked
                        // with a value from Common.Option.
                        xWriter.UnlockComponent(Common.Option.CHILKAT_SERIAL_HTML2XML);
                        xWriter.Html = node.OuterHtml;
                        string xStr = xWriter.ToXml();
                        System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                        xDoc.LoadXml(xStr);
                        var nodelst = xDoc.SelectNodes("//text[starts-with(normalize-space(.),'Ch.')]");

                        //Read text in node
                        foreach (System.Xml.XmlNode xNode in nodelst)
                        {
                            // Each label is cut down to its number: "Ch." is removed and the text
                            // before the first '-' is kept, so "Ch.12-Title" gives 12. With no
                            // '-', IndexOf returns -1 and Substring throws.
                            String ncname = xNode.InnerText.Trim().Replace("Ch.", "");
                            Int32 nci = ncname.IndexOf('-');
                            String url_chap = url_manga + ncname.Substring(0, nci);
                            // Meeting the known chapter ends the whole scan, because this returns
                            // before any recursion into later pages.
                            if (old_chap.URL == url_chap) return CHAPTER_LIST;
                            Chapter _chap = new Chapter(WEBSITE_NAME, url_chap);
                            GetChapter(ref _chap);
                            CHAPTER_LIST.Add(_chap);
                        }
                    }
                }
                else
                {
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    // Fragments are wrapped in a body so the body-anchored XPath can match them.
                    // Only li items with a non-empty class attribute are read.
                    doc.LoadHtml("<body>" + html + "</body>");
                    HtmlAgilityPack.HtmlNodeCollection nodes = null;
                    nodes = doc.DocumentNode.SelectNodes("//body//li[@class!='']//div[@class='pull-left']");
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        // In fragments the link is the first child and the label is the third,
                        // read through OuterHtml before the same "Ch."/'-' cut.
                        String url_manga = WEBSITE_URL + "/" + node.ChildNodes[0].Attributes["href"].Value + "/";
                        String ncname = node.ChildNodes[2].OuterHtml.Trim().Replace("Ch.", "");
                        Int32 nci = ncname.IndexOf('-');
                        String url_chap = url_manga + ncname.Substring(0, nci);
                        if (old_chap.URL == url_chap) return CHAPTER_LIST;
                        Chapter _chap = new Chapter(WEBSITE_NAME, url_chap);
                        GetChapter(ref _chap);
                        CHAPTER_LIST.Add(_chap);
                    }
                }

                // With no known chapter (an empty URL), only the first page is scanned.
                if (old_chap.URL == "")
                {
                    return CHAPTER_LIST;
                }

                //Next
                if (ref_num > Common.Option.UPDATE_LEVEL)
                {
                    return CHAPTER_LIST;
                }
                // The next request asks for ajax page ref_num at level ref_num+1, and recursion
                // stops once ref_num exceeds UPDATE_LEVEL. With UPDATE_LEVEL 2, levels 1 to 3 are
                // fetched: the full page, then ajax pages 1 and 2. Results are appended after this
                // page's chapters.
                CHAPTER_LIST.AddRange(GetLastUpdateManga(old_chap, WEBSITE_UPDATE_MANGA_URL_NEXT.Replace("[NEXT]", ref_num.ToString()), ref_num + 1));
            }
            catch (Exception ex)
            {
                // A failure at a deeper level is caught inside that call, so upper levels keep
                // their chapters. A failure partway through this page returns what was gathered
                // before it.
                Console.WriteLine("GetLastUpdateManga():" + ex.Message + ":" + ex.StackTrace);
            }
            return CHAPTER_LIST;
        }
        /// <summary>
        /// Runs the same scan as GetLastUpdateManga over the doujin listing, starting at level 1.
        /// </summary>
        public static List<Chapter> GetLastUpdateDoujin(Chapter old_chap)
        {
            return GetLastUpdateDoujin(old_chap, WEBSITE_UPDATE_DOUJIN_URL, 1);
        }
        public static List<Chapter> GetLastUpdateDoujin(Chapter old_chap, String url, Int32 ref_num)
        {
            List<Chapter> CHAPTER_LIST = new List<Chapter>();
            try
            {
                String html = Utils.HttpQuickGetStr(HttpUtility.UrlPathEncode(url));
                if (html == "" && ref_num == 1) return CHAPTER_LIST;
                if (ref_num == 1)
                {
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml(html);
                    HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//ul[@id='project_list']//li//div[@class='pull-left']");
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        String url_manga = WEBSITE_URL + "/" + node.ChildNodes[1].Attributes["href"].Value + "/";
                        // Unlike the manga scan, the first level reads one label per item directly
                        // from the fifth child, with no XML conversion, so each item yields at
                        // most one chapter.
                        String ncname = node.ChildNodes[4].OuterHtml.Trim().Replace("Ch.", "");
                        Int32 nci = ncname.IndexOf('-');
                        String url_chap = url_manga + ncname.Substring(0, nci);
                        if (old_chap.URL == url_chap) return CHAPTER_LIST;
                        Chapter _chap = new Chapter(WEBSITE_NAME, url_chap);
                        GetChapter(ref _chap);
                        CHAPTER_LIST.Add(_chap);
                    }
                }
                else
                {
                    HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
                    doc.LoadHtml("<body>" + html + "</body>");
                    HtmlAgilityPack.HtmlNodeCollection nodes = doc.DocumentNode.SelectNodes("//body//li[@class!='']//div[@class='pull-left']");
                    foreach (HtmlAgilityPack.HtmlNode node in nodes)
                    {
                        String url_manga = WEBSITE_URL + "/" + node.ChildNodes[0].Attributes["href"].Value + "/";
                        String ncname = node.ChildNodes[2].OuterHtml.Trim().Replace("Ch.", "");
                        Int32 nci = ncname.IndexOf('-');
                        String url_chap = url_manga + ncname.Substring(0, nci);
                        if (old_chap.URL == url_chap) return CHAPTER_LIST;
                        Chapter _chap = new Chapter(WEBSITE_NAME, url_chap);
                        GetChapter(ref _chap);
                        CHAPTER_LIST.Add(_chap);
                    }
                }

                // As in the manga scan, an empty known URL limits the scan to the first page.
                if (old_chap.URL == "")
                {
                    return CHAPTER_LIST;
                }

                //Next
                if (ref_num > Common.Option.UPDATE_LEVEL)
                {
                    return CHAPTER_LIST;
                }
                // Recurses through the doujin NEXT URL with the same UPDATE_LEVEL cut-off and the
                // same order of results.
                CHAPTER_LIST.AddRange(GetLastUpdateDoujin(old_chap, WEBSITE_UPDATE_DOUJIN_URL_NEXT.Replace("[NEXT]", ref_num.ToString()), ref_num + 1));
            }
            catch (Exception ex)
            {
                Console.WriteLine("GetLastUpdateDoujin():" + ex.Message + ":" + ex.StackTrace);
            }
            return CHAPTER_LIST;
        }
    }
}
