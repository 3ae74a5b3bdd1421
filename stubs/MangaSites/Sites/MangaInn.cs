// Stands in for www.mangainn.com (manga list, manga pages, one page per reader view, and its images under /mangas/).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MangaSites
{
    public class MangaInn : Site
    {
        private const string Root = "http://www.mangainn.com";

        public override string[] Hosts
        {
            get { return new string[] { "www.mangainn.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            if (path == "/MangaList")
            {
                return List();
            }
            Match m = Regex.Match(path, @"^/mangas/([a-z0-9-]+)/(?:cover|([0-9.]+)/(\d+))\.jpg$");
            if (m.Success)
            {
                MangaEntry manga = Catalogue.Find(m.Groups[1].Value);
                if (manga == null)
                {
                    return Reply.NotFound();
                }
                if (!m.Groups[2].Success)
                {
                    return Reply.Jpeg(manga.Name);
                }
                ChapterEntry c = manga.Chapters.FirstOrDefault(x => x.Number == m.Groups[2].Value);
                int page = int.Parse(m.Groups[3].Value);
                return c == null || page < 1 || page > c.Pages ? Reply.NotFound() : Reply.Jpeg(manga.Name + " " + c.Number + " p" + page);
            }
            m = Regex.Match(path, @"^/manga/([a-z0-9-]+)$");
            if (m.Success && Catalogue.Find(m.Groups[1].Value) != null)
            {
                return Info(Catalogue.Find(m.Groups[1].Value));
            }
            // /manga/chapter/<id>-chapter-<number>[/page_<n>]
            m = Regex.Match(path, @"^/manga/chapter/([a-z0-9-]+)-chapter-([0-9.]+)(?:/page_(\d+))?$");
            MangaEntry entry = m.Success ? Catalogue.Find(m.Groups[1].Value) : null;
            ChapterEntry chapter = entry == null ? null : entry.Chapters.FirstOrDefault(x => x.Number == m.Groups[2].Value);
            int pg = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 1;
            if (chapter == null || pg < 1 || pg > chapter.Pages)
            {
                return Reply.NotFound();
            }
            return Reader(entry, chapter, pg);
        }

        private static string MangaUrl(MangaEntry m)
        {
            return Root + "/manga/" + m.Id;
        }

        private static string ChapterUrl(MangaEntry m, ChapterEntry c)
        {
            return Root + "/manga/chapter/" + m.Id + "-chapter-" + c.Number;
        }

        private static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + " - MangaInn</title>\n</head>\n<body>\n"
                + "<div id=\"header\"><a href=\"" + Root + "/\">MangaInn</a> <a href=\"" + Root + "/MangaList\">Manga List</a></div>\n" + body + "\n</body>\n</html>\n";
        }

        private static Reply List()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"mangalist\">\n<ul>\n");
            foreach (MangaEntry m in Catalogue.Manga.OrderBy(x => x.Name))
            {
                sb.Append("<li class=\"mangalistItems\"><a href=\"" + MangaUrl(m) + "\">" + Enc(m.Name) + "</a></li>\n");
            }
            sb.Append("</ul>\n</div>");
            return Reply.Html(Page("Manga List", sb.ToString()));
        }

        private static Reply Info(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder();
            // div children of content: 1 title, 2 cover and details, 3 summary, 4 heading, 5 the chapters
            sb.Append("<div class=\"content\">\n");
            sb.Append("<div><table class=\"headLBL\"><tr><td class=\"m\">" + Enc(m.Name) + "</td></tr></table></div>\n");
            sb.Append("<div class=\"divThickBorder\">\n<table>\n<tr>\n<td><img src=\"" + Root + "/mangas/" + m.Id + "/cover.jpg\" alt=\"" + Enc(m.Name) + "\" /></td>\n<td>\n<table class=\"MOWTable\">\n");
            // cells in pairs: 2 alternative name, 6 status, 8 author, 10 artist, 12 genres, 14 type
            string[][] rows = new string[][]
            {
                new string[] { "Alternative Name:", Enc(m.AltName) },
                new string[] { "Year of Release:", m.Chapters[0].Date.Year.ToString() },
                new string[] { "Status:", Enc(m.Status) },
                new string[] { "Author:", Enc(m.Author) },
                new string[] { "Artist:", Enc(m.Artist) },
                new string[] { "Genres:", string.Join(", ", m.Genres.Select(Enc)) },
                new string[] { "Type:", Enc(m.Type) },
            };
            foreach (string[] row in rows)
            {
                sb.Append("<tr><td class=\"RedHeadLabel\">" + row[0] + "</td><td>" + row[1] + "</td></tr>\n");
            }
            sb.Append("</table>\n</td>\n</tr>\n</table>\n</div>\n");
            // ChildNodes of the summary's parent: [1] the label, [3] br, [4] the text
            sb.Append("<div>\n<span class=\"RedHeadLabel\">Summary:</span>\n<br />\n" + Enc(m.Description) + "\n</div>\n");
            sb.Append("<div><span class=\"RedHeadLabel\">Chapters</span></div>\n");
            // row ChildNodes: [0] cell > span > link, [1] the date
            sb.Append("<div>\n<table>\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<tr><td><span class=\"BlackLabel\"><a href=\"" + ChapterUrl(m, c) + "\">" + Enc("Chapter " + c.Number + ": " + c.Title) + "</a></span></td><td>"
                    + c.Date.ToString("dd MMM yyyy", CultureInfo.InvariantCulture) + "</td></tr>\n");
            }
            sb.Append("</table>\n</div>\n</div>");
            return Reply.Html(Page(m.Name, sb.ToString()));
        }

        private static Reply Reader(MangaEntry m, ChapterEntry c, int page)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"content\">\n<h1><a href=\"" + MangaUrl(m) + "\">" + Enc(m.Name) + "</a></h1>\n");
            sb.Append("<select id=\"chapters\" onchange=\"window.location=this.value;\">\n");
            foreach (ChapterEntry x in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<option value=\"" + ChapterUrl(m, x) + "\"" + (x == c ? " selected=\"selected\"" : "") + ">" + Enc(m.Name + " " + x.Number + ": " + x.Title) + "</option>\n");
            }
            sb.Append("</select>\n");
            // a one-page chapter has no page list
            if (c.Pages > 1)
            {
                sb.Append("<select id=\"cmbpages\" onchange=\"window.location=this.value;\">\n");
                for (int i = 1; i <= c.Pages; i++)
                {
                    sb.Append("<option value=\"" + ChapterUrl(m, c) + "/page_" + i + "\"" + (i == page ? " selected=\"selected\"" : "") + ">" + i + "</option>\n");
                }
                sb.Append("</select>\n");
            }
            string next = page < c.Pages ? ChapterUrl(m, c) + "/page_" + (page + 1) : MangaUrl(m);
            sb.Append("<div id=\"divImage\"><a href=\"" + next + "\"><img id=\"imgPage\" src=\"" + Root + "/mangas/" + m.Id + "/" + c.Number + "/" + page + ".jpg\" alt=\"" + Enc(m.Name + " " + c.Number) + "\" /></a></div>\n</div>");
            return Reply.Html(Page(m.Name + " " + c.Number + " - Page " + page, sb.ToString()));
        }
    }
}
