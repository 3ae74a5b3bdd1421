// Site-specific rules of the Thai websites through Agent against the websites' stand-in (MangaSites).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using ChapterEntry = MangaSites.ChapterEntry;
using MangaEntry = MangaSites.MangaEntry;
using Xunit;

namespace Manga.Tests
{
    /// <summary>
    /// Shares the serial "Sites" collection, because the catalogue and Option are static.
    /// </summary>
    [Collection("Sites")]
    public class ThaiSiteRulesTests
    {
        // HaremManga's search lists chapters (MANGA_CHAPTER), not manga, so it stands outside ThaiSiteTests' theory.
        [Fact]
        public void HaremMangaSearchListsChaptersAndItsJobsGiveTheCatalogue()
        {
            Sites.Start();
            // Resets the catalogue that other tests change, so counts below match its starting
            // contents.
            Catalogue.Reset();
            MangaEntry love = Catalogue.Find("love-hina");

            List<MangaInfo> list = Agent.GetMangaList("HaremManga");
            // The names are compared after sorting, so the website may list the manga in any
            // order.
            Assert.Equal(Catalogue.Manga.Select(m => m.Name).OrderBy(n => n), list.Select(i => i.NAME).OrderBy(n => n));

            Option.WEBSITE_SEARCH = new ArrayList { "HaremManga" };
            // One result per love-hina chapter, so the count equals the catalogue's chapter count.
            // Each result has type MANGA_CHAPTER.
            List<Search> found = new Agent().Search("love").Where(s => s.WEBSITE == "HaremManga").ToList();
            Assert.Equal(love.Chapters.Count, found.Count);
            Assert.All(found, s => Assert.Equal(Search.SEARCH_TYPE.MANGA_CHAPTER, s.TYPE));

            // as FormMain opens a MANGA_CHAPTER result (FormDownload); the newest comes first
            Chapter chap = new Chapter { WEBSITE = found[0].WEBSITE, STATUS = Chapter.Status.NEW, URL = found[0].URL };
            Assert.True(Agent.GetChapter(ref chap));
            // found[0] is the newest chapter, so its name uses the last catalogue number padded to
            // three digits, for example "5" gives "Love Hina c005".
            Assert.Equal(love.Name + " c" + love.Chapters.Last().Number.PadLeft(3, '0'), chap.NAME);
            Assert.Equal(love.Chapters.Last().Pages, chap.IMG_LIST.Count);

            MangaInfo info = new MangaInfo();
            // The Search is built from the manga list's URL, because the search results point at
            // chapters rather than the manga.
            Assert.True(Agent.GetMangaInfo(new Search("HaremManga", love.Name, list.Single(i => i.NAME == love.Name).URL), ref info));
            Assert.Equal(love.Chapters.Count, info.CHAPTER.Count);
            Assert.Equal("HaremManga", Assert.IsType<Search>(Agent.Detect(info.URL)).WEBSITE);
            Assert.Equal("HaremManga", Assert.IsType<Chapter>(Agent.Detect(info.CHAPTER[1].URL)).WEBSITE);

            // With index 2 as last read, the two newer chapters at indexes 0 and 1 must come back.
            MangaInfo follow = new MangaInfo { WEBSITE = "HaremManga", NAME = info.NAME, URL = info.URL, URL_LAST_CHAPTER = info.CHAPTER[2].URL };
            Agent.GetUpdateManga(ref follow);
            Assert.Equal(2, follow.CHAPTER.Count);
            Assert.All(follow.CHAPTER, c => Assert.NotEmpty(c.IMG_LIST));
        }

        // Blogger label pages of 20 posts: the next page starts after the page's last post, also when more than 20 posts share its day
        [Theory]
        [InlineData("IndyManga")]
        [InlineData("KingsManga")]
        public void LabelPagesGoPastTwentyPostsOfOneDay(string website)
        {
            Sites.Start();
            Catalogue.Reset();
            try
            {
                MangaEntry love = Catalogue.Find("love-hina");
                for (int i = 0; i < 22; i++)
                {
                    // Adds 22 posts from the day before, 12:00 to 12:21 one minute apart, numbered
                    // 6 to 27. That is more than one label page of 20 on a single day.
                    Catalogue.AddChapter("love-hina", new ChapterEntry { Volume = 3, Number = (6 + i).ToString(), Title = "Day", Date = DateTime.Today.AddDays(-1).AddHours(12).AddMinutes(i), Pages = 2 });
                }
                Search search = new Search(website, love.Name, Agent.GetMangaList(website).Single(i => i.NAME == love.Name).URL);
                MangaInfo info = new MangaInfo();
                // Runs on a task with a 60-second wait, so a paging loop that never ends fails the
                // test instead of hanging it.
                Task<bool> job = Task.Run(() => Agent.GetMangaInfo(search, ref info));
                Assert.True(job.Wait(60000), "the pages never end");
                Assert.True(job.Result);
                Assert.Equal(love.Chapters.Count, info.CHAPTER.Count);
            }
            finally
            {
                // Resets in finally, so the 22 added chapters never reach later tests.
                Catalogue.Reset();
            }
        }

        // a chapter without a title ("Ch.5" in NekoPost's drop-down), a manga without another name (one paragraph fewer on NiceOppai)
        [Fact]
        public void EntriesWithoutATitleOrAnotherName()
        {
            Sites.Start();
            Catalogue.Reset();
            try
            {
                MangaEntry love = Catalogue.Find("love-hina");
                // Index 4 is chapter 5, the one the NekoPost URL below asks for.
                love.Chapters[4].Title = "";
                Chapter chap = new Chapter("NekoPost", "http://www.nekopost.net/manga/love-hina/5");
                Assert.True(Agent.GetChapter(ref chap));
                Assert.Equal("Love Hina c005", chap.NAME);

                // Without an alternative name, all chapters must still be read.
                love.AltName = null;
                MangaInfo info = new MangaInfo();
                Assert.True(Agent.GetMangaInfo(new Search("NiceOppai", love.Name, "http://www.niceoppai.net/love-hina/"), ref info));
                Assert.Equal(love.Chapters.Count, info.CHAPTER.Count);
            }
            finally
            {
                Catalogue.Reset();
            }
        }
    }
}
