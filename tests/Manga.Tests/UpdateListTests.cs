// The Update list (ULTIMATE): each website's latest chapters through Agent.GetLastUpdateManga, as FormMain.AutoUpdate runs it.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Manga.Common;
using Manga.Objects;
using Catalogue = MangaSites.Catalogue;
using ChapterEntry = MangaSites.ChapterEntry;
using Xunit;

namespace Manga.Tests
{
    [Collection("Sites")]
    public class UpdateListTests
    {
        // url: an old chapter as the list gives it; date: the format (and culture) the list's dates have, if it reads them
        [Theory]
        [InlineData("Anity", "http://www.anity.net/read/bleach/3", "dd/MM/yyyy HH:mm", "th-TH")]
        [InlineData("NiceOppai", "http://www.niceoppai.net/bleach/3/", "MMM dd, yyyy", "en-US")]
        [InlineData("NekoPostM", "http://www.nekopost.net/manga/bleach/3", "", "")]
        [InlineData("NekoPostD", "http://www.nekopost.net/doujin/summer-festival/1", "", "")]
        public void GivesTheChaptersNewerThanTheLastOne(string website, string url, string date, string culture)
        {
            Sites.Start();
            Catalogue.Reset();
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                // the caller's culture, which the list leaves as it found it
                Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
                // Before 4 am these websites give nothing, so nothing more can be checked.
                if ((website == "Anity" || website == "NiceOppai") && DateTime.Now.Hour < 4)
                {
                    // Off Hour: these websites are not asked before 4 am
                    Assert.Empty(Agent.GetLastUpdateManga(website, new Chapter()));
                    return;
                }
                string[] seg = url.TrimEnd('/').Split('/');
                ChapterEntry old = Catalogue.Find(seg[seg.Length - 2]).Chapters.First(c => c.Number == seg[seg.Length - 1]);
                Chapter last = new Chapter(website, url);
                // The date is written as the list shows it. NekoPost rows leave it empty.
                last.DATE = date == "" ? "" : old.Date.ToString(date, new CultureInfo(culture));

                // NekoPostM gets only manga that aren't Doujinshi, NekoPostD only Doujinshi. Other
                // websites get every manga's chapters dated after the old one, newest first.
                var newer = Catalogue.Manga
                    .Where(m => !website.StartsWith("NekoPost") || (m.Type == "Doujinshi") == (website == "NekoPostD"))
                    .SelectMany(m => m.Chapters.Where(c => c.Date > old.Date).Select(c => new { Key = m.Id + "/" + c.Number, c.Date }))
                    .OrderByDescending(x => x.Date).Select(x => x.Key).ToList();
                var found = Agent.GetLastUpdateManga(website, last);
                Assert.Equal("fr-FR", Thread.CurrentThread.CurrentCulture.Name);
                // Both sides are sorted, so the set is compared apart from order. The newest is
                // checked below.
                Assert.Equal(newer.OrderBy(k => k), found.Select(c => Key(c.URL)).OrderBy(k => k));
                Assert.All(found, c => Assert.NotEmpty(c.IMG_LIST));

                // AutoUpdate keeps the first chapter found as the last one: it is the newest, and after it nothing is new
                Assert.Equal(newer[0], Key(found[0].URL));
                Assert.Empty(Agent.GetLastUpdateManga(website, found[0]));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        // NiceOppai: two new chapters without pages yet; the second gets its own retries (a second apart) after the first gave up
        [Fact]
        public void EachChapterHasItsRetries()
        {
            Sites.Start();
            Catalogue.Reset();
            int max = Option.MAX_RETRY;
            try
            {
                // Before 4 am NiceOppai gives nothing, so the retries cannot be measured.
                if (DateTime.Now.Hour < 4)
                {
                    return;
                }
                // With one retry a second apart, two chapters without pages take at least 2
                // seconds only if each has its own retry.
                Option.MAX_RETRY = 1;
                Catalogue.Find("one-piece").Chapters.Last().Pages = 0;
                Catalogue.Find("love-hina").Chapters.Last().Pages = 0;
                ChapterEntry old = Catalogue.Find("fairy-tail").Chapters.Last();
                Chapter last = new Chapter("NiceOppai", "http://www.niceoppai.net/fairy-tail/4/") { DATE = old.Date.ToString("MMM dd, yyyy", new CultureInfo("en-US")) };
                DateTime start = DateTime.Now;
                // Chapters whose pages never came are left out of the list.
                Assert.Empty(Agent.GetLastUpdateManga("NiceOppai", last));
                Assert.True(DateTime.Now - start >= TimeSpan.FromSeconds(2));
            }
            finally
            {
                Option.MAX_RETRY = max;
                Catalogue.Reset();
            }
        }

        // "<manga id>/<chapter number>", the end of a chapter's address on every one of these websites
        private static string Key(string url)
        {
            string[] seg = url.TrimEnd('/').Split('/');
            return seg[seg.Length - 2] + "/" + seg[seg.Length - 1];
        }
    }
}
