// Stands in for www.tenmanga.com (home page with every book, book pages, one page per reader view) and its image host img.tenmanga.com.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MangaSites
{
    public class TenManga : Site
    {
        private const string Root = "http://www.tenmanga.com";
        private const string Img = "http://img.tenmanga.com";

        public override string[] Hosts
        {
            get { return new string[] { "www.tenmanga.com", "img.tenmanga.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            Match m;
            if (req.Host == "img.tenmanga.com")
            {
                // /cover/<id>.jpg, /comics/<id>/<number>/<page>.jpg
                m = Regex.Match(path, @"^/(?:cover/([a-z0-9-]+)|comics/([a-z0-9-]+)/([0-9.]+)/(\d+))\.jpg$");
                MangaEntry manga = !m.Success ? null : Catalogue.Find(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
                if (manga == null)
                {
                    return Reply.NotFound();
                }
                if (m.Groups[1].Success)
                {
                    return Reply.Jpeg(manga.Name);
                }
                ChapterEntry c = manga.Chapters.FirstOrDefault(x => x.Number == m.Groups[3].Value);
                int page = int.Parse(m.Groups[4].Value);
                return c == null || page < 1 || page > c.Pages ? Reply.NotFound() : Reply.Jpeg(manga.Name + " " + c.Number + " p" + page);
            }
            if (path == "/")
            {
                return Home();
            }
            m = Regex.Match(path, @"^/book/([a-z0-9-]+)\.html$");
            if (m.Success && Catalogue.Find(m.Groups[1].Value) != null)
            {
                return Book(Catalogue.Find(m.Groups[1].Value));
            }
            // /chapter/<id>/<number>/ and its pages /chapter/<id>/<number>-<page>.html
            m = Regex.Match(path, @"^/chapter/([a-z0-9-]+)/([0-9.]+)(?:/|-(\d+)\.html)$");
            MangaEntry entry = m.Success ? Catalogue.Find(m.Groups[1].Value) : null;
            ChapterEntry chapter = entry == null ? null : entry.Chapters.FirstOrDefault(x => x.Number == m.Groups[2].Value);
            int pg = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 1;
            if (chapter == null || pg < 1 || pg > chapter.Pages)
            {
                return Reply.NotFound();
            }
            return Reader(entry, chapter, pg);
        }

        private static string BookUrl(MangaEntry m)
        {
            return Root + "/book/" + m.Id + ".html";
        }

        private static string ChapterPath(MangaEntry m, ChapterEntry c)
        {
            return "/chapter/" + m.Id + "/" + c.Number;
        }

        private static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + " - TenManga</title>\n</head>\n<body>\n"
                + "<div class=\"header\"><a href=\"" + Root + "/\">TenManga</a></div>\n" + body + "\n</body>\n</html>\n";
        }

        private static Reply Home()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"main_center\">\n<h2>Latest Releases</h2>\n<ul class=\"book_list\">\n");
            // Every book in the catalogue is listed, ordered by name rather than by release date,
            // whereas the site's latest releases list only recent updates, newest first.
            foreach (MangaEntry m in Catalogue.Manga.OrderBy(x => x.Name))
            {
                ChapterEntry last = m.Chapters.Last();
                sb.Append("<li><a href=\"" + BookUrl(m) + "\">" + Enc(m.Name) + "</a> <a href=\"" + Root + ChapterPath(m, last) + "/\">" + Enc(m.Name + " " + last.Number) + "</a></li>\n");
            }
            sb.Append("</ul>\n</div>");
            return Reply.Html(Page("Read Manga Online", sb.ToString()));
        }

        private static Reply Book(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"left_top_tab\"><a href=\"" + Root + "/\">Home</a> &gt; <a href=\"" + BookUrl(m) + "\">" + Enc(m.Name) + "</a></div>\n");
            // cells: [0] the cover (its ChildNodes[1] the link holding the picture), [3] categories, [4] author, [5] status
            sb.Append("<div class=\"cmtList\">\n<table>\n<tr>\n<td rowspan=\"5\">\n<a href=\"" + BookUrl(m) + "\"><img src=\"" + Img + "/cover/" + m.Id + ".jpg\" alt=\"" + Enc(m.Name) + "\" /></a>\n</td>\n");
            sb.Append("<td><h1>" + Enc(m.Name) + "</h1></td>\n</tr>\n");
            sb.Append("<tr><td>Alternative: " + Enc(m.AltName) + "</td></tr>\n");
            sb.Append("<tr><td>Categories: " + string.Join(", ", m.Genres.Select(g => "<a href=\"" + Root + "/category/" + Enc(g.Replace(' ', '_')) + ".html\">" + Enc(g) + "</a>")) + "</td></tr>\n");
            sb.Append("<tr><td>Author: <a href=\"" + Root + "/author/" + Enc(m.Author.Replace(' ', '_')) + ".html\">" + Enc(m.Author) + "</a></td></tr>\n");
            sb.Append("<tr><td>Status: " + Enc(m.Status) + "</td></tr>\n</table>\n</div>\n");
            sb.Append("<div class=\"manga_intro\"><b>Summary</b>: " + Enc(m.Description) + "</div>\n");
            // row ChildNodes: [1] the name (its first child the link), [3] views, [5] the date
            sb.Append("<div class=\"chapter_list\">\n<table>\n<tr>\n<td>Chapter Name</td>\n<td>Views</td>\n<td>Date</td>\n</tr>\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                // The view count is worked out from the page count (a 20-page chapter shows 1000 +
                // 37 * 20 = 1740), whereas the site shows real view counts.
                sb.Append("<tr>\n<td><a href=\"" + ChapterPath(m, c) + "/\">" + Enc(m.Name + " " + c.Number) + "</a></td>\n<td>" + (1000 + 37 * c.Pages) + "</td>\n<td>"
                    + c.Date.ToString("MMM d, yyyy", CultureInfo.InvariantCulture) + "</td>\n</tr>\n");
            }
            sb.Append("</table>\n</div>");
            return Reply.Html(Page(m.Name, sb.ToString()));
        }

        private static string PageSelect(MangaEntry m, ChapterEntry c, int page)
        {
            if (c.Pages == 1)
            {
                return ""; // a one-page chapter has no page list
            }
            StringBuilder sb = new StringBuilder("<select id=\"page\" onchange=\"window.location=this.value;\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<option value=\"" + Root + ChapterPath(m, c) + "-" + i + ".html\"" + (i == page ? " selected=\"selected\"" : "") + ">" + i + "</option>\n");
            }
            return sb.Append("</select>\n").ToString();
        }

        private static Reply Reader(MangaEntry m, ChapterEntry c, int page)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"read_top\">\n<select id=\"chapter\" onchange=\"window.location=this.value;\">\n");
            foreach (ChapterEntry x in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<option value=\"" + Root + ChapterPath(m, x) + "/\"" + (x == c ? " selected=\"selected\"" : "") + ">" + Enc(m.Name + " " + x.Number) + "</option>\n");
            }
            // the page list is shown above and below the picture
            sb.Append("</select>\n" + PageSelect(m, c, page) + "</div>\n");
            string next = page < c.Pages ? Root + ChapterPath(m, c) + "-" + (page + 1) + ".html" : BookUrl(m);
            sb.Append("<div class=\"read_img\"><a href=\"" + next + "\"><img id=\"comicpic\" src=\"" + Img + "/comics/" + m.Id + "/" + c.Number + "/" + page + ".jpg\" alt=\"" + Enc(m.Name + " " + c.Number) + "\" /></a></div>\n");
            sb.Append("<div class=\"read_bottom\">\n" + PageSelect(m, c, page) + "</div>");
            return Reply.Html(Page(m.Name + " " + c.Number + " - Page " + page, sb.ToString()));
        }
    }
}
