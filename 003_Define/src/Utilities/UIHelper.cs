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
            if ((control.Tag as string) == path)
                return;
            Image img = Image.FromFile(path);
            control.BackgroundImage = img;
            if (sizeToImage)
                control.Size = img.Size;
            control.Tag = path;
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
    }
}
