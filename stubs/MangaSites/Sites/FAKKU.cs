// Stands in for www.fakku.net (manga and doujinshi: newest lists, search, content pages, readers) and its image host cdn.fakku.net.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace MangaSites
{
    public class FAKKU : Site
    {
        private const int PER_PAGE = 3;

        public override string[] Hosts
        {
            get { return new string[] { "www.fakku.net", "cdn.fakku.net" }; }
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
            if (req.Host == "cdn.fakku.net")
            {
                // /8041E1/c/<type>/l/<id>/<number>/images/001.jpg
                MangaEntry m = p.Length == 8 ? Catalogue.Find(p[4]) : null;
                ChapterEntry c = m == null ? null : m.Chapters.FirstOrDefault(x => x.Number == p[5]);
                int page;
                if (c == null || !int.TryParse(p[7].Replace(".jpg", ""), out page) || page < 1 || page > c.Pages)
                {
                    return Reply.NotFound();
                }
                return Reply.Jpeg(m.Name + " " + c.Number + " p" + page);
            }
            if (p.Length >= 2 && p[0] == "search")
            {
                return List(Catalogue.Search(p[1]), "/search/" + Uri.EscapeDataString(p[1]), Page(p, 2));
            }
            if (p.Length >= 1 && p[0] == "images")
            {
                // /images/<type>/l/<id>/thumbs/cover.jpg
                MangaEntry m = p.Length == 6 ? Catalogue.Find(p[3]) : null;
                return m == null ? Reply.NotFound() : Reply.Jpeg(m.Name);
            }
            if (p.Length >= 2 && (p[0] == "manga" || p[0] == "doujinshi"))
            {
                if (p[1] == "newest")
                {
                    List<MangaEntry> all = Catalogue.Manga.Where(x => TypeOf(x) == p[0]).OrderByDescending(x => Last(x)).ToList();
                    return List(all, "/" + p[0] + "/newest", Page(p, 2));
                }
                MangaEntry m = Catalogue.Find(p[1]);
                if (m == null || TypeOf(m) != p[0])
                {
                    return Reply.NotFound();
                }
                if (p.Length == 2)
                {
                    return Content(m);
                }
                ChapterEntry c = p.Length == 4 && p[2] == "read" ? m.Chapters.FirstOrDefault(x => x.Number == p[3]) : null;
                return c == null ? Reply.NotFound() : Read(m, c);
            }
            return Reply.NotFound();
        }

        private static string TypeOf(MangaEntry m)
        {
            return m.Type == "Doujinshi" ? "doujinshi" : "manga";
        }

        private static DateTime Last(MangaEntry m)
        {
            return m.Chapters.Count == 0 ? DateTime.MinValue : m.Chapters.Max(c => c.Date);
        }

        // ".../page/<n>" after the list's own segments
        private static int Page(string[] p, int at)
        {
            int page;
            if (p.Length > at + 1 && p[at] == "page" && int.TryParse(p[at + 1], out page) && page > 0)
            {
                return page;
            }
            return 1;
        }

        private static string Head(string title)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + " - FAKKU</title>\n</head>\n<body>\n"
                + "<div id=\"header\"><a href=\"/\">FAKKU!</a> <a href=\"/manga/newest\">Manga</a> <a href=\"/doujinshi/newest\">Doujinshi</a></div>\n";
        }

        private static Reply List(List<MangaEntry> all, string path, int page)
        {
            StringBuilder sb = new StringBuilder(Head("Newest"));
            sb.Append("<div id=\"content\">\n");
            foreach (MangaEntry m in all.Skip((page - 1) * PER_PAGE).Take(PER_PAGE))
            {
                string url = "/" + TypeOf(m) + "/" + m.Id;
                sb.Append("<div class=\"content-row ").Append(TypeOf(m)).Append("\">\n");
                sb.Append("<a class=\"content-image\" href=\"").Append(url).Append("\"><img src=\"/images/").Append(TypeOf(m)).Append("/l/").Append(m.Id).Append("/thumbs/cover.jpg\" alt=\"").Append(Enc(m.Name)).Append("\"></a>\n");
                // ChildNodes: [1] h2 (its [1] the title link), [3] series, [5] artist, [7] translator, [9] language, [11] description, [13] tags
                sb.Append("<div class=\"content-meta\">\n");
                sb.Append("<h2>\n<a class=\"content-title\" href=\"").Append(url).Append("\" title=\"").Append(Enc(m.Name)).Append("\">").Append(Enc(m.Name)).Append("</a></h2>\n");
                sb.Append(Row("Series", "<a href=\"/series/" + m.Id + "\">" + Enc(m.Name) + "</a>")).Append("\n");
                sb.Append(Row("Artist", "<a href=\"/artists/" + Uri.EscapeDataString(m.Artist) + "\">" + Enc(m.Artist) + "</a>")).Append("\n");
                sb.Append(Row("Translator", "FAKKU")).Append("\n");
                sb.Append(Row("Language", "English")).Append("\n");
                sb.Append(Row("Description", Enc(m.Description))).Append("\n");
                sb.Append(Row("Tags", Tags(m))).Append("\n");
                sb.Append("</div>\n</div>\n");
            }
            sb.Append("<div class=\"pagination\">");
            if (page > 1)
            {
                sb.Append("<a href=\"").Append(path).Append("/page/").Append(page - 1).Append("\">Previous</a> ");
            }
            sb.Append("<span class=\"current\">").Append(page).Append("</span>");
            if (all.Count > page * PER_PAGE)
            {
                sb.Append(" <a href=\"").Append(path).Append("/page/").Append(page + 1).Append("\">Next</a>");
            }
            sb.Append("</div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static string Row(string label, string value)
        {
            return "<div class=\"row\"><div class=\"left\">" + label + ": </div><div class=\"right\">" + value + "</div></div>";
        }

        private static string Tags(MangaEntry m)
        {
            return string.Join(", ", m.Genres.Select(g => "<a href=\"/tags/" + Uri.EscapeDataString(g.ToLowerInvariant()) + "\">" + Enc(g) + "</a>"));
        }

        private static Reply Content(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder(Head(m.Name));
            sb.Append("<div id=\"content\">\n<div class=\"content-wrap\">\n");
            sb.Append("<div id=\"left\"><div class=\"wrap\"><div class=\"images\"><img class=\"cover\" src=\"/images/").Append(TypeOf(m)).Append("/l/").Append(m.Id).Append("/thumbs/cover.jpg\" alt=\"").Append(Enc(m.Name)).Append("\"></div></div></div>\n");
            // the wrap's divs in order: 1 series, 2 language, 3 artist, 4 translator, 5 uploader, 6 description, 7 tags; an entry without artist, description and tags has no wrap
            sb.Append("<div id=\"right\">\n");
            if (m.Artist != "" || m.Description != "" || m.Genres.Count > 0)
            {
                sb.Append("<div class=\"wrap\">\n");
                sb.Append("<div class=\"row\"><div class=\"left\">Series: </div><div class=\"right\"><a href=\"/series/").Append(m.Id).Append("\">").Append(Enc(m.Name)).Append("</a></div></div>\n");
                sb.Append("<div class=\"row\"><div class=\"left\">Language:</div>\n<div class=\"right\">English</div></div>\n");
                sb.Append("<div class=\"row\"><div class=\"left\">Artist: </div><div class=\"right\"><a href=\"/artists/").Append(Uri.EscapeDataString(m.Artist)).Append("\">").Append(Enc(m.Artist)).Append("</a></div></div>\n");
                sb.Append("<div class=\"row\"><div class=\"left\">Translator: </div><div class=\"right\">FAKKU</div></div>\n");
                sb.Append("<div class=\"row\"><div class=\"left\">Uploader: </div><div class=\"right\">FAKKU</div></div>\n");
                sb.Append("<div class=\"row-left-full\">Description: ").Append(Enc(m.Description)).Append("</div>\n");
                sb.Append("<div class=\"row-left-full\">Tags: ").Append(Tags(m)).Append("</div>\n");
                sb.Append("</div>\n");
            }
            // one reader per chapter, newest first
            sb.Append("<div class=\"content-chapters\">\n");
            foreach (ChapterEntry c in m.Chapters.OrderByDescending(x => x.Date))
            {
                sb.Append("<div class=\"chapter-row\"><span class=\"chapter-name\">Chapter ").Append(Enc(c.Number)).Append(": ").Append(Enc(c.Title)).Append("</span> <span class=\"chapter-date\">")
                    .Append(c.Date.ToString("MMMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture)).Append("</span> <a class=\"button green\" href=\"/")
                    .Append(TypeOf(m)).Append("/").Append(m.Id).Append("/read/").Append(c.Number).Append("\">Read Online</a></div>\n");
            }
            sb.Append("</div>\n</div>\n</div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Read(MangaEntry m, ChapterEntry c)
        {
            string dir = TypeOf(m) + "/l/" + m.Id + "/" + c.Number;
            StringBuilder sb = new StringBuilder(Head(m.Name + " Ch." + c.Number));
            sb.Append("<div id=\"content\">\n<div class=\"chapter\"><div class=\"left\"><a href=\"/").Append(TypeOf(m)).Append("/").Append(m.Id).Append("\">")
                .Append(Enc(m.Name + " Ch." + c.Number + " - " + c.Title)).Append("</a></div><div class=\"right\"><a href=\"/").Append(TypeOf(m)).Append("/").Append(m.Id).Append("\">Back</a></div></div>\n");
            sb.Append("<div class=\"current-page-container\"><img class=\"current-page\" src=\"\" alt=\"\"></div>\n");
            sb.Append("<script type=\"text/javascript\">\nwindow.params = {};\nwindow.params.thumbs = [");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append(i > 1 ? "," : "").Append("'//t.fakku.net/images/").Append(dir).Append("/thumbs/").Append(i.ToString().PadLeft(3, '0')).Append(".thumb.jpg'");
            }
            sb.Append("];\nwindow.params.pages = ").Append(c.Pages).Append(";\n");
            sb.Append("function imgpath(x) {\n    return 'http://cdn.fakku.net/8041E1/c/").Append(dir).Append("/images/' + x + '.jpg';\n}\n</script>\n");
            sb.Append("</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }
    }
}
