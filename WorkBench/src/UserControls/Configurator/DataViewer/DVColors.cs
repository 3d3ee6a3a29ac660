using System.Drawing;

namespace WorkBench.UI.ColorTheme
{
    /// <summary>
    /// Data viewer colours: the background of its views and one line colour per channel, shared by
    /// the master graph, its legend and the tiles.
    /// </summary>
    public static class DVColors
    {
        public static Color bgColor = Color.White;

        public static readonly Color[] channelColors =
        {
            Color.FromArgb(31, 119, 180), Color.FromArgb(255, 127, 14), Color.FromArgb(44, 160, 44), Color.FromArgb(214, 39, 40),
            Color.FromArgb(148, 103, 189), Color.FromArgb(140, 86, 75), Color.FromArgb(227, 119, 194), Color.FromArgb(127, 127, 127),
            Color.FromArgb(188, 189, 34), Color.FromArgb(23, 190, 207), Color.FromArgb(0, 0, 128), Color.FromArgb(128, 0, 0),
            Color.FromArgb(0, 128, 128), Color.FromArgb(128, 128, 0), Color.FromArgb(255, 0, 255), Color.FromArgb(0, 0, 0)
        };
    }
}
