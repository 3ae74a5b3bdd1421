// Stands in for www.nekopost.net (Thai manga and doujin: project directory, project page, reader and its ajax data, latest manga/doujin lists) and its file server fs2.nekopost.net.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

namespace MangaSites
{
    public class NekoPost : Site
    {
        private const string URL = "http://www.nekopost.net/";
        private const string FILES = "http://fs2.nekopost.net/";
        private const int LATEST_SIZE = 5;
        private static readonly CultureInfo TH = new CultureInfo("th-TH");

        public override string[] Hosts
        {
            get { return new string[] { "www.nekopost.net", "fs2.nekopost.net" }; }
        }

        public override Reply Handle(Request req)
        {
            string[] seg = req.Path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(s => HttpUtility.UrlDecode(s)).ToArray();
            if (seg.Length == 0)
            {
                return Reply.Html("<html><head><title>NekoPost</title></head><body><a href=\"project/manga\">Manga</a> <a href=\"project/doujin\">Doujin</a></body></html>");
            }
            if (req.Host == "fs2.nekopost.net")
            {
                // /cover/<id>.jpg and /<page_dir><pid>/<cid>/<nn>.jpg, page_dir "nekopost_bak/project_list/"
                if (seg.Length == 2 && seg[0] == "cover" && Catalogue.Find(seg[1].Replace(".jpg", "")) != null)
                {
                    return Reply.Jpeg(Catalogue.Find(seg[1].Replace(".jpg", "")).Name);
                }
                ChapterEntry c = null;
                MangaEntry m = seg.Length == 5 && seg[0] == "nekopost_bak" && seg[1] == "project_list" ? FindChapter(seg[seg.Length - 2], out c) : null;
                if (m == null || m.Id != seg[seg.Length - 3])
                {
                    return Reply.NotFound();
                }
                return Reply.Jpeg(m.Name + " " + c.Number + " p" + int.Parse(seg[seg.Length - 1].Replace(".jpg", "")));
            }
            if (seg[0] == "ajax" && seg.Length == 4 && seg[1] == "ajax_project_dir")
            {
                // /ajax/ajax_project_dir/<keyword or All>/<page>: the directory and the search
                return Reply.Html(DirFragment(seg[2] == "All" ? Catalogue.Manga : Catalogue.Search(seg[2])));
            }
            if (seg[0] == "ajax" && seg.Length == 4 && seg[1] == "ajax_project_list_more")
            {
                return Reply.Html(MoreFragment(Latest(seg[3] == "d"), int.Parse(seg[2])));
            }
            if (seg[0] == "project" && seg.Length == 2 && (seg[1] == "manga" || seg[1] == "doujin"))
            {
                return Reply.Html(LatestPage(seg[1] == "doujin"));
            }
            if (seg[0] == "project" && seg.Length == 4 && seg[1] == "ajaxChapterData" && Catalogue.Find(seg[2]) != null)
            {
                return Reply.Html(ChapterData(Catalogue.Find(seg[2])));
            }
            if (seg[0] == "project" && seg.Length == 4 && seg[1] == "ajaxPageData")
            {
                ChapterEntry c;
                MangaEntry m = FindChapter(seg[2], out c);
                return m == null ? Reply.NotFound() : Reply.Html(PageData(m, c));
            }
            if ((seg[0] == "manga" || seg[0] == "doujin") && Catalogue.Find(seg[1]) != null)
            {
                MangaEntry m = Catalogue.Find(seg[1]);
                if (seg.Length == 2)
                {
                    return Reply.Html(ProjectPage(m));
                }
                ChapterEntry c = m.Chapters.FirstOrDefault(x => x.Number == seg[2]);
                return c == null || seg.Length > 3 ? Reply.NotFound() : Reply.Html(ReadPage(m, c));
            }
            return Reply.NotFound();
        }

        // a project's address: manga/<id> or doujin/<id>
        private static string Project(MangaEntry m)
        {
            return (m.Type == "Doujinshi" ? "doujin/" : "manga/") + m.Id;
        }

        // a chapter's id (cid): <manga id>.<number>
        private static string Cid(MangaEntry m, ChapterEntry c)
        {
            return m.Id + "." + c.Number;
        }

