// Jobs of the adult websites (FAKKU, PervEden, EXHentaiGalleries) through Agent against the websites' stand-in (MangaSites).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using ChapterEntry = MangaSites.ChapterEntry;
using MangaEntry = MangaSites.MangaEntry;
using Xunit;

namespace Manga.Tests
{
    [Collection("Sites")]
    public class AdultSiteTests
    {
        static AdultSiteTests()
        {
            // EXHentaiGalleries waits DELAY_PAGE ms after each page and on the "three seconds" page; keep the runs short
            typeof(Agent).Assembly.GetType("Manga.Website.HENG.EXHentaiGalleries").GetField("DELAY_PAGE").SetValue(null, 50);
        }

        // FAKKU: a doujinshi (its search, page and reader); EXHentaiGalleries: a gallery per chapter, the list after FormPage
        [Theory]
        [InlineData("FAKKU", "summer-festival")]
        [InlineData("PervEden", "love-hina")]
        [InlineData("EXHentaiGalleries", "love-hina")]
        public void JobsGiveTheCatalogue(string website, string id)
        {
            Sites.Start();
            Catalogue.Reset();
            MangaEntry entry = Catalogue.Find(id);
            List<ChapterEntry> newest = entry.Chapters.OrderByDescending(c => c.Date).ToList();
            bool galleries = website == "EXHentaiGalleries";

            List<MangaEntry> listed = Catalogue.Manga.Where(m => website != "FAKKU" || m.Type == "Manga").ToList();
            List<MangaInfo> list = AnswerFormPage(9, () => Agent.GetMangaList(website));
            Assert.Equal(galleries ? listed.Sum(m => m.Chapters.Count) : listed.Count, list.Count);
            Assert.All(listed, m => Assert.Contains(list, i => i.NAME.Contains(m.Name)));

            Option.WEBSITE_SEARCH = new ArrayList { website };
            List<Search> found = new Agent().Search(entry.Name.Split(' ')[0].ToLower()).Where(s => s.WEBSITE == website).ToList();
            Assert.Equal(galleries ? entry.Chapters.Count : 1, found.Count);
            Assert.All(found, s => Assert.Contains(entry.Name, s.NAME));

            Search detected = Assert.IsType<Search>(Agent.Detect(found[0].URL));
            Assert.Equal(website, detected.WEBSITE);
            MangaInfo info = new MangaInfo();
            Assert.True(Agent.GetMangaInfo(detected, ref info));
            Assert.Contains(entry.Name, info.NAME);
            Assert.Equal(galleries ? 1 : entry.Chapters.Count, info.CHAPTER.Count);
            string details = info.AUTHOR + "|" + info.ARTIST + "|" + info.GENRES + "|" + info.DESCRIPTION;
            Assert.Contains(entry.Artist, details, StringComparison.OrdinalIgnoreCase);
            Assert.Contains(entry.Genres[0], details, StringComparison.OrdinalIgnoreCase);
            if (website == "PervEden")
            {
                Assert.Equal(entry.AltName, info.ALT_NAME);
                Assert.Equal(entry.Status, info.STATUS);
            }

            int k = info.CHAPTER.Count > 1 ? 1 : 0;
            Chapter chap = info.CHAPTER[k];
            Assert.Equal(website, Assert.IsType<Chapter>(Agent.Detect(chap.URL)).WEBSITE);
            Assert.True(Agent.GetChapter(ref chap));
            Assert.Contains(entry.Name, chap.NAME);
            Assert.Equal(newest[k].Pages, chap.IMG_LIST.Count);
            Assert.True(Utils.HTTPIsContentTypeImage(chap.IMG_LIST[chap.IMG_LIST.Count - 1], chap.URL));
            if (galleries)
            {
                // its pages are downloaded by Chilkat.Http into SAVE_PATH\Caches\<name>
                Assert.Equal(newest[k].Pages, Directory.GetFiles(chap.SAVE_PATH, "*.jpg").Length);
                return;
            }

            // a followed manga whose last chapter is this one, its URL kept as FormMain keeps it (after GetChapter)
            MangaInfo follow = new MangaInfo { WEBSITE = website, NAME = info.NAME, URL = info.URL, URL_LAST_CHAPTER = chap.URL };
            Agent.GetUpdateManga(ref follow);
            Assert.Equal(k, follow.CHAPTER.Count);
            Assert.All(follow.CHAPTER, c => Assert.NotEmpty(c.IMG_LIST));
        }

