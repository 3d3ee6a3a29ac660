/*
 * Holds shared RGB color values as static fields: one underline color, then eleven page footer
 * background colors and eleven footer text colors, paired by the same name suffix.
 */
using System.Drawing;

namespace WorkBench.UI.ColorTheme
{
    /// <summary>
    /// Because the class is static, its members are read directly, as in
    /// ConfigColors.clrApplyText_Ports, and its field initializers run once before first access.
    /// </summary>
    public static class ConfigColors
    {
        //Header foreground colors
        public static Color clrUnderlines = Color.FromArgb(192, 192, 192);

        //footer colors
        public static readonly Color clrApplyFooter_Overview = Color.FromArgb(255, 223, 191);
        /// <summary>
        /// Every footer background is a light tint, with each channel at 176 or above, and it pairs
        /// with the darker text color of the same suffix; for example, Ports (255,191,191) pairs
        /// with (242,0,0).
        /// </summary>
        public static readonly Color clrApplyFooter_Ports = Color.FromArgb(255, 191, 191);
        public static readonly Color clrApplyFooter_Channels = Color.FromArgb(229, 200, 222);
        public static readonly Color clrApplyFooter_DI = Color.FromArgb(199, 205, 235);
        public static readonly Color clrApplyFooter_Tot = Color.FromArgb(195, 215, 229);
        public static readonly Color clrApplyFooter_Retrans = Color.FromArgb(202, 230, 200);
        public static readonly Color clrApplyFooter_Setpoints = Color.FromArgb(207, 235, 176);
        public static readonly Color clrApplyFooter_Relays = Color.FromArgb(204, 239, 232);
        public static readonly Color clrApplyFooter_Logging = Color.FromArgb(229, 211, 189);
        public static readonly Color clrApplyFooter_InstalledPlugin = Color.FromArgb(227, 227, 227);
        public static readonly Color clrApplyFooter_ManagePlugins = Color.FromArgb(220, 255, 213);

        //sync footer text colors per page
        public static readonly Color clrApplyText_Overview = Color.FromArgb(255, 126, 0);
        public static readonly Color clrApplyText_Ports = Color.FromArgb(242, 0, 0);
        public static readonly Color clrApplyText_Channels = Color.FromArgb(158, 0, 119);
        public static readonly Color clrApplyText_DI = Color.FromArgb(47, 70, 186);
        public static readonly Color clrApplyText_Tot = Color.FromArgb(0, 125, 214);
        public static readonly Color clrApplyText_Retrans = Color.FromArgb(50, 168, 42);
        public static readonly Color clrApplyText_Setpoints = Color.FromArgb(106, 199, 0);
        public static readonly Color clrApplyText_Relays = Color.FromArgb(0, 115, 92);
        public static readonly Color clrApplyText_Logging = Color.FromArgb(168, 99, 20);
        /// <summary>
        /// InstalledPlugin is the only gray pair, with all three channels equal in both its footer
        /// (227) and its text (108).
        /// </summary>
        public static readonly Color clrApplyText_InstalledPlugin = Color.FromArgb(108, 108, 108);
        public static readonly Color clrApplyText_ManagePlugins = Color.FromArgb(41, 164, 54);
    }
}
