using System.Drawing;
using System.Windows.Forms;

namespace Define.Utilities
{
    /// <summary>
    /// Layout and image helpers for the panels of the configuration screens.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Puts the control at (x, y) and moves y below it plus margin, so calls in a row stack
        /// controls top to bottom.
        /// </summary>
        public static void AddPanelToUI_Vertical(Control control, int x, int margin, ref int y)
        {
            control.Location = new Point(x, y);
            y += control.Height + margin;
        }

        /// <summary>
        /// Loads the image as the control's background only when the path differs from the last
        /// one given (kept in Tag). sizeToImage makes the control the image's size. A missing file
        /// throws and leaves the control as it was.
        /// </summary>
        public static void AssignBGImageIfDifferent(Control control, string path, bool sizeToImage)
        {
            // The callers build paths with backslashes; Image.FromFile reads forward slashes on
            // Linux (Mono) and Windows alike.
            path = path.Replace('\\', '/');
            if ((control.Tag as string) == path)
                return;
            Image img = Image.FromFile(path);
            control.BackgroundImage = img;
            if (sizeToImage)
                control.Size = img.Size;
            control.Tag = path;
        }

        public static void AssignPanelAsParentAndHideUC(Control uc, Control parent)
        {
            uc.Visible = false;
            uc.Parent = parent;
        }

        /// <summary>
        /// Sets the value, held to the control's Minimum and Maximum.
        /// </summary>
        public static void AssignValueAsMinMaxIfOutOfBounds(ref NumericUpDown num, decimal value)
        {
            if (value < num.Minimum)
                value = num.Minimum;
            else if (value > num.Maximum)
                value = num.Maximum;
            num.Value = value;
        }

        /// <summary>
        /// Makes uc the only control shown in the parent, at its top left, and sizes the parent to
        /// it; the controls taken out are disposed when disposeRemoved is true.
        /// </summary>
        public static void GenLoadUCWithUC(UserControl uc, bool disposeRemoved, Control parent)
        {
            parent.SuspendLayout();
            for (int i = parent.Controls.Count - 1; i >= 0; i--)
            {
                Control old = parent.Controls[i];
                if (old == uc)
                    continue;
                parent.Controls.RemoveAt(i);
                if (disposeRemoved)
                    old.Dispose();
            }

            uc.Location = new Point(0, 0);
            uc.Parent = parent;
            uc.Visible = true;
            parent.Size = uc.Size;
            parent.ResumeLayout();
        }

        public static void HorizontallyCenterUC(Control uc, Control container)
        {
            uc.Location = new Point((container.Width - uc.Width) / 2, uc.Location.Y);
        }

        /// <summary>
        /// Lays the tiles out row by row in the given number of columns from start, with gapX
        /// between columns and gapY between rows; each cell is the size of the largest tile.
        /// </summary>
        public static void PositionTileUCsAsGrid(Point start, int columns, int gapX, int gapY, Control[] tiles)
        {
            int cellW = 0, cellH = 0;
            foreach (Control tile in tiles)
            {
                if (tile.Width > cellW) cellW = tile.Width;
                if (tile.Height > cellH) cellH = tile.Height;
            }
            for (int i = 0; i < tiles.Length; i++)
            {
                tiles[i].Location = new Point(start.X + (i % columns) * (cellW + gapX), start.Y + (i / columns) * (cellH + gapY));
            }
        }

        /// <summary>
        /// Shows uc in the panel, on top, and hides the panel's other controls.
        /// </summary>
        public static void ShowUCinPanel(Control panel, Control uc)
        {
            foreach (Control c in panel.Controls)
            {
                if (c != uc)
                    c.Visible = false;
            }

            uc.Parent = panel;
            uc.Visible = true;
            uc.BringToFront();
            Helper.InvalidateAndRefreshControl(panel);
        }
    }
}
