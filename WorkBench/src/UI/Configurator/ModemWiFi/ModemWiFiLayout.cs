using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Define.Utilities;
using WorkBench.UI.ColorTheme;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    /// <summary>
    /// Builds the groups of the modem, XPort Pro and plug-in sub-tab screens in WiFi_SetupUC's
    /// layout (473 wide groups, title with an underline, labels at x 17, fields at x 145), and
    /// stacks the groups as WiFi_SetupUC.SetupPanels does.
    /// </summary>
    static class ModemWiFiLayout
    {
        /// <summary>
        /// A group on the screen with a bold title over an underline; an empty title gives a group
        /// without one. Rows are added below.
        /// </summary>
        public static Panel NewGroup(Control screen, string title)
        {
            Panel group = new Panel();
            group.Size = new Size(473, 5);
            group.Parent = screen;
            if (title != "")
            {
                Label lbl = new Label();
                lbl.AutoSize = true;
                lbl.Font = new Font(lbl.Font, FontStyle.Bold);
                lbl.Text = title;
                lbl.Location = new Point(17, 6);
                lbl.Parent = group;
                Panel underbar = new Panel();
                underbar.BackColor = ConfigColors.clrUnderlines;
                underbar.Bounds = new Rectangle(20, 25, 435, 1);
                underbar.Parent = group;
                group.Height = 35;
            }
            return group;
        }

        /// <summary>
        /// Adds a row to the group: the label, then the field 161 wide (a check box keeps its own
        /// size). changed, when given, is subscribed to the field's change event. Returns the field.
        /// </summary>
        public static T AddRow<T>(Panel group, string label, T field, EventHandler changed) where T : Control
        {
            int y = group.Height;
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Text = label;
            lbl.Location = new Point(17, y + 3);
            lbl.Parent = group;

            field.Location = new Point(145, y);
            if (!(field is CheckBox))
                field.Width = 161;
            field.Parent = group;
            group.Height = y + Math.Max(field.Height, 20) + 6;

            Control c = field;
            if (c is NumericUpDown)
                ((NumericUpDown)c).ValueChanged += changed;
            else if (c is CheckBox)
                ((CheckBox)c).CheckedChanged += changed;
            else if (c is ComboBox)
                ((ComboBox)c).SelectedIndexChanged += changed;
            else if (c is DateTimePicker)
                ((DateTimePicker)c).ValueChanged += changed;
            else
                c.TextChanged += changed;
            return field;
        }

        /// <summary>
        /// A time-of-day picker (hours and minutes) for a value kept as minutes after midnight.
        /// </summary>
        public static DateTimePicker NewTimePicker()
        {
            DateTimePicker dtp = new DateTimePicker();
            dtp.Format = DateTimePickerFormat.Custom;
            dtp.CustomFormat = "HH:mm";
            dtp.ShowUpDown = true;
            return dtp;
        }

        public static void SetMinutesOfDay(DateTimePicker dtp, int minutes)
        {
            dtp.Value = DateTime.Today.AddMinutes(minutes % 1440);
        }

        public static short GetMinutesOfDay(DateTimePicker dtp)
        {
            return (short)(dtp.Value.Hour * 60 + dtp.Value.Minute);
        }

        /// <summary>
        /// Stacks the groups to show from y down in list order, hides the other groups of all,
        /// and sizes the screen to its content.
        /// </summary>
        public static void StackPanels(Control screen, Control[] all, List<Control> show, int y)
        {
            foreach (Control group in show)
            {
                UIHelper.AddPanelToUI_Vertical(group, 0, 0, ref y);
            }
            foreach (Control group in all)
            {
                group.Visible = show.Contains(group);
            }
            screen.Size = new Size(screen.Width, y + 10);
            Helper.InvalidateAndRefreshControl(screen);
        }
    }
}
