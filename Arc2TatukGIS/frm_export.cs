/*
 * Runs an ArcMap export dialog that writes the checked layers of the focused map into a new
 * project folder under a chosen output folder. The output can include a TatukGIS project file
 * (.ttkgp) listing every checked layer, the output of a manipINI helper for each vector layer, and
 * a shapefile copy of each vector layer's features limited to an optional clip geometry. Settings
 * are read from and written to the registry through f_functions and are kept in static fields of
 * f_glob. f_glob is also how this form passes the current layer, target folder and clip geometry
 * to the export helpers, so those fields must be set before each helper runs. The convert handler
 * runs a fixed sequence: check settings, create the project folder, write the project file, export
 * each layer, and optionally copy .bmp and .shp.ini files next to the source shapefiles. Most
 * steps catch their own errors and log them, and export.log is opened when the run ends.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;

using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Display;

namespace Arc2TatukGIS
{
    /// <summary>
    /// The dialog's layer list, option controls and progress bars drive an export that runs on the
    /// UI thread. Application.DoEvents calls during the export keep the progress bars repainting.
    /// </summary>
    public class frm_export : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// These three check boxes are turned into the "1"/"0" strings in f_glob that decide
        /// whether the project file, the per-layer manipINI output and the shapefile copy are
        /// produced.
        /// </summary>
        private System.Windows.Forms.CheckBox m_chk_CreateTTK;
        private System.Windows.Forms.CheckBox m_chk_CreateSHP;
        private System.Windows.Forms.CheckBox m_chk_CreateINI;
        /// <summary>
        /// This button opens a folder browser. It is the only way in this form to change the output
        /// path, because the designer makes the text box read-only.
        /// </summary>
        private System.Windows.Forms.Button m_btn_choose_folder_out;
        /// <summary>
        /// Holds the output root folder. saveParameters trims the text, and rejects it if it is
        /// empty or does not exist on disk.
        /// </summary>
        private System.Windows.Forms.TextBox m_txt_folder_out;
        private System.Windows.Forms.Label m_lbl_folder_out;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button m_btn_save_properties;
        private System.Windows.Forms.Button m_btn_convert;
        private System.Windows.Forms.Button m_btn_exit;
        private System.Windows.Forms.Label m_lbl_layers;
        private System.Windows.Forms.Label m_lbl_hagdarot;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label m_lbl_pb_layer;
        private System.Windows.Forms.Label m_lbl_pb_layers;
        /// <summary>
        /// Progress within one layer. exportLayer2SHP sets its maximum to the layer's feature count
        /// and updates it every div features.
        /// </summary>
        private System.Windows.Forms.ProgressBar m_pb_layer;
        /// <summary>
        /// Progress across layers. createIniAndShp sets its maximum to the number of checked items
        /// and moves it forward once per feature or raster layer.
        /// </summary>
        private System.Windows.Forms.ProgressBar m_pb_layers;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// These three radio buttons choose the clip geometry stored in f_glob.mTichum when the
        /// convert button is pressed.
        /// </summary>
        private System.Windows.Forms.RadioButton m_rad_view_extent;
        private System.Windows.Forms.RadioButton m_rad_selected_polygon;
        private System.Windows.Forms.RadioButton m_rad_whole_layer;
        private System.Windows.Forms.Label m_lbl_tichum;
        private System.Windows.Forms.Label m_lbl_progress;
        /// <summary>
        /// Each item is a layer's display name, not the layer object. Every export step looks the
        /// layer up again by that name with f_functions.getLayerFromMap.
        /// </summary>
        private System.Windows.Forms.CheckedListBox m_lst_layers;
        /// <summary>
        /// The two folder-mode radio buttons turn into f_glob.mSubFolders "1" or "0". In mode "1"
        /// each vector layer is written to its own subfolder named after the layer.
        /// </summary>
        private RadioButton m_rad_sub_folders;
        private RadioButton m_rad_one_folder;
        private Button m_btn_advanced_settings;
        private Button m_btn_check_all;
        private Button m_btn_uncheck_all;

        /// <summary>
        /// Container for designer-created components, released in Dispose. No code in this form
        /// adds anything to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls, sets text direction from the language code, captures the ArcMap
        /// application, document and focus map into f_glob, and checks out the highest ArcGIS
        /// license level it can. Any failure here is swallowed, so the form can still open with
        /// some globals left unset.
        /// </summary>
        public frm_export()
        {
            try
            {
                //
                // Required for Windows Form Designer support
                //
                InitializeComponent();

                // With "heb", RightToLeft and RightToLeftLayout are both on. With "eng" or "pol",
                // text runs left to right. Any other code keeps the designer's RightToLeft.Yes but
                // turns mirroring off, because RightToLeftLayout becomes false.
                RightToLeftLayout = f_glob.mLanguage == "heb";
                if (f_glob.mLanguage == "eng") RightToLeft = RightToLeft.No;
                if (f_glob.mLanguage == "pol") RightToLeft = RightToLeft.No;
                if (f_glob.mLanguage == "heb") RightToLeft = RightToLeft.Yes;
                // These globals are read by the helpers and by createProjectFolder and
                // createTtkgpFile, so they are captured once here, before any export can start.
                f_glob.mApp = ArcMap.Application;
                f_glob.mDoc = (IMxDocument)f_glob.mApp.Document;
                f_glob.mMap = f_glob.mDoc.FocusMap;
                // Hands the progress label to exportLayer2INI and any helpers that use
                // f_glob.mLblProgress.
                f_glob.mLblProgress = m_lbl_progress;

                // Tries Advanced first, then Standard, then Basic, and initializes the first one
                // reported as available. If none is available, nothing is initialized and no error
                // is shown.
                IAoInitialize m_AoInit = new AoInitializeClass();
                if (m_AoInit.IsProductCodeAvailable(esriLicenseProductCode.esriLicenseProductCodeAdvanced) == esriLicenseStatus.esriLicenseAvailable) m_AoInit.Initialize(esriLicenseProductCode.esriLicenseProductCodeAdvanced); else
                    if (m_AoInit.IsProductCodeAvailable(esriLicenseProductCode.esriLicenseProductCodeStandard) == esriLicenseStatus.esriLicenseAvailable) m_AoInit.Initialize(esriLicenseProductCode.esriLicenseProductCodeStandard); else
                        if (m_AoInit.IsProductCodeAvailable(esriLicenseProductCode.esriLicenseProductCodeBasic) == esriLicenseStatus.esriLicenseAvailable) m_AoInit.Initialize(esriLicenseProductCode.esriLicenseProductCodeBasic);

            }
            catch
            {
            }
        }

        //
        //Clean up any resources being used.
        //
        protected override void Dispose(bool disposing)
        {
            // Designer-generated pattern: managed components are released only on an explicit
            // Dispose, not from the finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fills the form when it first loads. It sets the captions, reads every saved setting into
        /// f_glob, fills the layer list, and then reflects the settings in the controls. Failures
        /// are swallowed, so a bad registry value leaves the controls at their designer defaults.
        /// </summary>
        private void frm_export_Load (object sender, System.EventArgs e)
        {
            try
            {            
                updateFormLanguageText ();

                // Each call passes a registry key and a second argument. The settings are held as
                // "1"/"0" strings, and the rest of the form compares against those strings rather
                // than booleans.
                f_glob.mFolderOUT = f_functions.registryGet("FolderOUT", "");
                f_glob.mCreateTTK = f_functions.registryGet("CreateTTK","1");
                f_glob.mCreateINI = f_functions.registryGet("CreateINI", "1");
                f_glob.mCreateSHP = f_functions.registryGet("CreateSHP", "1");
                f_glob.mQuality = f_functions.registryGet("Quality","5");
                // The code page setting is paired with entry 19 of the string table instead of a
                // literal.
                f_glob.mCodePage = f_functions.registryGet("CodePage", f_string_files.get(19));
                f_glob.mSubFolders = f_functions.registryGet("SubFolders", "1");
                f_glob.mPlaceInOrig = f_functions.registryGet("PlaceInOrig", "0");
                f_glob.mExportDomains = f_functions.registryGet("ExportDomains", "1");
                f_glob.mCheckAll = f_functions.registryGet("CheckAll", "1");

                // Must run after CheckAll is read, because the initial check state of every item
                // and the enabled state of the convert button come from f_glob.mCheckAll.
                fillListBoxLayers ();

                m_txt_folder_out.Text = f_glob.mFolderOUT;
                m_chk_CreateTTK.Checked = f_glob.mCreateTTK == "1";
                m_chk_CreateINI.Checked = f_glob.mCreateINI == "1";
                m_chk_CreateSHP.Checked = f_glob.mCreateSHP == "1";
                // If SubFolders holds a value other than "1" or "0", neither line checks anything.
                // The designer's default of sub_folders checked then stays in place.
                m_rad_sub_folders.Checked = f_glob.mSubFolders == "1";
                m_rad_one_folder.Checked = f_glob.mSubFolders == "0";

            }
            catch
            {
            }
        }


        /// <summary>
        /// Replaces every caption with an entry from f_string_files by index, so the designer's
        /// captions appear only if this fails partway. Indices 7, 12 and 18 are not used here.
        /// </summary>
        private void updateFormLanguageText ()
        {
            try
            {       
                Text = f_string_files.get(1);
                m_lbl_hagdarot.Text = f_string_files.get(2);
                m_lbl_folder_out.Text = f_string_files.get(3);
                m_chk_CreateTTK.Text = f_string_files.get(4);
                m_chk_CreateINI.Text = f_string_files.get(5);
                m_chk_CreateSHP.Text = f_string_files.get(6);
                m_lbl_layers.Text = f_string_files.get(8);
                m_btn_convert.Text = f_string_files.get(9);
                m_btn_save_properties.Text = f_string_files.get(10);
                m_btn_exit.Text = f_string_files.get(11);
                m_lbl_pb_layers.Text = f_string_files.get(37);
                m_lbl_pb_layer.Text = f_string_files.get(38);
                m_rad_whole_layer.Text = f_string_files.get(41);
                m_rad_selected_polygon.Text = f_string_files.get(42);
                m_rad_view_extent.Text = f_string_files.get(43);
                m_lbl_tichum.Text = f_string_files.get(44);
                m_rad_sub_folders.Text= f_string_files.get(51);
                m_rad_one_folder.Text = f_string_files.get(52);
                m_btn_advanced_settings.Text = f_string_files.get(54);
                m_btn_check_all .Text= f_string_files.get(46);
                m_btn_uncheck_all.Text = f_string_files.get(47);
            }
            catch
            {
            }
	    }


        /// <summary>
        /// Rebuilds the checked list from the map's layers, keeping only feature layers with a
        /// geometry (IGeoFeatureLayer) and raster layers. Other layer kinds, such as group layers
        /// themselves, are never listed.
        /// </summary>
        private void fillListBoxLayers ()
        {
            try
            {
                m_lst_layers.Items.Clear();

                IArray layerArray = f_functions.getLayersArrayFromMap("", esriGeometryType.esriGeometryAny, true, true);

                for (int i = 0; i < layerArray.Count; i++)
                {
                    ILayer layer = (ILayer)layerArray.get_Element(i);

                    if ((layer is IGeoFeatureLayer || layer is IRasterLayer))
                    {
                        // The second argument is the initial check state. When CheckAll is "1",
                        // every listed layer starts checked.
                        m_lst_layers.Items.Add(layer.Name, f_glob.mCheckAll == "1");
                    }
                }

                // This matches the initial check state: checked items give an enabled button. An
                // empty map with CheckAll "1" still enables it, and createIniAndShp then does
                // nothing because no items are checked.
                m_btn_convert.Enabled = f_glob.mCheckAll == "1";
            }
            catch
            {
            }
        }

		/// <summary>
		/// Closes the form without saving anything. Settings changed since the last save are kept
		/// only in f_glob for this session.
		/// </summary>
		private void m_btn_exit_Click (object sender, System.EventArgs e)
		{
            try
            {
                this.Close();
            }
            catch
            {
            }
		}


		/// <summary>
		/// Stores the current choices in f_glob and also in the registry. The success or error
		/// message comes from saveParameters itself.
		/// </summary>
		private void m_btn_save_properties_Click (object sender, System.EventArgs e)
		{
            try
            {
                saveParameters(true);
            }
            catch
            {
            }
		}


        /// <summary>
        /// Checks the output folder and copies the form's choices into f_glob. When sAlsoRegistry
        /// is true it also writes every setting to the registry and shows a confirmation. Returns
        /// false after showing an error message if the folder is empty or missing, or if anything
        /// throws. The convert handler calls it with false, so a run never changes the saved
        /// defaults.
        /// </summary>
        private bool saveParameters (bool sAlsoRegistry)
		{
            try
            {
			    string sCreateTTK;
			    string sCreateINI;
			    string sCreateSHP;
                string sSubFolders;
			    string sFolderOUT;
			
                // Check states are stored as the "1"/"0" strings that every reader of these
                // settings compares against.
                sCreateTTK = m_chk_CreateTTK.Checked ? "1" : "0";
			    sCreateINI = m_chk_CreateINI.Checked ? "1" : "0";
                sCreateSHP = m_chk_CreateSHP.Checked ? "1" : "0";
                sSubFolders = m_rad_sub_folders.Checked ? "1" : "0"; 
			    sFolderOUT = m_txt_folder_out.Text.Trim();

                // The empty-folder check runs first. Without it, DirectoryInfo would throw on an
                // empty path and the generic error at index 17 would be shown instead of message
                // 14.
                if (sFolderOUT.Length == 0)
                {
                    MsgBox.ShowOkError(f_string_files.get(14));
                    return false;
                }
			
			    DirectoryInfo di = new DirectoryInfo (sFolderOUT);

			    // The folder must already exist. This method never creates the output root, only
			    // createProjectFolder creates the project subfolder under it.
			    if (!di.Exists)
			    {
                    MsgBox.ShowOkError(f_string_files.get(15));
                    return false;              
                }

			    // The globals are updated only after both checks pass, so a rejected folder leaves
			    // the previous values in place.
			    f_glob.mFolderOUT = sFolderOUT;
			    f_glob.mCreateTTK = sCreateTTK;
			    f_glob.mCreateINI = sCreateINI;
			    f_glob.mCreateSHP = sCreateSHP;
                f_glob.mSubFolders = sSubFolders;  

                if (sAlsoRegistry)
                {
                    // Also saves values held in f_glob that this form has no controls for
                    // (ExportDomains, CheckAll, Quality, CodePage, PlaceInOrig), so they persist
                    // together with the visible options.
                    f_functions.registrySet("ExportDomains", f_glob.mExportDomains);
                    f_functions.registrySet("CheckAll", f_glob.mCheckAll);
                    f_functions.registrySet("Quality", f_glob.mQuality);
                    f_functions.registrySet("CodePage", f_glob.mCodePage);
                    f_functions.registrySet("FolderOUT", sFolderOUT);
                    f_functions.registrySet("CreateTTK", sCreateTTK);
                    f_functions.registrySet("CreateINI", sCreateINI);
                    f_functions.registrySet("CreateSHP", sCreateSHP);
                    f_functions.registrySet("SubFolders", sSubFolders);
                    f_functions.registrySet("PlaceInOrig", f_glob.mPlaceInOrig);

                    MsgBox.ShowOk(f_string_files.get(16));
                }
                return true;
            }
            catch
            {
                // Any exception, including a registry write failure partway through the list, ends
                // here. Keys written before the failure keep their new values.
                MsgBox.ShowOkError(f_string_files.get(17));
                return false;
            }
		}

		/// <summary>
		/// Opens a folder browser that starts at the current path if that path exists, and copies
		/// the chosen path into the read-only text box.
		/// </summary>
		private void m_btn_choose_folder_out_Click (object sender, System.EventArgs e)
		{
			try
			{
                FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();

                try
				{
						// Kept in its own try block so that an invalid current path only skips the
						// preselection and does not abort the dialog.
						DirectoryInfo di = new DirectoryInfo (m_txt_folder_out.Text);
						if(di.Exists) FolderBrowserDialog1.SelectedPath = di.FullName;
				}
				catch{}
				
                FolderBrowserDialog1.Description = f_string_files.get(3);

                // The dialog result is not checked. After Cancel, SelectedPath still holds the
                // preselected folder (or is empty), so the text box either gets the same path back
                // or stays unchanged.
                FolderBrowserDialog1.ShowDialog();

                string selectedDir = FolderBrowserDialog1.SelectedPath.Trim();

                if (selectedDir.Length > 0)
					m_txt_folder_out.Text = FolderBrowserDialog1.SelectedPath.Trim();
			}
			catch
			{
				// If the dialog itself fails, the path is cleared, so the next save or convert
				// stops with the empty-folder message.
				m_txt_folder_out.Text = "";
			}			
		}

		
		/// <summary>
		/// Keeps the convert button enabled only while at least one layer is checked, and clears
		/// both progress bars from any earlier run. The check-all and uncheck-all handlers call it
		/// directly with null arguments after changing the check states.
		/// </summary>
		private void m_lst_layers_SelectedIndexChanged (object sender, System.EventArgs e)
		{
            try
            {
                System.Windows.Forms.CheckedListBox.CheckedItemCollection Items = m_lst_layers.CheckedItems;
                m_btn_convert.Enabled = Items.Count > 0;
				// Both bars are reset here. Their maximums are changed only during an export, so a
				// stale maximum is harmless while the value is 0.
				m_pb_layers.Value = 0;
				m_pb_layer.Value = 0;				
            }
            catch
            {
            }	
        }
		

		/// <summary>
		/// Runs when the user releases the mouse on the selected-polygon option. It looks up a
		/// polygon from the current selection right away. If there is none, the whole-layer option
		/// is checked again. Otherwise the polygon is flashed on the map.
		/// </summary>
		private void m_rad_selected_polygon_MouseUp (object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
                IGeometry AoGeometry = f_functions.getPolygonFromSelected();
                if (AoGeometry == null) m_rad_whole_layer.Checked = true;
				else f_functions.flashPolygon(AoGeometry);
			}
			catch
			{
			}				
		}


        /// <summary>
        /// Starts the whole export. It is wired to MouseDown instead of Click so the pressed button
        /// can be read, and any mouse button starts a run. Steps run in this order: check settings,
        /// pick the clip geometry, reset the log, create the project folder, write the .ttkgp file,
        /// export the layers, copy files next to the source shapefiles, log the elapsed time, open
        /// the log and close the form. The convert button stays disabled from the start of the run,
        /// and it is enabled again only on the early-return paths.
        /// </summary>
        private void m_btn_convert_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {
                // A right-button press also adds each new shapefile to the map as a layer, in
                // exportLayer2SHP.
                f_glob.mAddOutputShapeToMap = e.Button == System.Windows.Forms.MouseButtons.Right;
                f_glob.mErrorsCounter = 0;

                // Passing false updates f_glob from the controls without touching the registry. If
                // the folder is invalid the run stops here, after the message, with the button
                // still enabled.
                if (!saveParameters(false)) return;

                m_btn_convert.Enabled = false;

                // f_glob.mTichum is the clip geometry that exportLayer2SHP passes to the feature
                // cursor. It is null for the whole layer, the selected polygon, or the current view
                // extent.
                if (m_rad_whole_layer.Checked) f_glob.mTichum = null;
                // The polygon is looked up again at run time, not taken from the earlier MouseUp,
                // because the selection may have changed since the option was picked.
                if (m_rad_selected_polygon.Checked) f_glob.mTichum = f_functions.getPolygonFromSelected();
                // The view extent is an envelope taken at the moment of the press, so later
                // panning does not change what is exported.
                if (m_rad_view_extent.Checked) f_glob.mTichum = f_glob.mDoc.ActiveView.Extent;

                // Repeats what saveParameters(false) already stored, using the same radio buttons,
                // so the value cannot differ.
                if (m_rad_sub_folders.Checked) f_glob.mSubFolders = "1"; 
                if (m_rad_one_folder.Checked) f_glob.mSubFolders = "0"; 

                // Selected-polygon mode with no polygon would otherwise fall through to a null
                // clip and export whole layers without any warning.
                if (m_rad_selected_polygon.Checked && f_glob.mTichum == null)
                {
                    MsgBox.ShowOkError(f_string_files.get(50));
                    m_btn_convert.Enabled = true;
                    return;
                }


                // The same path is opened with the shell at the end of the run. Deleting it first
                // means an old file is not shown if nothing new is written there.
                FileInfo fi_log = new FileInfo(Application.LocalUserAppDataPath + @"\export.log");
                if (fi_log.Exists) fi_log.Delete();

                Cursor.Current = Cursors.WaitCursor;

                f_functions.insertLog(f_string_files.get(28));

                // Elapsed time covers the folder creation and all export steps, not the checks
                // above.
                DateTime StartTime = DateTime.Now;

                // Without the project folder no later step has a target, so the run stops here
                // with message 25.
                if (!createProjectFolder())
                {
                    Cursor.Current = Cursors.Default;
                    MsgBox.ShowOkError(f_string_files.get(25));
                    m_btn_convert.Enabled = true;
                    return;
                }

                // The next three steps each return early when their own option is off. Each one
                // catches and logs its own errors, so a failure in one step does not stop the
                // steps after it.
                createTtkgpFile();

                createIniAndShp();

                moveINIandBMP();

                Cursor.Current = Cursors.Default;

                System.TimeSpan TimeDifference = DateTime.Now.Subtract(StartTime);

                // Convert.ToInt32 rounds half to even: 12.5 seconds is logged as 12, and 13.5 as
                // 14.
                string sSeconds = Convert.ToInt32(TimeDifference.TotalSeconds).ToString();

                f_functions.insertLog(f_string_files.get(31) + " " + sSeconds + " " + f_string_files.get(32));

                // Process.Start hands the path to the shell, which opens it with whatever program
                // is associated with .log files.
                Process.Start(Application.LocalUserAppDataPath + @"\export.log");

                this.Close();

            }
            catch (Exception exc)
            {
                // Only errors thrown outside the step methods reach this point. The form stays
                // open and the convert button stays disabled.
                Cursor.Current = Cursors.Default;
                f_functions.insertLogError("frm_export:m_btn_convert_Click " + exc.Message);
            }
		}


        /// <summary>
        /// Builds f_glob.mFolderProject from the output folder, the document title without a ".mxd"
        /// suffix, and the focus map name, then creates it. For example, "D:\Out", "Survey.mxd" and
        /// a map named "Layers" give "D:\Out\Survey_Layers". Returns false on any failure, such as
        /// characters that are not allowed in the names.
        /// </summary>
        private static bool createProjectFolder ()
        {
            try
            {
                f_glob.mProjectName = f_glob.mApp.Document.Title;
                // Only a lowercase ".mxd" ending is removed. A title such as "Survey.MXD" keeps
                // its suffix inside the folder name.
                if (f_glob.mProjectName.EndsWith(".mxd")) f_glob.mProjectName = f_glob.mProjectName.Substring(0, f_glob.mProjectName.LastIndexOf('.'));
                // f_glob.mProjectName, set here, is used again by createTtkgpFile for the .ttkgp
                // file name. So this method must run first.
                f_glob.mFolderProject = f_glob.mFolderOUT + @"\" + f_glob.mProjectName + "_" + f_glob.mMap.Name;
                DirectoryInfo di_project = new DirectoryInfo(f_glob.mFolderProject);
                // DirectoryInfo.Create does nothing if the folder already exists, so a second run
                // writes into the same folder and overwrites files by name.
                di_project.Create();
                f_functions.insertLog(f_string_files.get(29) + " : " + f_glob.mFolderProject);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// When the TTK option is on, writes &lt;project&gt;.ttkgp in the project folder. It fills
        /// a template from f_string_files.getTTKGPFile with the current view extent and a unit
        /// name, then adds one numbered section per checked layer. Errors are logged, and the rest
        /// of the export continues without the file.
        /// </summary>
        private void createTtkgpFile ()
		{
            try
            {
                if (f_glob.mCreateTTK != "1") return;

                System.Windows.Forms.CheckedListBox.CheckedItemCollection Items = m_lst_layers.CheckedItems;

                // Each run replaces the file of this name, because the writer is opened with
                // append set to false.
                string sTTKGP = f_glob.mFolderProject + @"\" + f_glob.mProjectName + ".ttkgp";

                StreamWriter streamWriterTTKGP = new StreamWriter(sTTKGP, false, System.Text.Encoding.Default);

                // The template must contain the exact literal placeholders replaced below. If one
                // is missing, Replace leaves the text unchanged and no error is raised.
                string data = f_string_files.getTTKGPFile();

                IEnvelope pEnvelope = f_glob.mDoc.ActiveView.Extent;
                // The numbers are written with a decimal point whatever the machine's regional
                // settings.
                data = data.Replace("VisibleExtent.XMax=200","VisibleExtent.XMax=" + pEnvelope.XMax.ToString(CultureInfo.InvariantCulture));
                data = data.Replace("VisibleExtent.XMin=100","VisibleExtent.XMin=" + pEnvelope.XMin.ToString(CultureInfo.InvariantCulture));
                data = data.Replace("VisibleExtent.YMax=200","VisibleExtent.YMax=" + pEnvelope.YMax.ToString(CultureInfo.InvariantCulture));
                data = data.Replace("VisibleExtent.YMin=100","VisibleExtent.YMin=" + pEnvelope.YMin.ToString(CultureInfo.InvariantCulture));

                // Units come from the document's first map (index 0), while the extent above comes
                // from the active view.
                esriUnits MapUnits = f_glob.mDoc.Maps.get_Item(0).MapUnits;

                // Each line below compares against one esriUnits value. Feet, decimal degrees and
                // yards get their own names, and every other unit listed becomes "METER". A unit
                // not listed leaves this empty, so the file gets "Units=".
                string TTKUnits = "";

                if (MapUnits == esriUnits.esriCentimeters) TTKUnits = "METER";
                if (MapUnits == esriUnits.esriDecimalDegrees) TTKUnits = "DEGREEDECIMAL";                    
                if (MapUnits == esriUnits.esriDecimeters) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriFeet) TTKUnits = "FOOT";                    
                if (MapUnits == esriUnits.esriInches) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriKilometers) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriMeters) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriMiles) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriMillimeters) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriNauticalMiles) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriPoints) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriUnitsLast) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriUnknownUnits) TTKUnits = "METER";                    
                if (MapUnits == esriUnits.esriYards) TTKUnits = "YARDSEARS";                    
                
                data = data.Replace("Units=METER", "Units=" + TTKUnits);

                int counter = 0;

				// Walks the checked items from last to first, so the last checked layer becomes
				// section 1. With checked layers A, B, C, the sections are C as Layer1, B as
				// Layer2 and A as Layer3. createIniAndShp uses the same order.
				for (int i = (Items.Count-1); i >= 0; i--)
				{
				    counter ++;

				    string sDataLayerName = Items[i].ToString();

				    // The layer is found again by its display name. A name that no longer resolves
				    // to a layer makes the Visible test below throw, which ends the whole method
				    // in the catch block.
				    ILayer layer = f_functions.getLayerFromMap(sDataLayerName, false);
					
					data = data + System.Environment.NewLine;
					
                    data = data + "[TatukGIS Layer" + counter.ToString() + "]";
					
                    data = data  + System.Environment.NewLine;

                    // The Path entry depends on the layer kind and options. Raster layers point at
                    // their own source file. Vector layers point either at the original shapefile
                    // or at the exported copy relative to the project folder.
                    if (layer is IGeoFeatureLayer)
					{
                        IFeatureLayer layer_vector = (IFeatureLayer)layer;

                        // Only when PlaceInOrig is "1" and the source really is a shapefile does
                        // the project point at the original file, in its workspace folder. Other
                        // source types fall through to the exported copy.
                        if (f_glob.mPlaceInOrig == "1" && layer_vector.DataSourceType == "Shapefile Feature Class")
                        {
                            IDataset dataset = (IDataset)layer_vector.FeatureClass;
                            string fldr = dataset.Workspace.PathName;                      

                            data = data  + "Path=" + fldr + @"\" + dataset.Name + ".shp";
                        }
                        else if (f_glob.mSubFolders == "1")
                        {
                            // The relative path uses a forward slash and matches the per-layer
                            // subfolder that createIniAndShp creates. For a layer named Roads it
                            // is "Roads/Roads.shp".
                            data = data  + "Path=" + layer.Name + @"/" + layer.Name + ".shp";
                        }
                        else data = data  + "Path=" + layer.Name + ".shp";
					}
					else if (layer is IRasterLayer)
					{
						// Raster layers are never copied by this export, so the project file
						// refers to their original location.
						data = data  + "Path=" + ((IRasterLayer)layer).FilePath;
					}
					
					data = data + System.Environment.NewLine;
										
					// Each layer's current visibility in ArcMap sets its Active flag in the
					// project.
					if (layer.Visible) data = data + "Active=YES";
					if (!layer.Visible) data = data + "Active=NO";
					
					// Raster sections also get a settings block from a second template, with the
					// layer name put into its Caption and Name placeholders.
					if (layer is IRasterLayer)
					{
                        string sLayerSettings = f_string_files.getRasterFile();
                        sLayerSettings = sLayerSettings.Replace("Caption=MyCaption", "Caption=" + layer.Name);
                        sLayerSettings = sLayerSettings.Replace("Name=MyName", "Name=" + layer.Name);
                        sLayerSettings = sLayerSettings.Replace("Transparency=100", "Transparency=100");
                        data = data + "\r\n" + sLayerSettings;
					}
				}
				
                // The whole project text is built in memory and written in one call, using the
                // system's default ANSI encoding chosen when the writer was opened.
                streamWriterTTKGP.Write(data);
				streamWriterTTKGP.Close();
                f_functions.insertLog(f_string_files.get(30) + " : " + sTTKGP);
            }
            catch (Exception exc)
            {
                f_functions.insertLogError("frm_export:createTtkgpFile  " + exc.Message);
            }
		}


        /// <summary>
        /// Exports every checked feature layer to its folder, calling exportLayer2INI and/or
        /// exportLayer2SHP as the options say, and advances the layer progress bar. For each layer
        /// it first sets f_glob.mGeoFeatureLayer, mLayerName and mFolderCurrent, the shared state
        /// those methods read. Raster layers only move the progress bar forward.
        /// </summary>
        private void createIniAndShp ()
        {
            try
            {
                System.Windows.Forms.CheckedListBox.CheckedItemCollection Items = m_lst_layers.CheckedItems;
                int total_layers = Items.Count;
                // With nothing checked it returns before touching the progress bar.
                if (total_layers == 0) return;

                m_pb_layers.Minimum = 0;
                m_pb_layers.Value = 0;
                m_pb_layers.Maximum = total_layers;
                
                int layer_processed_counter = 0;

                // Same last-to-first order as the project file sections.
                for (int i = (Items.Count - 1); i >= 0; i--)
                {
                    string sDataLayerName = Items[i].ToString();

                    ILayer layer = f_functions.getLayerFromMap(sDataLayerName, false);

                    if (layer is IGeoFeatureLayer)
                    {
                        // These globals must be set before the export calls below, because
                        // exportLayer2INI, exportLayer2SHP and deleteOldShapeFile take the layer
                        // and folder only from f_glob.
                        f_glob.mGeoFeatureLayer = (IGeoFeatureLayer)layer;
                        f_glob.mLayerName = f_glob.mGeoFeatureLayer.Name;
                        
                        f_glob.mFolderCurrent = f_glob.mFolderProject;
                        // In subfolder mode each layer gets <project>\<layer name>. Otherwise all
                        // layers share the project folder, and files are told apart only by layer
                        // name.
                        if (f_glob.mSubFolders == "1") f_glob.mFolderCurrent = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName;

                        DirectoryInfo di_layer = new DirectoryInfo(f_glob.mFolderCurrent);
                        // The folder is created and logged only when new, so repeated runs reuse
                        // existing folders.
                        if (!di_layer.Exists)
                        {
                            di_layer.Create();
                            f_functions.insertLog(f_string_files.get(29) + " : " + di_layer.FullName);
                        }
                        // Runs before the shapefile export, so the INI step sees the layer before
                        // any output layer is added to the map.
                        if (f_glob.mCreateINI == "1") exportLayer2INI ();
                        if (f_glob.mCreateSHP == "1") exportLayer2SHP ();

                        layer_processed_counter++;
                        m_pb_layers.Value = layer_processed_counter;
                        System.Windows.Forms.Application.DoEvents();
                    }
                    // Layers that are neither feature nor raster layers, or names that no longer
                    // resolve, do not advance the bar, so it can stop short of its maximum.
                    if (layer is IRasterLayer)
                    {
                        layer_processed_counter++;
                        m_pb_layers.Value = layer_processed_counter;
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            catch (Exception exc)
            {
                f_functions.insertLogError("frm_export:createLayersFolders  " + exc.Message);
            }
        }


        /// <summary>
        /// Picks a manipINI helper from the renderer type (simple, unique value or class breaks)
        /// and the geometry type (polygon, polyline or point), and calls it for the layer in
        /// f_glob.mGeoFeatureLayer. Other geometry types under a supported renderer match no
        /// branch, so nothing is written and nothing is logged. An unsupported renderer is logged
        /// by layer name.
        /// </summary>
        private static void exportLayer2INI ()
        {
            try
            {
                f_glob.mLblProgress.Text = "";
                f_glob.mLblProgress.Visible = true;
                // Reset to 111 for every layer. The helpers that read f_glob.mCounterBmp then
                // start from the same value for each layer.
                f_glob.mCounterBmp = 111;

                IFeatureRenderer renderer = f_glob.mGeoFeatureLayer.Renderer;
                
                esriGeometryType geom_type = f_glob.mGeoFeatureLayer.FeatureClass.ShapeType;

                // The checks run in this order, and a renderer that implements more than one of
                // these interfaces is handled by the first match only.
                if (renderer is ISimpleRenderer)
                {
                    if (geom_type == esriGeometryType.esriGeometryPolygon) f_layer_polygon_simple.manipINI();
                    if (geom_type == esriGeometryType.esriGeometryPolyline) f_layer_polyline_simple.manipINI();
                    if (geom_type == esriGeometryType.esriGeometryPoint) f_layer_point_simple.manipINI();
                }
                else if (renderer is IUniqueValueRenderer)
                {
                    if (geom_type == esriGeometryType.esriGeometryPolygon) f_layer_polygon_unique.manipINI ();
                    if (geom_type == esriGeometryType.esriGeometryPolyline) f_layer_polyline_unique.manipINI ();
                    if (geom_type == esriGeometryType.esriGeometryPoint) f_layer_point_unique.manipINI ();
                }
                else if (renderer is IClassBreaksRenderer)
                {
                    if (geom_type == esriGeometryType.esriGeometryPolygon) f_layer_polygon_quantity.manipINI ();
                    if (geom_type == esriGeometryType.esriGeometryPolyline) f_layer_polyline_quantity.manipINI ();
                    if (geom_type == esriGeometryType.esriGeometryPoint) f_layer_point_quantity.manipINI ();
                }
                else f_functions.insertLog ("The Converter don't support '" + f_glob.mLayerName + "' Renderer in this plug-in version");

                // The progress label is hidden only on success. After an exception it stays
                // visible with whatever text it last had.
                f_glob.mLblProgress.Visible = false;
            }
            catch (Exception exc)
            {
                f_functions.insertLogError("frm_export:exportLayer2INI " + f_glob.mLayerName + " " + exc.Message);
            }
		}


        /// <summary>
        /// Writes the features of the current layer into a new shapefile named after the layer in
        /// f_glob.mFolderCurrent. Features are limited to those intersecting f_glob.mTichum when it
        /// is set. Earlier files of that name are deleted first. An empty result or a failed delete
        /// ends the method without creating anything.
        /// </summary>
        private void exportLayer2SHP ()
		{
            try
            {
                // The workspace cannot create a feature class over an existing one with the same
                // name, so the old files must go first. If they cannot be removed, the layer is
                // skipped.
                if (!deleteOldShapeFile()) return;

                m_pb_layer.Minimum = 0;
                m_pb_layer.Value = 0;

                // The same layer name and clip geometry are passed to both cursor requests, so the
                // count and the copied features come from the same query.
                IFeatureCursor featureCursor = f_functions.getFeatureCursor(null, f_glob.mLayerName, "", false, f_glob.mTichum, esriSpatialRelEnum.esriSpatialRelIntersects, true);

                if (featureCursor == null) return;

                // The first cursor is used only for counting. A fresh cursor is requested for the
                // copy loop below.
                m_pb_layer.Maximum = f_functions.getFeatureCursorCount(featureCursor);

                featureCursor = f_functions.getFeatureCursor(null, f_glob.mLayerName, "", false, f_glob.mTichum, esriSpatialRelEnum.esriSpatialRelIntersects, true);

                IFeature AoFeature = featureCursor.NextFeature();
                
                // A layer with no features in the clip area produces no shapefile at all, only the
                // deleted old files.
                if (AoFeature == null) return;

                IFields sFieldsOrig = f_glob.mGeoFeatureLayer.FeatureClass.Fields;

                // The output schema copies the source fields one by one in the same order and
                // count, so field i in the output matches field i in the source.
                IFields pFields = new FieldsClass();
                IFieldsEdit pFieldsEdit = (IFieldsEdit)pFields;
                pFieldsEdit.FieldCount_2 = sFieldsOrig.FieldCount;
                for (int i = 0; i < sFieldsOrig.FieldCount; i++)
                {
                    IField field_ = sFieldsOrig.get_Field(i);
                    // A field is copied unchanged unless domain export is on and it has a
                    // coded-value domain. Such fields become nullable string fields with the same
                    // name and alias.
                    if (f_glob.mExportDomains == "0" || field_.Domain == null || !(field_.Domain is ICodedValueDomain))
                    {
                        pFieldsEdit.set_Field(i, field_);
                    }
                    else
                    {
                        IFieldEdit eF = new FieldClass();
                        eF.Name_2 = field_.Name;
                        eF.Type_2 = esriFieldType.esriFieldTypeString;
                        eF.IsNullable_2 = true;
                        eF.AliasName_2 = field_.AliasName;
                        pFieldsEdit.set_Field(i, eF);
                    }
                }

                // The workspace is the layer's target folder. The shapefile takes the layer's
                // name, so the name must be valid as a file name.
                IWorkspaceFactory workspaceFactory = new ShapefileWorkspaceFactoryClass();
                IWorkspace workspace = workspaceFactory.OpenFromFile(f_glob.mFolderCurrent, 0);
                IFeatureWorkspace featureWorkspace = (IFeatureWorkspace)workspace;
                IFeatureClass featureClass = null;

                // The first attempt keeps the source field names. If the shapefile workspace
                // rejects them, the names are shortened and made unique, then creation is tried
                // once more. If that also fails, the layer is skipped and the error logged.
                try
                {
                    featureClass = featureWorkspace.CreateFeatureClass(f_glob.mLayerName, pFields, null, null, esriFeatureType.esriFTSimple, f_glob.mGeoFeatureLayer.FeatureClass.ShapeFieldName, "");
                }
                catch
                {
                    IFields new_fields = rename_fields_name (pFields);

                    try
                    {
                        featureClass = featureWorkspace.CreateFeatureClass(f_glob.mLayerName, new_fields, null, null, esriFeatureType.esriFTSimple, f_glob.mGeoFeatureLayer.FeatureClass.ShapeFieldName, "");
                    }
                    catch (Exception exc)
                    {
                        f_functions.insertLogError("frm_export:exportLayer2SHP " + f_glob.mLayerName + " " + exc.Message);
                        return;
                    }
                }

                // A buffered insert cursor. Features are written in batches when Flush is called,
                // so the final Flush after the loop is needed for the last batch.
                IFeatureCursor insertCursor = featureClass.Insert(true);

                f_functions.insertLog(f_string_files.get(21) + " Feature");

                int counter = 0;
                // div controls how often the bar is updated and the buffer flushed. Up to 1000
                // features it is every feature. Above 1000 it is every 10th. Above 10000 it is
                // every 100th, so 25,000 features give 250 updates and flushes.
                int div = 1;
                if (m_pb_layer.Maximum > 1000) div = 10;                
                if (m_pb_layer.Maximum > 10000) div = 100;

                while (AoFeature != null)
                {
                    counter++;
                    if (counter % div == 0)
                    {
                        m_pb_layer.Value = counter;
                        Application.DoEvents();
                        // Flushing on the same schedule as the bar update keeps the buffer bounded
                        // for large layers.
                        insertCursor.Flush();
                    }

                    IFeatureBuffer newFBuf = featureClass.CreateFeatureBuffer();
                    
                    IGeometry AoGeometry = AoFeature.Shape;

                    // A feature is copied only when this call returns a point for its shape.
                    // Features for which it returns null are skipped, so the output can hold fewer
                    // features than the count shown by the bar.
                    IPoint AoPoint = f_functions.getPointFromGeometry(AoGeometry, "", 3);

                    if (AoPoint != null)
                    {
                        f_functions.copyFeatureToFeature(AoFeature, (IFeature)newFBuf);
                        insertCursor.InsertFeature(newFBuf);
                    }

                    AoFeature = featureCursor.NextFeature();
                }

                insertCursor.Flush();

                f_functions.insertLog(f_string_files.get(21) + " Shape File " + f_string_files.get(21) + " " + f_glob.mLayerName);                

                if (f_glob.mAddOutputShapeToMap)
                {    
                    IFeatureLayer pFeatureLayer = new FeatureLayerClass();
                    // The added layer takes the export name with a trailing "*" so it can be told
                    // apart from the source layer of the same name in the table of contents.
                    pFeatureLayer.Name = f_glob.mLayerName + "*";
                    pFeatureLayer.FeatureClass = featureClass;
                    f_glob.mMap.AddLayer(pFeatureLayer);
                }

            }
            catch (Exception exc)
            {
                f_functions.insertLogError ("frm_export:exportLayer2SHP " + f_glob.mLayerName + " " + exc.Message);
            }
        }


        /// <summary>
        /// Builds a field set whose names fit a ten-character limit. Each name is cut to at most 10
        /// characters, and repeated names are changed to their first 8 characters plus "_" and a
        /// running number. Only the first 35 fields are kept. The field objects passed in are
        /// renamed in place. Returns null on any error, and the second CreateFeatureClass call then
        /// fails and logs the layer.
        /// </summary>
        private static IFields rename_fields_name (IFields sFields)
        {  
            try
            {
                int counter = 1;

                int fields_count = sFields.FieldCount;

                // A layer with 40 fields produces a set of 35, so fields 36 to 40 are dropped from
                // the output.
                if (fields_count > 35) fields_count = 35;

                Dictionary<int, string> h = new Dictionary<int, string>();

                for (int i = 0; i < fields_count; i++)
                {
                    string field_name = sFields.get_Field(i).Name;
                    // "PARCEL_NUMBER" becomes "PARCEL_NUM", so two long names can end up equal and
                    // need the step below.
                    if (field_name.Length > 10) field_name = field_name.Substring(0, 10);
                    h.Add(i, field_name);
                }                 

                //make duplicate field names unique
                for (int i = 0; i < h.Count; i++)
                {
                    for (int j = 0; j < h.Count; j++)
                    {
                        if (i != j)
                        {
                            string str1 = h[i];
                            string str2 = h[j];
                            if (str1 == str2)
                            {
                                // Example: "STREET_NAME_A" and "STREET_NAME_B" both become
                                // "STREET_NAM". When i is 0 and j is 1 the second is renamed
                                // "STREET_N_1". counter is shared across all pairs, so the next
                                // rename gets "_2" even when its base name differs.
                                str2 = str1.Substring(0, 8) + "_" + counter.ToString();
                                h[j] = str2;
                                counter++;
                            }
                        }
                    }             

                }


                Fields pFields = new ESRI.ArcGIS.Geodatabase.FieldsClass();
                IFieldsEdit pFieldsEdit = (IFieldsEdit)pFields;
                // The new set's size equals the capped count, so it matches the names stored in h.
                pFieldsEdit.FieldCount_2 = fields_count;
                
                //copy fields and rename them
                for (int i = 0; i < fields_count; i++)
                {
                    // The cast to IFieldEdit changes the name on the caller's field object, which
                    // is also held in pFields by exportLayer2SHP.
                    IFieldEdit field_edit = (IFieldEdit)sFields.get_Field(i);
            
                    field_edit.Name_2 = h[i];
                    pFieldsEdit.set_Field(i, field_edit);    
                }

                return pFields;
            }
            catch (Exception exc)
            {
                f_functions.insertLogError("frm_export:rename_fields_name " + f_glob.mLayerName + " " + exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Deletes the current layer's shapefile parts from f_glob.mFolderCurrent: .shp, .dbf,
        /// .shx, .prj, .sbn, .sbx and .shp.xml. Returns false, and logs message 13, if the folder
        /// cannot be listed or a file cannot be deleted, for example while it is locked.
        /// </summary>
        private bool deleteOldShapeFile ()
		{
            try
            {
                DirectoryInfo di_fldr = new DirectoryInfo(f_glob.mFolderCurrent);

                FileInfo fi;

                // Listing the folder and matching exact names means only this layer's files are
                // touched, even when all layers share one folder.
                FileInfo[] Files = di_fldr.GetFiles();
                
                for (int i = 0; i < Files.Length; i++)
                {
                    fi = Files[i];
                    // The string comparison is ordinal and case-sensitive, so "Roads.SHP" is not
                    // deleted for a layer named Roads.
                    if (fi.Name == f_glob.mLayerName + ".shp") fi.Delete();
                    if (fi.Name == f_glob.mLayerName + ".dbf") fi.Delete();
                    if (fi.Name == f_glob.mLayerName + ".shx") fi.Delete();
                    if (fi.Name == f_glob.mLayerName + ".prj") fi.Delete();
                    if (fi.Name == f_glob.mLayerName + ".sbn") fi.Delete();
                    if (fi.Name == f_glob.mLayerName + ".sbx") fi.Delete();
                    if (fi.Name == f_glob.mLayerName + ".shp.xml") fi.Delete();
                }

                return true;
            }
            catch
            {
                f_functions.insertLog(f_string_files.get(13));
                return false;
            }
		}


        /// <summary>
        /// Opens the advanced settings dialog modally. Any values it changes are saved only when
        /// the save button here is used.
        /// </summary>
        private void m_btn_advanced_settings_Click (object sender, System.EventArgs e)
        {
            try
            {
                frm_export_adv frm = new frm_export_adv();
                frm.ShowDialog();
            }
            catch (Exception exc)
            {
                f_functions.insertLogError("frm_export:m_btn_advanced_settings_Click " + f_glob.mLayerName + " " + exc.Message);
            }
        }



        /// <summary>
        /// When PlaceInOrig is "1", copies export results back next to each checked layer's source
        /// shapefile. Every .bmp file in the layer's export folder is copied, and the layer's
        /// &lt;name&gt;.shp.ini is copied under the source dataset's name. Existing files are
        /// overwritten. Layers that are not stored as shapefiles are skipped.
        /// </summary>
        private void moveINIandBMP ()
        {
            try
            {
                // Only this option makes the .ttkgp file point at the original shapefiles, and the
                // copies placed here are what sit beside those files.
                if (f_glob.mPlaceInOrig != "1") return;

                System.Windows.Forms.CheckedListBox.CheckedItemCollection Items = m_lst_layers.CheckedItems;

                for (int i = 0; i < Items.Count; i++)
                {
                    string sDataLayerName = Items[i].ToString();

                    ILayer layer = f_functions.getLayerFromMap(sDataLayerName, false);

                    if (layer is IGeoFeatureLayer)
                    {
                        IFeatureLayer layer_vector = (IFeatureLayer)layer;
                        IDataset dataset = (IDataset)layer_vector.FeatureClass;
                        // The exact data source type string is the only test of shapefile storage,
                        // the same one createTtkgpFile uses.
                        if (layer_vector.DataSourceType == "Shapefile Feature Class")
                        {
                            string dir_export;
                            // This must match the folder rule in createIniAndShp. Otherwise
                            // GetFiles throws for a missing folder and the rest of the layers are
                            // skipped.
                            if (f_glob.mSubFolders == "1") dir_export = f_glob.mFolderProject + @"\" + layer_vector.Name; else dir_export = f_glob.mFolderProject;

                            // For a shapefile workspace, PathName is the folder that holds the
                            // .shp file.
                            string dir_orig = dataset.Workspace.PathName;

                            DirectoryInfo di = new DirectoryInfo(dir_export);

                            FileInfo fi;

                            // All bitmaps in the folder are copied, not just this layer's. In
                            // single-folder mode, each layer's source folder therefore gets the
                            // bitmaps of every exported layer.
                            FileInfo[] Files = di.GetFiles("*.bmp");
                            for (int j = 0; j < Files.Length; j++)
                            {
                                fi = Files[j];
                                fi.CopyTo(dir_orig + "\\" + fi.Name, true);
                                f_functions.insertLog("Copy " + fi.FullName + " To " + dir_orig + "\\" + fi.Name);
                            }

                            // Only the layer's own style file is copied, as the folder holds
                            // every layer's in single-folder mode.
                            Files = di.GetFiles(layer_vector.Name + ".shp.ini");
                            for (int j = 0; j < Files.Length; j++)
                            {
                                fi = Files[j];
                                // The copy is renamed to the dataset name, because the layer's
                                // display name can differ from the shapefile name, as in "Roads
                                // (main)" for Roads.shp.
                                fi.CopyTo(dir_orig + "\\" + dataset.Name + ".shp.ini", true);
                                f_functions.insertLog("Copy " + fi.FullName + " To " + dir_orig + "\\" + dataset.Name + ".shp.ini");
                            }
                            
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                f_functions.insertLogError("frm_export:m_btn_advanced_settings_Click " + f_glob.mLayerName + " " + exc.Message);
            }
        }

        /// <summary>
        /// Checks every listed layer and then runs the selection handler by hand, because changing
        /// check states in code does not raise SelectedIndexChanged.
        /// </summary>
        private void m_btn_check_all_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < m_lst_layers.Items.Count; i++)
                {
                    m_lst_layers.SetItemChecked(i, true);
                }
                // Recomputes the convert button state and clears the progress bars.
                m_lst_layers_SelectedIndexChanged(null, null);
            }
            catch
            {
            }	
        }



        /// <summary>
        /// Unchecks every layer. The handler call that follows then disables the convert button.
        /// </summary>
        private void m_btn_uncheck_all_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < m_lst_layers.Items.Count; i++)
                {
                    m_lst_layers.SetItemChecked(i, false);
                }
                m_lst_layers_SelectedIndexChanged(null, null);
            }
            catch
            {
            }	
        }		

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-generated layout. The captions set here are replaced from f_string_files when
		/// the form loads, and the event handlers are wired at the end of each control's block.
		/// </summary>
		private void InitializeComponent ()
		{
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_btn_advanced_settings = new System.Windows.Forms.Button();
            this.m_rad_sub_folders = new System.Windows.Forms.RadioButton();
            this.m_rad_one_folder = new System.Windows.Forms.RadioButton();
            this.m_btn_save_properties = new System.Windows.Forms.Button();
            this.m_lbl_hagdarot = new System.Windows.Forms.Label();
            this.m_chk_CreateTTK = new System.Windows.Forms.CheckBox();
            this.m_chk_CreateSHP = new System.Windows.Forms.CheckBox();
            this.m_chk_CreateINI = new System.Windows.Forms.CheckBox();
            this.m_btn_choose_folder_out = new System.Windows.Forms.Button();
            this.m_txt_folder_out = new System.Windows.Forms.TextBox();
            this.m_lbl_folder_out = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_btn_check_all = new System.Windows.Forms.Button();
            this.m_btn_uncheck_all = new System.Windows.Forms.Button();
            this.m_lbl_layers = new System.Windows.Forms.Label();
            this.m_lst_layers = new System.Windows.Forms.CheckedListBox();
            this.m_btn_convert = new System.Windows.Forms.Button();
            this.m_btn_exit = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_lbl_progress = new System.Windows.Forms.Label();
            this.m_lbl_pb_layer = new System.Windows.Forms.Label();
            this.m_lbl_pb_layers = new System.Windows.Forms.Label();
            this.m_pb_layers = new System.Windows.Forms.ProgressBar();
            this.m_pb_layer = new System.Windows.Forms.ProgressBar();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.m_lbl_tichum = new System.Windows.Forms.Label();
            this.m_rad_view_extent = new System.Windows.Forms.RadioButton();
            this.m_rad_selected_polygon = new System.Windows.Forms.RadioButton();
            this.m_rad_whole_layer = new System.Windows.Forms.RadioButton();
            // Layout is suspended while controls are added and resumed at the end, so the form is
            // arranged once.
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_btn_advanced_settings);
            this.groupBox1.Controls.Add(this.m_rad_sub_folders);
            this.groupBox1.Controls.Add(this.m_rad_one_folder);
            this.groupBox1.Controls.Add(this.m_btn_save_properties);
            this.groupBox1.Controls.Add(this.m_lbl_hagdarot);
            this.groupBox1.Controls.Add(this.m_chk_CreateTTK);
            this.groupBox1.Controls.Add(this.m_chk_CreateSHP);
            this.groupBox1.Controls.Add(this.m_chk_CreateINI);
            this.groupBox1.Controls.Add(this.m_btn_choose_folder_out);
            this.groupBox1.Controls.Add(this.m_txt_folder_out);
            this.groupBox1.Controls.Add(this.m_lbl_folder_out);
            this.groupBox1.Location = new System.Drawing.Point(10, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(330, 196);
            this.groupBox1.TabIndex = 34;
            this.groupBox1.TabStop = false;
            // 
            // m_btn_advanced_settings
            // 
            this.m_btn_advanced_settings.Location = new System.Drawing.Point(13, 166);
            this.m_btn_advanced_settings.Name = "m_btn_advanced_settings";
            this.m_btn_advanced_settings.Size = new System.Drawing.Size(120, 22);
            this.m_btn_advanced_settings.TabIndex = 48;
            this.m_btn_advanced_settings.Text = "אפשרויות מתדמ";
            this.m_btn_advanced_settings.UseVisualStyleBackColor = true;
            this.m_btn_advanced_settings.Click += new System.EventHandler(this.m_btn_advanced_settings_Click);
            // 
            // m_rad_sub_folders
            // 
            this.m_rad_sub_folders.AutoSize = true;
            // Subfolder mode is the default until frm_export_Load applies the saved SubFolders
            // value.
            this.m_rad_sub_folders.Checked = true;
            this.m_rad_sub_folders.Location = new System.Drawing.Point(146, 66);
            this.m_rad_sub_folders.Name = "m_rad_sub_folders";
            this.m_rad_sub_folders.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_rad_sub_folders.Size = new System.Drawing.Size(140, 17);
            this.m_rad_sub_folders.TabIndex = 47;
            this.m_rad_sub_folders.TabStop = true;
            this.m_rad_sub_folders.Text = "צור ספרייה לכל שכבה";
            this.m_rad_sub_folders.UseVisualStyleBackColor = true;
            // 
            // m_rad_one_folder
            // 
            this.m_rad_one_folder.AutoSize = true;
            this.m_rad_one_folder.Location = new System.Drawing.Point(146, 89);
            this.m_rad_one_folder.Name = "m_rad_one_folder";
            this.m_rad_one_folder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_rad_one_folder.Size = new System.Drawing.Size(149, 17);
            this.m_rad_one_folder.TabIndex = 46;
            this.m_rad_one_folder.Text = "כל השכבות ספרייה אחת";
            this.m_rad_one_folder.UseVisualStyleBackColor = true;
            // 
            // m_btn_save_properties
            // 
            this.m_btn_save_properties.Location = new System.Drawing.Point(139, 166);
            this.m_btn_save_properties.Name = "m_btn_save_properties";
            this.m_btn_save_properties.Size = new System.Drawing.Size(120, 22);
            this.m_btn_save_properties.TabIndex = 31;
            this.m_btn_save_properties.Text = "שמור הגדרות כברירת מחדל";
            this.m_btn_save_properties.UseVisualStyleBackColor = true;
            this.m_btn_save_properties.Click += new System.EventHandler(this.m_btn_save_properties_Click);
            // 
            // m_lbl_hagdarot
            // 
            this.m_lbl_hagdarot.AutoSize = true;
            this.m_lbl_hagdarot.Location = new System.Drawing.Point(153, 10);
            this.m_lbl_hagdarot.Name = "m_lbl_hagdarot";
            this.m_lbl_hagdarot.Size = new System.Drawing.Size(45, 13);
            this.m_lbl_hagdarot.TabIndex = 42;
            this.m_lbl_hagdarot.Text = "הגדרות";
            // 
            // m_chk_CreateTTK
            // 
            this.m_chk_CreateTTK.AutoSize = true;
            this.m_chk_CreateTTK.Location = new System.Drawing.Point(13, 65);
            this.m_chk_CreateTTK.Name = "m_chk_CreateTTK";
            this.m_chk_CreateTTK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_chk_CreateTTK.Size = new System.Drawing.Size(83, 17);
            this.m_chk_CreateTTK.TabIndex = 41;
            this.m_chk_CreateTTK.Text = "צור TTKGP";
            this.m_chk_CreateTTK.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_chk_CreateTTK.UseVisualStyleBackColor = true;
            // 
            // m_chk_CreateSHP
            // 
            this.m_chk_CreateSHP.AutoSize = true;
            this.m_chk_CreateSHP.Location = new System.Drawing.Point(13, 123);
            this.m_chk_CreateSHP.Name = "m_chk_CreateSHP";
            this.m_chk_CreateSHP.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_chk_CreateSHP.Size = new System.Drawing.Size(69, 17);
            this.m_chk_CreateSHP.TabIndex = 39;
            this.m_chk_CreateSHP.Text = "צור SHP";
            this.m_chk_CreateSHP.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_chk_CreateSHP.UseVisualStyleBackColor = true;
            // 
            // m_chk_CreateINI
            // 
            this.m_chk_CreateINI.AutoSize = true;
            this.m_chk_CreateINI.Location = new System.Drawing.Point(13, 94);
            this.m_chk_CreateINI.Name = "m_chk_CreateINI";
            this.m_chk_CreateINI.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_chk_CreateINI.Size = new System.Drawing.Size(61, 17);
            this.m_chk_CreateINI.TabIndex = 38;
            this.m_chk_CreateINI.Text = "צור INI";
            this.m_chk_CreateINI.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.m_chk_CreateINI.UseVisualStyleBackColor = true;
            // 
            // m_btn_choose_folder_out
            // 
            this.m_btn_choose_folder_out.Location = new System.Drawing.Point(191, 33);
            this.m_btn_choose_folder_out.Name = "m_btn_choose_folder_out";
            this.m_btn_choose_folder_out.Size = new System.Drawing.Size(26, 20);
            this.m_btn_choose_folder_out.TabIndex = 37;
            this.m_btn_choose_folder_out.Text = "...";
            this.m_btn_choose_folder_out.UseVisualStyleBackColor = true;
            this.m_btn_choose_folder_out.Click += new System.EventHandler(this.m_btn_choose_folder_out_Click);
            // 
            // m_txt_folder_out
            // 
            this.m_txt_folder_out.Location = new System.Drawing.Point(13, 33);
            this.m_txt_folder_out.MaxLength = 200;
            this.m_txt_folder_out.Name = "m_txt_folder_out";
            // Read-only, so a path can enter the box only through the folder browser or the saved
            // FolderOUT value.
            this.m_txt_folder_out.ReadOnly = true;
            this.m_txt_folder_out.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_txt_folder_out.Size = new System.Drawing.Size(172, 20);
            this.m_txt_folder_out.TabIndex = 36;
            // 
            // m_lbl_folder_out
            // 
            this.m_lbl_folder_out.AutoSize = true;
            this.m_lbl_folder_out.Location = new System.Drawing.Point(223, 37);
            this.m_lbl_folder_out.Name = "m_lbl_folder_out";
            this.m_lbl_folder_out.Size = new System.Drawing.Size(66, 13);
            this.m_lbl_folder_out.TabIndex = 35;
            this.m_lbl_folder_out.Text = "ספריית יעד";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_btn_check_all);
            this.groupBox2.Controls.Add(this.m_btn_uncheck_all);
            this.groupBox2.Controls.Add(this.m_lbl_layers);
            this.groupBox2.Controls.Add(this.m_lst_layers);
            this.groupBox2.Controls.Add(this.m_btn_convert);
            this.groupBox2.Controls.Add(this.m_btn_exit);
            this.groupBox2.Location = new System.Drawing.Point(346, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(341, 196);
            this.groupBox2.TabIndex = 35;
            this.groupBox2.TabStop = false;
            // 
            // m_btn_check_all
            // 
            this.m_btn_check_all.Location = new System.Drawing.Point(228, 169);
            this.m_btn_check_all.Name = "m_btn_check_all";
            this.m_btn_check_all.Size = new System.Drawing.Size(101, 22);
            this.m_btn_check_all.TabIndex = 50;
            this.m_btn_check_all.Text = "סמן הכל";
            this.m_btn_check_all.UseVisualStyleBackColor = true;
            this.m_btn_check_all.Click += new System.EventHandler(this.m_btn_check_all_Click);
            // 
            // m_btn_uncheck_all
            // 
            this.m_btn_uncheck_all.Location = new System.Drawing.Point(124, 169);
            this.m_btn_uncheck_all.Name = "m_btn_uncheck_all";
            this.m_btn_uncheck_all.Size = new System.Drawing.Size(98, 22);
            this.m_btn_uncheck_all.TabIndex = 49;
            this.m_btn_uncheck_all.Text = "נקה הכל";
            this.m_btn_uncheck_all.UseVisualStyleBackColor = true;
            this.m_btn_uncheck_all.Click += new System.EventHandler(this.m_btn_uncheck_all_Click);
            // 
            // m_lbl_layers
            // 
            this.m_lbl_layers.AutoSize = true;
            this.m_lbl_layers.Location = new System.Drawing.Point(187, 10);
            this.m_lbl_layers.Name = "m_lbl_layers";
            this.m_lbl_layers.Size = new System.Drawing.Size(79, 13);
            this.m_lbl_layers.TabIndex = 33;
            this.m_lbl_layers.Text = "רשימת שכבות";
            // 
            // m_lst_layers
            // 
            this.m_lst_layers.CheckOnClick = true;
            this.m_lst_layers.FormattingEnabled = true;
            this.m_lst_layers.Location = new System.Drawing.Point(124, 27);
            this.m_lst_layers.Name = "m_lst_layers";
            this.m_lst_layers.Size = new System.Drawing.Size(205, 139);
            this.m_lst_layers.TabIndex = 44;
            // The handler reads CheckedItems to decide whether conversion is possible.
            this.m_lst_layers.SelectedIndexChanged += new System.EventHandler(this.m_lst_layers_SelectedIndexChanged);
            // 
            // m_btn_convert
            // 
            this.m_btn_convert.Enabled = false;
            this.m_btn_convert.Location = new System.Drawing.Point(12, 27);
            this.m_btn_convert.Name = "m_btn_convert";
            this.m_btn_convert.Size = new System.Drawing.Size(93, 33);
            this.m_btn_convert.TabIndex = 29;
            this.m_btn_convert.Text = "המר נבחרים";
            this.m_btn_convert.UseVisualStyleBackColor = true;
            // MouseDown is used instead of Click, so the handler can tell the right mouse button
            // from the left.
            this.m_btn_convert.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_btn_convert_MouseDown);
            // 
            // m_btn_exit
            // 
            this.m_btn_exit.Location = new System.Drawing.Point(12, 66);
            this.m_btn_exit.Name = "m_btn_exit";
            this.m_btn_exit.Size = new System.Drawing.Size(93, 33);
            this.m_btn_exit.TabIndex = 28;
            this.m_btn_exit.Text = "סגור טופס";
            this.m_btn_exit.UseVisualStyleBackColor = true;
            this.m_btn_exit.Click += new System.EventHandler(this.m_btn_exit_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.m_lbl_progress);
            this.groupBox3.Controls.Add(this.m_lbl_pb_layer);
            this.groupBox3.Controls.Add(this.m_lbl_pb_layers);
            this.groupBox3.Controls.Add(this.m_pb_layers);
            this.groupBox3.Controls.Add(this.m_pb_layer);
            this.groupBox3.Location = new System.Drawing.Point(258, 209);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(429, 89);
            this.groupBox3.TabIndex = 42;
            this.groupBox3.TabStop = false;
            // 
            // m_lbl_progress
            // 
            this.m_lbl_progress.AutoSize = true;
            this.m_lbl_progress.Location = new System.Drawing.Point(259, 59);
            this.m_lbl_progress.Name = "m_lbl_progress";
            this.m_lbl_progress.Size = new System.Drawing.Size(0, 13);
            this.m_lbl_progress.TabIndex = 46;
            // 
            // m_lbl_pb_layer
            // 
            this.m_lbl_pb_layer.AutoSize = true;
            this.m_lbl_pb_layer.Location = new System.Drawing.Point(16, 59);
            this.m_lbl_pb_layer.Name = "m_lbl_pb_layer";
            this.m_lbl_pb_layer.Size = new System.Drawing.Size(94, 13);
            this.m_lbl_pb_layer.TabIndex = 45;
            this.m_lbl_pb_layer.Text = "התקדמות בשכבה";
            // 
            // m_lbl_pb_layers
            // 
            this.m_lbl_pb_layers.AutoSize = true;
            this.m_lbl_pb_layers.Location = new System.Drawing.Point(16, 25);
            this.m_lbl_pb_layers.Name = "m_lbl_pb_layers";
            this.m_lbl_pb_layers.Size = new System.Drawing.Size(92, 13);
            this.m_lbl_pb_layers.TabIndex = 44;
            this.m_lbl_pb_layers.Text = "התקדמות שכבות";
            // 
            // m_pb_layers
            // 
            this.m_pb_layers.Location = new System.Drawing.Point(124, 21);
            this.m_pb_layers.Name = "m_pb_layers";
            this.m_pb_layers.Size = new System.Drawing.Size(272, 21);
            this.m_pb_layers.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.m_pb_layers.TabIndex = 42;
            // 
            // m_pb_layer
            // 
            this.m_pb_layer.Location = new System.Drawing.Point(124, 55);
            this.m_pb_layer.Name = "m_pb_layer";
            this.m_pb_layer.Size = new System.Drawing.Size(272, 21);
            this.m_pb_layer.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.m_pb_layer.TabIndex = 43;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.m_lbl_tichum);
            this.groupBox4.Controls.Add(this.m_rad_view_extent);
            this.groupBox4.Controls.Add(this.m_rad_selected_polygon);
            this.groupBox4.Controls.Add(this.m_rad_whole_layer);
            this.groupBox4.Location = new System.Drawing.Point(10, 209);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(235, 89);
            this.groupBox4.TabIndex = 43;
            this.groupBox4.TabStop = false;
            // 
            // m_lbl_tichum
            // 
            this.m_lbl_tichum.AutoSize = true;
            this.m_lbl_tichum.Location = new System.Drawing.Point(108, 10);
            this.m_lbl_tichum.Name = "m_lbl_tichum";
            this.m_lbl_tichum.Size = new System.Drawing.Size(38, 13);
            this.m_lbl_tichum.TabIndex = 45;
            this.m_lbl_tichum.Text = "תיחום";
            // 
            // m_rad_view_extent
            // 
            this.m_rad_view_extent.AutoSize = true;
            this.m_rad_view_extent.Location = new System.Drawing.Point(15, 65);
            this.m_rad_view_extent.Name = "m_rad_view_extent";
            this.m_rad_view_extent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_rad_view_extent.Size = new System.Drawing.Size(120, 17);
            this.m_rad_view_extent.TabIndex = 2;
            this.m_rad_view_extent.Text = "על פי תיחום נוכחי";
            this.m_rad_view_extent.UseVisualStyleBackColor = true;
            // 
            // m_rad_selected_polygon
            // 
            this.m_rad_selected_polygon.AutoSize = true;
            this.m_rad_selected_polygon.Location = new System.Drawing.Point(15, 45);
            this.m_rad_selected_polygon.Name = "m_rad_selected_polygon";
            this.m_rad_selected_polygon.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_rad_selected_polygon.Size = new System.Drawing.Size(125, 17);
            this.m_rad_selected_polygon.TabIndex = 1;
            this.m_rad_selected_polygon.Text = "על פי פוליגון נבחר";
            this.m_rad_selected_polygon.UseVisualStyleBackColor = true;
            // MouseUp runs after the radio button's own check change, so the handler can check the
            // whole-layer option again.
            this.m_rad_selected_polygon.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_rad_selected_polygon_MouseUp);
            // 
            // m_rad_whole_layer
            // 
            this.m_rad_whole_layer.AutoSize = true;
            // The whole-layer option, which gives no clip geometry, is the default.
            this.m_rad_whole_layer.Checked = true;
            this.m_rad_whole_layer.Location = new System.Drawing.Point(15, 25);
            this.m_rad_whole_layer.Name = "m_rad_whole_layer";
            this.m_rad_whole_layer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.m_rad_whole_layer.Size = new System.Drawing.Size(79, 17);
            this.m_rad_whole_layer.TabIndex = 0;
            this.m_rad_whole_layer.TabStop = true;
            this.m_rad_whole_layer.Text = "כל השכבה";
            this.m_rad_whole_layer.UseVisualStyleBackColor = true;
            // 
            // frm_export
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 306);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frm_export";
            // Right-to-left is the designer default. The constructor switches it off for "eng" and
            // "pol".
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ייצוא שכבות לתלם - גירסא";
            // Stays above the ArcMap window during a run.
            this.TopMost = true;
            // The Load handler reads the saved settings, so the controls show the values from the
            // registry and not the defaults set above.
            this.Load += new System.EventHandler(this.frm_export_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
