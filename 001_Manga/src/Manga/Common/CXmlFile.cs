/*
 * Stores the items of WinForms ListViews in an XML file and reads them back. Callers first
 * register each ListView with LoadControl or SaveControl. A registration names the type that item
 * Tags are serialized as, and whether group and checked state go with the items. Load or Save then
 * walks those registrations in order. Save writes a root element with one ListView element per
 * registration, keyed by the control's Name; each Item holds one Text element per subitem and an
 * optional Tag. Load finds lists by the same Name, so a control's Name must stay the same between
 * saving and loading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace Manga.Common
{
    public class CXmlFile
    {
        /// <summary>
        /// One registration: type is the XmlSerializer type used for Tag, while group and check
        /// switch the optional group and checked attributes on.
        /// </summary>
        private class Control
        {
            public ListView list;
            public Type type;
            public bool group;
            public bool check;
        }

        private string path;
        private List<Control> loads = new List<Control>();
        private List<Control> saves = new List<Control>();

        public CXmlFile(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Registrations pile up, so registering the same list twice makes Load add its items
        /// twice.
        /// </summary>
        public void LoadControl<T>(ListView list, bool group, bool check)
        {
            loads.Add(new Control { list = list, type = typeof(T), group = group, check = check });
        }

        public void SaveControl<T>(ListView list, bool group, bool check)
        {
            saves.Add(new Control { list = list, type = typeof(T), group = group, check = check });
        }

        /// <summary>
        /// doc.Load throws on a missing or malformed file. Items are appended to those already in
        /// each list, never replacing them.
        /// </summary>
        public void Load()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            foreach (Control c in loads)
            {
                XmlSerializer serializer = new XmlSerializer(c.type);
                List<ListViewItem> items = new List<ListViewItem>();
                // A registered list with no saved ListView element of that Name matches nothing
                // and gets no items.
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("ListView[@name='" + c.list.Name + "']/Item"))
                {
                    ListViewItem item = new ListViewItem();
                    XmlNodeList texts = e.SelectNodes("Text");
                    // Save writes every SubItem, including index 0, which holds the item's own
                    // text, so the first Text becomes Text and the rest become subitems:
                    // "A","B","C" gives Text "A" plus subitems "B" and "C".
                    item.Text = texts.Count > 0 ? texts[0].InnerText : "";
                    for (int i = 1; i < texts.Count; i++)
                    {
                        item.SubItems.Add(texts[i].InnerText);
                    }
                    if (c.group && e.HasAttribute("group"))
                    {
                        // Groups are found by name in the list's own Groups, so they must exist
                        // before Load runs.
                        item.Group = c.list.Groups[e.GetAttribute("group")];
                    }
                    if (c.check)
                    {
                        // Save writes bool.ToString(), which is "True" or "False", so only "True"
                        // checks the item.
                        item.Checked = e.GetAttribute("checked") == "True";
                    }
                    // The single child of Tag is the root element the serializer wrote in Save.
                    XmlNode tag = e.SelectSingleNode("Tag/*");
                    if (tag != null)
                    {
                        item.Tag = serializer.Deserialize(new XmlNodeReader(tag));
                    }
                    items.Add(item);
                }
                // All items of one list are added in a single AddRange call.
                c.list.Items.AddRange(items.ToArray());
            }
        }

        /// <summary>
        /// Builds the whole document in memory and overwrites the file at path. Only lists
        /// registered through SaveControl are written.
        /// </summary>
        public void Save()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("CXmlFile"));
            foreach (Control c in saves)
            {
                XmlSerializer serializer = new XmlSerializer(c.type);
                XmlElement list = doc.CreateElement("ListView");
                list.SetAttribute("name", c.list.Name);
                doc.DocumentElement.AppendChild(list);
                foreach (ListViewItem item in c.list.Items)
                {
                    XmlElement e = doc.CreateElement("Item");
                    if (c.group && item.Group != null)
                    {
                        e.SetAttribute("group", item.Group.Name);
                    }
                    if (c.check)
                    {
                        e.SetAttribute("checked", item.Checked.ToString());
                    }
                    foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
                    {
                        e.AppendChild(doc.CreateElement("Text")).InnerText = sub.Text;
                    }
                    if (item.Tag != null)
                    {
                        // The Tag is serialized without an XML declaration because the text
                        // becomes the InnerXml of the Tag element, where a declaration is not
                        // allowed.
                        StringWriter text = new StringWriter();
                        using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                        {
                            serializer.Serialize(writer, item.Tag);
                        }
                        e.AppendChild(doc.CreateElement("Tag")).InnerXml = text.ToString();
                    }
                    list.AppendChild(e);
                }
            }
            // Creates the target folder first, so the first save to a new path does not fail.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            doc.Save(path);
        }
    }
}
