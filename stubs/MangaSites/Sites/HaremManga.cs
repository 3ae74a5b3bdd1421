// Stands in for www.haremmanga.com (Thai WordPress site: category sidebar, post search listing chapters, category pages with page navigation, chapter posts and their images).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MangaSites
{
    public class HaremManga : Site
    {
        private const string URL = "http://www.haremmanga.com";
        private const int PER_PAGE = 10;

        public override string[] Hosts
        {
            get { return new string[] { "www.haremmanga.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string[] p = req.Path.Trim('/').Split('/').Select(s => Uri.UnescapeDataString(s)).ToArray();
            if (p[0] == "")
            {
                return req.Query["s"] == null ? Home() : Found(req.Query["s"]);
            }
            if (p[0] == "manga")
            {
                // /manga/<id>/, /manga/<id>/page/<n>/
                MangaEntry manga = p.Length > 1 ? Catalogue.Find(p[1]) : null;
                int page = 1;
                if (manga == null || (p.Length > 2 && (p.Length != 4 || p[2] != "page" || !int.TryParse(p[3], out page) || page < 1)))
                {
                    return Reply.NotFound();
                }
                return Category(manga, page);
            }
            foreach (MangaEntry m in Catalogue.Manga)
            {
                foreach (ChapterEntry c in m.Chapters)
                {
                    // /<slug>/, /wp-content/uploads/<slug>/<page>.jpg
                    int n;
                    if (p.Length == 1 && p[0] == Slug(m, c))
                    {
                        return Post(m, c);
                    }
                    if (p.Length == 4 && p[0] == "wp-content" && p[2] == Slug(m, c) && int.TryParse(p[3].Replace(".jpg", ""), out n) && n >= 1 && n <= c.Pages)
                    {
                        return Reply.Jpeg(m.Name + " " + c.Number + " p" + n);
                    }
                }
            }
            return Reply.NotFound();
        }

        private static string Slug(MangaEntry m, ChapterEntry c)
        {
            return m.Id + "-" + c.Number.Replace('.', '-');
        }

        private static string Title(MangaEntry m, ChapterEntry c)
        {
            return Enc(m.Name) + " ตอนที่ " + c.Number;
        }

        private static string Head(string title)
        {
            StringBuilder sb = new StringBuilder("<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"UTF-8\" />\n<title>" + Enc(title) + " | HaremManga</title>\n</head>\n<body>\n");
            sb.Append("<div id=\"sidebar\">\n<h3>หมวดหมู่</h3>\n<div class=\"sidecategory\">\n<ul>\n");
            foreach (MangaEntry m in Catalogue.Manga.OrderBy(x => x.Name))
            {
                sb.Append("<li class=\"cat-item\"><a href=\"").Append(URL).Append("/manga/").Append(m.Id).Append("/\">").Append(Enc(m.Name)).Append("</a></li>\n");
            }
            return sb.Append("</ul>\n</div>\n</div>\n").ToString();
        }

        // each h2's link is one chapter post; nothing else in #content has a link (search takes every link there)
        private static void Posts(StringBuilder sb, IEnumerable<KeyValuePair<MangaEntry, ChapterEntry>> posts)
        {
            foreach (KeyValuePair<MangaEntry, ChapterEntry> post in posts)
            {
                sb.Append("<div class=\"post\">\n<h2 class=\"entry-title\"><a href=\"").Append(URL).Append('/').Append(Slug(post.Key, post.Value)).Append("/\" rel=\"bookmark\">").Append(Title(post.Key, post.Value)).Append("</a></h2>\n");
                sb.Append("<div class=\"date\">").Append(post.Value.Date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture)).Append("</div>\n</div>\n");
            }
        }

        private static Reply Home()
        {
            StringBuilder sb = new StringBuilder(Head("อ่านการ์ตูนออนไลน์"));
            sb.Append("<div id=\"content\">\n");
            Posts(sb, Catalogue.Manga.SelectMany(m => m.Chapters.Select(c => new KeyValuePair<MangaEntry, ChapterEntry>(m, c))).OrderByDescending(x => x.Value.Date).Take(PER_PAGE));
            sb.Append("</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Found(string keyword)
        {
            StringBuilder sb = new StringBuilder(Head("ผลการค้นหา " + keyword));
            sb.Append("<h1 class=\"page-title\">ผลการค้นหา: ").Append(Enc(keyword)).Append("</h1>\n<div id=\"content\">\n");
            List<KeyValuePair<MangaEntry, ChapterEntry>> posts = Catalogue.Search(keyword).SelectMany(m => m.Chapters.Select(c => new KeyValuePair<MangaEntry, ChapterEntry>(m, c))).OrderByDescending(x => x.Value.Date).ToList();
            Posts(sb, posts);
            if (posts.Count == 0)
            {
                sb.Append("<p>ไม่พบสิ่งที่คุณค้นหา</p>\n");
            }
            sb.Append("</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Category(MangaEntry m, int page)
        {
            StringBuilder sb = new StringBuilder(Head(m.Name));
            sb.Append("<div id=\"content\">\n<h1 class=\"page-title\">").Append(Enc(m.Name)).Append(" (").Append(Enc(m.AltName)).Append(")</h1>\n");
            Posts(sb, m.Chapters.OrderByDescending(c => c.Date).Skip((page - 1) * PER_PAGE).Take(PER_PAGE).Select(c => new KeyValuePair<MangaEntry, ChapterEntry>(m, c)));
            // WP-PageNavi: the first "page larger" is the next page
            int pages = Math.Max(1, (m.Chapters.Count + PER_PAGE - 1) / PER_PAGE);
            sb.Append("<div class=\"wp-pagenavi\">");
            for (int i = 1; i <= pages; i++)
            {
                if (i == page)
                {
                    sb.Append("<span class=\"current\">").Append(i).Append("</span>");
                }
                else
                {
                    sb.Append("<a class=\"page ").Append(i > page ? "larger" : "smaller").Append("\" href=\"").Append(URL).Append("/manga/").Append(m.Id).Append("/page/").Append(i).Append("/\">").Append(i).Append("</a>");
                }
            }
            sb.Append("</div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Post(MangaEntry m, ChapterEntry c)
        {
            StringBuilder sb = new StringBuilder(Head(m.Name + " ตอนที่ " + c.Number));
            sb.Append("<div id=\"content\">\n<div class=\"title\"><h1><a href=\"").Append(URL).Append('/').Append(Slug(m, c)).Append("/\" rel=\"bookmark\">").Append(Title(m, c)).Append("</a></h1></div>\n<div class=\"entry\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<p><img src=\"").Append(URL).Append("/wp-content/uploads/").Append(Slug(m, c)).Append('/').Append(i).Append(".jpg\" /></p>\n");
            }
            sb.Append("</div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }
    }
}
