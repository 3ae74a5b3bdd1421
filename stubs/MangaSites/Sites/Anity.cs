// Stands in for www.anity.net (Thai manga: directory, search, manga page with team tabs, reader, update.php) and its image host data.anity.net.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

namespace MangaSites
{
    public class Anity : Site
    {
        private const int PAGE_SIZE = 3;
        private static readonly CultureInfo TH = new CultureInfo("th-TH");

        public override string[] Hosts
        {
            get { return new string[] { "www.anity.net", "data.anity.net" }; }
        }

        public override Reply Handle(Request req)
        {
            // the scraper joins "./read/..." after a "/" and DATA_URL ends in "//manga/": both give double slashes
            string path = req.Path;
            while (path.Contains("//"))
            {
                path = path.Replace("//", "/");
            }
            string[] seg = path.Trim('/').Split('/').Select(s => Uri.UnescapeDataString(s)).ToArray();

            if (req.Host == "data.anity.net")
            {
                // /manga/<id>/<number>/<nn>.jpg
                MangaEntry m = seg.Length == 4 && seg[0] == "manga" ? Catalogue.Find(seg[1]) : null;
                if (m == null)
                {
                    return Reply.NotFound();
                }
                return Reply.Jpeg(m.Name + " " + seg[2] + " p" + int.Parse(seg[3].Replace(".jpg", "")));
            }
            if (seg[0].StartsWith("directory~ALL-"))
            {
                int page = int.Parse(seg[0].Substring("directory~ALL-".Length));
                return Reply.Html(ListPage("รายชื่อการ์ตูนทั้งหมด", Catalogue.Manga, page, "./directory~ALL-"));
            }
            if (seg[0] == "search")
            {
                string text = req.Query["text"] ?? "";
                int page = req.Query["page"] == null ? 1 : int.Parse(req.Query["page"]);
                return Reply.Html(ListPage("ผลการค้นหา " + text, Catalogue.Search(text), page, "./search?text=" + HttpUtility.UrlEncode(text) + "&page="));
            }
            if (seg[0] == "manga" && seg.Length == 2 && Catalogue.Find(seg[1]) != null)
            {
                return Reply.Html(MangaPage(Catalogue.Find(seg[1])));
            }
            if (seg[0] == "team.php" && Catalogue.Find(req.Query["manga"] ?? "") != null)
            {
                return Reply.Html(TeamPage(Catalogue.Find(req.Query["manga"])));
            }
            if (seg[0] == "read" && seg.Length == 3 && Catalogue.Find(seg[1]) != null)
            {
                MangaEntry m = Catalogue.Find(seg[1]);
                ChapterEntry c = m.Chapters.FirstOrDefault(x => x.Number == seg[2]);
                return c == null ? Reply.NotFound() : Reply.Html(ReadPage(m, c));
            }
            if (seg[0] == "images" && seg.Length == 3 && seg[1] == "avatar")
            {
                MangaEntry m = Catalogue.Find(seg[2].Replace(".jpg", ""));
                return m == null ? Reply.NotFound() : Reply.Jpeg(m.Name);
            }
            if (seg[0] == "update.php")
            {
                return Reply.Html(UpdatePage());
            }
            return Reply.NotFound();
        }

        private static string Head(string title)
        {
            return "<html>\n<head>\n<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">\n<title>" + Enc(title) + "</title>\n</head>\n<body>\n";
        }

        // "วันนี้ 14:07", "เมื่อวาน 14:07", "2 วันที่แล้ว 14:07", "3 วันที่แล้ว 14:07", else dd/MM/yyyy HH:mm in the Thai calendar
        private static string ThaiDate(DateTime d)
        {
            int days = (DateTime.Today - d.Date).Days;
            string time = d.ToString("HH:mm", TH);
            switch (days)
            {
                case 0: return "วันนี้ " + time;
                case 1: return "เมื่อวาน " + time;
                case 2: return "2 วันที่แล้ว " + time;
                case 3: return "3 วันที่แล้ว " + time;
                default: return d.ToString("dd/MM/yyyy HH:mm", TH);
            }
        }

