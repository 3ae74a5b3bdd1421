// Stands in for exhentai.org as a signed-in visitor (gallery list and search, one gallery per chapter, page views with their images, the "three seconds" throttling page) and its sign-in host forums.e-hentai.org.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace MangaSites
{
    public class EXHentaiGalleries : Site
    {
        private const int PER_PAGE = 10;
        private const int FIRST_GID = 700000;
        private static readonly HashSet<string> seen = new HashSet<string>();

        private class Gallery
        {
            public int Gid;
            public MangaEntry Manga;
            public ChapterEntry Chapter;
            public string Name { get { return "[" + Manga.Artist + "] " + Manga.Name + " Ch. " + Chapter.Number + " - " + Chapter.Title; } }
            public string Url { get { return "http://exhentai.org/g/" + Gid + "/" + Hash("g" + Gid) + "/"; } }
            public string PageUrl(int page) { return "http://exhentai.org/s/" + Hash("s" + Gid + "-" + page) + "/" + Gid + "-" + page; }
        }

        public override string[] Hosts
        {
            get { return new string[] { "exhentai.org", "forums.e-hentai.org" }; }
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
            if (req.Host == "forums.e-hentai.org")
            {
                return SignIn(req);
            }
            string[] p = req.Path.Trim('/').Split('/');
            if (req.Method == "GET" && (p[0] == "" || p[0] == "s") && Throttle(req.Url.PathAndQuery))
            {
                return Reply.Html("<html><head><title>ExHentai.org</title></head><body><p>You are opening pages too fast, thus placing a heavy load on the server. Please wait three seconds before loading the next page.</p></body></html>");
            }
            if (p[0] == "")
            {
                string keyword = req.Query["f_search"] ?? "";
                int page;
                if (!int.TryParse(req.Query["page"], out page) || page < 0)
                {
                    page = 0;
                }
                return Index(keyword, page);
            }
            Gallery g;
            int n;
            if (p[0] == "g" && p.Length == 3 && (g = Find(p[1])) != null && p[2] == Hash("g" + g.Gid))
            {
                return Show(g);
            }
            if (p[0] == "s" && p.Length == 3 && p[2].Contains("-") && (g = Find(p[2].Split('-')[0])) != null
                && int.TryParse(p[2].Split('-')[1], out n) && n >= 1 && n <= g.Chapter.Pages)
            {
                // a page view asked for with another page's key or a garbled one
                if (p[1] != Hash("s" + g.Gid + "-" + n))
                {
                    return Reply.Html("<html><head><title>ExHentai.org</title></head><body>Key missing, or incorrect key provided.</body></html>");
                }
                return View(g, n);
            }
            if (p[0] == "t" && p.Length == 2 && (g = Find(p[1].Split('-')[0])) != null)
            {
                return Reply.Jpeg(g.Manga.Name + " " + g.Chapter.Number);
            }
            // /h/<gid>-<page>/keystamp=...;fileindex=...;xres=org/<page>.jpg
            if (p[0] == "h" && p.Length == 4 && p[1].Contains("-") && (g = Find(p[1].Split('-')[0])) != null
                && int.TryParse(p[1].Split('-')[1], out n) && n >= 1 && n <= g.Chapter.Pages)
            {
                return Reply.Jpeg(g.Manga.Name + " " + g.Chapter.Number + " p" + n);
            }
            return Reply.NotFound();
        }

        // the first request of each list page and page view gets the throttling page
        private static bool Throttle(string key)
        {
            // Each path is throttled only on its first request, however slowly that request comes.
            // The real site throttles by how fast pages are opened, as its own message says.
            lock (seen)
            {
                return seen.Add(key);
            }
        }

        private static string Hash(string s)
        {
            using (MD5 md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(s))).Replace("-", "").Substring(0, 10).ToLowerInvariant();
            }
        }

        // text only where markup needs it: the scraper reads names as they stand in the page
        private static string Txt(string s)
        {
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        // a gallery per chapter: gid = FIRST_GID + manga index * 100 + chapter index; newest first
        private static List<Gallery> All()
        {
            List<Gallery> list = new List<Gallery>();
            List<MangaEntry> manga = Catalogue.Manga;
            for (int i = 0; i < manga.Count; i++)
            {
                for (int j = 0; j < manga[i].Chapters.Count; j++)
                {
                    list.Add(new Gallery { Gid = FIRST_GID + i * 100 + j, Manga = manga[i], Chapter = manga[i].Chapters[j] });
                }
            }
            return list.OrderByDescending(g => g.Chapter.Date).ToList();
        }

        private static Gallery Find(string gid)
        {
            return All().FirstOrDefault(g => g.Gid.ToString() == gid);
        }

        private static string Head(string title)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Txt(title) + "</title>\n</head>\n<body>\n";
        }

        private static Reply Index(string keyword, int page)
        {
            List<Gallery> all = All();
            if (keyword != "")
            {
                List<MangaEntry> found = Catalogue.Search(keyword);
                all = all.Where(g => found.Contains(g.Manga)).ToList();
            }
            int pages = Math.Max(1, (all.Count + PER_PAGE - 1) / PER_PAGE);
            string query = "http://exhentai.org/?" + (keyword == "" ? "" : "f_search=" + HttpUtility.UrlEncode(keyword) + "&amp;") + "page=";
            StringBuilder nav = new StringBuilder("<table class=\"ptt\"><tr>");
            nav.Append(page > 0 ? "<td><a href=\"" + query + (page - 1) + "\">&lt;</a></td>" : "<td class=\"ptdd\">&lt;</td>");
            for (int i = 0; i < pages; i++)
            {
                nav.Append(i == page ? "<td class=\"ptds\">" : "<td>").Append("<a href=\"").Append(query).Append(i).Append("\">").Append(i + 1).Append("</a></td>");
            }
            nav.Append(page < pages - 1 ? "<td><a href=\"" + query + (page + 1) + "\">&gt;</a></td>" : "<td class=\"ptdd\">&gt;</td>");
            nav.Append("</tr></table>\n");

            StringBuilder sb = new StringBuilder(Head("ExHentai.org - The X Makes It Sound Cool"));
            sb.Append("<div class=\"ido\">\n<form action=\"http://exhentai.org/\" method=\"get\"><input type=\"text\" name=\"f_search\" value=\"").Append(Enc(keyword)).Append("\"></form>\n");
            sb.Append("<p class=\"ip\">Showing ").Append(all.Count).Append(" results</p>\n");
            sb.Append(nav.ToString().Replace("class=\"ptt\"", "class=\"ptt\" style=\"margin:2px auto 0px\""));
            sb.Append("<table class=\"itg\">\n<tr><th>Type</th><th>Published</th><th>Name</th><th>Uploader</th></tr>\n");
            int row = 0;
            foreach (Gallery g in all.Skip(page * PER_PAGE).Take(PER_PAGE))
            {
                sb.Append("<tr class=\"gtr").Append(row++ % 2).Append("\"><td class=\"itdc\"><a href=\"http://exhentai.org/manga\"><img src=\"http://exhentai.org/img/c/manga.png\" alt=\"Manga\" class=\"ic\"></a></td>");
                sb.Append("<td class=\"itd\">").Append(g.Chapter.Date.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)).Append("</td>");
                sb.Append("<td class=\"itd\"><div class=\"it2\"><img src=\"http://exhentai.org/t/").Append(g.Gid).Append("-").Append(Hash("t" + g.Gid)).Append("_l.jpg\" alt=\"\"></div>");
                sb.Append("<div class=\"it3\"></div><div class=\"it5\"><a href=\"").Append(g.Url).Append("\">").Append(Txt(g.Name)).Append("</a></div></td>");
                // Every gallery is listed under the same fixed uploader, where real galleries each
                // show the account that posted them.
                sb.Append("<td class=\"itu\"><div><a href=\"http://exhentai.org/uploader/exteam\">exteam</a></div></td></tr>\n");
            }
            sb.Append("</table>\n");
            sb.Append(nav.ToString().Replace("class=\"ptt\"", "class=\"ptb\""));
            sb.Append("</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Show(Gallery g)
        {
            StringBuilder sb = new StringBuilder(Head(g.Name + " - ExHentai.org"));
            sb.Append("<div class=\"gm\">\n<div id=\"gleft\"><div id=\"gd1\"><img src=\"http://exhentai.org/t/").Append(g.Gid).Append("-").Append(Hash("t" + g.Gid)).Append("_l.jpg\" alt=\"\"></div></div>\n");
            sb.Append("<div id=\"gd2\"><h1 id=\"gn\">").Append(Txt(g.Name)).Append("</h1><h1 id=\"gj\">").Append(Txt(g.Manga.AltName + " " + g.Chapter.Number)).Append("</h1></div>\n");
            // the td of gdd in order; the twelfth ([11]) is the language
            string[][] rows =
            {
                new[] { "Posted:", g.Chapter.Date.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) },
                new[] { "Images:", g.Chapter.Pages + " @ " + (g.Chapter.Pages * 0.3).ToString("0.0", CultureInfo.InvariantCulture) + " MB" },
                new[] { "Resized:", "No" },
                new[] { "Parent:", "None" },
                new[] { "Visible:", "Yes" },
                new[] { "Language:", "English" },
                new[] { "File Size:", (g.Chapter.Pages * 0.3).ToString("0.0", CultureInfo.InvariantCulture) + " MB" },
            };
            // Apart from the date and the page count, each row holds a fixed value: the language
            // is always English, the gallery is never resized and has no parent. The size is
            // reckoned as 0.3 MB per page, so 20 pages show "6.0 MB", rather than the real file
            // size.
            sb.Append("<div id=\"gmid\"><div id=\"gd3\"><div id=\"gdd\"><table>\n");
            foreach (string[] r in rows)
            {
                sb.Append("<tr><td class=\"gdt1\">").Append(r[0]).Append("</td><td class=\"gdt2\">").Append(Txt(r[1])).Append("</td></tr>\n");
            }
            sb.Append("</table></div></div>\n<div id=\"gd4\"><div id=\"taglist\"><table>\n");
            sb.Append("<tr><td class=\"tc\">artist:</td><td><div class=\"gt\"><a href=\"http://exhentai.org/tag/artist:").Append(HttpUtility.UrlPathEncode(g.Manga.Artist.ToLowerInvariant())).Append("\">").Append(Txt(g.Manga.Artist.ToLowerInvariant())).Append("</a></div></td></tr>\n");
            sb.Append("<tr><td class=\"tc\">parody:</td><td><div class=\"gt\"><a href=\"http://exhentai.org/tag/parody:").Append(HttpUtility.UrlPathEncode(g.Manga.Name.ToLowerInvariant())).Append("\">").Append(Txt(g.Manga.Name.ToLowerInvariant())).Append("</a></div></td></tr>\n");
            sb.Append("<tr><td class=\"tc\">misc:</td><td>");
            foreach (string genre in g.Manga.Genres)
            {
                sb.Append("<div class=\"gt\"><a href=\"http://exhentai.org/tag/").Append(HttpUtility.UrlPathEncode(genre.ToLowerInvariant())).Append("\">").Append(Txt(genre.ToLowerInvariant())).Append("</a></div> ");
            }
            sb.Append("</td></tr>\n</table></div></div>\n</div>\n</div>\n");
            sb.Append("<div id=\"gdt\">");
            for (int i = 1; i <= g.Chapter.Pages; i++)
            {
                sb.Append("<div class=\"gdtm\" style=\"height:167px\"><div style=\"margin:1px auto 0; width:100px; height:150px\"><a href=\"").Append(g.PageUrl(i)).Append("\"><img alt=\"").Append(i.ToString().PadLeft(2, '0')).Append("\" title=\"Page ").Append(i).Append("\" src=\"http://exhentai.org/img/blank.gif\"></a></div></div>");
            }
            sb.Append("<div class=\"c\"></div></div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply View(Gallery g, int page)
        {
            int next = Math.Min(page + 1, g.Chapter.Pages);
            StringBuilder sb = new StringBuilder(Head(g.Name + " - ExHentai.org"));
            sb.Append("<div id=\"i1\" class=\"sni\"><h1>").Append(Txt(g.Name)).Append("</h1>\n");
            sb.Append("<div id=\"i2\"><div class=\"sn\"><a id=\"first\" href=\"").Append(g.PageUrl(1)).Append("\">&lt;&lt;</a><a id=\"prev\" href=\"").Append(g.PageUrl(Math.Max(page - 1, 1))).Append("\">&lt;</a>");
            sb.Append("<div><span>").Append(page).Append("</span> / <span>").Append(g.Chapter.Pages).Append("</span></div>");
            sb.Append("<a id=\"next\" href=\"").Append(g.PageUrl(next)).Append("\">&gt;</a><a id=\"last\" href=\"").Append(g.PageUrl(g.Chapter.Pages)).Append("\">&gt;&gt;</a></div></div>\n");
            sb.Append("<div id=\"i3\"><a href=\"").Append(g.PageUrl(next)).Append("\"><img id=\"img\" src=\"http://exhentai.org/h/").Append(g.Gid).Append("-").Append(page)
                .Append("/keystamp=").Append(Hash("k" + g.Gid + "-" + page)).Append(";fileindex=").Append(page).Append(";xres=org/").Append(page.ToString().PadLeft(3, '0')).Append(".jpg\" style=\"width:800px;height:1200px\"></a></div>\n");
            sb.Append("<div id=\"i5\"><div class=\"sb\"><a href=\"").Append(g.Url).Append("\">Back to gallery</a></div></div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        // the sign-in service is not rebuilt: the login form, and any post signs in
        private static Reply SignIn(Request req)
        {
            if (req.Method == "POST")
            {
                Reply reply = Reply.Html("<html><head><title>Log In</title></head><body><p>Thanks, you are now logged in.</p><p><a href=\"http://forums.e-hentai.org/index.php\">Click here if you do not wish to wait</a></p></body></html>");
                reply.Headers.Add("Set-Cookie", "ipb_member_id=1; path=/; domain=.e-hentai.org");
                reply.Headers.Add("Set-Cookie", "ipb_pass_hash=" + Hash("member") + "; path=/; domain=.e-hentai.org");
                return reply;
            }
            return Reply.Html("<html><head><title>Log In</title></head><body><form action=\"http://forums.e-hentai.org/index.php?act=Login&amp;CODE=01\" method=\"post\">"
                + "<input type=\"text\" name=\"UserName\"><input type=\"password\" name=\"PassWord\"><input type=\"hidden\" name=\"CookieDate\" value=\"1\"><input type=\"submit\" name=\"submit\" value=\"Log me in\"></form></body></html>");
        }
    }
}
