namespace CalriRa
{
    partial class CtlFinish
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtlFinish));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.lblFinishHeader = new System.Windows.Forms.Label();
            this.lblFinish = new System.Windows.Forms.Label();
            this.lnkFAQ = new System.Windows.Forms.LinkLabel();
            this.lnkManual = new System.Windows.Forms.LinkLabel();
            this.lnkLog = new System.Windows.Forms.LinkLabel();
            this.grdInstallEvents = new System.Windows.Forms.DataGridView();
            this.colIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.colText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grdInstallEvents)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFinishHeader
            // 
            resources.ApplyResources(this.lblFinishHeader, "lblFinishHeader");
            this.lblFinishHeader.ForeColor = System.Drawing.Color.DimGray;
            this.lblFinishHeader.Name = "lblFinishHeader";
            // 
            // lblFinish
            // 
            resources.ApplyResources(this.lblFinish, "lblFinish");
            this.lblFinish.ForeColor = System.Drawing.Color.DimGray;
            this.lblFinish.Name = "lblFinish";
            // 
            // lnkFAQ
            // 
            resources.ApplyResources(this.lnkFAQ, "lnkFAQ");
            this.lnkFAQ.Name = "lnkFAQ";
            this.lnkFAQ.TabStop = true;
            this.lnkFAQ.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkFAQ_LinkClicked);
            // 
            // lnkManual
            // 
            resources.ApplyResources(this.lnkManual, "lnkManual");
            this.lnkManual.Name = "lnkManual";
            this.lnkManual.TabStop = true;
            this.lnkManual.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkManual_LinkClicked);
            // 
            // lnkLog
            // 
            resources.ApplyResources(this.lnkLog, "lnkLog");
            this.lnkLog.LinkColor = System.Drawing.Color.FromArgb(0, 0, 250);
            this.lnkLog.Name = "lnkLog";
            this.lnkLog.TabStop = true;
            this.lnkLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LnkLog_LinkClicked);
            // 
            // grdInstallEvents
            // 
            this.grdInstallEvents.AllowUserToAddRows = false;
            this.grdInstallEvents.AllowUserToDeleteRows = false;
            this.grdInstallEvents.AllowUserToResizeColumns = false;
            this.grdInstallEvents.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.DimGray;
            this.grdInstallEvents.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdInstallEvents.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.grdInstallEvents.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            this.grdInstallEvents.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdInstallEvents.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grdInstallEvents.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdInstallEvents.ColumnHeadersVisible = false;
            this.grdInstallEvents.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colIcon,
            this.colText});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdInstallEvents.DefaultCellStyle = dataGridViewCellStyle2;
            this.grdInstallEvents.GridColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.grdInstallEvents, "grdInstallEvents");
            this.grdInstallEvents.Name = "grdInstallEvents";
            this.grdInstallEvents.RowHeadersVisible = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.DimGray;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdInstallEvents.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.grdInstallEvents.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdInstallEvents.TabStop = false;
            // 
            // colIcon
            // 
            resources.ApplyResources(this.colIcon, "colIcon");
            this.colIcon.Name = "colIcon";
            // 
            // colText
            // 
            resources.ApplyResources(this.colText, "colText");
            this.colText.Name = "colText";
            // 
            // CtlFinish
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grdInstallEvents);
            this.Controls.Add(this.lnkLog);
            this.Controls.Add(this.lnkManual);
            this.Controls.Add(this.lnkFAQ);
            this.Controls.Add(this.lblFinish);
            this.Controls.Add(this.lblFinishHeader);
            this.Name = "CtlFinish";
            ((System.ComponentModel.ISupportInitialize)(this.grdInstallEvents)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblFinishHeader;
        private System.Windows.Forms.Label lblFinish;
        private System.Windows.Forms.LinkLabel lnkFAQ;
        private System.Windows.Forms.LinkLabel lnkManual;
        private System.Windows.Forms.LinkLabel lnkLog;
        private System.Windows.Forms.DataGridView grdInstallEvents;
        private System.Windows.Forms.DataGridViewImageColumn colIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn colText;
    }
}
