// Jobs of the English websites through Agent against the websites' stand-in (MangaSites).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using ChapterEntry = MangaSites.ChapterEntry;
using MangaEntry = MangaSites.MangaEntry;
using Xunit;

namespace Manga.Tests
{
    /// <summary>
    /// Tests in the xUnit collection "Sites" run one after another, not in parallel, so the static
    /// Catalogue and Option values that one test sets are not changed under it by another test in
    /// the collection.
    /// </summary>
    [Collection("Sites")]
    public class EnglishSiteTests
    {
        /// <summary>
        /// Runs the whole chain for one website (list, search, manga info, URL detection, chapter
        /// pages and follow update) and checks each step against the Catalogue entry "love-hina".
        /// </summary>
        [Theory]
        [InlineData("BATOTO")]
        [InlineData("MangaReader")]
        [InlineData("MangaFox")]
        [InlineData("MangaEden")]
        [InlineData("MangaCow")]
        [InlineData("MangaInn")]
        [InlineData("TenManga")]
        [InlineData("EatManga")]
        [InlineData("MangaVolume")]
        public void JobsGiveTheCatalogue(string website)
        {
            Sites.Start();
            // Catalogue.Reset runs before any read, so every expected value below comes from the
            // same reset state.
            Catalogue.Reset();
            MangaEntry love = Catalogue.Find("love-hina");

            List<MangaInfo> list = Agent.GetMangaList(website);
            // Both name lists are sorted before they are compared, so the website may list manga
            // in any order, but the count and every name must match.
            Assert.Equal(Catalogue.Manga.Select(m => m.Name).OrderBy(n => n), list.Select(i => i.NAME).OrderBy(n => n));

            Option.WEBSITE_SEARCH = new ArrayList { website };
            // Only this website is searched, and Assert.Single fails unless "love" finds exactly
            // one manga there.
            Search found = Assert.Single(new Agent().Search("love").Where(s => s.WEBSITE == website));
            Assert.Equal(love.Name, found.NAME);

            MangaInfo info = new MangaInfo();
            Assert.True(Agent.GetMangaInfo(found, ref info));
            Assert.Equal(love.Name, info.NAME.Trim());
            string[] details = { info.AUTHOR, info.ARTIST, info.ALT_NAME, info.GENRES, info.STATUS, info.DESCRIPTION };
            // Only the first genre and the first 30 characters of the description are expected
            // inside the site's text; Substring(0, 30) needs a catalogue description of at least
            // 30 characters.
            string[] truth = { love.Author, love.Artist, love.AltName, love.Genres[0], love.Status, love.Description.Substring(0, 30) };
            for (int i = 0; i < details.Length; i++)
            {
                // An empty field passes, so a website that shows no author or status is accepted.
                // A non-empty field must contain the expected text, and on failure its value is
                // the assert message.
                Assert.True(details[i] == "" || details[i].Contains(truth[i]), details[i]);
            }
            Assert.Equal(love.Chapters.Count, info.CHAPTER.Count);

            Assert.Equal(website, Assert.IsType<Search>(Agent.Detect(info.URL)).WEBSITE);
            // Index 1 is the second listed chapter, so the manga needs at least two chapters; this
            // chapter is read and then used as the followed manga's last chapter.
            Chapter chap = info.CHAPTER[1];
            Assert.Equal(website, Assert.IsType<Chapter>(Agent.Detect(chap.URL)).WEBSITE);

            Assert.True(Agent.GetChapter(ref chap));
            // Finds the catalogue chapter by name: for a manga named Love Hina and number "1", the
            // name must start with "Love Hina " and contain " c001", because the number is padded
            // to three digits.
            int ci = love.Chapters.FindIndex(c => chap.NAME.StartsWith(love.Name + " ") && chap.NAME.Contains(" c" + c.Number.PadLeft(3, '0')));
            Assert.True(ci >= 0, chap.NAME);
            Assert.Equal(love.Chapters[ci].Pages, chap.IMG_LIST.Count);
            // Only the last picture URL is requested, with the chapter URL as second argument, and
            // it must answer with an image content type.
            Assert.True(Utils.HTTPIsContentTypeImage(chap.IMG_LIST[chap.IMG_LIST.Count - 1], chap.URL));

            // A followed manga whose last chapter is this one, its URL kept as FormMain keeps it (after GetChapter).
            MangaInfo follow = new MangaInfo { WEBSITE = website, NAME = info.NAME, URL = info.URL, URL_LAST_CHAPTER = chap.URL };
            Agent.GetUpdateManga(ref follow);
            // The update should return only the catalogue chapters after index ci: with 5 chapters
            // and ci = 2, chapters 3 and 4 come back, and 5 - 1 - 2 = 2.
            Assert.Equal(love.Chapters.Count - 1 - ci, follow.CHAPTER.Count);
            // Each chapter the update returns already has its picture list filled.
            Assert.All(follow.CHAPTER, c => Assert.NotEmpty(c.IMG_LIST));
        }

