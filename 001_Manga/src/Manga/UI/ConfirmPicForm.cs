/*
 * A form that shows an image together with its name and pixel size, such as "cover (800x1200)".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Manga
{
    public partial class ConfirmPicForm : Form
    {
        public ConfirmPicForm(string name, Image image)
        {
            InitializeComponent();
            labelName.Text = name + " (" + image.Width + "x" + image.Height + ")";
            pictureBoxImage.Image = image;
        }
    }
}