        // The Update list (ULTIMATE, called directly): galleries found by the chapter's KEYWORD, newer than its URL
        [Fact]
        public void EXHentaiUpdateListGivesNewerChapters()
        {
            Sites.Start();
            Catalogue.Reset();
            List<ChapterEntry> newest = Catalogue.Find("love-hina").Chapters.OrderByDescending(c => c.Date).ToList();
            Option.WEBSITE_SEARCH = new ArrayList { "EXHentaiGalleries" };
            List<Search> found = new Agent().Search("love");
            Func<int, string> chapterUrl = i =>
            {
                MangaInfo info = new MangaInfo();
                Agent.GetMangaInfo(found[i], ref info);
                return info.CHAPTER[0].URL;
            };

            Chapter last = new Chapter("EXHentaiGalleries", chapterUrl(2)) { KEYWORD = "love" };
            List<Chapter> update = Agent.GetLastUpdateManga("EXHentaiGalleries", last);
            Assert.Collection(update, c => Assert.EndsWith(newest[0].Title, c.NAME), c => Assert.EndsWith(newest[1].Title, c.NAME));
            Assert.All(update, c => Assert.Equal("love", c.KEYWORD));
            Assert.Equal(newest[1].Pages, update[1].IMG_LIST.Count);

            last.URL = chapterUrl(0);
            Assert.Empty(Agent.GetLastUpdateManga("EXHentaiGalleries", last));
        }

