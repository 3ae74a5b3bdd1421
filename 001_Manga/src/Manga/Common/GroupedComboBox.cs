/*
 * A drop-down-only combo box that lists items under bold headers, grouped by the value of the
 * property named in GroupMember. When the data source is an unsorted DataView, it is sorted by
 * group and then by display text, so items of one group sit next to each other. A header goes
 * above the first item of each run of equal group values. OnMeasureItem gives that item double
 * height, and OnDrawItem paints the header in the top half. OwnerDrawVariable is what lets each
 * row have its own measured height.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Manga.Common
{
    public class GroupedComboBox : ComboBox
    {
        /// <summary>
        /// Leaving this empty turns grouping off, because GetGroup then returns null for every
        /// index.
        /// </summary>
        public string GroupMember = "";

        public GroupedComboBox()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void OnDataSourceChanged(System.EventArgs e)
        {
            DataView view = DataSource as DataView;
            // An existing Sort is kept. With GroupMember "Language" and DisplayMember "Name", the
            // sort becomes "Language, Name".
            if (view != null && GroupMember != "" && view.Sort == "")
            {
                view.Sort = GroupMember + ", " + DisplayMember;
            }
            base.OnDataSourceChanged(e);
        }

        private string GetGroup(int index)
        {
            if (index < 0 || index >= Items.Count || GroupMember == "")
            {
                return null;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(Items[index])[GroupMember];
            // The group value is compared as its ToString text. An item without that property gets
            // null and is drawn with no header.
            return property == null ? null : property.GetValue(Items[index]).ToString();
        }

        private bool IsGroupStart(int index)
        {
            // For groups A, A, B, indexes 0 and 2 start a group and index 1 does not.
            return GetGroup(index) != null && (index == 0 || GetGroup(index) != GetGroup(index - 1));
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            // A group-start row is Font.Height + 2 for the header plus Font.Height for the item.
            e.ItemHeight = IsGroupStart(e.Index) ? Font.Height * 2 + 2 : Font.Height + 2;
            base.OnMeasureItem(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0)
            {
                return;
            }
            Rectangle bounds = e.Bounds;
            // The closed box's edit area carries the ComboBoxEdit state, so it gets no header and
            // no indent; only drop-down rows do.
            bool in_list = (e.State & DrawItemState.ComboBoxEdit) == 0;
            if (in_list && IsGroupStart(e.Index))
            {
                Rectangle header = new Rectangle(bounds.X, bounds.Y, bounds.Width, Font.Height + 2);
                e.Graphics.FillRectangle(SystemBrushes.Control, header);
                using (Font bold = new Font(Font, FontStyle.Bold))
                {
                    e.Graphics.DrawString(GetGroup(e.Index), bold, SystemBrushes.ControlText, header.X, header.Y);
                }
                // The item itself is painted in the space left below the header.
                bounds = new Rectangle(bounds.X, bounds.Y + header.Height, bounds.Width, bounds.Height - header.Height);
            }
            bool selected = (e.State & DrawItemState.Selected) != 0;
            e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, bounds);
            // Rows in the drop-down are indented 10 pixels so they sit visibly under their header.
            e.Graphics.DrawString(GetItemText(Items[e.Index]), Font, selected ? SystemBrushes.HighlightText : SystemBrushes.WindowText, bounds.X + (in_list ? 10 : 0), bounds.Y);
        }
    }
}
