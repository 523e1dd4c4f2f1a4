using System.Drawing;
using System.Windows.Forms;
namespace Arc2TatukGIS
{
    partial class frm_about
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        public frm_about()
        {
            try
            {
                InitializeComponent();
            }
            catch { }
        }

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frm_about));
            this.m_btn_ok = new System.Windows.Forms.Button();
            this.m_lbl_arc2tatuk = new System.Windows.Forms.Label();
            this.m_lbl_version = new System.Windows.Forms.Label();
            this.m_lbl_license = new System.Windows.Forms.Label();
            this.m_lbl_copyright = new System.Windows.Forms.Label();
            this.m_lbl_tatuk = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_lbl_elrarex = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_btn_ok
            // 
            this.m_btn_ok.Location = new System.Drawing.Point(157, 242);
            this.m_btn_ok.Name = "m_btn_ok";
            this.m_btn_ok.Size = new System.Drawing.Size(75, 23);
            this.m_btn_ok.TabIndex = 38;
            this.m_btn_ok.Text = "OK";
            this.m_btn_ok.UseVisualStyleBackColor = true;
            this.m_btn_ok.Click += new System.EventHandler(this.m_btn_ok_Click);
            // 
            // m_lbl_arc2tatuk
            // 
            this.m_lbl_arc2tatuk.AutoSize = true;
            this.m_lbl_arc2tatuk.Location = new System.Drawing.Point(13, 9);
            this.m_lbl_arc2tatuk.Name = "m_lbl_arc2tatuk";
            this.m_lbl_arc2tatuk.Size = new System.Drawing.Size(75, 13);
            this.m_lbl_arc2tatuk.TabIndex = 39;
            this.m_lbl_arc2tatuk.Text = "Arc2TatukGIS";
            // 
            // m_lbl_version
            // 
            this.m_lbl_version.AutoSize = true;
            this.m_lbl_version.Location = new System.Drawing.Point(13, 43);
            this.m_lbl_version.Name = "m_lbl_version";
            this.m_lbl_version.Size = new System.Drawing.Size(64, 13);
            this.m_lbl_version.TabIndex = 40;
            this.m_lbl_version.Text = "Version 1.xx";
            // 
            // m_lbl_license
            // 
            this.m_lbl_license.AutoSize = true;
            this.m_lbl_license.Location = new System.Drawing.Point(13, 77);
            this.m_lbl_license.Name = "m_lbl_license";
            this.m_lbl_license.Size = new System.Drawing.Size(101, 13);
            this.m_lbl_license.TabIndex = 41;
            this.m_lbl_license.Text = "License Type : Free";
            // 
            // m_lbl_copyright
            // 
            this.m_lbl_copyright.AutoSize = true;
            this.m_lbl_copyright.Location = new System.Drawing.Point(13, 111);
            this.m_lbl_copyright.Name = "m_lbl_copyright";
            this.m_lbl_copyright.Size = new System.Drawing.Size(252, 13);
            this.m_lbl_copyright.TabIndex = 42;
            this.m_lbl_copyright.Text = "Copyright © Sample Vendor  All Rights reserved";
            // 
            // m_lbl_tatuk
            // 
            this.m_lbl_tatuk.AutoSize = true;
            this.m_lbl_tatuk.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_lbl_tatuk.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_lbl_tatuk.Location = new System.Drawing.Point(13, 179);
            this.m_lbl_tatuk.Name = "m_lbl_tatuk";
            this.m_lbl_tatuk.Size = new System.Drawing.Size(130, 13);
            this.m_lbl_tatuk.TabIndex = 43;
            this.m_lbl_tatuk.Text = "http://www.tatukgis.com/";
            this.m_lbl_tatuk.Click += new System.EventHandler(this.m_lbl_tatuk_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.ErrorImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.ErrorImage")));
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(244, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(89, 87);
            this.pictureBox1.TabIndex = 44;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.m_lbl_elrarex_Click);
            // 
            // m_lbl_elrarex
            // 
            this.m_lbl_elrarex.AutoSize = true;
            this.m_lbl_elrarex.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_lbl_elrarex.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.m_lbl_elrarex.Location = new System.Drawing.Point(13, 145);
            this.m_lbl_elrarex.Name = "m_lbl_elrarex";
            this.m_lbl_elrarex.Size = new System.Drawing.Size(113, 13);
            this.m_lbl_elrarex.TabIndex = 46;
            this.m_lbl_elrarex.Text = "http://www.vendor.example/";
            this.m_lbl_elrarex.Click += new System.EventHandler(this.m_lbl_elrarex_Click);
            // 
            // frm_about
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 272);
            this.Controls.Add(this.m_lbl_elrarex);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_lbl_tatuk);
            this.Controls.Add(this.m_lbl_copyright);
            this.Controls.Add(this.m_lbl_license);
            this.Controls.Add(this.m_lbl_version);
            this.Controls.Add(this.m_lbl_arc2tatuk);
            this.Controls.Add(this.m_btn_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frm_about";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "About";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frm_about_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button m_btn_ok;
        private System.Windows.Forms.Label m_lbl_arc2tatuk;
        private System.Windows.Forms.Label m_lbl_version;
        private System.Windows.Forms.Label m_lbl_license;
        private System.Windows.Forms.Label m_lbl_copyright;
        private System.Windows.Forms.Label m_lbl_tatuk;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_lbl_elrarex;

    }
}
