// Stands in for www.batoto.net (search/list table, comic page, reader pages) and its image host img.batoto.net.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace MangaSites
{
    public class BATOTO : Site
    {
        private const string Root = "http://www.batoto.net";
        private const string Img = "http://img.batoto.net";
        private const int PageSize = 3;
        private const string Group = "Stand-in Scans";

        public override string[] Hosts
        {
            get { return new string[] { "www.batoto.net", "img.batoto.net" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            Match m;
            if (req.Host == "img.batoto.net")
            {
                m = Regex.Match(path, @"^/comics/([a-z0-9-]+)/(\d+)/img(\d+)\.jpg$");
                if (m.Success)
                {
                    MangaEntry manga = Catalogue.Find(m.Groups[1].Value);
                    int ci = ChapterIndex(manga, int.Parse(m.Groups[2].Value));
                    int page = int.Parse(m.Groups[3].Value);
                    if (ci < 0 || page < 1 || page > manga.Chapters[ci].Pages)
                    {
                        return Reply.NotFound();
                    }
                    return Reply.Jpeg(manga.Name + " " + manga.Chapters[ci].Number + " p" + page);
                }
                m = Regex.Match(path, @"^/forums/uploads/([a-z0-9-]+)\.jpg$");
                if (m.Success && Catalogue.Find(m.Groups[1].Value) != null)
                {
                    return Reply.Jpeg(Catalogue.Find(m.Groups[1].Value).Name);
                }
                return Reply.NotFound();
            }
            if (path == "/search")
            {
                return SearchPage(req.Query["name"] ?? "", req.Query["p"]);
            }
            m = Regex.Match(path, @"^/comic/_/(comics/)?([a-z0-9-]+)-r\d+/?$");
            if (m.Success && Catalogue.Find(m.Groups[2].Value) != null)
            {
                return ComicPage(Catalogue.Find(m.Groups[2].Value));
            }
            m = Regex.Match(path, @"^/read/_/(\d+)/(?:[^/]*(?:/(\d+))?)?/?$");
            if (m.Success)
            {
                int id = int.Parse(m.Groups[1].Value);
                MangaEntry manga = MangaOf(id);
                int ci = ChapterIndex(manga, id);
                int page = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
                if (ci < 0 || page < 1 || page > manga.Chapters[ci].Pages)
                {
                    return Reply.NotFound();
                }
                return ReadPage(manga, ci, page);
            }
            return Reply.NotFound();
        }

        // chapter ids: 200000 + 100 * manga position + chapter position
        private static int ChapterId(MangaEntry manga, int ci)
        {
            return 200000 + 100 * Catalogue.Manga.IndexOf(manga) + ci;
        }

        private static MangaEntry MangaOf(int id)
        {
            int mi = (id - 200000) / 100;
            return mi >= 0 && mi < Catalogue.Manga.Count ? Catalogue.Manga[mi] : null;
        }

        private static int ChapterIndex(MangaEntry manga, int id)
        {
            if (manga == null)
            {
                return -1;
            }
            int ci = id - ChapterId(manga, 0);
            return ci >= 0 && ci < manga.Chapters.Count ? ci : -1;
        }

        private static string ComicUrl(MangaEntry manga, bool comics)
        {
            return Root + "/comic/_/" + (comics ? "comics/" : "") + manga.Id + "-r" + (1000 + Catalogue.Manga.IndexOf(manga));
        }

        private static string ChapterUrl(MangaEntry manga, int ci)
        {
            ChapterEntry c = manga.Chapters[ci];
            return Root + "/read/_/" + ChapterId(manga, ci) + "/" + manga.Id.Replace('-', '_')
                + (c.Volume > 0 ? "_v" + c.Volume : "") + "_ch" + c.Number + "_by_stand-in-scans";
        }

        private static string ChapterText(ChapterEntry c)
        {
            return (c.Volume > 0 ? "Vol." + c.Volume + " " : "") + "Ch." + c.Number + ": " + c.Title;
        }

        private static string DateText(DateTime date)
        {
            return date.ToString("dd MMMM yyyy - hh:mm tt", CultureInfo.InvariantCulture);
        }

        private static Reply Page(string title, string body)
        {
            return Reply.Html("<!DOCTYPE html>\n<html>\n<head>\n<title>" + Enc(title) + "</title>\n</head>\n<body>\n"
                + "<div id=\"branding\"><a href=\"" + Root + "/\">Batoto</a></div>\n" + body + "\n</body>\n</html>\n");
        }

        private static Reply SearchPage(string name, string p)
        {
            int page;
            if (!int.TryParse(p, out page) || page < 1)
            {
                page = 1;
            }
            List<MangaEntry> found = Catalogue.Search(name).OrderBy(x => x.Name).ToList();
            StringBuilder sb = new StringBuilder();
            sb.Append("<form action=\"" + Root + "/search\" method=\"get\"><input type=\"text\" name=\"name\" value=\"" + Enc(name) + "\" /></form>\n");
            sb.Append("<div id=\"comic_search_results\">\n<table class=\"ipb_table chapters_list\">\n");
            sb.Append("<tr class=\"header\">\n<th>Title</th>\n<th>Author</th>\n<th>Rating</th>\n<th>Views</th>\n<th>Follows</th>\n<th>Last Update</th>\n</tr>\n");
            foreach (MangaEntry manga in found.Skip((page - 1) * PageSize).Take(PageSize))
            {
                sb.Append("<tr>\n");
                sb.Append("<td><strong><a href=\"" + ComicUrl(manga, false) + "\"><img src=\"" + Root + "/book.png\" /> " + Enc(manga.Name) + "</a></strong></td>\n");
                sb.Append("<td>" + Enc(manga.Author) + "</td>\n");
                // Every row shows the same 4.5 rating, and views and follows are worked out from
                // the length of the name (a 10-letter name gives 10000 + 137 * 10 = 11370 views
                // and 100 + 7 * 10 = 170 follows), whereas the site shows each comic's own counts.
                sb.Append("<td>4.5</td>\n");
                sb.Append("<td>" + (10000 + 137 * manga.Name.Length) + "</td>\n");
                sb.Append("<td>" + (100 + 7 * manga.Name.Length) + "</td>\n");
                sb.Append("<td>" + Enc(DateText(manga.Chapters.Max(c => c.Date))) + "</td>\n");
                sb.Append("</tr>\n");
            }
            if (found.Count > page * PageSize)
            {
                sb.Append("<tr id=\"show_more_row\">\n<td colspan=\"6\"><span class=\"show_more\">Show more...</span></td>\n</tr>\n");
            }
            sb.Append("</table>\n</div>");
            return Page("Search - Batoto", sb.ToString());
        }

        private static Reply ComicPage(MangaEntry manga)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1 class=\"ipsType_pagetitle\">" + Enc(manga.Name) + "</h1>\n");
            sb.Append("<div class=\"ipsBox\">\n");
            sb.Append("<div style=\"float:left;\"><img src=\"" + Img + "/forums/uploads/" + manga.Id + ".jpg\" /></div>\n");
            sb.Append("<div>\n<table class=\"ipb_table\">\n");
            sb.Append("<tr>\n<td>Alt Names:</td>\n<td>" + Enc(manga.AltName) + "</td>\n</tr>\n");
            sb.Append("<tr>\n<td>Author:</td>\n<td>" + Enc(manga.Author) + "</td>\n</tr>\n");
            sb.Append("<tr>\n<td>Artist:</td>\n<td>" + Enc(manga.Artist) + "</td>\n</tr>\n");
            sb.Append("<tr>\n<td>Genres:</td>\n<td>" + string.Join(" ", manga.Genres.Select(g => "<a href=\"" + Root + "/search?genres=" + Enc(g.ToLower()) + "\"><span class=\"genre_tag\">" + Enc(g) + "</span></a>")) + "</td>\n</tr>\n");
            sb.Append("<tr>\n<td>Type:</td>\n<td>" + Enc(manga.Type) + "</td>\n</tr>\n");
            sb.Append("<tr>\n<td>Status:</td>\n<td>" + Enc(manga.Status) + "</td>\n</tr>\n");
            sb.Append("<tr>\n<td>Description:</td>\n<td>" + Enc(manga.Description) + "</td>\n</tr>\n");
            sb.Append("</table>\n</div>\n</div>\n");
            sb.Append("<table class=\"ipb_table chapters_list\">\n");
            sb.Append("<tr class=\"header\">\n<th>Title</th>\n<th>Language</th>\n<th>Group</th>\n<th>Contributor</th>\n<th>Date</th>\n</tr>\n");
            for (int ci = manga.Chapters.Count - 1; ci >= 0; ci--)
            {
                ChapterEntry c = manga.Chapters[ci];
                sb.Append("<tr class=\"row lang_English chapter_row\">\n");
                sb.Append("<td><a href=\"" + ChapterUrl(manga, ci) + "\"><img src=\"" + Root + "/book_open.png\" /> " + Enc(ChapterText(c)) + "</a></td>\n");
                sb.Append("<td><div title=\"English\" class=\"flag\"></div></td>\n");
                // Every chapter row names the same group and the same uploader, whereas the site
                // lists whoever uploaded each chapter.
                sb.Append("<td><a href=\"" + Root + "/group/_/stand-in-scans-r1\">" + Group + "</a></td>\n");
                sb.Append("<td><a href=\"" + Root + "/forums/user/1-uploader/\">uploader</a></td>\n");
                sb.Append("<td>" + Enc(DateText(c.Date)) + "</td>\n");
                sb.Append("</tr>\n");
            }
            sb.Append("</table>");
            return Page(manga.Name + " - Batoto", sb.ToString());
        }

        private static Reply ReadPage(MangaEntry manga, int ci, int page)
        {
            ChapterEntry c = manga.Chapters[ci];
            string url = ChapterUrl(manga, ci);
            string alt = manga.Name + " - " + (c.Volume > 0 ? "vol " + c.Volume + " " : "") + "ch " + c.Number + " Page " + page + " | Batoto!";
            string next = page < c.Pages ? url + "/" + (page + 1)
                : ci + 1 < manga.Chapters.Count ? ChapterUrl(manga, ci + 1) : ComicUrl(manga, true);
            StringBuilder sb = new StringBuilder();
            sb.Append("<div class=\"moderation_bar rounded clear\">\n<ul>\n<li>\n");
            sb.Append("<select name=\"chapter_select\" id=\"chapter_select\" onchange=\"window.location=this.value;\">\n");
            for (int i = manga.Chapters.Count - 1; i >= 0; i--)
            {
                sb.Append("<option value=\"" + ChapterUrl(manga, i) + "\"" + (i == ci ? " selected=\"selected\"" : "") + ">" + Enc(ChapterText(manga.Chapters[i])) + "</option>\n");
            }
            sb.Append("</select>\n</li>\n<li>\n");
            sb.Append("<select name=\"page_select\" id=\"page_select\" onchange=\"window.location=this.value;\">\n");
            for (int i = 1; i <= c.Pages; i++)
            {
                sb.Append("<option value=\"" + url + "/" + i + "\"" + (i == page ? " selected=\"selected\"" : "") + ">page " + i + "</option>\n");
            }
            sb.Append("</select>\n</li>\n</ul>\n</div>\n");
            sb.Append("<div style=\"text-align:center;\">\n<a href=\"" + next + "\"><img id=\"comic_page\" style=\"max-width: 100%;\" src=\""
                + Img + "/comics/" + manga.Id + "/" + ChapterId(manga, ci) + "/img" + page.ToString("000000") + ".jpg\" alt=\"" + Enc(alt) + "\" /></a>\n</div>");
            return Page(alt, sb.ToString());
        }
    }
}
