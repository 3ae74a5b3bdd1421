// Stands in for www.mangavolume.com (paged manga archive and its search, series pages, one page per reader view) and its image host img.mangavolume.com.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace MangaSites
{
    public class MangaVolume : Site
    {
        private const int PER_PAGE = 3;
        private const string Img = "http://img.mangavolume.com";

        public override string[] Hosts
        {
            get { return new string[] { "www.mangavolume.com", "img.mangavolume.com" }; }
        }

        public override Reply Handle(Request req)
        {
            string path = req.Path;
            Match m;
            if (req.Host == "img.mangavolume.com")
            {
                // /cover/<id>.jpg, /<id>/<number>/<page>.jpg
                m = Regex.Match(path, @"^/(?:cover/([a-z0-9-]+)|([a-z0-9-]+)/([0-9.]+)/(\d+))\.jpg$");
                MangaEntry manga = !m.Success ? null : Catalogue.Find(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
                if (manga == null)
                {
                    return Reply.NotFound();
                }
                if (m.Groups[1].Success)
                {
                    return Reply.Jpeg(manga.Name);
                }
                ChapterEntry c = manga.Chapters.FirstOrDefault(x => x.Number == m.Groups[3].Value);
                int page = int.Parse(m.Groups[4].Value);
                return c == null || page < 1 || page > c.Pages ? Reply.NotFound() : Reply.Jpeg(manga.Name + " " + c.Number + " p" + page);
            }
            // /manga-archive/mangas[/search-<keyword>][/npage-<n>]
            m = Regex.Match(path, @"^/manga-archive/mangas(?:/search-([^/]+))?(?:/npage-(\d+))?$");
            if (m.Success)
            {
                string keyword = m.Groups[1].Success ? HttpUtility.UrlDecode(m.Groups[1].Value) : "";
                int page = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1;
                List<MangaEntry> all = (keyword == "" ? Catalogue.Manga : Catalogue.Search(keyword)).OrderBy(x => x.Name).ToList();
                return Archive(all, m.Groups[1].Success ? "/manga-archive/mangas/search-" + m.Groups[1].Value : "/manga-archive/mangas", keyword, page);
            }
            m = Regex.Match(path, @"^/serie-archive/([a-z0-9-]+)/?$");
            if (m.Success && Catalogue.Find(m.Groups[1].Value) != null)
            {
                return Serie(Catalogue.Find(m.Groups[1].Value));
            }
            // /<id>/chapter-<number>/[<page>]
            m = Regex.Match(path, @"^/([a-z0-9-]+)/chapter-([0-9.]+)/(\d+)?$");
            MangaEntry entry = m.Success ? Catalogue.Find(m.Groups[1].Value) : null;
            ChapterEntry chapter = entry == null ? null : entry.Chapters.FirstOrDefault(x => x.Number == m.Groups[2].Value);
            int pg = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 1;
            if (chapter == null || pg < 1 || pg > chapter.Pages)
            {
                return Reply.NotFound();
            }
            return Reader(entry, chapter, pg);
        }

        private static string SeriePath(MangaEntry m)
        {
            return "/serie-archive/" + m.Id + "/";
        }

        private static string ChapterPath(MangaEntry m, ChapterEntry c)
        {
            return "/" + m.Id + "/chapter-" + c.Number + "/";
        }

        private static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\">\n<title>" + Enc(title) + " - MangaVolume</title>\n</head>\n<body>\n"
                + "<div id=\"Header\"><a href=\"/\">MangaVolume</a> <a href=\"/manga-archive/mangas\">Manga Archive</a></div>\n" + body + "\n</body>\n</html>\n";
        }

        private static Reply Archive(List<MangaEntry> all, string path, string keyword, int page)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<h2>" + (keyword == "" ? "Manga Archive" : "Search: " + Enc(keyword)) + "</h2>\n");
            // every link of the table is a manga
            sb.Append("<table id=\"MostPopular\">\n<tr><th>Manga</th><th>Chapters</th><th>Status</th></tr>\n");
            foreach (MangaEntry m in all.Skip((page - 1) * PER_PAGE).Take(PER_PAGE))
            {
                sb.Append("<tr><td><a href=\"" + SeriePath(m) + "\">" + Enc(m.Name) + "</a></td><td>" + m.Chapters.Count + "</td><td>" + Enc(m.Status) + "</td></tr>\n");
            }
            sb.Append("</table>\n<div class=\"Pages\">");
            if (page > 1)
            {
                sb.Append("<a href=\"" + path + (page > 2 ? "/npage-" + (page - 1) : "") + "\">Previous</a> ");
            }
            sb.Append("<span>" + page + "</span>");
            if (all.Count > page * PER_PAGE)
            {
                sb.Append(" <a href=\"" + path + "/npage-" + (page + 1) + "\">Next</a>");
            }
            sb.Append("</div>");
            return Reply.Html(Page("Manga Archive", sb.ToString()));
        }

        private static Reply Serie(MangaEntry m)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<h1>" + Enc(m.Name) + "</h1>\n");
            sb.Append("<table id=\"Sort\"><tr><td><img src=\"" + Img + "/cover/" + m.Id + ".jpg\" alt=\"" + Enc(m.Name) + "\" title=\"" + Enc(m.Description) + "\" /></td></tr></table>\n");
            // the third paragraph is the genres
            sb.Append("<div id=\"Description\">\n<p>Alternative: " + Enc(m.AltName) + "</p>\n<p>Author: " + Enc(m.Author) + "</p>\n<p>" + string.Join(", ", m.Genres.Select(Enc)) + "</p>\n<p>Status: " + Enc(m.Status) + "</p>\n</div>\n");
            // chapter rows are class alt; row ChildNodes: [1] the name (its first child the link), [3] the date, [5] the uploader
            sb.Append("<table id=\"MainList\">\n<tr>\n<th>Chapter</th>\n<th>Date</th>\n<th>Uploader</th>\n</tr>\n");
            foreach (ChapterEntry c in Enumerable.Reverse(m.Chapters))
            {
                sb.Append("<tr class=\"alt\">\n<td><a href=\"" + ChapterPath(m, c) + "\">" + Enc(m.Name + " " + c.Number) + "</a></td>\n<td>"
                    + c.Date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture) + "</td>\n<td>volumeteam</td>\n</tr>\n");
            }
            sb.Append("</table>");
            return Reply.Html(Page(m.Name, sb.ToString()));
        }

        private static Reply Reader(MangaEntry m, ChapterEntry c, int page)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<div id=\"TopPanel\"><a href=\"" + SeriePath(m) + "\" title=\"Series: " + Enc(m.Name) + "\">" + Enc(m.Name + " " + c.Number) + "</a>\n");
            // a one-page chapter has no page list
            if (c.Pages > 1)
            {
                sb.Append("<select id=\"pages\" onchange=\"window.location=this.value;\">\n");
                for (int i = 1; i <= c.Pages; i++)
                {
                    sb.Append("<option value=\"" + ChapterPath(m, c) + i + "\"" + (i == page ? " selected=\"selected\"" : "") + ">" + i + "</option>\n");
                }
                sb.Append("</select>\n");
            }
            sb.Append("</div>\n");
            string next = page < c.Pages ? ChapterPath(m, c) + (page + 1) : SeriePath(m);
            sb.Append("<div id=\"LeftPanel\"><img src=\"/images/logo.gif\" alt=\"\" />\n<a href=\"" + next + "\"><img src=\"" + Img + "/" + m.Id + "/" + c.Number + "/" + page + ".jpg\" alt=\""
                + Enc(m.Name + " " + c.Number + " - Page " + page) + "\" /></a></div>");
            return Reply.Html(Page(m.Name + " " + c.Number + " - Page " + page, sb.ToString()));
        }
    }
}
