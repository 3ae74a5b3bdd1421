// Stands in for mangafox.me (directory, manga page, reader pages) and its image host a.mfcdn.net.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MangaSites
{
    public class MangaFox : Site
    {
        private const string Root = "http://mangafox.me";
        private const string Img = "http://a.mfcdn.net";

        public override string[] Hosts
        {
            get { return new string[] { "mangafox.me", "a.mfcdn.net" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            Match m;
            if (req.Host == "a.mfcdn.net")
            {
                m = Regex.Match(path, @"^/store/manga/(\d+)/(?:(cover)|([^/]+)-([0-9.]+)/compressed/[a-z0-9_]+_(\d+))\.jpg$");
                if (!m.Success)
                {
                    return Reply.NotFound();
                }
                int mi = int.Parse(m.Groups[1].Value) - 1000;
                if (mi < 0 || mi >= Catalogue.Manga.Count)
                {
                    return Reply.NotFound();
                }
                MangaEntry manga = Catalogue.Manga[mi];
                if (m.Groups[2].Success)
                {
                    return Reply.Jpeg(manga.Name);
                }
                ChapterEntry c = manga.Chapters.FirstOrDefault(x => Ch(x) == "c" + m.Groups[4].Value);
                int page = int.Parse(m.Groups[5].Value);
                if (c == null || page < 1 || page > c.Pages)
                {
                    return Reply.NotFound();
                }
                return Reply.Jpeg(manga.Name + " " + c.Number + " p" + page);
            }
            if (path == "/manga/" || path == "/manga" || path == "/directory/")
            {
                return Directory();
            }
            m = Regex.Match(path, @"^/manga/([a-z0-9_]+)/?$");
            if (m.Success && Find(m.Groups[1].Value) != null)
            {
                return MangaPage(Find(m.Groups[1].Value));
            }
            m = Regex.Match(path, @"^/manga/([a-z0-9_]+)/(?:(v[^/]+)/)?(c[0-9.]+)/(?:(\d+)\.html)?$");
            if (m.Success && Find(m.Groups[1].Value) != null)
            {
                MangaEntry manga = Find(m.Groups[1].Value);
                int ci = manga.Chapters.FindIndex(x => Ch(x) == m.Groups[3].Value && (!m.Groups[2].Success || Vol(x) == m.Groups[2].Value));
                int page = m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 1;
                if (ci < 0 || page < 1 || page > manga.Chapters[ci].Pages)
                {
                    return Reply.NotFound();
                }
                return ReadPage(manga, ci, page);
            }
            return Reply.NotFound();
        }

        private static MangaEntry Find(string slug)
        {
            return Catalogue.Find(slug.Replace('_', '-'));
        }

        private static string Slug(MangaEntry manga)
        {
            return manga.Id.Replace('-', '_');
        }

        private static string Vol(ChapterEntry c)
        {
            return c.Volume > 0 ? "v" + c.Volume.ToString("00") : "vTBD";
        }

        private static string Ch(ChapterEntry c)
        {
            string[] n = c.Number.Split('.');
            return "c" + n[0].PadLeft(3, '0') + (n.Length > 1 ? "." + n[1] : "");
        }

        private static string MangaUrl(MangaEntry manga)
        {
            return Root + "/manga/" + Slug(manga) + "/";
        }

        private static string ChapterUrl(MangaEntry manga, ChapterEntry c)
        {
            return MangaUrl(manga) + Vol(c) + "/" + Ch(c) + "/";
        }

        private static string DateText(DateTime date)
        {
            return date.ToString("MMM d, yyyy", CultureInfo.InvariantCulture);
        }

        private static Reply Page(string title, string body)
        {
            return Reply.Html("<!DOCTYPE html>\n<html>\n<head>\n<title>" + Enc(title) + "</title>\n</head>\n<body>\n"
                + "<div id=\"header\"><a href=\"" + Root + "/\" id=\"logo\">Manga Fox</a></div>\n" + body + "\n</body>\n</html>\n");
        }

        private static Reply Directory()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"manga_list\">\n");
            foreach (IGrouping<char, MangaEntry> letter in Catalogue.Manga.OrderBy(x => x.Name).GroupBy(x => char.ToUpper(x.Name[0])))
            {
                sb.Append("<div class=\"left\">\n<h3><a name=\"" + letter.Key + "\"></a>" + letter.Key + "</h3>\n<ul class=\"series_preview\">\n");
                foreach (MangaEntry manga in letter)
                {
                    sb.Append("<li><a href=\"" + MangaUrl(manga) + "\" rel=\"" + (1000 + Catalogue.Manga.IndexOf(manga)) + "\" class=\"series_preview manga_"
                        + (manga.Status == "Completed" ? "close" : "open") + "\">" + Enc(manga.Name) + "</a></li>\n");
                }
                sb.Append("</ul>\n</div>\n");
            }
            sb.Append("</div>");
            return Page("Manga Directory - Manga Fox", sb.ToString());
        }

        private static Reply MangaPage(MangaEntry manga)
        {
            int mid = 1000 + Catalogue.Manga.IndexOf(manga);
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"title\">\n<h1>" + Enc(manga.Name) + "</h1>\n<h3>" + Enc(manga.AltName) + "</h3>\n");
            sb.Append("<table>\n<tr>\n<th>Released:</th>\n<th>Author(s):</th>\n<th>Artist(s):</th>\n<th>Genre(s):</th>\n</tr>\n<tr>\n");
            sb.Append("<td><a href=\"" + Root + "/directory/?released\">" + manga.Chapters[0].Date.Year + "</a></td>\n");
            sb.Append("<td><a href=\"" + Root + "/search/author/" + Enc(manga.Author) + "/\">" + Enc(manga.Author) + "</a></td>\n");
            sb.Append("<td><a href=\"" + Root + "/search/artist/" + Enc(manga.Artist) + "/\">" + Enc(manga.Artist) + "</a></td>\n");
            sb.Append("<td>" + string.Join(", ", manga.Genres.Select(g => "<a href=\"" + Root + "/directory/" + Enc(g.ToLower()) + "/\">" + Enc(g) + "</a>")) + "</td>\n");
            sb.Append("</tr>\n</table>\n");
            sb.Append("<p class=\"summary\">" + Enc(manga.Description) + "</p>\n</div>\n");
            sb.Append("<div id=\"series_info\">\n<div class=\"cover\">\n<img width=\"200\" src=\"" + Img + "/store/manga/" + mid + "/cover.jpg\" alt=\"\" />\n</div>\n");
            sb.Append("<div class=\"data\">\n<h5>Status:</h5>\n<span>" + Enc(manga.Status) + "</span>\n</div>\n</div>\n");
            sb.Append("<div id=\"chapters\">\n");
            foreach (IGrouping<int, int> vol in Enumerable.Range(0, manga.Chapters.Count).Reverse().GroupBy(i => manga.Chapters[i].Volume))
            {
                sb.Append("<div class=\"slide\">\n<h3 class=\"volume\">" + (vol.Key > 0 ? "Volume " + vol.Key.ToString("00") : "Volume TBD") + "</h3>\n</div>\n");
                sb.Append("<ul class=\"chlist\">\n");
                foreach (int ci in vol)
                {
                    ChapterEntry c = manga.Chapters[ci];
                    sb.Append("<li>\n<div>\n<span class=\"date\">" + DateText(c.Date) + "</span>\n<h3>\n");
                    sb.Append("<a href=\"" + ChapterUrl(manga, c) + "1.html\" title=\"" + Enc(manga.Name + " " + c.Number) + "\" class=\"tips\">" + Enc(manga.Name + " " + c.Number) + "</a>\n");
                    sb.Append("<span class=\"title nowrap\">" + Enc(c.Title) + "</span>\n</h3>\n</div>\n</li>\n");
                }
                sb.Append("</ul>\n");
            }
            sb.Append("</div>");
            return Page(manga.Name + " Manga - Read " + manga.Name + " Manga Online for Free at Manga Fox", sb.ToString());
        }

        private static Reply ReadPage(MangaEntry manga, int ci, int page)
        {
            ChapterEntry c = manga.Chapters[ci];
            int mid = 1000 + Catalogue.Manga.IndexOf(manga);
            string url = ChapterUrl(manga, c);
            StringBuilder select = new StringBuilder();
            select.Append("<select onchange=\"change_page(this)\" class=\"m\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                select.Append("<option value=\"" + i + "\"" + (i == page ? " selected=\"selected\"" : "") + ">" + i + "</option>\n");
            }
            select.Append("<option value=\"0\">Comments</option>\n</select>");
            if (c.Pages == 1)
            {
                select.Clear(); // a one-page chapter has no page list
            }
            string next = page < c.Pages ? url + (page + 1) + ".html"
                : ci + 1 < manga.Chapters.Count ? ChapterUrl(manga, manga.Chapters[ci + 1]) + "1.html" : MangaUrl(manga);
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"series\">\n<strong><a href=\"" + MangaUrl(manga) + "\">" + Enc(manga.Name) + " Manga</a></strong>\n");
            sb.Append("<h1>" + Enc(manga.Name + " " + c.Number) + "</h1>\n</div>\n");
            sb.Append("<div id=\"top_center_bar\">\n<form id=\"top_bar\" action=\"\">\n" + select + " of " + c.Pages + "\n</form>\n</div>\n");
            sb.Append("<div class=\"read_img\">\n<a href=\"" + next + "\" onclick=\"return next_page();\"><img src=\"" + Img + "/store/manga/" + mid + "/"
                + Vol(c).Substring(1) + "-" + Ch(c).Substring(1) + "/compressed/" + Slug(manga) + "_" + page.ToString("000")
                + ".jpg\" width=\"800\" id=\"image\" alt=\"" + Enc(manga.Name + " " + c.Number + " Page " + page) + "\" /></a>\n</div>\n");
            sb.Append("<div id=\"bottom_center_bar\">\n<form id=\"bottom_bar\" action=\"\">\n" + select + " of " + c.Pages + "\n</form>\n</div>");
            return Page(manga.Name + " " + c.Number + " - Page " + page, sb.ToString());
        }
    }
}
