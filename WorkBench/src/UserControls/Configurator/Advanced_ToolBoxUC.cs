using System.Windows.Forms;

namespace WorkBench.UserControls.Configurator
{
    /// <summary>
    /// Advanced tab of the ToolBox version. WorkBench never starts as ToolBox; MainUC only selects
    /// this screen in its ToolBox branch (its ToggleComms comes from BaseTabClassUC).
    /// </summary>
    public class Advanced_ToolBoxUC : WorkBench.DataClasses.BaseTabClassUC
    {
        private System.ComponentModel.IContainer components = null;

        public Advanced_ToolBoxUC()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Advanced_ToolBoxUC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "Advanced_ToolBoxUC";
            this.Size = new System.Drawing.Size(476, 300);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
