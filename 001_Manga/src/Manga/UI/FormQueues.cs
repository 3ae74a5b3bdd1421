/*
 * Shows the job queue and the email queue as two list views and lets the user reorder them by drag
 * and drop, select all rows with Ctrl+A, and delete selected or all entries after a confirmation.
 * The two List<Chapter> objects handed to the constructor are the caller's own lists, not copies,
 * so every edit here changes the caller's queues directly. Each row keeps its Chapter in Tag, and
 * reorders and deletions use that link to map the view back onto the lists. LoadList rebuilds both
 * views from the lists and can be called again to refresh them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Manga.Objects;
using Manga.Common;

namespace Manga
{
    public partial class FormQueues : Form
    {
        /// <summary>
        /// Stored as object; the job delete handlers cast it to FormMain to call RefreshJobList, so
        /// any other type makes those casts throw.
        /// </summary>
        private object parent;
        /// <summary>
        /// Holds the caller's list object itself, so Clear, Remove and reordering here change the
        /// caller's job queue; email_thread_pool is shared the same way.
        /// </summary>
        private List<Chapter> thread_pool;
        private List<Chapter> email_thread_pool;

        public FormQueues(ref object parent, ref List<Chapter> thread_pool, ref List<Chapter> email_thread_pool)
        {
            InitializeComponent();
            this.parent = parent;
            this.thread_pool = thread_pool;
            this.email_thread_pool = email_thread_pool;
        }

        private void FormQueues_Load(object sender, EventArgs e)
        {
            LoadList();
        }

        /// <summary>
        /// Each Chapter becomes a row with STATUS in the first column and NAME in the second, and
        /// the Chapter itself goes into Tag so later handlers can find it. Old rows are cleared
        /// first, so a second call shows only the queues' current contents. Rows are built in a
        /// separate list and added with one AddRange between BeginUpdate and EndUpdate, so the view
        /// repaints once instead of once per row.
        /// </summary>
        public void LoadList()
        {
            List<ListViewItem> jobs = new List<ListViewItem>();
            ListViewItem l;
            foreach (Chapter c in thread_pool)
            {
                l = new ListViewItem();
                l.Tag = c;
                l.Text = c.STATUS.ToString();
                l.SubItems.Add(c.NAME);

                jobs.Add(l);
            }
            listViewJobs.Items.Clear();
            listViewJobs.BeginUpdate();
            listViewJobs.Items.AddRange(jobs.ToArray());
            listViewJobs.EndUpdate();

            {
                List<ListViewItem> emails = new List<ListViewItem>();
                foreach (Chapter c in email_thread_pool)
                {
                    l = new ListViewItem();
                    l.Tag = c;
                    l.Text = c.STATUS.ToString();
                    l.SubItems.Add(c.NAME);

                    emails.Add(l);
                }
                listViewEmail.Items.Clear();
                listViewEmail.BeginUpdate();
                listViewEmail.Items.AddRange(emails.ToArray());
                listViewEmail.EndUpdate();
            }
        }

        private void listViewJobs_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The dragged item is passed as data, but the drop handler ignores it and works from
            // the current selection instead.
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void listViewJobs_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts any data as a move; DragOver sets the same effect again while the pointer
            // moves over the list.
            e.Effect = DragDropEffects.Move;
        }

        private void listViewJobs_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The drop point arrives in screen coordinates and is converted to client coordinates
        /// before the hit test. Dropping onto empty space, or with nothing selected, changes
        /// nothing.
        /// </summary>
        private void listViewJobs_DragDrop(object sender, DragEventArgs e)
        {
            if (listViewJobs.SelectedItems.Count == 0)
            {
                return;
            }
            
            Point cp = listViewJobs.PointToClient(new Point(e.X, e.Y));
            ListViewItem dragToItem = listViewJobs.GetItemAt(cp.X, cp.Y);
            if (dragToItem == null)
            {
                return;
            }
            
            // When the target is below the first selected row, the insert point moves one past it,
            // so the moved rows land after the target. Example: rows A B C D with A selected,
            // dropped on C: index 2 becomes 3, inserting gives A B C A' D, and removing A leaves B
            // C A' D. Dropping D on B keeps index 1: A D' B C D becomes A D' B C.
            int dragIndex = dragToItem.Index;
            if (dragIndex > listViewJobs.SelectedItems[0].Index)
            {
                dragIndex++;
            }
            
            // Copies are made before anything is inserted, so the originals can still be reached
            // through the selection and removed afterwards.
            ArrayList sel = new ArrayList(listViewJobs.SelectedItems.Count);
            foreach (ListViewItem item in listViewJobs.SelectedItems)
            {
                sel.Add(item.Clone());
            }

            lock (thread_pool)
            {
                // Inserting from the last copy backwards at one fixed index keeps the moved rows
                // in their original relative order.
                for (int i = sel.Count - 1; i >= 0; i--)
                {
                    ListViewItem insertitem = (ListViewItem)sel[i];
                    listViewJobs.Items.Insert(dragIndex, insertitem);
                }

                // The selection is copied first because removing rows changes the live
                // SelectedItems collection while it is being enumerated.
                foreach (ListViewItem removeitem in new ArrayList(listViewJobs.SelectedItems))
                {
                    listViewJobs.Items.Remove(removeitem);
                }

                // The queue is rebuilt from the rows' Tag values, so its order now matches the
                // view exactly; this depends on each copied row still holding its Chapter in Tag.
                // The lock is taken on the list object itself, so other code that locks the same
                // list waits until the rebuild is done.
                thread_pool.Clear();
                foreach (ListViewItem item in listViewJobs.Items)
                {
                    Chapter c = (Chapter)item.Tag;
                    thread_pool.Add(c);
                }
            }
        }

        private void listViewJobs_KeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must equal Control exactly, so Ctrl+Shift+A does not select all.
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                foreach (ListViewItem item in listViewJobs.Items)
                {
                    item.Selected = true;
                }
            }
        }

        private void contextMenuStripJobs_Opening(object sender, CancelEventArgs e)
        {
            // Only Delete Selected depends on the selection; Delete All stays enabled, and the
            // menu opens in both cases.
            if (listViewJobs.SelectedItems.Count == 0)
            {
                deleteSelectedToolStripMenuItem.Enabled = false;
                return;
            }
            else
            {
                deleteSelectedToolStripMenuItem.Enabled = true;
            }
        }

        private void deleteSelectedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (listViewJobs.SelectedItems.Count == 0)
            {
                return;
            }

            if (MessageBox.Show("Do you want to delete selected jobs?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Each Chapter is removed from the queue by List.Remove, which drops its first
                // matching entry, and then its row is removed; after the loop the parent form is
                // told to refresh its job list.
                foreach (ListViewItem li in new ArrayList(listViewJobs.SelectedItems))
                {
                    Chapter c = (Chapter)li.Tag;
                    thread_pool.Remove(c);
                    listViewJobs.Items.Remove(li);
                }
                
                ((FormMain)(parent)).RefreshJobList();
            }
        }

        private void deleteAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to delete all jobs?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                thread_pool.Clear();
                listViewJobs.Items.Clear();

                ((FormMain)(parent)).RefreshJobList();
            }
        }

        private void listViewEmail_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void listViewEmail_DragEnter(object sender, DragEventArgs e)
        {
            // No DragOver handler is wired for this list, so the move effect is set only here on
            // entry.
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Follows the same move-and-rebuild steps as the job list's drop handler, including the
        /// one-past shift for a target below the selection, but works on listViewEmail and locks
        /// email_thread_pool.
        /// </summary>
        private void listViewEmail_DragDrop(object sender, DragEventArgs e)
        {
            if (listViewEmail.SelectedItems.Count == 0)
                return;

            Point cp = listViewEmail.PointToClient(new Point(e.X, e.Y));
            ListViewItem dragToItem = listViewEmail.GetItemAt(cp.X, cp.Y);
            if (dragToItem == null)
                return;

            int dragIndex = dragToItem.Index;
            if (dragIndex > listViewEmail.SelectedItems[0].Index)
                dragIndex++;

            ArrayList sel = new ArrayList(listViewEmail.SelectedItems.Count);
            foreach (ListViewItem item in listViewEmail.SelectedItems)
                sel.Add(item.Clone());

            lock (email_thread_pool)
            {
                for (int i = sel.Count - 1; i >= 0; i--)
                {
                    ListViewItem insertitem = (ListViewItem)sel[i];
                    listViewEmail.Items.Insert(dragIndex, insertitem);
                }

                foreach (ListViewItem removeitem in new ArrayList(listViewEmail.SelectedItems))
                    listViewEmail.Items.Remove(removeitem);

                email_thread_pool.Clear();
                foreach (ListViewItem item in listViewEmail.Items)
                {
                    Chapter c = (Chapter)item.Tag;
                    email_thread_pool.Add(c);
                }
            }
        }

        private void listViewEmail_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
            {
                foreach (ListViewItem item in listViewEmail.Items)
                {
                    item.Selected = true;
                }
            }
        }

        private void contextMenuStripEmail_Opening(object sender, CancelEventArgs e)
        {
            if (listViewEmail.SelectedItems.Count == 0)
            {
                deleteSelectedToolStripMenuItem1.Enabled = false;
                return;
            }
            else
            {
                deleteSelectedToolStripMenuItem1.Enabled = true;
            }
        }

        private void deleteSelectedToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (listViewEmail.SelectedItems.Count == 0)
            {
                return;
            }

            if (MessageBox.Show("Do you want to delete selected email jobs?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Unlike job deletion, deleting email entries does not ask the parent form to
                // refresh.
                foreach (ListViewItem li in new ArrayList(listViewEmail.SelectedItems))
                {
                    Chapter c = (Chapter)li.Tag;
                    email_thread_pool.Remove(c);
                    listViewEmail.Items.Remove(li);
                }
            }
        }

        private void deleteAllToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to delete all email jobs?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                email_thread_pool.Clear();
                listViewEmail.Items.Clear();
            }
        }
    }
}
