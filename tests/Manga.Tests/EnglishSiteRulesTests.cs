// Site rules of the English websites against the websites' stand-in (MangaSites).
using System.Linq;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using ChapterEntry = MangaSites.ChapterEntry;
using Xunit;

namespace Manga.Tests
{
    [Collection("Sites")]
    public class EnglishSiteRulesTests
    {
        // The link of a page in the middle of a chapter (as copied while reading) gives the whole chapter from its first page.
        [Theory]
        [InlineData("MangaEden", "http://www.mangaeden.com/en-manga/love-hina/4/2")]
        [InlineData("MangaCow", "http://mngacow.com/love-hina/4/2/")]
        [InlineData("MangaInn", "http://www.mangainn.com/manga/chapter/love-hina-chapter-4/page_2")]
        [InlineData("TenManga", "http://www.tenmanga.com/chapter/love-hina/4-2.html")]
        [InlineData("EatManga", "http://eatmanga.com/Manga-Scan/Love-Hina/Love-Hina-4/page-2")]
        [InlineData("MangaVolume", "http://www.mangavolume.com/love-hina/chapter-4/2")]
        public void PageLinkGivesWholeChapter(string website, string url)
        {
            Sites.Start();
            Catalogue.Reset();

            Chapter chap = Assert.IsType<Chapter>(Agent.Detect(url));
            Assert.Equal(website, chap.WEBSITE);
            Assert.True(Agent.GetChapter(ref chap));

            Assert.StartsWith("Love Hina c004", chap.NAME);
            Assert.Equal(Catalogue.Find("love-hina").Chapters[3].Pages, chap.IMG_LIST.Distinct().Count());
        }

        // A manga page without an optional details part (the page leaves it out when the catalogue has none) still gives every chapter.
        [Theory]
        [InlineData("MangaCow", "http://mngacow.com/love-hina/", "Description")]
        [InlineData("MangaEden", "http://www.mangaeden.com/en-manga/love-hina/", "AltName")]
        public void MissingDetailKeepsChapters(string website, string url, string field)
        {
            Sites.Start();
            Catalogue.Reset();
            try
            {
                typeof(MangaSites.MangaEntry).GetField(field).SetValue(Catalogue.Find("love-hina"), "");
                MangaInfo info = new MangaInfo();
                Assert.True(Agent.GetMangaInfo(Assert.IsType<Search>(Agent.Detect(url)), ref info), info.STATUS);
                Assert.Equal(website, info.WEBSITE);
                Assert.Equal(Catalogue.Find("love-hina").Chapters.Count, info.CHAPTER.Count);
            }
            finally
            {
                Catalogue.Reset();
            }
        }

        // A chapter of one page (no pagination) gives its page; a chapter taken down (no picture) gives no pages and says why.
        [Theory]
        [InlineData("http://www.mangaeden.com/en-manga/love-hina/6/1/", 1)]
        [InlineData("http://www.mangaeden.com/en-manga/love-hina/6/1/", 0)]
        [InlineData("http://mngacow.com/love-hina/6/", 0)]
        [InlineData("http://www.mangareader.net/love-hina/6", 0)]
        public void FewPagesChapter(string url, int pages)
        {
            Sites.Start();
            Catalogue.Reset();
            try
            {
                Catalogue.AddChapter("love-hina", new ChapterEntry { Volume = 2, Number = "6", Title = "Extra", DaysAgo = 1, Pages = pages });
                Chapter chap = Assert.IsType<Chapter>(Agent.Detect(url));
                Assert.Equal(pages > 0, Agent.GetChapter(ref chap));
                Assert.Equal(pages, chap.IMG_LIST.Count);
                Assert.Equal(pages == 0, chap.ERR_MSG != "");
            }
            finally
            {
                Catalogue.Reset();
            }
        }
    }
}
