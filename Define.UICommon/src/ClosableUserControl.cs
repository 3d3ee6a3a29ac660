using System;
using System.Windows.Forms;

namespace Define.UICommon
{
    /// <summary>
    /// A UserControl that can ask its host to close it. FormContainer listens to CloseRequested
    /// and closes with DialogResult.OK.
    /// </summary>
    public class ClosableUserControl : UserControl
    {
        public event EventHandler CloseRequested;

        protected void EmitClose(object sender, EventArgs e)
        {
            if (CloseRequested != null)
                CloseRequested(sender, e);
        }
    }
}
