using System.Drawing;
using System.Windows.Forms;

namespace Define.Utilities
{
    /// <summary>
    /// Layout helpers for panels and user controls shared by the screens.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Places the control at (x, y) and moves y below it plus the margin, so calls in a row stack
        /// controls top to bottom.
        /// </summary>
        public static void AddPanelToUI_Vertical(Control control, int x, int margin, ref int y)
        {
            control.Location = new Point(x, y);
            y += control.Height + margin;
        }

        /// <summary>
        /// Loads the image into the panel's background unless the panel already shows that file.
        /// The path may be written with backslashes; it is read with forward slashes, which
        /// Windows takes as well. Image.FromFile throws when the file is missing.
        /// </summary>
        public static void AssignBGImageIfDifferent(Panel pnl, string path, bool refresh)
        {
            path = path.Replace('\\', '/');
            if (pnl.BackgroundImage != null && (pnl.BackgroundImage.Tag as string) == path)
                return;

            Image img = Image.FromFile(path);
            img.Tag = path;
            pnl.BackgroundImage = img;

            if (refresh)
                Helper.InvalidateAndRefreshControl(pnl);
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
        /// Lays the tiles out left to right in rows of the given number of columns from start,
        /// with gapX between tiles and gapY between rows.
        /// </summary>
        public static void PositionTileUCsAsGrid(Point start, int columns, int gapX, int gapY, Control[] tiles)
        {
            int x = start.X, y = start.Y, rowHeight = 0;
            for (int i = 0; i < tiles.Length; i++)
            {
                if (i > 0 && i % columns == 0)
                {
                    x = start.X;
                    y += rowHeight + gapY;
                    rowHeight = 0;
                }

                tiles[i].Location = new Point(x, y);
                x += tiles[i].Width + gapX;
                if (tiles[i].Height > rowHeight)
                    rowHeight = tiles[i].Height;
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
