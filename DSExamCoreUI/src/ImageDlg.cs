/*
 * Shows one image in a resizable window that opens centred at nine tenths of the primary screen's
 * working area, with the picture zoomed to fill it and Escape closing the window.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DSExamCoreUI
{
    /// <summary>
    /// Modal dialog that shows a question image enlarged. Escape closes it.
    /// </summary>
    public class ImageDlg : Form
    {
        private readonly PictureBox pictureBox;

        public ImageDlg(Image image)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            this.Text = "Image Viewer";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.KeyPreview = true;
            // For a working area of 1920 by 1040 this gives 1728 by 936, and the integer division
            // drops any remainder.
            this.Size = new Size(area.Width * 9 / 10, area.Height * 9 / 10);

            pictureBox = new PictureBox
            {
                Dock = DockStyle.Fill,
                SizeMode = PictureBoxSizeMode.Zoom,
                BackColor = Color.White,
                Image = image
            };
            this.Controls.Add(pictureBox);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                this.Close();
                // Returning true marks the key as handled, so the base class does not process it
                // again.
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
