// Stands in for www.niceoppai.net (Thai manga: latest chapters, manga list, search form, manga page, reader, page images).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MangaSites
{
    public class NiceOppai : Site
    {
        private const string URL = "http://www.niceoppai.net/";
        private const int LIST_SIZE = 3;
        private const int CHAPTER_SIZE = 3;
        private const int LATEST_SIZE = 6;
        private static readonly CultureInfo EN = new CultureInfo("en-US");

        public override string[] Hosts
        {
            get { return new string[] { "www.niceoppai.net" }; }
        }

        public override Reply Handle(Request req)
        {
            string[] seg = req.Path.Trim('/').Split('/').Select(s => Uri.UnescapeDataString(s)).ToArray();
            if (seg[0] == "")
            {
                return Reply.Html(LatestPage(1));
            }
            if (seg[0] == "latest-chapters" && seg.Length == 2)
            {
                return Reply.Html(LatestPage(int.Parse(seg[1])));
            }
            if (seg[0] == "manga-list")
            {
                if (seg.Length == 2 && seg[1] == "search")
                {
                    string name = req.Form["txt_wpm_wgt_mng_sch_nme"] ?? req.Query["txt_wpm_wgt_mng_sch_nme"] ?? "";
                    return Reply.Html(ListPage("ผลการค้นหา: " + name, Catalogue.Search(name), 1, false));
                }
                return Reply.Html(ListPage("รายชื่อการ์ตูน", Catalogue.Manga, seg.Length == 2 ? int.Parse(seg[1]) : 1, true));
            }
            if (seg[0] == "wp-manga")
            {
                // /wp-manga/cover/<id>.jpg and /wp-manga/content/<id>/<number>/<nn>.jpg
                if (seg.Length == 3 && seg[1] == "cover" && Catalogue.Find(seg[2].Replace(".jpg", "")) != null)
                {
                    return Reply.Jpeg(Catalogue.Find(seg[2].Replace(".jpg", "")).Name);
                }
                if (seg.Length == 5 && seg[1] == "content" && Catalogue.Find(seg[2]) != null)
                {
                    return Reply.Jpeg(Catalogue.Find(seg[2]).Name + " " + seg[3] + " p" + int.Parse(seg[4].Replace(".jpg", "")));
                }
                return Reply.NotFound();
            }
            MangaEntry m = Catalogue.Find(seg[0]);
            if (m == null)
            {
                return Reply.NotFound();
            }
            if (seg.Length == 1)
            {
                return Reply.Html(MangaPage(m, 1));
            }
            if (seg.Length == 3 && seg[1] == "chapter-list")
            {
                return Reply.Html(MangaPage(m, int.Parse(seg[2])));
            }
            ChapterEntry c = m.Chapters.FirstOrDefault(x => x.Number == seg[1]);
            return c == null ? Reply.NotFound() : Reply.Html(ReadPage(m, c));
        }

        private static string Head(string title)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + "</title>\n</head>\n<body>\n<div id=\"sct_col_l\">\n";
        }

        private static string Foot(string next)
        {
            StringBuilder sb = new StringBuilder("</div>\n");
            if (next != null)
            {
                sb.Append("<ul class=\"pgg\"><li><a href=\"").Append(next).Append("\">Next</a></li></ul>\n");
            }
            sb.Append("</body>\n</html>");
            return sb.ToString();
        }

        private static string Date(DateTime d)
        {
            return d.Date == DateTime.Today ? "วันนี้" : d.ToString("MMM dd, yyyy", EN);
        }

        // the manga list and the search result: one block per manga, the name the only link of its "det" block
        private static string ListPage(string title, List<MangaEntry> list, int page, bool paged)
        {
            StringBuilder sb = new StringBuilder(Head(title + " | NiceOppai"));
            sb.Append("<h2 class=\"ttl\">").Append(Enc(title)).Append("</h2>\n");
            IEnumerable<MangaEntry> shown = paged ? list.Skip((page - 1) * LIST_SIZE).Take(LIST_SIZE) : list;
            foreach (MangaEntry m in shown)
            {
                sb.Append("<div class=\"nde\">\n<div class=\"cvr\"><img src=\"").Append(URL).Append("wp-manga/cover/").Append(m.Id).Append(".jpg\"></div>\n");
                sb.Append("<div class=\"det\">\n<a href=\"").Append(URL).Append(m.Id).Append("/\">").Append(Enc(m.Name)).Append("</a>\n");
                sb.Append("<p>").Append(Enc(m.AltName)).Append("</p>\n<p>ผู้เขียน: ").Append(Enc(m.Artist)).Append("</p>\n<p>").Append(m.Chapters.Count).Append(" ตอน</p>\n</div>\n</div>\n");
            }
            bool more = paged && page * LIST_SIZE < list.Count;
            return sb.Append(Foot(more ? URL + "manga-list/" + (page + 1) + "/" : null)).ToString();
        }

        // the manga page: ten details paragraphs (the scraper reads 3 writer, 5 categories, 9 status; no other-name one when it has none), then its chapters newest first, paged
        private static string MangaPage(MangaEntry m, int page)
        {
            StringBuilder sb = new StringBuilder(Head(m.Name + " | NiceOppai"));
            ChapterEntry last = m.Chapters.LastOrDefault();
            sb.Append("<div class=\"wpm_pag mng_det\">\n<div class=\"cvr_ara\"><img class=\"cvr\" src=\"").Append(URL).Append("wp-manga/cover/").Append(m.Id).Append(".jpg\"></div>\n");
            sb.Append("<div class=\"det\">\n");
            sb.Append("<p><b>ชื่อเรื่อง:</b> ").Append(Enc(m.Name)).Append("</p>\n");
            if (!string.IsNullOrEmpty(m.AltName))
            {
                sb.Append("<p><b>ชื่ออื่น:</b> ").Append(Enc(m.AltName)).Append("</p>\n");
            }
            sb.Append("<p><b>ผู้แต่ง:</b> ").Append(Enc(m.Author)).Append("</p>\n");
            sb.Append("<p><b>ผู้เขียน:</b> ").Append(Enc(m.Artist)).Append("</p>\n");
            sb.Append("<p><b>ประเภท:</b> ").Append(Enc(m.Type)).Append("</p>\n");
            sb.Append("<p><b>หมวดหมู่:</b> ").Append(Enc(string.Join(", ", m.Genres))).Append("</p>\n");
            sb.Append("<p><b>จำนวนตอน:</b> ").Append(m.Chapters.Count).Append("</p>\n");
            sb.Append("<p><b>อัพเดทล่าสุด:</b> ").Append(last == null ? "-" : Date(last.Date)).Append("</p>\n");
            sb.Append("<p><b>เรื่องย่อ:</b> ").Append(Enc(m.Description)).Append("</p>\n");
            sb.Append("<p><b>สถานะ:</b> ").Append(Enc(m.Status)).Append("</p>\n");
            sb.Append("</div>\n</div>\n");
            sb.Append("<h2 class=\"ttl\">รายชื่อตอนการ์ตูน ").Append(Enc(m.Name)).Append("</h2>\n<ul class=\"lst\">\n");
            List<ChapterEntry> chapters = Enumerable.Reverse(m.Chapters).ToList();
            foreach (ChapterEntry c in chapters.Skip((page - 1) * CHAPTER_SIZE).Take(CHAPTER_SIZE))
            {
                sb.Append("<li>").Append(ChapterLink(m, c, "")).Append("</li>\n");
            }
            sb.Append("</ul>\n");
            bool more = page * CHAPTER_SIZE < chapters.Count;
            return sb.Append(Foot(more ? URL + m.Id + "/chapter-list/" + (page + 1) + "/" : null)).ToString();
        }

        // a chapter link: its sixth child node is the date
        private static string ChapterLink(MangaEntry m, ChapterEntry c, string cls)
        {
            return "<a" + cls + " href=\"" + URL + m.Id + "/" + c.Number + "/\" title=\"" + Enc(m.Name + " " + c.Number) + "\">\n"
                + "<b class=\"val\">" + Enc(m.Name + " " + c.Number) + "</b>\n"
                + "<span class=\"ttl\">" + Enc(c.Title) + "</span>\n"
                + "<span class=\"dte\">" + Date(c.Date) + "</span>\n</a>";
        }

        // the reader (?all: every page at once): the title gives the name ("<name> <number> TH <title> - NiceOppai")
        private static string ReadPage(MangaEntry m, ChapterEntry c)
        {
            StringBuilder sb = new StringBuilder(Head(m.Name + " " + c.Number + " TH " + c.Title + " - NiceOppai"));
            sb.Append("<h1>").Append(Enc(m.Name + " " + c.Number)).Append("</h1>\n<center>\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<img src=\"").Append(URL).Append("wp-manga/content/").Append(m.Id).Append("/").Append(c.Number).Append("/").Append(i.ToString("00")).Append(".jpg\"><br>\n");
            }
            sb.Append("</center>\n");
            return sb.Append(Foot(null)).ToString();
        }

        // the home page: the latest chapters of every manga, newest first, paged
        private static string LatestPage(int page)
        {
            StringBuilder sb = new StringBuilder(Head("NiceOppai อ่านการ์ตูนแปลไทย"));
            sb.Append("<h2 class=\"ttl\">การ์ตูนอัพเดทล่าสุด</h2>\n");
            var latest = Catalogue.Manga.SelectMany(m => m.Chapters.Select(c => new { m, c })).OrderByDescending(x => x.c.Date).ToList();
            foreach (var x in latest.Skip((page - 1) * LATEST_SIZE).Take(LATEST_SIZE))
            {
                sb.Append("<div class=\"row\">\n<div class=\"cvr\"><img src=\"").Append(URL).Append("wp-manga/cover/").Append(x.m.Id).Append(".jpg\"></div>\n");
                sb.Append("<div class=\"det\">").Append(ChapterLink(x.m, x.c, " class=\"lst\"")).Append("</div>\n</div>\n");
            }
            bool more = page * LATEST_SIZE < latest.Count;
            return sb.Append(Foot(more ? URL + "latest-chapters/" + (page + 1) + "/" : null)).ToString();
        }
    }
}