        // A new chapter whose page can't be read (a one-page chapter has no page list) comes in the follow
        // update with an error and no pictures, not as a whole chapter.
        [Theory]
        [InlineData("MangaFox")]
        [InlineData("MangaInn")]
        [InlineData("TenManga")]
        [InlineData("EatManga")]
        [InlineData("MangaVolume")]
        public void UnreadChapterComesWithError(string website)
        {
            Sites.Start();
            Catalogue.Reset();
            try
            {
                Option.WEBSITE_SEARCH = new ArrayList { website };
                Search found = new Agent().Search("love").First(s => s.WEBSITE == website);
                MangaInfo info = new MangaInfo();
                Assert.True(Agent.GetMangaInfo(found, ref info));
                // info was read before this one-page chapter existed; the update run afterwards is
                // expected to find it as the only new chapter.
                Catalogue.AddChapter("love-hina", new ChapterEntry { Volume = 2, Number = "6", Title = "One Page", Date = DateTime.Now, Pages = 1 });

                // URL_LAST_CHAPTER is info's first listed chapter, so Assert.Single below fails if
                // the update reports any other chapter as new.
                MangaInfo follow = new MangaInfo { WEBSITE = website, NAME = info.NAME, URL = info.URL, URL_LAST_CHAPTER = info.CHAPTER[0].URL };
                Agent.GetUpdateManga(ref follow);
                Chapter chap = Assert.Single(follow.CHAPTER);
                Assert.Empty(chap.IMG_LIST);
                // ERR_MSG must hold text; an empty picture list alone does not pass.
                Assert.NotEqual("", chap.ERR_MSG);
            }
            finally
            {
                // Reset in finally removes the added chapter even when an assert fails, so later
                // tests in the collection do not see it.
                Catalogue.Reset();
            }
        }

        // Fails the first request of each URL under its prefix while On.
        private class FailOnce : IWebRequestCreate
        {
            /// <summary>
            /// While this is false, Create passes every URI through and records nothing, because
            /// the &amp;&amp; stops before Failed.Add.
            /// </summary>
            public static bool On;
            /// <summary>
            /// Holds each absolute URI that has already failed once. HashSet.Add returns true only
            /// the first time, so a retry of the same URI goes through. It is static, so the test
            /// clears it in finally.
            /// </summary>
            public static readonly HashSet<string> Failed = new HashSet<string>();

            public WebRequest Create(Uri uri)
            {
                return WebRequest.CreateDefault(On && Failed.Add(uri.AbsoluteUri) ? new Uri(uri, "/gone") : uri);
            }
        }

        [Fact]
        public void BatotoListOutlastsFailuresOnSeveralPages()
        {
            Sites.Start();
            Catalogue.Reset();
            // From here on, WebRequest.Create for any URI under this prefix goes through FailOnce.
            // The registration is not undone, so FailOnce.On is what turns the failures off
            // afterwards.
            WebRequest.RegisterPrefix("http://www.batoto.net/search", new FailOnce());
            // The old retry count is kept so finally can put it back, because Option is shared
            // static state.
            int retry = Option.MAX_RETRY;
            try
            {
                // one failure on each of the list's two pages, each within the retries
                Option.MAX_RETRY = 1;
                FailOnce.On = true;
                // Passes only if each page's single failure is followed by one successful retry,
                // which yields the full manga count.
                Assert.Equal(Catalogue.Manga.Count, Agent.GetMangaList("BATOTO").Count);
            }
            finally
            {
                FailOnce.On = false;
                FailOnce.Failed.Clear();
                Option.MAX_RETRY = retry;
            }
        }

        [Fact]
        public void MangaFoxChapterWithoutVolumeIsNamed()
        {
            Sites.Start();
            Catalogue.Reset();
            // This URL has no volume segment, unlike the "v01/" URL in the watermark test, and the
            // expected name carries only the chapter part "c001".
            Chapter chap = Assert.IsType<Chapter>(Agent.Detect("http://mangafox.me/manga/love_hina/c001/1.html"));
            Assert.True(Agent.GetChapter(ref chap));
            Assert.Equal("Love Hina c001", chap.NAME);
            Assert.Equal(Catalogue.Find("love-hina").Chapters[0].Pages, chap.IMG_LIST.Count);
        }

        [Fact]
        public void MangaFoxWatermarkIsCropped()
        {
            Sites.Start();
            Chapter chap = Assert.IsType<Chapter>(Agent.Detect("http://mangafox.me/manga/love_hina/v01/c001/1.html"));
            Assert.True(Agent.GetChapter(ref chap));
            // The picture is saved directly in Option.SAVE_PATH, whatever folder that holds when
            // this test runs.
            string file = Path.Combine(Option.SAVE_PATH, "mangafox_watermark.jpg");
            Assert.True(Utils.HTTPDownload(chap.IMG_LIST[0], chap.URL, file));
            int height;
            // Image.FromFile keeps the file locked until it is disposed, so the height is read
            // inside a using block before RemoveWatermark rewrites the file.
            using (Image image = Image.FromFile(file))
            {
                height = image.Height;
            }

            Assert.True(Agent.RemoveWatermark(file));

            using (Image image = Image.FromFile(file))
            {
                // The crop is exact: a page 1000 pixels tall must come back 915 pixels tall.
                Assert.Equal(height - 85, image.Height);
            }
        }
    }
}
