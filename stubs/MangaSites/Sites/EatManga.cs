// Stands in for eatmanga.com (the Manga-Scan list, manga pages, one page per reader view, and its images under /mangas/).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MangaSites
{
    public class EatManga : Site
    {
        private const string Root = "http://eatmanga.com";

        public override string[] Hosts
        {
            get { return new string[] { "eatmanga.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            if (path == "/Manga-Scan/")
            {
                return List();
            }
            // /mangas/<Name>/cover.jpg, /mangas/<Name>/<Name>-<number>/<page>.jpg
            Match m = Regex.Match(path, @"^/mangas/([A-Za-z0-9-]+)/(?:cover|([A-Za-z0-9-]+)-([0-9.]+)/(\d+))\.jpg$");
            if (m.Success)
            {
                MangaEntry manga = Find(m.Groups[1].Value);
                if (manga == null || (m.Groups[2].Success && m.Groups[2].Value != Slug(manga)))
                {
                    return Reply.NotFound();
                }
                if (!m.Groups[2].Success)
                {
                    return Reply.Jpeg(manga.Name);
                }
                ChapterEntry c = manga.Chapters.FirstOrDefault(x => x.Number == m.Groups[3].Value);
                int page = int.Parse(m.Groups[4].Value);
                return c == null || page < 1 || page > c.Pages ? Reply.NotFound() : Reply.Jpeg(manga.Name + " " + c.Number + " p" + page);
            }
            // /Manga-Scan/<Name>/ the manga, /Manga-Scan/<Name>/<Name>-<number>/[page-<n>] the reader
            m = Regex.Match(path, @"^/Manga-Scan/([A-Za-z0-9-]+)/(?:([A-Za-z0-9-]+)-([0-9.]+)/(?:page-(\d+))?)?$");
            MangaEntry entry = m.Success ? Find(m.Groups[1].Value) : null;
            if (entry == null)
            {
                return Reply.NotFound();
            }
            if (!m.Groups[2].Success)
            {
                return Info(entry);
            }
            ChapterEntry chapter = m.Groups[2].Value == Slug(entry) ? entry.Chapters.FirstOrDefault(x => x.Number == m.Groups[3].Value) : null;
            int pg = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 1;
            if (chapter == null || pg < 1 || pg > chapter.Pages)
            {
                return Reply.NotFound();
            }
            return Reader(entry, chapter, pg);
        }

        // the site names its folders after the manga's name: "Love Hina" is "Love-Hina"
        private static string Slug(MangaEntry m)
        {
            return Regex.Replace(m.Name, "[^A-Za-z0-9]+", "-").Trim('-');
        }

        private static MangaEntry Find(string slug)
        {
            return Catalogue.Manga.FirstOrDefault(x => Slug(x) == slug);
        }

        private static string MangaPath(MangaEntry m)
        {
            return "/Manga-Scan/" + Slug(m) + "/";
        }

        private static string ChapterPath(MangaEntry m, ChapterEntry c)
        {
            return MangaPath(m) + Slug(m) + "-" + c.Number + "/";
        }

        private static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + " - EatManga</title>\n</head>\n<body>\n"
                + "<div id=\"header\"><a href=\"/\">EatManga</a> <a href=\"/Manga-Scan/\">Manga List</a></div>\n" + body + "\n</body>\n</html>\n";
        }

        private static Reply List()
        {
            StringBuilder sb = new StringBuilder();
            // a row's cells: [0] the cover link, [1] the name link, [2] the chapter count; the heading row has one cell
            sb.Append("<table id=\"updates\">\n<tr><th colspan=\"3\">Manga List</th></tr>\n");
            foreach (MangaEntry m in Catalogue.Manga.OrderBy(x => x.Name))
            {
                sb.Append("<tr><td><a href=\"" + MangaPath(m) + "\"><img src=\"/mangas/" + Slug(m) + "/cover.jpg\" alt=\"\" /></a></td><td><a href=\"" + MangaPath(m) + "\">"
                    + Enc(m.Name) + "</a></td><td><span>" + m.Chapters.Count + " chapters</span></td></tr>\n");
            }
            sb.Append("</table>");
            return Reply.Html(Page("Manga List", sb.ToString()));
        }

        private static Reply Info(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1>" + Enc(m.Name) + "</h1>\n<div id=\"info\"><img src=\"/mangas/" + Slug(m) + "/cover.jpg\" alt=\"" + Enc(m.Name) + "\" />\n");
            sb.Append("<p>Author: " + Enc(m.Author) + "</p>\n<p>Status: " + Enc(m.Status) + "</p>\n<p>" + Enc(m.Description) + "</p>\n</div>\n");
            // every link into /Manga-Scan in the table is a chapter, newest first
            sb.Append("<table id=\"updates\">\n<tr><th>Chapter</th><th>Date</th></tr>\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<tr><td><a href=\"" + ChapterPath(m, c) + "\">" + Enc(m.Name + " " + c.Number) + "</a></td><td>" + c.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "</td></tr>\n");
            }
            sb.Append("</table>");
            return Reply.Html(Page(m.Name, sb.ToString()));
        }

        private static string PageSelect(MangaEntry m, ChapterEntry c, int page)
        {
            if (c.Pages == 1)
            {
                return ""; // a one-page chapter has no page list
            }
            StringBuilder sb = new StringBuilder("<select id=\"pages\" onchange=\"window.location=this.value;\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<option value=\"" + ChapterPath(m, c) + "page-" + i + "\"" + (i == page ? " selected=\"selected\"" : "") + ">" + i + "</option>\n");
            }
            return sb.Append("</select>\n").ToString();
        }

        private static Reply Reader(MangaEntry m, ChapterEntry c, int page)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"nav\"><a href=\"" + MangaPath(m) + "\">" + Enc(m.Name) + "</a>\n" + PageSelect(m, c, page) + "</div>\n");
            // the picture's folder is <Name>-<number>: the scraper reads the chapter's name from it
            string next = page < c.Pages ? ChapterPath(m, c) + "page-" + (page + 1) : MangaPath(m);
            sb.Append("<div id=\"main\"><a href=\"" + next + "\"><img id=\"eatmanga_image\" src=\"" + Root + "/mangas/" + Slug(m) + "/" + Slug(m) + "-" + c.Number + "/" + page.ToString("000")
                + ".jpg\" alt=\"" + Enc(m.Name + " " + c.Number + " - Page " + page) + "\" /></a></div>\n");
            sb.Append("<div class=\"nav\">\n" + PageSelect(m, c, page) + "</div>");
            return Reply.Html(Page(m.Name + " " + c.Number + " - Page " + page, sb.ToString()));
        }
    }
}
