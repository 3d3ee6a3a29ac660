using System.Drawing;

namespace WorkBench.UI.Configurator.ModemWiFi
{
    partial class MqttStatus
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            lblStatus_Value = new System.Windows.Forms.Label();
            lblMqttStatus_Label = new System.Windows.Forms.Label();
            lblSubscribed_Value = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            lblError = new System.Windows.Forms.Label();
            pnlError = new System.Windows.Forms.Panel();
            pnlError.SuspendLayout();
            SuspendLayout();
            // 
            // lblStatus_Value
            // 
            lblStatus_Value.AutoSize = true;
            lblStatus_Value.Location = new System.Drawing.Point(122, 2);
            lblStatus_Value.Name = "lblStatus_Value";
            lblStatus_Value.Size = new System.Drawing.Size(16, 13);
            lblStatus_Value.TabIndex = 56;
            lblStatus_Value.Text = "...";
            // 
            // lblMqttStatus_Label
            // 
            lblMqttStatus_Label.AutoSize = true;
            lblMqttStatus_Label.Location = new System.Drawing.Point(17, 2);
            lblMqttStatus_Label.Name = "lblMqttStatus_Label";
            lblMqttStatus_Label.Size = new System.Drawing.Size(71, 13);
            lblMqttStatus_Label.TabIndex = 55;
            lblMqttStatus_Label.Text = "MQTT Status";
            // 
            // lblSubscribed_Value
            // 
            lblSubscribed_Value.AutoSize = true;
            lblSubscribed_Value.Location = new System.Drawing.Point(122, 28);
            lblSubscribed_Value.Name = "lblSubscribed_Value";
            lblSubscribed_Value.Size = new System.Drawing.Size(16, 13);
            lblSubscribed_Value.TabIndex = 58;
            lblSubscribed_Value.Text = "...";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(17, 28);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(94, 13);
            label2.TabIndex = 57;
            label2.Text = "MQTT Subscribed";
            // 
            // lblError
            // 
            lblError.AutoSize = true;
            lblError.ForeColor = Color.Red;
            lblError.Location = new System.Drawing.Point(102, 6);
            lblError.MaximumSize = new System.Drawing.Size(343, 0);
            lblError.Name = "lblError";
            lblError.Size = new System.Drawing.Size(10, 13);
            lblError.TabIndex = 59;
            lblError.Text = "-";
            // 
            // pnlError
            // 
            pnlError.BackColor = Color.Transparent;
            pnlError.Controls.Add(lblError);
            pnlError.Location = new System.Drawing.Point(20, 47);
            pnlError.Name = "pnlError";
            pnlError.Size = new System.Drawing.Size(439, 34);
            pnlError.TabIndex = 60;
            // 
            // MqttStatus
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(pnlError);
            Controls.Add(lblSubscribed_Value);
            Controls.Add(label2);
            Controls.Add(lblStatus_Value);
            Controls.Add(lblMqttStatus_Label);
            Name = "MqttStatus";
            Size = new System.Drawing.Size(459, 81);
            pnlError.ResumeLayout(false);
            pnlError.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label lblStatus_Value;
        private System.Windows.Forms.Label lblMqttStatus_Label;
        private System.Windows.Forms.Label lblSubscribed_Value;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Panel pnlError;
    }
}
