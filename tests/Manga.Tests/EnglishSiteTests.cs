// Jobs of the English websites through Agent against the websites' stand-in (MangaSites).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using MangaEntry = MangaSites.MangaEntry;
using Xunit;

namespace Manga.Tests
{
    [Collection("Sites")]
    public class EnglishSiteTests
    {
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
            Catalogue.Reset();
            MangaEntry love = Catalogue.Find("love-hina");

            List<MangaInfo> list = Agent.GetMangaList(website);
            Assert.Equal(Catalogue.Manga.Select(m => m.Name).OrderBy(n => n), list.Select(i => i.NAME).OrderBy(n => n));

            Option.WEBSITE_SEARCH = new ArrayList { website };
            Search found = Assert.Single(new Agent().Search("love").Where(s => s.WEBSITE == website));
            Assert.Equal(love.Name, found.NAME);

            MangaInfo info = new MangaInfo();
            Assert.True(Agent.GetMangaInfo(found, ref info));
            Assert.Equal(love.Name, info.NAME.Trim());
            string[] details = { info.AUTHOR, info.ARTIST, info.ALT_NAME, info.GENRES, info.STATUS, info.DESCRIPTION };
            string[] truth = { love.Author, love.Artist, love.AltName, love.Genres[0], love.Status, love.Description.Substring(0, 30) };
            for (int i = 0; i < details.Length; i++)
            {
                Assert.True(details[i] == "" || details[i].Contains(truth[i]), details[i]);
            }
            Assert.Equal(love.Chapters.Count, info.CHAPTER.Count);

            Assert.Equal(website, Assert.IsType<Search>(Agent.Detect(info.URL)).WEBSITE);
            Chapter chap = info.CHAPTER[1];
            Assert.Equal(website, Assert.IsType<Chapter>(Agent.Detect(chap.URL)).WEBSITE);

            Assert.True(Agent.GetChapter(ref chap));
            int ci = love.Chapters.FindIndex(c => chap.NAME.StartsWith(love.Name + " ") && chap.NAME.Contains(" c" + c.Number.PadLeft(3, '0')));
            Assert.True(ci >= 0, chap.NAME);
            Assert.Equal(love.Chapters[ci].Pages, chap.IMG_LIST.Count);
            Assert.True(Utils.HTTPIsContentTypeImage(chap.IMG_LIST[chap.IMG_LIST.Count - 1], chap.URL));

            // A followed manga whose last chapter is this one, its URL kept as FormMain keeps it (after GetChapter).
            MangaInfo follow = new MangaInfo { WEBSITE = website, NAME = info.NAME, URL = info.URL, URL_LAST_CHAPTER = chap.URL };
            Agent.GetUpdateManga(ref follow);
            Assert.Equal(love.Chapters.Count - 1 - ci, follow.CHAPTER.Count);
            Assert.All(follow.CHAPTER, c => Assert.NotEmpty(c.IMG_LIST));
        }

        [Fact]
        public void MangaFoxWatermarkIsCropped()
        {
            Sites.Start();
            Chapter chap = Assert.IsType<Chapter>(Agent.Detect("http://mangafox.me/manga/love_hina/v01/c001/1.html"));
            Assert.True(Agent.GetChapter(ref chap));
            string file = Path.Combine(Option.SAVE_PATH, "mangafox_watermark.jpg");
            Assert.True(Utils.HTTPDownload(chap.IMG_LIST[0], chap.URL, file));
            int height;
            using (Image image = Image.FromFile(file))
            {
                height = image.Height;
            }

            Assert.True(Agent.RemoveWatermark(file));

            using (Image image = Image.FromFile(file))
            {
                Assert.Equal(height - 85, image.Height);
            }
        }
    }
}
