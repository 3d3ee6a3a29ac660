using System;
using System.Drawing;
using System.Windows.Forms;

namespace Define.UICommon
{
    /// <summary>
    /// Modal dialog that hosts a UserControl inside pnlContent, so the hosted control reaches this
    /// form as Parent.Parent. The form follows the size of its content. Callers wire their own
    /// buttons to btnOK_Click and btnCancel_Click; the form's own OK/Cancel buttons show only when
    /// asked for.
    /// </summary>
    public partial class FormContainer : Form
    {
        public event EventHandler FormShown;

        private UserControl content;
        private bool showButtons;

        public FormContainer(UserControl content, bool showButtons)
        {
            InitializeComponent();
            this.content = content;
            this.showButtons = showButtons;

            content.Location = new Point(0, 0);
            content.Parent = pnlContent;
            content.SizeChanged += new EventHandler(content_SizeChanged);
            FitToContent();

            // A closable control closes the dialog as if OK was clicked.
            if (content is ClosableUserControl)
                ((ClosableUserControl)content).CloseRequested += new EventHandler(btnOK_Click);
        }

        public FormContainer(UserControl content, bool showButtons, string title)
            : this(content, showButtons)
        {
            UpdateTitle(title);
        }

        public void UpdateTitle(string title)
        {
            this.Text = title;
        }

        private void content_SizeChanged(object sender, EventArgs e)
        {
            FitToContent();
        }

        private void FitToContent()
        {
            pnlContent.Size = content.Size;
            int height = content.Height;

            btnOK.Visible = showButtons;
            btnCancel.Visible = showButtons;
            if (showButtons)
            {
                // Buttons sit right-aligned in a strip below the content.
                btnCancel.Location = new Point(content.Width - btnCancel.Width - 10, height + 10);
                btnOK.Location = new Point(btnCancel.Left - btnOK.Width - 6, height + 10);
                height += btnOK.Height + 20;
            }

            this.ClientSize = new Size(content.Width, height);
        }

        public void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void FormContainer_Shown(object sender, EventArgs e)
        {
            if (FormShown != null)
                FormShown(this, e);
        }
    }
}
