namespace CalriRa
{
    partial class CtlNetworkShare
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlNetworkShare));
            this.lblFinishHeader = new System.Windows.Forms.Label();
            this.lblShareExplain = new System.Windows.Forms.Label();
            this.txtInstallCommand = new System.Windows.Forms.TextBox();
            this.cmdBrowseLic = new System.Windows.Forms.Button();
            this.flowLayoutPnlPathCopy = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPnlMain = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPnlPathCopy.SuspendLayout();
            this.flowLayoutPnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblFinishHeader
            // 
            resources.ApplyResources(this.lblFinishHeader, "lblFinishHeader");
            this.lblFinishHeader.ForeColor = System.Drawing.Color.DimGray;
            this.lblFinishHeader.Name = "lblFinishHeader";
            // 
            // lblShareExplain
            // 
            resources.ApplyResources(this.lblShareExplain, "lblShareExplain");
            this.lblShareExplain.ForeColor = System.Drawing.Color.DimGray;
            this.lblShareExplain.Name = "lblShareExplain";
            // 
            // txtInstallCommand
            // 
            this.txtInstallCommand.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.txtInstallCommand, "txtInstallCommand");
            this.txtInstallCommand.Name = "txtInstallCommand";
            this.txtInstallCommand.ReadOnly = true;
            this.txtInstallCommand.Enter += new System.EventHandler(this.txtInstallCommand_Enter);
            this.txtInstallCommand.Leave += new System.EventHandler(this.txtInstallCommand_Leave);
            // 
            // cmdBrowseLic
            // 
            this.cmdBrowseLic.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.cmdBrowseLic, "cmdBrowseLic");
            this.cmdBrowseLic.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            this.cmdBrowseLic.FlatAppearance.BorderSize = 0;
            this.cmdBrowseLic.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.cmdBrowseLic.Name = "cmdBrowseLic";
            this.cmdBrowseLic.UseVisualStyleBackColor = false;
            this.cmdBrowseLic.Click += new System.EventHandler(this.cmdBrowseLic_Click);
            // 
            // flowLayoutPnlPathCopy
            // 
            this.flowLayoutPnlPathCopy.Controls.Add(this.txtInstallCommand);
            this.flowLayoutPnlPathCopy.Controls.Add(this.cmdBrowseLic);
            resources.ApplyResources(this.flowLayoutPnlPathCopy, "flowLayoutPnlPathCopy");
            this.flowLayoutPnlPathCopy.Name = "flowLayoutPnlPathCopy";
            // 
            // flowLayoutPnlMain
            // 
            this.flowLayoutPnlMain.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPnlMain.Controls.Add(this.lblFinishHeader);
            this.flowLayoutPnlMain.Controls.Add(this.lblShareExplain);
            this.flowLayoutPnlMain.Controls.Add(this.flowLayoutPnlPathCopy);
            resources.ApplyResources(this.flowLayoutPnlMain, "flowLayoutPnlMain");
            this.flowLayoutPnlMain.Name = "flowLayoutPnlMain";
            // 
            // CtlNetworkShare
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.flowLayoutPnlMain);
            this.Name = "CtlNetworkShare";
            this.flowLayoutPnlPathCopy.ResumeLayout(false);
            this.flowLayoutPnlPathCopy.PerformLayout();
            this.flowLayoutPnlMain.ResumeLayout(false);
            this.flowLayoutPnlMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lblFinishHeader;
        private System.Windows.Forms.Label lblShareExplain;
        private System.Windows.Forms.TextBox txtInstallCommand;
        private System.Windows.Forms.Button cmdBrowseLic;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPnlPathCopy;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPnlMain;
    }
}