        private static MangaEntry FindChapter(string cid, out ChapterEntry c)
        {
            c = null;
            int dot = cid.IndexOf('.');
            MangaEntry m = dot < 0 ? null : Catalogue.Find(cid.Substring(0, dot));
            if (m != null)
            {
                c = m.Chapters.FirstOrDefault(x => x.Number == cid.Substring(dot + 1));
            }
            return c == null ? null : m;
        }

        // the directory (ajax): one item per project; the scraper reads the second child's children 0 (name), 2 (type), 4 (chapters) and the fifth child (story)
        private static string DirFragment(List<MangaEntry> list)
        {
            StringBuilder sb = new StringBuilder("<ul class=\"project_dir\">\n");
            foreach (MangaEntry m in list)
            {
                sb.Append("<li class=\"bgeven\"><a href=\"").Append(Project(m)).Append("\"><img src=\"").Append(FILES).Append("cover/").Append(m.Id).Append(".jpg\" width=\"60\"></a> ");
                sb.Append("<div class=\"info\"><a href=\"").Append(Project(m)).Append("\"><b>").Append(Enc(m.Name)).Append("</b></a><br><span>").Append(Enc(m.Type)).Append("</span><br><span>").Append(m.Chapters.Count).Append("</span></div> ");
                sb.Append("<p>").Append(Enc(m.Description)).Append("</p></li>\n");
            }
            sb.Append("</ul>");
            return sb.ToString();
        }

        // the project page: cover, name, the details table (cells 3 author, 5 artist, 14 story), the categories, the chapters newest first
        private static string ProjectPage(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder("<html>\n<head>\n<meta charset=\"utf-8\">\n<title>").Append(Enc(m.Name)).Append(" | NekoPost</title>\n</head>\n<body>\n");
            ChapterEntry last = m.Chapters.LastOrDefault();
            sb.Append("<div class=\"project_desc\">\n<img src=\"").Append(FILES).Append("cover/").Append(m.Id).Append(".jpg\">\n");
            sb.Append("<em>").Append(Enc(m.Name)).Append(" <a href=\"#\" class=\"fav\">Favorite</a></em>\n");
            sb.Append("<table>\n");
            sb.Append("<tr><td colspan=\"2\">").Append(Enc(m.AltName)).Append("</td></tr>\n");
            sb.Append("<tr><td>Author</td><td>").Append(Enc(m.Author)).Append("</td></tr>\n");
            sb.Append("<tr><td>Artist</td><td>").Append(Enc(m.Artist)).Append("</td></tr>\n");
            sb.Append("<tr><td>Status</td><td>").Append(Enc(m.Status)).Append("</td></tr>\n");
            sb.Append("<tr><td>Type</td><td>").Append(Enc(m.Type)).Append("</td></tr>\n");
            sb.Append("<tr><td>Chapter</td><td>").Append(m.Chapters.Count).Append("</td></tr>\n");
            sb.Append("<tr><td>Update</td><td>").Append(last == null ? "-" : last.Date.ToString("dd/MM/yyyy", TH)).Append("</td></tr>\n");
            sb.Append("<tr><td colspan=\"2\"><b>Describe</b><br>").Append(Enc(m.Description)).Append("</td></tr>\n");
            sb.Append("</table>\n");
            sb.Append("<pre>Name : ").Append(Enc(m.AltName)).Append("</pre>\n");
            sb.Append("<pre>Category : ").Append(Enc(string.Join(", ", m.Genres))).Append("</pre>\n");
            sb.Append("</div>\n<div id=\"chapter_list\">\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<p><span>Ch.").Append(c.Number).Append(" - ").Append(Enc(c.Title)).Append("</span><span><a href=\"").Append(URL).Append(Project(m)).Append("/").Append(c.Number).Append("\">Read</a></span></p>\n");
            }
            sb.Append("</div>\n</body>\n</html>");
            return sb.ToString();
        }

        // the reader: the title gives the manga, the script its project, chapter, file server and folder
        private static string ReadPage(MangaEntry m, ChapterEntry c)
        {
            StringBuilder sb = new StringBuilder("<html>\n<head>\n<meta charset=\"utf-8\">\n<title>").Append(Enc(m.Name)).Append(" | NekoPost</title>\n");
            sb.Append("<script type=\"text/javascript\">var pid=\"").Append(m.Id).Append("\";var cid=\"").Append(Cid(m, c)).Append("\";var cname=\"").Append(c.Number);
            sb.Append("\";var page_server=\"fs003\";var page_dir=\"nekopost_bak/project_list/\"; var page_gid=\"").Append(Cid(m, c)).Append("\";var page_drm=\"0\";</script>\n");
            sb.Append("</head>\n<body>\n<select id=\"dropdown_chapter\"></select> <select id=\"dropdown_page\"></select>\n<div id=\"page_area\"></div>\n</body>\n</html>");
            return sb.ToString();
        }

