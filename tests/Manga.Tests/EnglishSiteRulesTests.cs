// Site rules of the English websites against the websites' stand-in (MangaSites).
using System.Linq;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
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
    }
}
