// Stands in for www.mangareader.net (alphabetical list, manga page, reader pages) and its image hosts.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MangaSites
{
    public class MangaReader : Site
    {
        private const string Root = "http://www.mangareader.net";

        public override string[] Hosts
        {
            get { return new string[] { "www.mangareader.net", "i1.mangareader.net", "s1.mangareader.net" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            Match m;
            if (req.Host == "s1.mangareader.net")
            {
                m = Regex.Match(path, @"^/cover/([a-z0-9-]+)/[a-z0-9-]+-l0\.jpg$");
                return m.Success && Catalogue.Find(m.Groups[1].Value) != null ? Reply.Jpeg(Catalogue.Find(m.Groups[1].Value).Name) : Reply.NotFound();
            }
            if (req.Host == "i1.mangareader.net")
            {
                m = Regex.Match(path, @"^/([a-z0-9-]+)/([0-9.]+)/[a-z0-9-]+-(\d+)\.jpg$");
                if (m.Success && Catalogue.Find(m.Groups[1].Value) != null)
                {
                    MangaEntry manga = Catalogue.Find(m.Groups[1].Value);
                    ChapterEntry c = manga.Chapters.FirstOrDefault(x => x.Number == m.Groups[2].Value);
                    int page = int.Parse(m.Groups[3].Value) - PageBase(manga, c);
                    if (c != null && page >= 1 && page <= c.Pages)
                    {
                        return Reply.Jpeg(manga.Name + " " + c.Number + " p" + page);
                    }
                }
                return Reply.NotFound();
            }
            if (path == "/alphabetical")
            {
                return Alphabetical();
            }
            m = Regex.Match(path, @"^/(?:\d+/)?([a-z0-9-]+)(?:\.html)?$");
            if (m.Success && Catalogue.Find(m.Groups[1].Value) != null)
            {
                return MangaPage(Catalogue.Find(m.Groups[1].Value));
            }
            m = Regex.Match(path, @"^/([a-z0-9-]+)/([0-9.]+)(?:/(\d+))?$");
            if (m.Success && Catalogue.Find(m.Groups[1].Value) != null)
            {
                MangaEntry manga = Catalogue.Find(m.Groups[1].Value);
                int ci = manga.Chapters.FindIndex(x => x.Number == m.Groups[2].Value);
                int page = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 1;
                if (ci < 0 || page < 1 || page > Math.Max(1, manga.Chapters[ci].Pages))
                {
                    return Reply.NotFound();
                }
                return ReadPage(manga, ci, page);
            }
            return Reply.NotFound();
        }

        // image numbers run on through the manga, as the site's file names do
        private static int PageBase(MangaEntry manga, ChapterEntry c)
        {
            return 1000 * (1 + Catalogue.Manga.IndexOf(manga)) + 10 * manga.Chapters.IndexOf(c);
        }

        private static string MangaUrl(MangaEntry manga)
        {
            return "/" + (100 + Catalogue.Manga.IndexOf(manga)) + "/" + manga.Id + ".html";
        }

        private static string ChapterUrl(MangaEntry manga, ChapterEntry c)
        {
            return "/" + manga.Id + "/" + c.Number;
        }

        private static Reply Page(string title, string body)
        {
            return Reply.Html("<!DOCTYPE html>\n<html>\n<head>\n<title>" + Enc(title) + "</title>\n</head>\n<body>\n"
                + "<div id=\"topchapter\"><a href=\"/\">Manga Reader</a></div>\n" + body + "\n</body>\n</html>\n");
        }

        private static Reply Alphabetical()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"content_bloc2\">\n");
            foreach (IGrouping<char, MangaEntry> letter in Catalogue.Manga.OrderBy(x => x.Name).GroupBy(x => char.ToUpper(x.Name[0])))
            {
                sb.Append("<div class=\"series_col\">\n<div class=\"series_alpha\">\n<h2><span name=\"" + letter.Key + "\">" + letter.Key + "</span></h2>\n<ul class=\"series_alpha\">\n");
                foreach (MangaEntry manga in letter)
                {
                    sb.Append("<li><a href=\"" + MangaUrl(manga) + "\">" + Enc(manga.Name) + "</a>"
                        + (manga.Status == "Completed" ? "<span class=\"mangacompleted\">[Completed]</span>" : "") + "</li>\n");
                }
                sb.Append("</ul>\n</div>\n</div>\n");
            }
            sb.Append("</div>");
            return Page("Manga List - Alphabetical Order", sb.ToString());
        }

        private static Reply MangaPage(MangaEntry manga)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"mangaimg\"><img src=\"http://s1.mangareader.net/cover/" + manga.Id + "/" + manga.Id + "-l0.jpg\" alt=\"" + Enc(manga.Name) + "\" /></div>\n");
            sb.Append("<div id=\"mangaproperties\">\n<table>\n");
            string[][] rows = new string[][]
            {
                new string[] { "Name:", "<h2 class=\"aname\">" + Enc(manga.Name) + "</h2>" },
                new string[] { "Alternate Name:", Enc(manga.AltName) },
                new string[] { "Year of Release:", manga.Chapters[0].Date.Year.ToString() },
                new string[] { "Status:", Enc(manga.Status) },
                new string[] { "Author:", Enc(manga.Author) },
                new string[] { "Artist:", Enc(manga.Artist) },
                new string[] { "Reading Direction:", "Right to Left" },
                new string[] { "Genre:", string.Join(" ", manga.Genres.Select(g => "<a href=\"/popular/" + Enc(g.ToLower()) + "\"><span class=\"genretags\">" + Enc(g) + "</span></a>")) },
            };
            foreach (string[] row in rows)
            {
                sb.Append("<tr>\n<td class=\"propertytitle\">" + row[0] + "</td>\n<td>" + row[1] + "</td>\n</tr>\n");
            }
            sb.Append("</table>\n</div>\n");
            sb.Append("<div id=\"readmangasum\">\n<h2>Read " + Enc(manga.Name) + " Manga Online</h2>\n<p>" + Enc(manga.Description) + "</p>\n</div>\n");
            sb.Append("<div id=\"chapterlist\">\n<table id=\"listing\">\n<tr class=\"table_head\">\n<th class=\"leftgap\">Chapter Name</th>\n<th>Date Added</th>\n</tr>\n");
            foreach (ChapterEntry c in manga.Chapters)
            {
                sb.Append("<tr>\n<td>\n<div class=\"chico_manga\"></div>\n<a href=\"" + ChapterUrl(manga, c) + "\">" + Enc(manga.Name + " " + c.Number) + "</a> : " + Enc(c.Title) + "</td>\n");
                sb.Append("<td>" + c.Date.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture) + "</td>\n</tr>\n");
            }
            sb.Append("</table>\n</div>");
            return Page(manga.Name + " Manga - Read " + manga.Name + " Manga Online for Free", sb.ToString());
        }

        private static Reply ReadPage(MangaEntry manga, int ci, int page)
        {
            ChapterEntry c = manga.Chapters[ci];
            string url = ChapterUrl(manga, c);
            string next = page < c.Pages ? url + "/" + (page + 1)
                : ci + 1 < manga.Chapters.Count ? ChapterUrl(manga, manga.Chapters[ci + 1]) : MangaUrl(manga);
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"mangainfo\">\n<div id=\"mangainfo_son\">\n<h1>" + Enc(manga.Name + " " + c.Number) + "</h1>\n");
            sb.Append("<h2 class=\"c2\"><a href=\"" + MangaUrl(manga) + "\">" + Enc(manga.Name) + " Manga</a></h2>\n</div>\n");
            sb.Append("<div id=\"mangainfo_bas\">\n<div id=\"selectpage\">\n<select id=\"pageMenu\" name=\"pageMenu\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<option value=\"" + url + (i > 1 ? "/" + i : "") + "\"" + (i == page ? " selected=\"selected\"" : "") + ">" + i + "</option>\n");
            }
            sb.Append("</select> of " + c.Pages + "\n</div>\n</div>\n</div>\n");
            // a chapter taken down (no pages) shows a notice in place of the picture
            sb.Append(c.Pages == 0 ? "<div id=\"imgholder\">\n<p>This chapter has been taken down.</p>\n</div>" : "<div id=\"imgholder\">\n<a href=\"" + next + "\"><img id=\"img\" width=\"800\" height=\"1200\" src=\"http://i1.mangareader.net/" + manga.Id + "/" + c.Number + "/"
                + manga.Id + "-" + (PageBase(manga, c) + page) + ".jpg\" alt=\"" + Enc(manga.Name + " " + c.Number + " - Page " + page) + "\" name=\"img\" /></a>\n</div>");
            return Page(manga.Name + " " + c.Number + " - Read " + manga.Name + " Chapter " + c.Number + " Online - Page " + page, sb.ToString());
        }
    }
}
