// Stands in for www.indymanga.com (Thai Blogger blog: label list, label pages of chapter posts with max-results/updated-max paging, posts and their images).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MangaSites
{
    public class IndyManga : Site
    {
        private const string URL = "http://www.indymanga.com";

        public override string[] Hosts
        {
            get { return new string[] { "www.indymanga.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string[] p = req.Path.Trim('/').Split('/').Select(s => Uri.UnescapeDataString(s)).ToArray();
            if (p[0] == "")
            {
                return Home();
            }
            if (p.Length == 3 && p[0] == "search" && p[1] == "label")
            {
                MangaEntry m = Catalogue.Manga.FirstOrDefault(x => x.Name == p[2]);
                return m == null ? Reply.NotFound() : Label(m, req.Query["max-results"], req.Query["updated-max"]);
            }
            foreach (MangaEntry m in Catalogue.Manga)
            {
                foreach (ChapterEntry c in m.Chapters)
                {
                    // /yyyy/MM/<slug>.html (the scraper reads year and month from it), /images/<slug>/<page>.jpg
                    int n;
                    if (p.Length == 3 && p[2] == Slug(m, c) + ".html")
                    {
                        return Post(m, c);
                    }
                    if (p.Length == 3 && p[0] == "images" && p[1] == Slug(m, c) && int.TryParse(p[2].Replace(".jpg", ""), out n) && n >= 1 && n <= c.Pages)
                    {
                        return Reply.Jpeg(m.Name + " " + c.Number + " p" + n);
                    }
                }
            }
            return Reply.NotFound();
        }

        private static string Slug(MangaEntry m, ChapterEntry c)
        {
            return m.Id + "-" + c.Number.Replace('.', '-') + "-th";
        }

        private static string PostUrl(MangaEntry m, ChapterEntry c)
        {
            return URL + string.Format("/{0:0000}/{1:00}/", c.Date.Year, c.Date.Month) + Slug(m, c) + ".html";
        }

        private static string Head(string title)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset='utf-8'/>\n<title>" + Enc(title) + "</title>\n</head>\n<body>\n";
        }

        private static Reply Home()
        {
            StringBuilder sb = new StringBuilder(Head("IndyManga อ่านการ์ตูนแปลไทย"));
            sb.Append("<div class='widget Label'>\n<h2>การ์ตูนทั้งหมด</h2>\n<div class='widget-content list-label-widget-content'>\n<ul id='LabelIndy'>\n");
            foreach (MangaEntry m in Catalogue.Manga.OrderBy(x => x.Name))
            {
                sb.Append("<li>\n<a dir='ltr' href='").Append(URL).Append("/search/label/").Append(Uri.EscapeDataString(m.Name)).Append("'>").Append(Enc(m.Name)).Append("</a>\n<span dir='ltr'>(").Append(m.Chapters.Count).Append(")</span>\n</li>\n");
            }
            sb.Append("</ul>\n</div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Label(MangaEntry m, string max, string updated)
        {
            int count;
            if (!int.TryParse(max, out count) || count < 1)
            {
                count = 20;
            }
            DateTimeOffset before;
            IEnumerable<ChapterEntry> posts = m.Chapters.OrderByDescending(c => c.Date);
            if (DateTimeOffset.TryParse(updated, out before))
            {
                posts = posts.Where(c => c.Date < before);
            }
            StringBuilder sb = new StringBuilder(Head("IndyManga: โพสต์ที่มีป้ายกำกับ " + m.Name));
            sb.Append("<div class='blog-posts hfeed'>\n");
            foreach (ChapterEntry c in posts.Take(count))
            {
                sb.Append("<div class='post hentry'>\n<h3 class='post-title entry-title'><a href='").Append(PostUrl(m, c)).Append("'>อ่านการ์ตูน ").Append(Enc(m.Name)).Append(' ').Append(c.Number).Append("</a></h3>\n").Append(Footer(c)).Append("</div>\n");
            }
            sb.Append("</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        // Blogger's post footer: the post's time, which the label pages' updated-max takes
        internal static string Footer(ChapterEntry c)
        {
            return "<div class='post-footer'><span class='post-timestamp'><a class='timestamp-link' href='#' rel='bookmark'><abbr class='published' title='" + c.Date.ToString("yyyy-MM-dd'T'HH:mm:sszzz", System.Globalization.CultureInfo.InvariantCulture) + "'>" + c.Date.ToString("HH:mm", System.Globalization.CultureInfo.InvariantCulture) + "</abbr></a></span></div>\n";
        }

        private static Reply Post(MangaEntry m, ChapterEntry c)
        {
            StringBuilder sb = new StringBuilder(Head(m.Name + " " + c.Number + " TH | IndyManga"));
            sb.Append("<div class='blog-posts hfeed'>\n<div class='post hentry'>\n<h1 class='post-title entry-title'><a href='").Append(PostUrl(m, c)).Append("'>").Append(Enc(m.Name)).Append(' ').Append(c.Number).Append(" TH</a></h1>\n");
            sb.Append("<div class='post-body entry-content'>\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<img src='").Append(URL).Append("/images/").Append(Slug(m, c)).Append('/').Append(i).Append(".jpg'/><br/>\n");
            }
            sb.Append("</div>\n</div>\n</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }
    }
}
