namespace QuaveNex
{
    partial class ABNaM020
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.plnPrgMax = new System.Windows.Forms.Panel();
            this.plnPrgValue = new System.Windows.Forms.Panel();
            this.lblJobCount = new System.Windows.Forms.Label();
            this.lblJobTarget = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.plnPrgMax.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.plnPrgMax);
            this.panel1.Controls.Add(this.lblJobCount);
            this.panel1.Controls.Add(this.lblJobTarget);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(485, 248);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::QuaveNex.Properties.Resources.download;
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(182, 45);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(107, 104);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // plnPrgMax
            // 
            this.plnPrgMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.plnPrgMax.Controls.Add(this.plnPrgValue);
            this.plnPrgMax.Location = new System.Drawing.Point(10, 205);
            this.plnPrgMax.Name = "plnPrgMax";
            this.plnPrgMax.Padding = new System.Windows.Forms.Padding(1);
            this.plnPrgMax.Size = new System.Drawing.Size(461, 10);
            this.plnPrgMax.TabIndex = 1;
            // 
            // plnPrgValue
            // 
            this.plnPrgValue.BackColor = System.Drawing.Color.Coral;
            this.plnPrgValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.plnPrgValue.Location = new System.Drawing.Point(1, 1);
            this.plnPrgValue.Name = "plnPrgValue";
            this.plnPrgValue.Size = new System.Drawing.Size(457, 6);
            this.plnPrgValue.TabIndex = 0;
            // 
            // lblJobCount
            // 
            this.lblJobCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblJobCount.Location = new System.Drawing.Point(408, 187);
            this.lblJobCount.Name = "lblJobCount";
            this.lblJobCount.Size = new System.Drawing.Size(65, 12);
            this.lblJobCount.TabIndex = 0;
            this.lblJobCount.Text = "진행카운트";
            this.lblJobCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblJobTarget
            // 
            this.lblJobTarget.AutoSize = true;
            this.lblJobTarget.Location = new System.Drawing.Point(11, 187);
            this.lblJobTarget.Name = "lblJobTarget";
            this.lblJobTarget.Size = new System.Drawing.Size(65, 12);
            this.lblJobTarget.TabIndex = 0;
            this.lblJobTarget.Text = "작업대상 : ";
            // 
            // ABNaM020
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 248);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ABNaM020";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "실행환경설정";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.plnPrgMax.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblJobCount;
        private System.Windows.Forms.Label lblJobTarget;
        private System.Windows.Forms.Panel plnPrgMax;
        private System.Windows.Forms.Panel plnPrgValue;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
