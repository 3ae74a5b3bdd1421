/*
 * Website plug-in that reads pages with regular expressions: Links turns anchors of a given class
 * into Search results and Field reads the text of a paragraph of a given class. GetMangaList and
 * Search build on Links, GetMangaInfo combines Field and Links to fill a MangaInfo with its
 * chapters, and GetChapter fills a chapter's title, name and page images. Detect tells from a URL
 * alone whether it points to a manga or to one of its chapters.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using MangaPluginLib;
using MangaPluginLib.Objects;

namespace MangaPluginExample.Website
{
    public class MangaShelf : Template
    {
        public static string URL = "http://www.mangashelf.example";

        public MangaShelf() : base("MangaShelf", URL, "MANGA", "ENG", "Example plug-in website")
        {
        }

        private List<Search> Links(string html, string css, MangaPluginLib.Objects.Search.SEARCH_TYPE type)
        {
            List<Search> list = new List<Search>();
            // Only anchors written exactly as a class attribute followed by href, with plain text
            // inside, match; the text is HTML-decoded, the href kept as written. For example, an
            // anchor of class manga with href /m/x and text "A &amp; B" gives name "A & B" and URL
            // "/m/x".
            foreach (Match m in Regex.Matches(html, "<a class=\"" + css + "\" href=\"([^\"]+)\">([^<]+)</a>"))
            {
                list.Add(new Search(WEBSITE_NAME, HttpUtility.HtmlDecode(m.Groups[2].Value), m.Groups[1].Value, type));
            }
            return list;
        }

        private static string Field(string html, string css)
        {
            // A missing paragraph does not throw: the group of a failed Match is empty, so the
            // field becomes an empty string.
            Match m = Regex.Match(html, "<p class=\"" + css + "\">([^<]*)</p>");
            return HttpUtility.HtmlDecode(m.Groups[1].Value);
        }

        public override object Detect(string url)
        {
            // The site URL plus /manga/name is a manga and plus /manga/name/chapter is a chapter;
            // deeper paths or a trailing slash give null. For example URL + "/manga/abc/12" sets
            // group 1 to "/12" and returns a Chapter.
            Match m = Regex.Match(url, "^" + Regex.Escape(URL) + "/manga/[^/]+(/[^/]+)?$");
            if (!m.Success)
            {
                return null;
            }
            if (m.Groups[1].Success)
            {
                return new Chapter(WEBSITE_NAME, url);
            }
            // The URL also serves as the name, since no page is read here.
            return new Search(WEBSITE_NAME, url, url, MangaPluginLib.Objects.Search.SEARCH_TYPE.MANGA);
        }

        public override List<MangaInfo> GetMangaList()
        {
            List<MangaInfo> list = new List<MangaInfo>();
            foreach (Search s in Links(Utils.HttpWebRequest(URL + "/list"), "manga", MangaPluginLib.Objects.Search.SEARCH_TYPE.MANGA))
            {
                MangaInfo info = new MangaInfo();
                info.WEBSITE = WEBSITE_NAME;
                info.NAME = s.NAME;
                info.URL = s.URL;
                list.Add(info);
            }
            return list;
        }

        public override List<Search> Search(string keyword)
        {
            // The keyword is URL-encoded so spaces and & cannot break the query; "a b" becomes
            // "a+b".
            return Links(Utils.HttpWebRequest(URL + "/search?q=" + HttpUtility.UrlEncode(keyword)), "manga", MangaPluginLib.Objects.Search.SEARCH_TYPE.MANGA);
        }

        public override MangaInfo GetMangaInfo(Search search)
        {
            string html = Utils.HttpWebRequest(search.URL);
            MangaInfo info = new MangaInfo();
            info.WEBSITE = WEBSITE_NAME;
            info.URL = search.URL;
            info.NAME = Field(html, "name");
            info.ALT_NAME = Field(html, "alt");
            info.AUTHOR = Field(html, "author");
            info.ARTIST = Field(html, "artist");
            info.GENRES = Field(html, "genres");
            info.STATUS = Field(html, "status");
            info.TYPE = Field(html, "type");
            info.DESCRIPTION = Field(html, "description");
            // IMG_URL is empty when no cover image tag matches.
            info.IMG_URL = Regex.Match(html, "<img class=\"cover\" src=\"([^\"]+)\"").Groups[1].Value;
            foreach (Search s in Links(html, "chapter", MangaPluginLib.Objects.Search.SEARCH_TYPE.CHAPTER))
            {
                // Chapters get only URL, name and title from the link text here; their pages are
                // filled by GetChapter.
                Chapter chap = new Chapter(WEBSITE_NAME, s.URL);
                chap.NAME = s.NAME;
                chap.TITLE = s.NAME;
                info.CHAPTER.Add(chap);
            }
            // The chapter count is stored as text, for example "3" for three chapter links.
            info.TOTAL_CHAPTER = info.CHAPTER.Count.ToString();
            return info;
        }

        public override void GetChapter(ref Chapter chap)
        {
            string html = Utils.HttpWebRequest(chap.URL);
            chap.TITLE = Field(html, "title");
            chap.NAME = Utils.FormatChapterName(chap.TITLE, "", Field(html, "number"), "");
            // IMG_LIST is cleared first, so reading the same chapter again does not double its
            // pages; pages keep the order of their img tags in the page.
            chap.IMG_LIST.Clear();
            foreach (Match m in Regex.Matches(html, "<img class=\"page\" src=\"([^\"]+)\""))
            {
                chap.IMG_LIST.Add(m.Groups[1].Value);
            }
        }
    }
}