        // directory and search: one row per manga, its cells side by side (the scraper reads cells 4 and 6 of the row)
        private static string ListPage(string title, List<MangaEntry> list, int page, string link)
        {
            StringBuilder sb = new StringBuilder(Head(title + " - Anity"));
            sb.Append("<h1>").Append(Enc(title)).Append("</h1>\n");
            sb.Append("<table width=\"100%\" class=\"list\">\n");
            sb.Append("<tr><th>ชื่อเรื่อง</th><th>ชื่อไทย</th><th>ผู้แต่ง</th><th>สถานะ</th><th>ตอน</th><th>อัพเดทล่าสุด</th><th>เรื่องย่อ</th></tr>\n");
            foreach (MangaEntry m in list.Skip((page - 1) * PAGE_SIZE).Take(PAGE_SIZE))
            {
                ChapterEntry last = m.Chapters.LastOrDefault();
                sb.Append("<tr><td><a href=\"./manga/").Append(m.Id).Append("\">").Append(Enc(m.Name)).Append("</a></td>");
                sb.Append("<td>").Append(Enc(m.AltName)).Append("</td>");
                sb.Append("<td>").Append(Enc(m.Author)).Append("</td>");
                sb.Append("<td>").Append(Enc(m.Status)).Append("</td>");
                sb.Append("<td>").Append(m.Chapters.Count).Append("</td>");
                sb.Append("<td>").Append(last == null ? "-" : ThaiDate(last.Date)).Append("</td>");
                sb.Append("<td>").Append(Enc(m.Description)).Append("</td></tr>\n");
            }
            sb.Append("</table>\n<div id=\"pageLinks\">");
            int pages = Math.Max(1, (list.Count + PAGE_SIZE - 1) / PAGE_SIZE);
            for (int i = 1; i <= pages; i++)
            {
                sb.Append(i == page ? "<b>" + i + "</b> " : "<a href=\"" + link + i + "\">" + i + "</a> ");
            }
            if (page < pages)
            {
                sb.Append("<a href=\"").Append(link).Append(page + 1).Append("\">Next »</a>");
            }
            sb.Append("</div>\n</body>\n</html>");
            return sb.ToString();
        }

        // the details table: the scraper counts its cells (2 name, 4 author, 7 artist, 9 genres, 19 story); the chapters come from the team tabs
        private static string MangaPage(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder(Head("อ่าน " + m.Name + " แปลไทย : Anity"));
            sb.Append("<table width=\"888\" border=\"0\" cellpadding=\"3\">\n");
            sb.Append("<tr><td width=\"120\">ชื่อเรื่อง :</td><td>").Append(Enc(m.Name)).Append("</td></tr>\n");
            sb.Append("<tr><td>ผู้แต่ง :</td><td>").Append(Enc(m.Author)).Append("</td><td rowspan=\"6\" width=\"200\"><img alt=\"avatar\" src=\"images/avatar/").Append(m.Id).Append(".jpg\"></td></tr>\n");
            sb.Append("<tr><td>ผู้วาด :</td><td>").Append(Enc(m.Artist)).Append("</td></tr>\n");
            sb.Append("<tr><td>ประเภท :</td><td>").Append(Enc(string.Join(", ", m.Genres))).Append("</td></tr>\n");
            sb.Append("<tr><td>ชื่อไทย :</td><td>").Append(Enc(m.AltName)).Append("</td></tr>\n");
            sb.Append("<tr><td>สถานะ :</td><td>").Append(Enc(m.Status)).Append("</td></tr>\n");
            sb.Append("<tr><td>ชนิด :</td><td>").Append(Enc(m.Type)).Append("</td></tr>\n");
            sb.Append("<tr><td>จำนวนตอน :</td><td>").Append(m.Chapters.Count).Append("</td></tr>\n");
            sb.Append("<tr><td colspan=\"3\">เรื่องย่อ :</td></tr>\n");
            sb.Append("<tr><td colspan=\"3\">").Append(Enc(m.Description)).Append("</td></tr>\n");
            sb.Append("</table>\n");
            sb.Append("<div id=\"tabs\">\n<ul>\n<li><a id=\"team1\" href=\"team.php?manga=").Append(m.Id).Append("\">Anity</a></li>\n</ul>\n</div>\n");
            sb.Append("</body>\n</html>");
            return sb.ToString();
        }

