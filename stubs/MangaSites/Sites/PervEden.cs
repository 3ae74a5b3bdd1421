// Stands in for www.perveden.com (English directory with title search, manga pages, one page per reader view, and its images).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

namespace MangaSites
{
    public class PervEden : Site
    {
        private const int PER_PAGE = 3;

        public override string[] Hosts
        {
            get { return new string[] { "www.perveden.com" }; }
        }

        public override Reply Handle(Request req)
        {
            // Mono reads a proxy's keep-alive from Proxy-Connection: without it the closed connection is reused
            Reply reply = Answer(req);
            reply.Headers["Proxy-Connection"] = "close";
            return reply;
        }

        private static Reply Answer(Request req)
        {
            string[] p = req.Path.Trim('/').Split('/').Select(s => HttpUtility.UrlDecode(s)).ToArray();
            if (p[0] == "en-directory")
            {
                string title = req.Query["title"] ?? "";
                List<MangaEntry> all = (title == "" ? Catalogue.Manga : Catalogue.Search(title)).OrderBy(m => m.Name).ToList();
                int page;
                if (!int.TryParse(req.Query["page"], out page) || page < 1)
                {
                    page = 1;
                }
                return Directory(all, title, page);
            }
            MangaEntry manga = p.Length >= 2 && (p[0] == "en-manga" || p[0] == "mangasimg") ? Catalogue.Find(p[1]) : null;
            if (manga == null)
            {
                return Reply.NotFound();
            }
            if (p[0] == "mangasimg")
            {
                // /mangasimg/<id>/cover.jpg, /mangasimg/<id>/<number>/<page>.jpg
                if (p.Length == 3)
                {
                    return Reply.Jpeg(manga.Name);
                }
                ChapterEntry ch = p.Length == 4 ? manga.Chapters.FirstOrDefault(x => x.Number == p[2]) : null;
                int n;
                if (ch == null || !int.TryParse(p[3].Replace(".jpg", ""), out n) || n < 1 || n > ch.Pages)
                {
                    return Reply.NotFound();
                }
                return Reply.Jpeg(manga.Name + " " + ch.Number + " p" + n);
            }
            if (p.Length == 2)
            {
                return Info(manga);
            }
            ChapterEntry c = manga.Chapters.FirstOrDefault(x => x.Number == p[2]);
            int pg = 1;
            if (c == null || (p.Length > 3 && !int.TryParse(p[3], out pg)) || pg < 1 || pg > c.Pages)
            {
                return Reply.NotFound();
            }
            return Reader(manga, c, pg);
        }

        private static string Date(DateTime d)
        {
            return d.ToString("MMM d, yyyy", CultureInfo.InvariantCulture);
        }

        private static string Head(string title)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + " - Perv Eden</title>\n</head>\n<body>\n";
        }