        // the project's chapters (ajax) for the reader's drop-down: "Ch.<n> - <title>", "Ch.<n>" when it has no title
        private static string ChapterData(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder("<select id=\"dropdown_chapter\">\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<option value=\"").Append(c.Number).Append("\">Ch.").Append(c.Number).Append(string.IsNullOrEmpty(c.Title) ? "" : " - " + Enc(c.Title)).Append("</option>\n");
            }
            sb.Append("</select>");
            return sb.ToString();
        }

        // the chapter's pages (ajax): the file names in alt
        private static string PageData(MangaEntry m, ChapterEntry c)
        {
            StringBuilder sb = new StringBuilder("<select id=\"dropdown_page\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<option alt=\"").Append(i.ToString("00")).Append(".jpg\" value=\"").Append(i).Append("\">Ch.").Append(c.Number).Append("-P.").Append(i).Append("{ ").Append(i).Append("/").Append(c.Pages).Append(" }</option>\n");
            }
            sb.Append("</select>");
            return sb.ToString();
        }

        // the latest chapters of the manga (or the doujin), newest first
        private static List<KeyValuePair<MangaEntry, ChapterEntry>> Latest(bool doujin)
        {
            return Catalogue.Manga.Where(m => (m.Type == "Doujinshi") == doujin)
                .SelectMany(m => m.Chapters.Select(c => new KeyValuePair<MangaEntry, ChapterEntry>(m, c)))
                .OrderByDescending(x => x.Value.Date).ToList();
        }

        private static string ChapterText(ChapterEntry c)
        {
            return "Ch." + c.Number + "-" + Enc(c.Title);
        }

        // the first page: one item per project, the manga's consecutive chapters together (the doujin one each), "Ch.<n>-<title>" after a <br>
        private static string LatestPage(bool doujin)
        {
            StringBuilder sb = new StringBuilder("<html>\n<head>\n<meta charset=\"utf-8\">\n<title>NekoPost - ").Append(doujin ? "Doujin" : "Manga").Append("</title>\n</head>\n<body>\n<ul id=\"project_list\">\n");
            List<KeyValuePair<MangaEntry, ChapterEntry>> page = Latest(doujin).Take(LATEST_SIZE).ToList();
            for (int i = 0; i < page.Count; )
            {
                MangaEntry m = page[i].Key;
                sb.Append("<li>\n<div class=\"pull-left\">\n<a href=\"").Append(Project(m)).Append("\"><b>").Append(Enc(m.Name)).Append("</b></a>\n");
                DateTime date = page[i].Value.Date;
                do
                {
                    sb.Append("<br>").Append(ChapterText(page[i].Value)).Append("\n");
                    i++;
                }
                while (!doujin && i < page.Count && page[i].Key == m);
                sb.Append("</div>\n<div class=\"pull-right\">").Append(date.ToString("dd/MM/yyyy", TH)).Append("</div>\n</li>\n");
            }
            sb.Append("</ul>\n<a id=\"more\" href=\"#\">more</a>\n</body>\n</html>");
            return sb.ToString();
        }

        // the following pages (ajax, "more"): one item per chapter, nothing when the list is over
        private static string MoreFragment(List<KeyValuePair<MangaEntry, ChapterEntry>> latest, int n)
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<MangaEntry, ChapterEntry> x in latest.Skip(n * LATEST_SIZE).Take(LATEST_SIZE))
            {
                sb.Append("<li class=\"list-group-item\"><div class=\"pull-left\"><a href=\"").Append(Project(x.Key)).Append("\"><b>").Append(Enc(x.Key.Name)).Append("</b></a><br>").Append(ChapterText(x.Value));
                sb.Append("</div><div class=\"pull-right\">").Append(x.Value.Date.ToString("dd/MM/yyyy", TH)).Append("</div></li>\n");
            }
            return sb.ToString();
        }
    }
}
