// Stands in for www.boxcartoon.com (Thai site: the all-manga list, manga pages with relative chapter links, chapter pages one or all at once, covers and images).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace MangaSites
{
    public class BoxCartoon : Site
    {
        private const string URL = "http://www.boxcartoon.com";

        public override string[] Hosts
        {
            get { return new string[] { "www.boxcartoon.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string[] p = req.Path.Trim('/').Split('/').Select(s => Uri.UnescapeDataString(s)).ToArray();
            if (p[0] == "allmanga")
            {
                return All();
            }
            if (p[0] == "images" && p.Length > 2)
            {
                // /images/cover/<id>.jpg, /images/cartoon/<id>/<number>/<page>.jpg
                MangaEntry cover = p.Length == 3 && p[1] == "cover" ? Catalogue.Find(p[2].Replace(".jpg", "")) : null;
                if (cover != null)
                {
                    return Reply.Jpeg(cover.Name);
                }
                MangaEntry im = p.Length == 5 ? Catalogue.Find(p[2]) : null;
                ChapterEntry ic = im == null ? null : im.Chapters.FirstOrDefault(x => x.Number == p[3]);
                int n;
                if (ic == null || !int.TryParse(p[4].Replace(".jpg", ""), out n) || n < 1 || n > ic.Pages)
                {
                    return Reply.NotFound();
                }
                return Reply.Jpeg(im.Name + " " + ic.Number + " p" + n);
            }
            // /<id>/, /<id>/<number>/ (page 1), /<id>/<number>/<page>/, /<id>/<number>/all/
            MangaEntry m = Catalogue.Find(p[0]);
            if (m == null)
            {
                return Reply.NotFound();
            }
            if (p.Length == 1)
            {
                return Info(m);
            }
            ChapterEntry c = m.Chapters.FirstOrDefault(x => x.Number == p[1]);
            int page = 1;
            if (c == null || p.Length > 3 || (p.Length == 3 && p[2] != "all" && (!int.TryParse(p[2], out page) || page < 1 || page > c.Pages)))
            {
                return Reply.NotFound();
            }
            return Read(m, c, p.Length == 3 && p[2] == "all" ? 0 : page);
        }

        private static string Head(string title)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\n<title>" + title + "</title>\n</head>\n<body>\n";
        }

        private static Reply All()
        {
            StringBuilder sb = new StringBuilder(Head("การ์ตูนทั้งหมด - BoxCartoon"));
            // links relative to the site root, named by their title attribute
            sb.Append("<div id=\"char_manga\">\n");
            foreach (MangaEntry m in Catalogue.Manga.OrderBy(x => x.Name))
            {
                sb.Append("<a href=\"").Append(m.Id).Append("/\" title=\"").Append(Enc(m.Name)).Append("\">").Append(Enc(m.Name)).Append(" (").Append(Enc(m.AltName)).Append(")</a><br />\n");
            }
            sb.Append("</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        private static Reply Info(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder(Head(Enc(m.Name) + " อ่านการ์ตูน " + Enc(m.AltName) + " - BoxCartoon"));
            // the cover's src starts with ".." (the scraper drops two characters); chapter links are relative to the manga page, newest first
            sb.Append("<div class=\"recom\">\n<div class=\"img_recom\"><img src=\"../images/cover/").Append(m.Id).Append(".jpg\" /></div>\n");
            sb.Append("<div class=\"name_recom\"><a href=\"").Append(URL).Append('/').Append(m.Id).Append("/\">").Append(Enc(m.Name)).Append("</a></div>\n");
            sb.Append("<div class=\"detail_recom\">").Append(Enc(m.Description)).Append("</div>\n</div>\n");
            sb.Append("<div id=\"char_manga\">\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<a href=\"").Append(c.Number).Append("/\">").Append(Enc(m.Name)).Append(' ').Append(c.Number).Append("</a><br />\n");
            }
            sb.Append("</div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }

        // page 0: every page of the chapter at once
        private static Reply Read(MangaEntry m, ChapterEntry c, int page)
        {
            StringBuilder sb = new StringBuilder(Head(Enc(m.Name) + " " + c.Number + " TH อ่านการ์ตูน " + Enc(m.AltName) + " ตอนที่ " + c.Number + " - BoxCartoon"));
            sb.Append("<div id=\"cartoon_page\">\n<div id=\"pic_img\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                if (page == 0 || page == i)
                {
                    sb.Append("<img src=\"").Append(URL).Append("/images/cartoon/").Append(m.Id).Append('/').Append(c.Number).Append('/').Append(i).Append(".jpg\" /><br />\n");
                }
            }
            sb.Append("</div>\n</div>\n<div class=\"page_link\"><a href=\"").Append(URL).Append('/').Append(m.Id).Append('/').Append(c.Number).Append("/all/\">ดูทั้งหมด</a></div>\n</body>\n</html>");
            return Reply.Html(sb.ToString());
        }
    }
}