        private static Reply Directory(List<MangaEntry> all, string title, int page)
        {
            StringBuilder sb = new StringBuilder(Head("English Manga Directory"));
            sb.Append("<div id=\"leftContent\">\n<form action=\"/en-directory/\" method=\"get\"><input type=\"text\" name=\"title\" value=\"").Append(Enc(title)).Append("\"></form>\n");
            sb.Append("<table id=\"mangaList\">\n<thead><tr><th>Manga</th><th>Status</th><th>Chapters</th><th>Last Chapter</th></tr></thead>\n<tbody>\n");
            foreach (MangaEntry m in all.Skip((page - 1) * PER_PAGE).Take(PER_PAGE))
            {
                // row ChildNodes: [1] title cell (its [0] the link), [3] status, [5] chapters, [7] last chapter
                ChapterEntry last = m.Chapters.LastOrDefault();
                sb.Append("<tr>\n<td><a href=\"/en-manga/").Append(m.Id).Append("/\" class=\"").Append(m.Status == "Completed" ? "closedManga" : "openManga").Append("\">").Append(Enc(m.Name)).Append("</a></td>\n");
                sb.Append("<td>").Append(Enc(m.Status)).Append("</td>\n");
                sb.Append("<td>").Append(m.Chapters.Count).Append("</td>\n");
                sb.Append("<td>");
                if (last != null)
                {
                    sb.Append("<a href=\"/en-manga/").Append(m.Id).Append("/").Append(last.Number).Append("/1/\">").Append(Enc(last.Number)).Append(" - ").Append(Enc(last.Title)).Append("</a> ").Append(Date(last.Date));
                }
                sb.Append("</td>\n</tr>\n");
            }
            sb.Append("</tbody>\n</table>\n<div class=\"pagination\">");
            string query = "/en-directory/?" + (title == "" ? "" : "title=" + HttpUtility.UrlEncode(title) + "&amp;") + "page=";
            if (page > 1)
            {
                sb.Append("<a href=\"").Append(query).Append(page - 1).Append("\"><span class=\"prev\">Previous</span></a> ");
            }
            sb.Append("<span class=\"current\">").Append(page).Append("</span>");
            if (all.Count > page * PER_PAGE)
            {
                sb.Append(" <a href=\"").Append(query).Append(page + 1).Append("\"><span class=\"next\">Next</span></a>");
            }
            sb.Append("</div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Info(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder(Head(m.Name));
            sb.Append("<div id=\"top\">\n<a href=\"/\">Perv Eden</a> » <a href=\"/en-directory/\">English Manga</a> » ").Append(Enc(m.Name)).Append("\n</div>\n");
            // the second div of rightContent is the details box (none for an entry without details); each part ends with <br><br>, a part without a value is left out
            sb.Append("<div id=\"rightContent\">\n<div class=\"rightBox\"><div class=\"mangaImage2\"><img src=\"http://www.perveden.com/mangasimg/").Append(m.Id).Append("/cover.jpg\" alt=\"").Append(Enc(m.Name)).Append("\"></div></div>\n");
            if (new[] { m.AltName, m.Author, m.Artist, m.Status }.Any(v => !string.IsNullOrEmpty(v)) || m.Genres.Count > 0)
            {
                sb.Append("<div class=\"rightBox\">");
                if (!string.IsNullOrEmpty(m.AltName))
                    sb.Append("<h4>Alternative name(s)</h4>").Append(Enc(m.AltName)).Append("<br><br>");
                // The rating is fixed at 4.5/5 for every entry, whereas the site shows each
                // manga's own score.
                sb.Append("<h4>Rating</h4>4.5/5<br><br>");
                sb.Append("<h4>Author</h4><a href=\"/en-directory/?author=").Append(HttpUtility.UrlEncode(m.Author)).Append("\">").Append(Enc(m.Author)).Append("</a><br><br>");
                sb.Append("<h4>Artist</h4><a href=\"/en-directory/?artist=").Append(HttpUtility.UrlEncode(m.Artist)).Append("\">").Append(Enc(m.Artist)).Append("</a><br><br>");
                sb.Append("<h4>Genres</h4>").Append(string.Join(", ", m.Genres.Select(g => "<a href=\"/en-directory/?categoriesInc=" + HttpUtility.UrlEncode(g) + "\">" + Enc(g) + "</a>"))).Append("<br><br>");
                sb.Append("<h4>Type</h4>").Append(m.Type == "Doujinshi" ? "Doujinshi" : "Japanese Manga").Append("<br><br>");
                if (!string.IsNullOrEmpty(m.Status))
                    sb.Append("<h4>Status</h4>").Append(Enc(m.Status)).Append("<br>");
                sb.Append("</div>");
            }
            sb.Append("\n</div>\n");
            sb.Append("<div id=\"leftContent\">\n<h1 class=\"manga-title\">").Append(Enc(m.Name)).Append("</h1>\n<h2>").Append(Enc(m.Description)).Append("</h2>\n");
            sb.Append("<table>\n<thead><tr><th>Chapter</th><th>Group</th><th>Contributor</th><th>Date</th></tr></thead>\n<tbody>\n");
            foreach (ChapterEntry c in m.Chapters.OrderByDescending(x => x.Date))
            {
                // row ChildNodes: [1] cell (its [1] the link), [3] group, [5] contributor, [7] date
                sb.Append("<tr>\n<td>\n<a class=\"chapterLink\" href=\"/en-manga/").Append(m.Id).Append("/").Append(c.Number).Append("/1/\"><b>").Append(Enc(c.Number)).Append("</b> - ").Append(Enc(c.Title)).Append("</a></td>\n");
                sb.Append("<td>Perv Eden</td>\n<td>pervedenteam</td>\n<td>").Append(Date(c.Date)).Append("</td>\n</tr>\n");
            }
            sb.Append("</tbody>\n</table>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Reader(MangaEntry m, ChapterEntry c, int page)
        {
            string dir = "/en-manga/" + m.Id + "/" + c.Number + "/";
            StringBuilder sb = new StringBuilder(Head(m.Name + " " + c.Number));
            // ChildNodes of top: [5] the manga link, [6] " » <number>"
            sb.Append("<div id=\"top\">\n<a href=\"/\">Perv Eden</a> » <a href=\"/en-directory/\">English Manga</a> » <a href=\"/en-manga/").Append(m.Id).Append("/\">").Append(Enc(m.Name)).Append("</a> » ").Append(Enc(c.Number)).Append("\n</div>\n");
            // a one-page chapter has no pagination
            if (c.Pages > 1)
            {
                sb.Append("<div class=\"pagination \"><a class=\"prev\" href=\"").Append(dir).Append(Math.Max(1, page - 1)).Append("/\">«</a>");
                for (int i = 1; i <= c.Pages; i++)
                {
                    sb.Append("<a href=\"").Append(dir).Append(i).Append("/\"").Append(i == page ? " class=\"selected\"" : "").Append(">").Append(i).Append("</a>");
                }
                sb.Append("<a class=\"next\" href=\"").Append(dir).Append(Math.Min(c.Pages, page + 1)).Append("/\">»</a></div>\n");
            }
            sb.Append("<div id=\"mainImgC\"><a href=\"").Append(dir).Append(Math.Min(c.Pages, page + 1)).Append("/\"><img id=\"mainImg\" src=\"http://www.perveden.com/mangasimg/").Append(m.Id).Append("/").Append(c.Number).Append("/").Append(page).Append(".jpg\" alt=\"").Append(Enc(m.Name)).Append("\"></a></div>\n");
            sb.Append("</body>\n</html>");
            return Reply.Html(sb.ToString());
        }
    }
}
