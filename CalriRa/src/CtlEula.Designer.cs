namespace CalriRa
{
    partial class CtlEula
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlEula));
            this.rtbLicense = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // rtbLicense
            // 
            resources.ApplyResources(this.rtbLicense, "rtbLicense");
            this.rtbLicense.BackColor = System.Drawing.Color.White;
            this.rtbLicense.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbLicense.ForeColor = System.Drawing.Color.DimGray;
            this.rtbLicense.Name = "rtbLicense";
            this.rtbLicense.ReadOnly = true;
            // 
            // CtlEula
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.rtbLicense);
            this.Name = "CtlEula";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox rtbLicense;
    }
}
