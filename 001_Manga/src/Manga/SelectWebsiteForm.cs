/*
 * A small picker fills a grouped drop-down with the allowed websites. When Select is pressed, it
 * stores the chosen site name in website_selected and closes; the field stays empty if the form is
 * closed any other way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Manga.Common;
using Manga.Objects;

namespace Manga
{
    public partial class SelectWebsiteForm : Form
    {
        public string website_selected = "";
        public SelectWebsiteForm()
        {
            InitializeComponent();
        }

        private void SelectWebsiteForm_Load(object sender, EventArgs e)
        {
            groupedComboBoxWebsite.ValueMember = "Value";
            groupedComboBoxWebsite.DisplayMember = "Display";
            groupedComboBoxWebsite.GroupMember = "Group";

            DataTable dt = new DataTable();
            dt.Columns.Add("Value");
            dt.Columns.Add("Display");
            dt.Columns.Add("Group");

            List<WEB> list = Agent.GetWEBSITE();
            // Rows follow the order of Option.WEBSITE_ALLOW, each matched by name against the list
            // from Agent. In an OPEN release, sites flagged LIMITED are left out. The group text
            // is language then group, e.g. "ENG - MANGA" for MangaCow.
            foreach (string web in Option.WEBSITE_ALLOW)
            {
                foreach (WEB W in list)
                {
                    if (W.NAME == web)
                    {
                        if (Option.RELEASE == Option.RELEASE_TYPE.OPEN)
                        {
                            if (!W.LIMITED)
                            {
                                dt.Rows.Add(new object[] { W.NAME, W.NAME, W.LANGUAGE.ToString() + " - " + W.GROUP.ToString() });
                            }
                        }
                        else
                        {
                            dt.Rows.Add(new object[] { W.NAME, W.NAME, W.LANGUAGE.ToString() + " - " + W.GROUP.ToString() });
                        }
                    }
                }
            }

            groupedComboBoxWebsite.DataSource = dt.DefaultView;
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            // Reads the displayed text, which equals the value because both columns hold W.NAME.
            website_selected = groupedComboBoxWebsite.Text;
            Close();
        }
    }
}
