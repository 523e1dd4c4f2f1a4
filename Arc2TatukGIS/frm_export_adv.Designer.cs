namespace Arc2TatukGIS
{
	partial class frm_export_adv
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
			if (disposing && components != null)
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
			this.m_chk_place_in_orig = new System.Windows.Forms.CheckBox();
			this.m_txt_codepage = new System.Windows.Forms.TextBox();
			this.m_lbl_codepage = new System.Windows.Forms.Label();
			this.m_lbl_quality = new System.Windows.Forms.Label();
			this.m_num_quality = new System.Windows.Forms.NumericUpDown();
			this.m_chk_export_domains = new System.Windows.Forms.CheckBox();
			this.m_chk_check_all = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.m_num_quality)).BeginInit();
			this.SuspendLayout();
			// 
			// m_chk_place_in_orig
			// 
			this.m_chk_place_in_orig.AutoSize = true;
			this.m_chk_place_in_orig.Location = new System.Drawing.Point(12, 75);
			this.m_chk_place_in_orig.Name = "m_chk_place_in_orig";
			this.m_chk_place_in_orig.Size = new System.Drawing.Size(190, 17);
			this.m_chk_place_in_orig.TabIndex = 53;
			this.m_chk_place_in_orig.Text = "צור תוצרים במספריות המקוריות";
			this.m_chk_place_in_orig.UseVisualStyleBackColor = true;
			// 
			// m_txt_codepage
			// 
			this.m_txt_codepage.BackColor = System.Drawing.SystemColors.Window;
			this.m_txt_codepage.Location = new System.Drawing.Point(100, 43);
			this.m_txt_codepage.MaxLength = 50;
			this.m_txt_codepage.Name = "m_txt_codepage";
			this.m_txt_codepage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.m_txt_codepage.Size = new System.Drawing.Size(84, 20);
			this.m_txt_codepage.TabIndex = 52;
			// 
			// m_lbl_codepage
			// 
			this.m_lbl_codepage.AutoSize = true;
			this.m_lbl_codepage.Location = new System.Drawing.Point(12, 47);
			this.m_lbl_codepage.Name = "m_lbl_codepage";
			this.m_lbl_codepage.Size = new System.Drawing.Size(52, 13);
			this.m_lbl_codepage.TabIndex = 51;
			this.m_lbl_codepage.Text = "קוד שפה";
			// 
			// m_lbl_quality
			// 
			this.m_lbl_quality.AutoSize = true;
			this.m_lbl_quality.Location = new System.Drawing.Point(12, 19);
			this.m_lbl_quality.Name = "m_lbl_quality";
			this.m_lbl_quality.Size = new System.Drawing.Size(73, 13);
			this.m_lbl_quality.TabIndex = 49;
			this.m_lbl_quality.Text = "איכות תמונה";
			// 
			// m_num_quality
			// 
			this.m_num_quality.Location = new System.Drawing.Point(100, 15);
			this.m_num_quality.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.m_num_quality.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.m_num_quality.Name = "m_num_quality";
			this.m_num_quality.Size = new System.Drawing.Size(45, 20);
			this.m_num_quality.TabIndex = 48;
			this.m_num_quality.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.m_num_quality.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			// 
			// m_chk_export_domains
			// 
			this.m_chk_export_domains.AutoSize = true;
			this.m_chk_export_domains.Location = new System.Drawing.Point(12, 107);
			this.m_chk_export_domains.Name = "m_chk_export_domains";
			this.m_chk_export_domains.Size = new System.Drawing.Size(147, 17);
			this.m_chk_export_domains.TabIndex = 54;
			this.m_chk_export_domains.Text = "יצא דומיינים כמחרוזות";
			this.m_chk_export_domains.UseVisualStyleBackColor = true;
			// 
			// m_chk_check_all
			// 
			this.m_chk_check_all.AutoSize = true;
			this.m_chk_check_all.Location = new System.Drawing.Point(12, 139);
			this.m_chk_check_all.Name = "m_chk_check_all";
			this.m_chk_check_all.Size = new System.Drawing.Size(134, 17);
			this.m_chk_check_all.TabIndex = 55;
			this.m_chk_check_all.Text = "הדלק את כל השכבות";
			this.m_chk_check_all.UseVisualStyleBackColor = true;
			// 
			// frm_export_adv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(290, 172);
			this.Controls.Add(this.m_chk_check_all);
			this.Controls.Add(this.m_chk_export_domains);
			this.Controls.Add(this.m_chk_place_in_orig);
			this.Controls.Add(this.m_txt_codepage);
			this.Controls.Add(this.m_lbl_codepage);
			this.Controls.Add(this.m_lbl_quality);
			this.Controls.Add(this.m_num_quality);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frm_export_adv";
			this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.RightToLeftLayout = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "הגדרות מתקדמות";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frm_export_adv_FormClosed);
			this.Load += new System.EventHandler(this.frm_export_adv_Load);
			((System.ComponentModel.ISupportInitialize)(this.m_num_quality)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.TextBox m_txt_codepage;
		private System.Windows.Forms.Label m_lbl_codepage;
		private System.Windows.Forms.Label m_lbl_quality;
		private System.Windows.Forms.NumericUpDown m_num_quality;
		private System.Windows.Forms.CheckBox m_chk_place_in_orig;
		private System.Windows.Forms.CheckBox m_chk_export_domains;
		private System.Windows.Forms.CheckBox m_chk_check_all;
	}
}
