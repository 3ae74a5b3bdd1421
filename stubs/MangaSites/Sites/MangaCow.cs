// Stands in for mngacow.com (a WordPress manga site: manga list, manga pages, one page per reader view, and its images under /wp-content/manga/).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MangaSites
{
    public class MangaCow : Site
    {
        private const string Root = "http://mngacow.com/";

        public override string[] Hosts
        {
            get { return new string[] { "mngacow.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            if (path == "/manga-list/")
            {
                return List();
            }
            Match m = Regex.Match(path, @"^/wp-content/manga/([a-z0-9-]+)/(?:cover|([0-9.]+)/(\d+))\.jpg$");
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
            // /<id>/ the manga, /<id>/<number>/ and /<id>/<number>/<page>/ the reader
            m = Regex.Match(path, @"^/([a-z0-9-]+)/(?:([0-9.]+)/(?:(\d+)/)?)?$");
            MangaEntry entry = m.Success ? Catalogue.Find(m.Groups[1].Value) : null;
            if (entry == null)
            {
                return Reply.NotFound();
            }
            if (!m.Groups[2].Success)
            {
                return Info(entry);
            }
            ChapterEntry chapter = entry.Chapters.FirstOrDefault(x => x.Number == m.Groups[2].Value);
            int pg = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 1;
            if (chapter == null || pg < 1 || pg > Math.Max(1, chapter.Pages))
            {
                return Reply.NotFound();
            }
            return Reader(entry, chapter, pg);
        }

        private static string MangaUrl(MangaEntry m)
        {
            return Root + m.Id + "/";
        }

        private static string ChapterUrl(MangaEntry m, ChapterEntry c)
        {
            return Root + m.Id + "/" + c.Number + "/";
        }

        private static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + " | Manga Cow</title>\n</head>\n<body>\n"
                + "<div id=\"hdr\"><a href=\"" + Root + "\">Manga Cow</a> <a href=\"" + Root + "manga-list/\">Manga List</a></div>\n" + body + "\n</body>\n</html>\n";
        }

        private static Reply List()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"wpm_pag mng_lst tbn\">\n");
            foreach (MangaEntry m in Catalogue.Manga.OrderBy(x => x.Name))
            {
                // the one link of each det is the manga
                sb.Append("<div class=\"nde\">\n<div class=\"cvr\"><a href=\"" + MangaUrl(m) + "\"><img src=\"" + Root + "wp-content/manga/" + m.Id + "/cover.jpg\" alt=\"" + Enc(m.Name) + "\" /></a></div>\n");
                sb.Append("<div class=\"det\"><a href=\"" + MangaUrl(m) + "\">" + Enc(m.Name) + "</a><span class=\"cnt\">" + m.Chapters.Count + " chapters</span></div>\n</div>\n");
            }
            sb.Append("</div>");
            return Reply.Html(Page("Manga List", sb.ToString()));
        }

        private static Reply Info(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1 class=\"ttl\">" + Enc(m.Name) + "</h1>\n");
            sb.Append("<div class=\"mng_ifo\">\n<div class=\"cvr_ara\"><img src=\"" + Root + "wp-content/manga/" + m.Id + "/cover.jpg\" alt=\"" + Enc(m.Name) + "\" /></div>\n");
            // paragraphs: 1 summary, 2 author, 3 artist, 4 category, 7 status; a manga whose summary is not written yet has no details block
            if (m.Description != "")
            {
                sb.Append("<div class=\"det\">\n<p>" + Enc(m.Description) + "</p>\n");
                sb.Append("<p><b>Author:</b> " + Enc(m.Author) + "</p>\n");
                sb.Append("<p><b>Artist:</b> " + Enc(m.Artist) + "</p>\n");
                sb.Append("<p><b>Category:</b> " + string.Join(", ", m.Genres.Select(Enc)) + "</p>\n");
                sb.Append("<p><b>Alternative Name:</b> " + Enc(m.AltName) + "</p>\n");
                sb.Append("<p><b>Type:</b> " + Enc(m.Type) + "</p>\n");
                sb.Append("<p><b>Status:</b> " + Enc(m.Status) + "</p>\n</div>\n");
            }
            sb.Append("</div>\n");
            sb.Append("<ul class=\"lst\">\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                // link ChildNodes: [1] the number, [3] the date
                sb.Append("<li><a href=\"" + ChapterUrl(m, c) + "\" title=\"" + Enc(m.Name + " " + c.Number + " - " + c.Title) + "\" class=\"lst\">\n");
                sb.Append("<b class=\"val\">Chapter " + Enc(c.Number) + "</b>\n<b class=\"dte\">" + c.Date.ToString("MMM d, yyyy", CultureInfo.InvariantCulture) + "</b>\n</a></li>\n");
            }
            sb.Append("</ul>");
            return Reply.Html(Page(m.Name, sb.ToString()));
        }

        private static string PageSelect(MangaEntry m, ChapterEntry c, int page)
        {
            StringBuilder sb = new StringBuilder("<select class=\"cbo_wpm_pag\" onchange=\"window.location=this.value;\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<option value=\"" + ChapterUrl(m, c) + i + "/\"" + (i == page ? " selected=\"selected\"" : "") + ">" + i + "</option>\n");
            }
            return sb.Append("</select>\n").ToString();
        }

        private static Reply Reader(MangaEntry m, ChapterEntry c, int page)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1 class=\"ttl\"><a href=\"" + MangaUrl(m) + "\">" + Enc(m.Name) + "</a></h1>\n");
            sb.Append("<div class=\"wpm_nav\">\n<select class=\"cbo_wpm_chp\" onchange=\"window.location=this.value;\">\n");
            foreach (ChapterEntry x in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<option value=\"" + ChapterUrl(m, x) + "\"" + (x == c ? " selected=\"selected\"" : "") + ">" + Enc(x.Number + " - " + x.Title) + "</option>\n");
            }
            sb.Append("</select>\n");
            // the page list is shown above and below the picture
            sb.Append(PageSelect(m, c, page) + "</div>\n");
            string next = page < c.Pages ? ChapterUrl(m, c) + (page + 1) + "/" : MangaUrl(m);
            // a chapter taken down (no pages) shows a notice in place of the picture
            sb.Append(c.Pages == 0 ? "<div class=\"prw\"><p>This chapter has been taken down.</p></div>\n" : "<div class=\"prw\"><a href=\"" + next + "\"><img src=\"" + Root + "wp-content/manga/" + m.Id + "/" + c.Number + "/" + page + ".jpg\" alt=\"" + Enc(m.Name + " " + c.Number + " - Page " + page) + "\" /></a></div>\n");
            sb.Append("<div class=\"wpm_nav\">\n" + PageSelect(m, c, page) + "</div>");
            return Reply.Html(Page(m.Name + " " + c.Number + " - Page " + page, sb.ToString()));
        }
    }
}
