// Jobs of the Thai websites through Agent against the websites' stand-in (MangaSites).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using MangaEntry = MangaSites.MangaEntry;
using Xunit;

namespace Manga.Tests
{
    /// <summary>
    /// Runs in the serial "Sites" collection, because Option and the catalogue are shared statics.
    /// </summary>
    [Collection("Sites")]
    public class ThaiSiteTests
    {
        // details: the website's manga page gives the artist and the genres
        [Theory]
        [InlineData("Anity", true)]
        [InlineData("NekoPost", true)]
        [InlineData("NiceOppai", true)]
        [InlineData("KingsManga", false)]
        [InlineData("IndyManga", false)]
        [InlineData("BoxCartoon", false)]
        public void JobsGiveTheCatalogue(string website, bool details)
        {
            Sites.Start();
            // Resets the catalogue so the chapter and page counts below match its starting
            // contents.
            Catalogue.Reset();
            MangaEntry love = Catalogue.Find("love-hina");

            List<MangaInfo> list = Agent.GetMangaList(website);
            Assert.Equal(Catalogue.Manga.Select(m => m.Name).OrderBy(n => n), list.Select(i => i.NAME).OrderBy(n => n));

            Option.WEBSITE_SEARCH = new ArrayList { website };
            // Exactly one search result must come from this website.
            Search found = Assert.Single(new Agent().Search("love").Where(s => s.WEBSITE == website));
            // Names are compared after Trim, so whitespace around the name on the page is allowed.
            Assert.Equal(love.Name, found.NAME.Trim());

            MangaInfo info = new MangaInfo();
            Assert.True(Agent.GetMangaInfo(found, ref info));
            Assert.Equal(love.Name, info.NAME.Trim());
            Assert.Equal(love.Chapters.Count, info.CHAPTER.Count);
            // Only the first three websites' manga pages are expected to give an artist and
            // genres.
            if (details)
            {
                Assert.Equal(love.Artist, info.ARTIST.Trim());
                Assert.Contains(love.Genres[0], info.GENRES);
            }

            Assert.Equal(website, Assert.IsType<Search>(Agent.Detect(info.URL)).WEBSITE);
            // Uses the second chapter in the list, so at least one newer chapter exists for the
            // update below.
            Chapter chap = info.CHAPTER[1];
            Assert.Equal(website, Assert.IsType<Chapter>(Agent.Detect(chap.URL)).WEBSITE);

            Assert.True(Agent.GetChapter(ref chap));
            // Finds the catalogue chapter whose padded number, such as " c004", appears in the
            // fetched name. Its index is the basis of the count below.
            int ci = love.Chapters.FindIndex(c => chap.NAME.StartsWith(love.Name + " ") && chap.NAME.Contains(" c" + c.Number.PadLeft(3, '0')));
            Assert.True(ci >= 0, chap.NAME);
            Assert.Equal(love.Chapters[ci].Pages, chap.IMG_LIST.Count);
            // Downloads the chapter's last page into SAVE_PATH, the temporary folder that
            // Sites.Start created.
            Assert.True(Utils.HTTPDownload(chap.IMG_LIST[chap.IMG_LIST.Count - 1], chap.URL, Path.Combine(Option.SAVE_PATH, website + ".jpg")));

            // A followed manga whose last chapter is this one: the newer ones come back, with their pages.
            MangaInfo follow = new MangaInfo { WEBSITE = website, NAME = info.NAME, URL = info.URL, URL_LAST_CHAPTER = chap.URL };
            Agent.GetUpdateManga(ref follow);
            // Catalogue chapters run oldest first, so the newer ones number Count - 1 - ci. For
            // example, 5 chapters and ci 3 give 1.
            Assert.Equal(love.Chapters.Count - 1 - ci, follow.CHAPTER.Count);
            Assert.All(follow.CHAPTER, c => Assert.NotEmpty(c.IMG_LIST));
        }

        // a chapter or a manga page that isn't there: the job fails with a reason, instead of giving nothing as done
        [Theory]
        [InlineData("Anity", "http://www.anity.net/read/love-hina/99", "http://www.anity.net/manga/no-such")]
        [InlineData("NekoPost", "http://www.nekopost.net/manga/love-hina/99", "http://www.nekopost.net/manga/no-such")]
        [InlineData("NiceOppai", "http://www.niceoppai.net/love-hina/99/", "http://www.niceoppai.net/no-such/")]
        [InlineData("KingsManga", "http://www.kingsmanga.net/2020/01/love-hina-99.html", null)]
        [InlineData("IndyManga", "http://www.indymanga.com/2020/01/love-hina-99-th.html", null)]
        [InlineData("BoxCartoon", "http://www.boxcartoon.com/love-hina/99/", "http://www.boxcartoon.com/no-such/")]
        public void MissingPagesFail(string website, string chapter, string manga)
        {
            // Chapter 99 does not exist. For the two cases with no manga URL, only the chapter job
            // is checked.
            Sites.Start();
            Catalogue.Reset();
            Chapter chap = new Chapter(website, chapter);
            Assert.False(Agent.GetChapter(ref chap));
            // A failure must come with a non-empty error message, not an empty result that looks
            // finished.
            Assert.NotEqual("", chap.ERR_MSG);
            if (manga != null)
            {
                MangaInfo info = new MangaInfo();
                Assert.False(Agent.GetMangaInfo(new Search(website, "No Such", manga), ref info));
                // The manga job reports its failure through STATUS.
                Assert.NotEqual("", info.STATUS);
            }
        }
    }
}