        // a team's chapters, newest first; row cells with white space between them (the scraper reads child nodes 1 and 7)
        private static string TeamPage(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table width=\"100%\" class=\"chapter\">\n");
            sb.Append("<tr><th>ตอน</th><th>ทีม</th><th>เข้าชม</th><th>วันที่</th></tr>\n");
            int row = 0;
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                row++;
                sb.Append("<tr class=\"row").Append(row % 2 + 1).Append("\">\n");
                sb.Append("<td>\n<a href=\"./read/").Append(m.Id).Append("/").Append(c.Number).Append("\">").Append(Enc(m.Name + " ตอนที่ " + c.Number + " " + c.Title)).Append("</a></td>\n");
                sb.Append("<td>Anity</td>\n");
                // View counts here come from the row position (100, 200, 300, ...) rather than
                // from visits, as they would on the real site.
                sb.Append("<td>").Append(100 * row).Append("</td>\n");
                sb.Append("<td>").Append(c.Date.ToString("dd/MM/yyyy HH:mm", TH)).Append("</td></tr>\n");
            }
            sb.Append("</table>");
            return sb.ToString();
        }

        // the reader: the title gives the name ("อ่าน <name> - ตอนที่<n> <title> แปลไทย : Anity"), MM_preloadImages the pages
        private static string ReadPage(MangaEntry m, ChapterEntry c)
        {
            StringBuilder sb = new StringBuilder(Head("อ่าน " + m.Name + " - ตอนที่" + c.Number + " " + c.Title + " แปลไทย : Anity"));
            List<string> pages = new List<string>();
            for (int i = 1; i <= c.Pages; i++)
            {
                pages.Add("img_svr+\"" + m.Id + "/" + c.Number + "/" + i.ToString("00") + ".jpg\"");
            }
            sb.Append("<script type=\"text/javascript\">\nvar img_svr = \"http://data.anity.net/manga/\";\n");
            sb.Append("function MM_preloadImages() { var d = document; d.MM_p = new Array(); for (var i = 0; i < arguments.length; i++) { d.MM_p[i] = new Image; d.MM_p[i].src = arguments[i]; } }\n");
            sb.Append("MM_preloadImages(").Append(string.Join(",", pages)).Append(");\n</script>\n");
            sb.Append("<h1>").Append(Enc(m.Name + " ตอนที่ " + c.Number)).Append("</h1>\n<div id=\"reader\"><img id=\"page\" src=\"http://data.anity.net/manga/").Append(m.Id).Append("/").Append(c.Number).Append("/01.jpg\"></div>\n");
            sb.Append("</body>\n</html>");
            return sb.ToString();
        }

        // the latest chapters of every manga, newest first
        private static string UpdatePage()
        {
            StringBuilder sb = new StringBuilder(Head("การ์ตูนอัพเดทล่าสุด - Anity"));
            sb.Append("<table width=\"100%\" cellspacing=\"1\" cellpadding=\"3\">\n");
            sb.Append("<tr><th>ปก</th><th>ตอน</th><th>วันที่</th></tr>\n");
            var latest = Catalogue.Manga.SelectMany(m => m.Chapters.Select(c => new { m, c })).OrderByDescending(x => x.c.Date);
            foreach (var x in latest)
            {
                sb.Append("<tr><td><img src=\"images/avatar/").Append(x.m.Id).Append(".jpg\" alt=\"\" width=\"40\"></td>");
                sb.Append("<td width=\"450\">\n<a href=\"./read/").Append(x.m.Id).Append("/").Append(x.c.Number).Append("\">").Append(Enc(x.m.Name + " ตอนที่ " + x.c.Number + " " + x.c.Title)).Append("</a></td>");
                sb.Append("<td>").Append(ThaiDate(x.c.Date)).Append("</td></tr>\n");
            }
            sb.Append("</table>\n</body>\n</html>");
            return sb.ToString();
        }
    }
}
