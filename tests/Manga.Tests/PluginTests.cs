/*
 * Runs the example plug-in DLL end to end through Agent, and checks two rules around plug-ins. The
 * first test lists the plug-in in the static Option fields and then drives search, detect, manga
 * info, chapter and update. The second checks that a Template subclass whose chapter fetch throws
 * leaves the update with no chapters at all. The third calls FormOption's private check handler by
 * reflection and expects it to reset the check to Unchecked. All tests write the shared Option
 * statics after Sites.Start, so they run one at a time in the "Sites" collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;
using Xunit;

namespace Manga.Tests
{
    /// <summary>
    /// Joins the collection that disables parallel runs, because these tests overwrite static
    /// Option fields that other site tests also read.
    /// </summary>
    [Collection("Sites")]
    public class PluginTests
    {
        // the example plug-in, as its build puts it into the program's Plugin folder
        private static readonly string FILE = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(PluginTests).Assembly.Location),
            "..", "..", "..", "..", "..", "001_Manga", "bin", "Debug", "net48", "Plugin", "MangaPluginExample.dll"));

        /// <summary>
        /// Builds the plug-in entry that Option.WEBSITE_PLUGIN and the option list's item tags
        /// expect, pointing at FILE with the given website names.
        /// </summary>
        private static PluginInfo Info(params string[] websites)
        {
            PluginInfo info = new PluginInfo();
            info.file = FILE;
            info.name = "Manga Plugin Example";
            info.website.AddRange(websites);
            return info;
        }

        [Fact]
        public void ExamplePlugin_JobsRunThroughAgent()
        {
            // Must come first: it points the program's proxy at the local server, so the plug-in's
            // requests reach it. A second call returns the same port.
            Sites.Start();
            Option.LOAD_PLUGIN = true;
            // Together with the next two lines, the plug-in is loaded, its site allowed, and
            // searching limited to it, so the Single() calls below see only MangaShelf.
            Option.WEBSITE_PLUGIN = new ArrayList { Info("MangaShelf") };
            Option.WEBSITE_ALLOW.Add("MangaShelf");
            Option.WEBSITE_SEARCH = new ArrayList { "MangaShelf" };

            WEB web = Agent.GetWEBSITE().Single(w => w.NAME == "MangaShelf");
            Assert.Equal("ENG", web.LANGUAGE.ToString());
            Assert.Contains("ENG", Plugin.GetLanguage());

            // Single throws unless exactly one result comes back.
            Search search = new Agent().Search("love").Single();
            Assert.Equal("Love Hina", search.NAME);
            // The cast fails if Detect takes a search page's URL for a chapter.
            Assert.Equal(search.URL, ((Search)Agent.Detect(search.URL)).URL);

            MangaInfo info = new MangaInfo();
            Assert.True(Agent.GetMangaInfo(search, ref info));
            Assert.Equal("Akamatsu Ken", info.AUTHOR);
            Assert.Equal(5, info.CHAPTER.Count);

            // The first chapter in the list is the newest one, c005.
            Chapter chap = (Chapter)Agent.Detect(info.CHAPTER[0].URL);
            Assert.True(Agent.GetChapter(ref chap));
            Assert.Equal("Love Hina c005", chap.NAME);
            Assert.Equal(3, chap.IMG_LIST.Count);

            // Marking c003 (index 2) as last read means the update must return exactly the two
            // newer chapters, newest first, each with its pages fetched.
            info.URL_LAST_CHAPTER = info.CHAPTER[2].URL;
            Agent.GetUpdateManga(ref info);
            Assert.Equal(new[] { "Love Hina c005", "Love Hina c004" }, info.CHAPTER.Select(c => c.NAME));
            Assert.Equal(new[] { 3, 4 }, info.CHAPTER.Select(c => c.IMG_LIST.Count));
        }

        // a plug-in whose chapter page fails after the first new chapter
        private class FailingSite : MangaPluginLib.Template
        {
            /// <summary>
            /// Passes the name and URL that WEBSITE_NAME and WEBSITE_URL give back, and so build
            /// the chapter URLs below.
            /// </summary>
            public FailingSite() : base("FailingSite", "http://failing.example", "MANGA", "ENG", "") { }
            public override object Detect(string url) { return null; }
            public override List<MangaPluginLib.Objects.MangaInfo> GetMangaList() { return null; }
            public override List<MangaPluginLib.Objects.Search> Search(string keyword) { return null; }
            /// <summary>
            /// The chapters are listed newest first: c3, c2, c1.
            /// </summary>
            public override MangaPluginLib.Objects.MangaInfo GetMangaInfo(MangaPluginLib.Objects.Search search)
            {
                MangaPluginLib.Objects.MangaInfo info = new MangaPluginLib.Objects.MangaInfo();
                info.CHAPTER.Add(new MangaPluginLib.Objects.Chapter(WEBSITE_NAME, WEBSITE_URL + "/c3"));
                info.CHAPTER.Add(new MangaPluginLib.Objects.Chapter(WEBSITE_NAME, WEBSITE_URL + "/c2"));
                info.CHAPTER.Add(new MangaPluginLib.Objects.Chapter(WEBSITE_NAME, WEBSITE_URL + "/c1"));
                return info;
            }
            public override void GetChapter(ref MangaPluginLib.Objects.Chapter chap)
            {
                // Only c2 fails. In an update from c1, c3 is fetched first and succeeds, then c2
                // throws.
                if (chap.URL.EndsWith("/c2"))
                {
                    throw new System.Net.WebException("timed out");
                }
                chap.IMG_LIST.Add(chap.URL + "/1.jpg");
            }
        }

        [Fact]
        public void TemplateUpdate_FailureGivesNoChapters()
        {
            // a partial list would move the follow's last chapter past c2, never fetched
            MangaPluginLib.Objects.MangaInfo info = new MangaPluginLib.Objects.MangaInfo();
            info.URL_LAST_CHAPTER = "http://failing.example/c1";
            // The test expects the whole result to be dropped rather than c3 being kept alone.
            new FailingSite().GetUpdateManga(ref info);
            Assert.Empty(info.CHAPTER);
        }

        /// <summary>
        /// Each case must end with the new item left unchecked.
        /// </summary>
        [Theory]
        [InlineData("BATOTO", null)]           // a built-in website
        [InlineData("MangaShelf", "OtherSite")] // the LIMITED version takes one plug-in
        public void PluginRules_RefuseTheCheck(string website, string checked_website)
        {
            Sites.Start();
            FormOption option = new FormOption("PLUGIN");
            // The private list view is reached by its field name, so renaming that field breaks
            // this test.
            ListView list = (ListView)typeof(FormOption).GetField("listViewPlugin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(option);
            if (checked_website != null)
            {
                list.Items.Add(new ListViewItem("checked") { Tag = Info(checked_website), Checked = true });
            }
            list.Items.Add(new ListViewItem("new") { Tag = Info(website) });
            // Arguments are index, new value and current value: the user is ticking the item added
            // last.
            ItemCheckEventArgs e = new ItemCheckEventArgs(list.Items.Count - 1, CheckState.Checked, CheckState.Unchecked);

            // the refusal is a message box: close it as a user would
            Timer timer = new Timer();
            // The handler shows a message box modally and blocks Invoke. A WinForms timer still
            // ticks through that box's message loop and closes every form except the options form.
            timer.Interval = 200;
            timer.Tick += (s, a) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != option).ToList())
                {
                    f.Close();
                }
            };
            timer.Start();
            typeof(FormOption).GetMethod("listViewPlugin_ItemCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(option, new object[] { list, e });
            timer.Stop();

            // The refusal is seen only as the handler setting NewValue back to Unchecked.
            Assert.Equal(CheckState.Unchecked, e.NewValue);
        }
    }
}
