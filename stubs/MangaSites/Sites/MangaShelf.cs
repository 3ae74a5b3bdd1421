// Stands in for www.mangashelf.example, the website of the example plug-in (examples/MangaPluginExample).
using System.Collections.Generic;
using System.Text;

namespace MangaSites
{
    public class MangaShelf : Site
    {
        private const string URL = "http://www.mangashelf.example";

        public override string[] Hosts
        {
            get { return new string[] { "www.mangashelf.example" }; }
        }

        private static Reply List(List<MangaEntry> list)
        {
            StringBuilder html = new StringBuilder("<html><body>");
            foreach (MangaEntry m in list)
            {
                html.Append("<a class=\"manga\" href=\"" + URL + "/manga/" + m.Id + "\">" + Enc(m.Name) + "</a>\n");
            }
            return Reply.Html(html.Append("</body></html>").ToString());
        }

        public override Reply Handle(Request req)
        {
            string[] path = req.Path.Trim('/').Split('/');
            if (path[0] == "list")
            {
                return List(Catalogue.Manga);
            }
            if (path[0] == "search")
            {
                return List(Catalogue.Search(req.Query["q"]));
            }
            if (path[0] == "img")
            {
                return Reply.Jpeg(string.Join(" ", path, 1, path.Length - 1));
            }
            MangaEntry manga = path.Length > 1 && path[0] == "manga" ? Catalogue.Find(path[1]) : null;
            if (manga == null)
            {
                return Reply.NotFound();
            }
            StringBuilder html = new StringBuilder("<html><body>");
            if (path.Length == 2)
            {
                html.Append("<img class=\"cover\" src=\"" + URL + "/img/" + manga.Id + "/cover\">\n");
                html.Append("<p class=\"name\">" + Enc(manga.Name) + "</p>\n<p class=\"alt\">" + Enc(manga.AltName) + "</p>\n");
                html.Append("<p class=\"author\">" + Enc(manga.Author) + "</p>\n<p class=\"artist\">" + Enc(manga.Artist) + "</p>\n");
                html.Append("<p class=\"genres\">" + Enc(string.Join(", ", manga.Genres)) + "</p>\n<p class=\"status\">" + Enc(manga.Status) + "</p>\n");
                html.Append("<p class=\"type\">" + Enc(manga.Type) + "</p>\n<p class=\"description\">" + Enc(manga.Description) + "</p>\n");
                for (int i = manga.Chapters.Count - 1; i >= 0; i--)
                {
                    html.Append("<a class=\"chapter\" href=\"" + URL + "/manga/" + manga.Id + "/" + manga.Chapters[i].Number + "\">" + Enc(manga.Name + " " + manga.Chapters[i].Number) + "</a>\n");
                }
                return Reply.Html(html.Append("</body></html>").ToString());
            }
            ChapterEntry chapter = manga.Chapters.Find(c => c.Number == path[2]);
            if (chapter == null)
            {
                return Reply.NotFound();
            }
            html.Append("<p class=\"title\">" + Enc(manga.Name) + "</p>\n<p class=\"number\">" + chapter.Number + "</p>\n");
            for (int p = 1; p <= chapter.Pages; p++)
            {
                html.Append("<img class=\"page\" src=\"" + URL + "/img/" + manga.Id + "/" + chapter.Number + "/" + p + ".jpg\">\n");
            }
            return Reply.Html(html.Append("</body></html>").ToString());
        }
    }
}