        // EXHentaiGalleries ends when its network, its page views or its image host fail, instead of asking again forever
        [Fact]
        public void EXHentaiEndsWhenRequestsKeepFailing()
        {
            Sites.Start();
            Catalogue.Reset();
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                string page = FirstPage("naruto", 0);
                WebRequest.DefaultWebProxy = new Refusing(uri => true);
                Assert.Empty(Agent.GetMangaList("EXHentaiGalleries"));

                // a garbled page key gets "Key missing" pages; then the image host refuses every image
                string[] parts = page.Split('/');
                parts[4] = "0000000000";
                WebRequest.DefaultWebProxy = proxy;
                Assert.Equal("NOT FOUND", RunChapter(string.Join("/", parts)).ERR_MSG);
                WebRequest.DefaultWebProxy = new Refusing(uri => uri.AbsolutePath.StartsWith("/h/"));
                Chapter chap = RunChapter(page);
                Assert.Equal("NOT FOUND", chap.ERR_MSG);
                Assert.Empty(chap.IMG_LIST);
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        // EXHentaiGalleries: a name with "&" is searched as one keyword; a gallery without pages does not stop the Update list
        [Fact]
        public void EXHentaiSearchesOddNamesAndUpdatesPastEmptyGalleries()
        {
            Sites.Start();
            Catalogue.Reset();
            try
            {
                ChapterEntry newest = Catalogue.Find("love-hina").Chapters.OrderByDescending(c => c.Date).First();
                Chapter last = new Chapter("EXHentaiGalleries", FirstPage("love", 1)) { KEYWORD = "love" };
                Catalogue.AddChapter("love-hina", new ChapterEntry { Number = "6", Title = "Extra", Pages = 0, Date = DateTime.Now });
                List<Chapter> update = Agent.GetLastUpdateManga("EXHentaiGalleries", last);
                Assert.Contains(update, c => c.NAME.EndsWith(newest.Title) && c.IMG_LIST.Count == newest.Pages);

                MangaEntry entry = Catalogue.Find("naruto");
                entry.Name = "Love & Peace";
                List<Search> found = new Agent().Search("love & peace");
                Assert.Equal(entry.Chapters.Count, found.Count);
                Assert.All(found, s => Assert.Contains(entry.Name, s.NAME));
            }
            finally
            {
                Catalogue.Reset();
            }
        }

        // PervEden and FAKKU: a page without an optional part (label, details block, pagination) still gives the rest
        [Fact]
        public void PervEdenAndFAKKUReadPagesWithoutOptionalParts()
        {
            Sites.Start();
            Catalogue.Reset();
            try
            {
                MangaEntry entry = Catalogue.Find("love-hina");
                entry.AltName = "";
                entry.Status = "";
                MangaInfo info = Info("PervEden", "http://www.perveden.com/en-manga/love-hina/");
                Assert.Equal("", info.ALT_NAME);
                Assert.Equal("", info.STATUS);
                Assert.Equal(entry.Author, info.AUTHOR);

                entry.Author = entry.Artist = entry.Description = "";
                entry.Genres.Clear();
                Assert.Equal(entry.Chapters.Count, Info("PervEden", "http://www.perveden.com/en-manga/love-hina/").CHAPTER.Count);
                Assert.Equal(entry.Chapters.Count, Info("FAKKU", "http://www.fakku.net/manga/love-hina").CHAPTER.Count);

                Catalogue.AddChapter("love-hina", new ChapterEntry { Number = "6", Title = "Extra", Pages = 1, Date = DateTime.Now });
                Chapter chap = new Chapter("PervEden", "http://www.perveden.com/en-manga/love-hina/6/1/");
                Assert.True(Agent.GetChapter(ref chap));
                Assert.Single(chap.IMG_LIST);
            }
            finally
            {
                Catalogue.Reset();
            }
        }

        private static MangaInfo Info(string website, string url)
        {
            MangaInfo info = new MangaInfo();
            Assert.True(Agent.GetMangaInfo(new Search(website, url, url), ref info));
            return info;
        }

        // the first page of the i-th gallery found by keyword
        private static string FirstPage(string keyword, int i)
        {
            Option.WEBSITE_SEARCH = new ArrayList { "EXHentaiGalleries" };
            MangaInfo info = new MangaInfo();
            Agent.GetMangaInfo(new Agent().Search(keyword)[i], ref info);
            return info.CHAPTER[0].URL;
        }

        // EXHentaiGalleries.GetChapter through Agent, ended within a minute
        private static Chapter RunChapter(string url)
        {
            Chapter chap = new Chapter("EXHentaiGalleries", url);
            Task<bool> job = Task.Run(() => Agent.GetChapter(ref chap));
            Assert.True(job.Wait(60000), "GetChapter goes on");
            Assert.False(job.Result);
            return chap;
        }

        // a proxy that sends the requests it refuses to a closed port, the rest to the stand-in
        private class Refusing : IWebProxy
        {
            private readonly Func<Uri, bool> refuse;

            public Refusing(Func<Uri, bool> refuse)
            {
                this.refuse = refuse;
            }

            public ICredentials Credentials { get; set; }

            public Uri GetProxy(Uri uri)
            {
                return new Uri("http://127.0.0.1:" + (refuse(uri) ? 1 : Sites.Start()));
            }

            public bool IsBypassed(Uri uri)
            {
                return false;
            }
        }

        // EXHentaiGalleries asks for a page range before listing: answer FormPage as a user does (To = to, OK)
        private static T AnswerFormPage<T>(int to, Func<T> job)
        {
            using (Timer timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    FormPage form = Application.OpenForms.OfType<FormPage>().FirstOrDefault();
                    if (form != null)
                    {
                        timer.Stop();
                        ((NumericUpDown)form.Controls.Find("numericUpDownTo", true)[0]).Value = to;
                        ((Button)form.Controls.Find("buttonOK", true)[0]).PerformClick();
                    }
                };
                timer.Start();
                return job();
            }
        }
    }
}
