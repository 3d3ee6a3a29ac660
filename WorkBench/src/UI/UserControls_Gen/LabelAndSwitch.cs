using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkBench.UI.UserControls_Gen
{
    /// <summary>
    /// A label with an on/off switch to its right. SwitchToggled is raised only when the user
    /// flips the switch; SetSwitchState sets it silently.
    /// </summary>
    public class LabelAndSwitch : UserControl
    {
        public event EventHandler SwitchToggled;

        Label lbl = new Label();
        CheckBox chkSwitch = new CheckBox();

        public LabelAndSwitch(string label, bool state)
        {
            lbl.AutoSize = true;
            lbl.Text = label;
            lbl.Location = new Point(0, 4);
            lbl.Parent = this;

            chkSwitch.Appearance = Appearance.Button;
            chkSwitch.TextAlign = ContentAlignment.MiddleCenter;
            chkSwitch.Size = new Size(50, 22);
            chkSwitch.Click += chkSwitch_Click;
            chkSwitch.Parent = this;

            SetSwitchXPos(lbl.PreferredWidth + 10);
            SetSwitchState(state);
        }

        public bool switchState
        {
            get { return chkSwitch.Checked; }
        }

        /// <summary>
        /// Moves the switch to x and fits the control's width to it.
        /// </summary>
        public void SetSwitchXPos(int x)
        {
            chkSwitch.Location = new Point(x, 0);
            this.Size = new Size(x + chkSwitch.Width, chkSwitch.Height);
        }

        public void SetSwitchState(bool state)
        {
            chkSwitch.Checked = state;
            chkSwitch.Text = state ? "ON" : "OFF";
        }

        void chkSwitch_Click(object sender, EventArgs e)
        {
            // The check box has already flipped its state when Click is raised.
            chkSwitch.Text = chkSwitch.Checked ? "ON" : "OFF";
            if (SwitchToggled != null)
            {
                SwitchToggled(this, EventArgs.Empty);
            }
        }
    }
}
