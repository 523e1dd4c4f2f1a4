/*
 * Advanced export settings dialog that moves values between global string settings and its
 * controls. The constructor sets right-to-left layout by language and stores the ArcMap document
 * and focus map in globals. Load shows localized texts and the current settings. FormClosed writes
 * the control values back, so the globals change only when the form closes. Every handler swallows
 * its exceptions.
 */
using System;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.DataSourcesFile;


namespace Arc2TatukGIS
{
	public partial class frm_export_adv : Form
	{

		public frm_export_adv()
		{
            try { 
			     InitializeComponent();

                 // Only "heb" mirrors the layout. "eng" and "pol" turn right-to-left off, and any
                 // other language keeps the designer's RightToLeft.Yes without the mirrored
                 // layout.
                 RightToLeftLayout = (f_glob.mLanguage == "heb");
                 if (f_glob.mLanguage == "eng") this.RightToLeft = RightToLeft.No;
                 if (f_glob.mLanguage == "pol") this.RightToLeft = RightToLeft.No;
                 if (f_glob.mLanguage == "heb") this.RightToLeft = RightToLeft.Yes;

                 f_glob.mDoc = (IMxDocument)f_glob.mApp.Document;
                 f_glob.mMap = f_glob.mDoc.FocusMap;
             }
			catch
			{
			}
		}

		private void frm_export_adv_Load(object sender, EventArgs e)
		{
			try
			{
                this.Text = f_string_files.get(54); // הגדרות מתקדמות

			    m_lbl_quality.Text       = f_string_files.get(7);  // איכות תמונה 
                m_lbl_codepage.Text      = f_string_files.get(18); // קוד שפה
                m_txt_codepage.Text      = f_string_files.get(19);
                m_chk_place_in_orig.Text = f_string_files.get(53); // צור תוצרים במספריות המקוריות
			    m_chk_export_domains.Text = f_string_files.get(55); // יצא דומיינים כמחרוזות
			    m_chk_check_all.Text = f_string_files.get(56); // הדלק את כל השכבות

				m_txt_codepage.Text      = f_glob.mCodePage;
                // Flags are stored as "1"/"0" strings; any other stored value shows as unchecked.
                m_chk_place_in_orig.Checked = (f_glob.mPlaceInOrig == "1");
			    m_chk_export_domains.Checked = (f_glob.mExportDomains == "1");
			    m_chk_check_all.Checked = (f_glob.mCheckAll == "1");
                // A non-numeric quality, or one outside 1–10, throws here, last, so only the
                // quality keeps its default.
                m_num_quality.Value      = Convert.ToDecimal(f_glob.mQuality);
            }
			catch
			{
			}
		}

		private void frm_export_adv_FormClosed(object sender, FormClosedEventArgs e)
		{
			try
			{
                string  lQuality      = Convert.ToString( m_num_quality.Value);
                if (m_num_quality.Value < 1 && m_num_quality.Value > 10) lQuality = "5";

				string  lCodePage   = m_txt_codepage.Text.Trim();
				// A blank or whitespace-only code page is saved as "1255".
				if (lCodePage.Length < 1) lCodePage = "1255";

				// Checked boxes save as "1" and unchecked ones as "0", matching what Load reads
				// back.
				string  lPlaceInOrig  = m_chk_place_in_orig.Checked ? "1" : "0";
				string  lExportDomains  = m_chk_export_domains.Checked ? "1" : "0";
				string  lCheckAll  = m_chk_check_all.Checked ? "1" : "0";

                f_glob.mQuality     = lQuality;
				f_glob.mCodePage    = lCodePage;
                f_glob.mPlaceInOrig = lPlaceInOrig;
				f_glob.mExportDomains = lExportDomains;
                f_glob.mCheckAll   = lCheckAll;
			}
			catch
			{
			}
		}
	}
}
