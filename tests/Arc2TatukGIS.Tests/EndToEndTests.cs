/*
 * Drives the add-in through the entry points the host itself uses: toolbar and commands are
 * created by their COM prog ids, commands are bound to an application built by Fixture.Host, and
 * dialogs are worked by firing their private event handlers through Fixture.Call. Saved settings
 * go through Fixture.Settings, and each test begins with Fixture.Reset, passing any settings it
 * needs as name and value pairs. The static f_glob fields carry state between the toolbar, the
 * commands and the dialogs, so a test that skips Reset would see the previous test's values.
 * Fixture.Modal runs a call that opens a modal window and either returns the message box text or
 * hands the window to a callback. Conversions run through Fixture.Convert, and the project file,
 * style files, pictures, shapefiles and log are then read back and compared.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Arc2TatukGIS;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Microsoft.Win32;
using Xunit;

/// <summary>One test for each thing the add-in and the Editor library do, through the add-in as the host joins it.</summary>
public class EndToEndTests
{
    [Fact]
    public void Toolbar_lists_its_commands_and_loads_the_saved_language()
    {
        // Seeds a saved language so the toolbar's construction can be seen loading it into
        // f_glob.mLanguage.
        Fixture.Reset("Language", "pol");
        BaseToolbar bar = (BaseToolbar)Fixture.Create("Arc2TatukGIS.m_toolbar");
        // Commands are listed by prog id in this order, and each id must itself create a
        // BaseCommand.
        Assert.Equal(new[] { "Arc2TatukGIS.m_btn_lang", "Arc2TatukGIS.m_btn_export", "Arc2TatukGIS.m_btn_about" }, bar.Items.Values);
        Assert.All(bar.Items.Values, id => Assert.IsAssignableFrom<BaseCommand>(Fixture.Create(id)));
        Assert.Equal("pol", f_glob.mLanguage);

        Fixture.Reset();
        // A language that was never saved is set first, so the assertions show the toolbar
        // replacing it rather than leaving it in place.
        f_glob.mLanguage = "heb";
        Fixture.Create("Arc2TatukGIS.m_toolbar");
        // With no saved language the toolbar falls back to "eng" and also writes it back to the
        // settings.
        Assert.Equal("eng", f_glob.mLanguage);
        Assert.Equal("eng", Fixture.Settings.GetValue("Language"));
    }

    [Theory]
    [InlineData(typeof(m_toolbar), "MxCommandBars")]
    [InlineData(typeof(m_btn_export), "MxCommands")]
    public void Registration_records_the_class_in_its_category(Type type, string category)
    {
        // The registry key that registration must create under the class GUID: toolbars go in the
        // command bar category and commands in the command category.
        string key = @"CLSID\{" + type.GUID + @"}\Implemented Categories\" + category;
        Regasm(type, typeof(ComRegisterFunctionAttribute));
        Assert.NotNull(Registry.ClassesRoot.OpenSubKey(key));
        // Unregistering runs after the check, so the test proves both that the key is added and
        // that it is removed again, and the registry is left as it was found.
        Regasm(type, typeof(ComUnregisterFunctionAttribute));
        Assert.Null(Registry.ClassesRoot.OpenSubKey(key));
    }

    /// <summary>As regasm: the first method with the attribute, walking up from the class, called with the class.</summary>
    static void Regasm(Type type, Type attribute)
    {
        // Walks up the base types because the registration function may be declared on a base
        // class; DeclaredOnly checks each level once, so the nearest declaration wins.
        for (Type t = type; t != null; t = t.BaseType)
        {
            MethodInfo m = t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.IsDefined(attribute));
            // The concrete class is passed, not the type the method was found on, so a base-class
            // function registers the derived class's GUID.
            if (m != null) { m.Invoke(null, new object[] { type }); return; }
        }
    }

    [Fact]
    public void Language_cycles_and_the_dialogs_follow()
    {
        Fixture.Reset();
        IApplication app = Fixture.Host("m");
        BaseCommand lang = Fixture.Command("m_btn_lang", app);
        f_string_files.get(1);

        // Each click moves the language on one step and saves it: eng, then heb, then pol, then
        // back to eng.
        lang.OnClick();
        Assert.Equal("heb", Fixture.Settings.GetValue("Language"));
        frm_export form = Fixture.Export(app);
        // Hebrew switches the dialog to right-to-left with a mirrored layout; Polish turns that
        // off again.
        Assert.Equal("ייצוא שכבות לתלם", form.Text);
        Assert.Equal(RightToLeft.Yes, form.RightToLeft);
        Assert.True(form.RightToLeftLayout);
        // Closed before the next click because Export hands back an open dialog unchanged, as
        // checked at the end of the layer test, and it would keep the old language.
        form.Close();

        lang.OnClick();
        Assert.Equal("pol", Fixture.Settings.GetValue("Language"));
        form = Fixture.Export(app);
        Assert.Equal("Eksport warstw do TatukGIS", form.Text);
        Assert.Equal(RightToLeft.No, form.RightToLeft);
        form.Close();

        lang.OnClick();
        Assert.Equal("eng", Fixture.Settings.GetValue("Language"));
    }

    [Fact]
    public void About_shows_picture_version_links_and_mail()
    {
        Fixture.Reset();
        // The about command opens its form without blocking, so the test finds it by name among
        // the open forms.
        Fixture.Command("m_btn_about", Fixture.Host("m")).OnClick();
        Form about = Application.OpenForms["frm_about"];
        Assert.NotNull(Fixture.Get<PictureBox>(about, "pictureBox1").Image);
        Assert.Equal("Version 10 (build1.00 )", Fixture.Get<Label>(about, "m_lbl_version").Text);
        Assert.Equal("http://www.vendor.example/", Fixture.Get<Label>(about, "m_lbl_elrarex").Text);
        // Clicking the mail label raises a message box, and Modal returns its text.
        Assert.Equal("contact@vendor.example", Fixture.Modal(() => Fixture.Call(about, "m_lbl_email_Click", about, EventArgs.Empty)));
        // The OK handler closes the form, so it no longer appears among the open forms.
        Fixture.Call(about, "m_btn_ok_Click", about, EventArgs.Empty);
        Assert.Null(Application.OpenForms["frm_about"]);
    }

    [Fact]
    public void Export_lists_feature_and_raster_layers_and_loads_the_settings()
    {
        // CheckAll "0" leaves every layer unchecked, which is why convert starts disabled;
        // SubFolders "0" selects the one-folder option; CreateTTK is not seeded and comes up
        // checked.
        Fixture.Reset("CheckAll", "0", "FolderOUT", "/out", "CreateINI", "0", "SubFolders", "0");
        string dir = Fixture.Dir(), png = Path.Combine(dir, "photo.png");
        new Bitmap(2, 2).Save(png);
        // The third raster names a file that is never written, and the list shows only the first
        // two, so a raster whose file is missing is left out.
        IApplication app = Fixture.Host("m", Fixture.Layer(dir, "parcels", Fixture.Square(0, 0)), new RasterLayerClass { Name = "photo.png", FilePath = png },
            new RasterLayerClass { Name = "lost.png", FilePath = dir + "/lost.png" });
        frm_export form = Fixture.Export(app);
        CheckedListBox list = Fixture.Get<CheckedListBox>(form, "m_lst_layers");
        Assert.Equal(new object[] { "parcels", "photo.png" }, list.Items.Cast<object>());
        Assert.Empty(list.CheckedItems);
        Assert.False(Fixture.Get<Button>(form, "m_btn_convert").Enabled);
        Assert.Equal("/out", Fixture.Get<TextBox>(form, "m_txt_folder_out").Text);
        Assert.True(Fixture.Get<CheckBox>(form, "m_chk_CreateTTK").Checked);
        Assert.False(Fixture.Get<CheckBox>(form, "m_chk_CreateINI").Checked);
        Assert.True(Fixture.Get<RadioButton>(form, "m_rad_one_folder").Checked);
        // Opening the export dialog a second time returns the form already open.
        Assert.Same(form, Fixture.Export(app));
        form.Close();
    }

    [Fact]
    public void Output_folder_is_chosen_with_the_folder_dialog()
    {
        Fixture.Reset();
        // start and chosen are two different existing folders so the test can tell where the
        // dialog opened from what it returned.
        string start = Fixture.Dir(), chosen = Fixture.Dir(), opened = null;
        frm_export form = Fixture.Export(Fixture.Host("m"));
        TextBox box = Fixture.Get<TextBox>(form, "m_txt_folder_out");
        box.Text = start;
        Action choose = () => Fixture.Call(form, "m_btn_choose_folder_out_Click", form, EventArgs.Empty);
        Fixture.Modal(choose, d =>
        {
            FolderBrowserDialog dialog = Fixture.Get<FolderBrowserDialog>(d, "owner");
            // Records the folder and description the dialog opened with, then picks another folder
            // and presses OK.
            opened = dialog.SelectedPath + "|" + dialog.Description;
            dialog.SelectedPath = chosen;
            d.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
        });
        // The dialog starts at the folder already in the text box, with the localized description.
        Assert.Equal(start + "|Output folder", opened);
        Assert.Equal(chosen, box.Text);

        // With no callback the dialog is closed without OK, and the text box keeps the previously
        // chosen folder.
        Fixture.Modal(choose);
        Assert.Equal(chosen, box.Text);
        form.Close();
    }

    [Fact]
    public void Save_settings_stores_them_and_confirms()
    {
        Fixture.Reset();
        string dir = Fixture.Dir();
        frm_export form = Fixture.Export(Fixture.Host("m"));
        Fixture.Get<TextBox>(form, "m_txt_folder_out").Text = dir;
        Fixture.Get<CheckBox>(form, "m_chk_CreateSHP").Checked = false;
        Fixture.Get<RadioButton>(form, "m_rad_one_folder").Checked = true;
        // Flags are saved as "1" or "0" strings; CreateTTK was left at its default and is saved as
        // "1", and the one-folder option saves SubFolders as "0".
        Assert.Equal("Settings saved", Fixture.Modal(() => Fixture.Call(form, "m_btn_save_properties_Click", form, EventArgs.Empty)));
        RegistryKey saved = Fixture.Settings;
        Assert.Equal(dir, saved.GetValue("FolderOUT"));
        Assert.Equal("1", saved.GetValue("CreateTTK"));
        Assert.Equal("0", saved.GetValue("CreateSHP"));
        Assert.Equal("0", saved.GetValue("SubFolders"));
        form.Close();
    }

    [Fact]
    public void Advanced_settings_are_kept_on_close_and_saved_with_the_settings()
    {
        // ExportDomains is not seeded and comes up checked; CheckAll "0" comes up unchecked.
        Fixture.Reset("Quality", "7", "CodePage", "1250", "PlaceInOrig", "1", "CheckAll", "0");
        frm_export form = Fixture.Export(Fixture.Host("m"));
        string loaded = null;
        Fixture.Modal(() => Fixture.Call(form, "m_btn_advanced_settings_Click", form, EventArgs.Empty), d =>
        {
            // The three check states are joined as True/False text, giving "TrueTrueFalse" for
            // place-in-original, export-domains and check-all.
            loaded = d.Text + "|" + Fixture.Get<NumericUpDown>(d, "m_num_quality").Value + "|" + Fixture.Get<TextBox>(d, "m_txt_codepage").Text + "|"
                + Fixture.Get<CheckBox>(d, "m_chk_place_in_orig").Checked + Fixture.Get<CheckBox>(d, "m_chk_export_domains").Checked + Fixture.Get<CheckBox>(d, "m_chk_check_all").Checked;
            Fixture.Get<NumericUpDown>(d, "m_num_quality").Value = 2;
            Fixture.Get<TextBox>(d, "m_txt_codepage").Text = "1251";
            Fixture.Get<CheckBox>(d, "m_chk_place_in_orig").Checked = false;
            Fixture.Get<CheckBox>(d, "m_chk_export_domains").Checked = false;
            Fixture.Get<CheckBox>(d, "m_chk_check_all").Checked = true;
            // Closing, not a confirm button, is enough for the changed values to reach f_glob.
            d.Close();
        });
        Assert.Equal("Advanced settings|7|1250|TrueTrueFalse", loaded);
        // f_glob holds the advanced values as text, with the check boxes as "1" or "0".
        Assert.Equal("2|1251|0|0|1", string.Join("|", f_glob.mQuality, f_glob.mCodePage, f_glob.mPlaceInOrig, f_glob.mExportDomains, f_glob.mCheckAll));

        // An existing folder is needed, since saving refuses a blank or missing output folder.
        Fixture.Get<TextBox>(form, "m_txt_folder_out").Text = Fixture.Dir();
        Fixture.Modal(() => Fixture.Call(form, "m_btn_save_properties_Click", form, EventArgs.Empty));
        RegistryKey saved = Fixture.Settings;
        Assert.Equal("2|1251|0|0|1", string.Join("|", new[] { "Quality", "CodePage", "PlaceInOrig", "ExportDomains", "CheckAll" }.Select(n => saved.GetValue(n))));
        form.Close();
    }

    [Fact]
    public void Check_all_and_uncheck_all_and_the_convert_button_follows()
    {
        Fixture.Reset("CheckAll", "0");
        string dir = Fixture.Dir();
        frm_export form = Fixture.Export(Fixture.Host("m", Fixture.Layer(dir, "a", Fixture.Square(0, 0)), Fixture.Layer(dir, "b", Fixture.Square(0, 0))));
        CheckedListBox list = Fixture.Get<CheckedListBox>(form, "m_lst_layers");
        Button convert = Fixture.Get<Button>(form, "m_btn_convert");
        // Checking every layer enables convert; unchecking all disables it again.
        Fixture.Call(form, "m_btn_check_all_Click", form, EventArgs.Empty);
        Assert.Equal(2, list.CheckedItems.Count);
        Assert.True(convert.Enabled);
        Fixture.Call(form, "m_btn_uncheck_all_Click", form, EventArgs.Empty);
        Assert.Empty(list.CheckedItems);
        Assert.False(convert.Enabled);
        form.Close();
    }

    [Fact]
    public void Clip_by_selected_polygon_copies_only_what_it_touches()
    {
        Fixture.Reset();
        string dir = Fixture.Dir();
        // Squares 10 units wide at x 0, 20 and 40 hold A, B and C; wells at x 5, 25 and 45 fall
        // one in each square, so selecting B should keep only the well at 25.
        FeatureLayerClass parcels = Fixture.Layer(dir, "parcels", Fixture.Square(0, 0), Fixture.Square(20, 0), Fixture.Square(40, 0));
        FeatureLayerClass wells = Fixture.Layer(dir, "wells", "POINT(5 5)", "POINT(25 5)", "POINT(45 5)");
        parcels.SelectFeatures(new QueryFilterClass { WhereClause = "NAME = 'B'" }, esriSelectionResultEnum.esriSelectionResultNew, false);
        frm_export form = Fixture.Export(Fixture.Host("m", wells, parcels));
        RadioButton byPolygon = Fixture.Get<RadioButton>(form, "m_rad_selected_polygon");
        byPolygon.Checked = true;
        // With a polygon selected, the mouse-up handler keeps the clip-by-polygon choice.
        Fixture.Call(form, "m_rad_selected_polygon_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        Assert.True(byPolygon.Checked);

        // Convert returns the project folder; each layer is written to its own subfolder.
        string project = Fixture.Convert(form, Fixture.Dir());
        Assert.Equal(new object[] { "B" }, Fixture.Values(Fixture.Open(project + "/wells", "wells"), "NAME"));
        Assert.Equal(new object[] { "B" }, Fixture.Values(Fixture.Open(project + "/parcels", "parcels"), "NAME"));
        form.Close();
    }

    [Fact]
    public void Convert_writes_the_project_file()
    {
        Fixture.Reset();
        string dir = Fixture.Dir(), png = Path.Combine(dir, "photo.png"), outDir = Fixture.Dir();
        new Bitmap(2, 2).Save(png);
        // The document name without its extension names both the project folder, roads_Layers, and
        // the project file, roads.ttkgp.
        IApplication app = Fixture.Host("roads.mxd", Fixture.Layer(dir, "parcels", Fixture.Square(0, 0)), new RasterLayerClass { Name = "photo.png", FilePath = png });
        ((IMxDocument)app.Document).FocusMap.MapUnits = esriUnits.esriFeet;
        Fixture.Convert(Fixture.Export(app), outDir);
        // Feet map units are written as FOOT; layers are numbered from the end of the map, so the
        // raster is Layer1; the raster keeps its absolute path while the shapefile path is
        // relative to the project folder. Blank lines are dropped before comparing.
        Assert.Equal(new[]
        {
            "[TatukGIS]", "VisibleExtent.XMin=0", "VisibleExtent.YMin=0", "VisibleExtent.XMax=100", "VisibleExtent.YMax=50", "Units=FOOT",
            "[TatukGIS Layer1]", "Path=" + png, "Active=YES", "Caption=photo.png", "Name=photo.png", "Transparency=100",
            "[TatukGIS Layer2]", "Path=parcels/parcels.shp", "Active=YES",
        }, Fixture.Lines(Path.Combine(outDir, "roads_Layers", "roads.ttkgp")).Where(l => l != ""));
        Application.OpenForms["frm_export"]?.Close();
    }

    [Fact]
    public void Convert_writes_a_style_file_a_vector_layer_with_symbol_pictures()
    {
        Fixture.Reset();
        string dir = Fixture.Dir();
        FeatureLayerClass wells = Fixture.Layer(dir, "wells", "POINT(5 5)");
        // A maximum scale of 5000 is written as its reciprocal, 1/5000 = 0.0002.
        wells.MaximumScale = 5000;
        wells.DisplayAnnotation = true;
        wells.AnnotationProperties.QueryItem(0, out IAnnotateLayerProperties label, out _, out _);
        ((ILabelEngineLayerProperties)label).Expression = "[NAME]";
        FeatureLayerClass roads = Fixture.Layer(dir, "roads", "LINESTRING(0 0,10 10)");
        ((ISimpleLineSymbol)((ISimpleRenderer)roads.Renderer).Symbol).Style = esriSimpleLineStyle.esriSLSDash;
        FeatureLayerClass parcels = Fixture.Layer(dir, "parcels", Fixture.Square(0, 0));
        ((ISimpleRenderer)parcels.Renderer).Symbol = new MarkerFillSymbolClass { XSeparation = 5, MarkerSymbol = new SimpleMarkerSymbolClass { Size = 6 } };
        string project = Fixture.Convert(Fixture.Export(Fixture.Host("m", wells, roads, parcels)), Fixture.Dir());

        string[] ini = Fixture.Lines(project + "/wells/wells.shp.ini");
        // Symbols are rendered to pictures named after the layer and a number and written beside
        // the style file; the centre pixel of the point picture is the marker's red.
        Assert.Contains("Marker.Symbol=wells.111.bmp?TRUE", ini);
        Assert.Contains("Marker.Size=320", ini);
        Assert.Contains("Label.Field=NAME", ini);
        Assert.Contains("MaxScale=0.0002", ini);
        using (Bitmap b = new Bitmap(project + "/wells/wells.111.bmp")) Assert.Equal(Color.FromArgb(255, 0, 0), b.GetPixel(b.Width / 2, b.Height / 2));

        ini = Fixture.Lines(project + "/roads/roads.shp.ini");
        Assert.Contains("Line.Color=255:0:0", ini);
        Assert.Contains("Line.Width=40", ini);
        Assert.Contains("Line.Style=DASH", ini);

        ini = Fixture.Lines(project + "/parcels/parcels.shp.ini");
        Assert.Contains("Area.Symbol=parcels.112.bmp?TRUE", ini);
        Assert.Contains("Area.SymbolGap=20", ini);
        Assert.Contains("Area.SymbolSize=120", ini);
        Assert.True(File.Exists(project + "/parcels/parcels.112.bmp"));
        Application.OpenForms["frm_export"]?.Close();
    }

    [Fact]
    public void Convert_copies_the_features_and_a_right_click_adds_the_copies()
    {
        Fixture.Reset();
        string dir = Fixture.Dir();
        FeatureLayerClass parcels = Fixture.Layer(dir, "parcels", Fixture.Square(0, 0), Fixture.Square(20, 0), Fixture.Square(120, 0));
        // The definition expression drops B, and the view extent drops the square at x 120, so
        // only A with POP 10 is copied.
        parcels.DefinitionExpression = "POP <> 20";
        IApplication app = Fixture.Host("m", parcels);
        frm_export form = Fixture.Export(app);
        Fixture.Get<RadioButton>(form, "m_rad_view_extent").Checked = true;
        // A right click on convert also adds the copies to the map; the copy comes first, with an
        // asterisk after the layer name.
        string project = Fixture.Convert(form, Fixture.Dir(), MouseButtons.Right);

        IFeatureClass copy = Fixture.Open(project + "/parcels", "parcels");
        Assert.Equal(new object[] { "A" }, Fixture.Values(copy, "NAME"));
        Assert.Equal(new object[] { 10 }, Fixture.Values(copy, "POP"));
        ILayer added = ((IMxDocument)app.Document).FocusMap.get_Layers(null, true).Next();
        Assert.Equal("parcels*", added.Name);
        Assert.Equal(new object[] { "A" }, Fixture.Values(((IFeatureLayer)added).FeatureClass, "NAME"));
        form.Close();
    }

    [Theory]
    [InlineData("1", "{0}/{0}")]
    [InlineData("0", "{0}")]
    public void Place_in_original_copies_style_and_pictures_beside_the_source(string subFolders, string file)
    {
        // With PlaceInOrig the style file is also written beside the source shapefile, identical
        // to the project's copy; SubFolders "1" puts the project copy in a folder named after the
        // layer, "0" puts it straight in the project folder.
        Fixture.Reset("PlaceInOrig", "1", "SubFolders", subFolders);
        string dir = Fixture.Dir();
        string project = Fixture.Convert(Fixture.Export(Fixture.Host("m", Fixture.Layer(dir, "wells", "POINT(5 5)"), Fixture.Layer(dir, "roads", "LINESTRING(0 0,10 10)"))), Fixture.Dir());
        foreach (string name in new[] { "wells", "roads" })
            Assert.Equal(File.ReadAllText(project + "/" + string.Format(file, name) + ".shp.ini"), File.ReadAllText(dir + "/" + name + ".shp.ini"));
        Assert.True(File.Exists(dir + "/wells.111.bmp"));
        Application.OpenForms["frm_export"]?.Close();
    }

    [Fact]
    public void Convert_logs_this_run_and_errors_are_counted()
    {
        Fixture.Reset();
        string log = Application.LocalUserAppDataPath + "/export.log";
        // Earlier content is written first so the assertion on the first line shows that each run
        // starts the log afresh.
        File.WriteAllText(log, "an earlier run\n");
        Fixture.Convert(Fixture.Export(Fixture.Host("roads", Fixture.Layer(Fixture.Dir(), "parcels", Fixture.Square(0, 0)))), Fixture.Dir());
        string project = f_glob.mFolderProject;
        string[] lines = Fixture.Lines(log);
        Assert.EndsWith(" Export Started", lines[0]);
        Assert.Contains(lines, l => l.EndsWith(" Folder Created : " + project));
        Assert.Contains(lines, l => l.EndsWith(" Project file Created : " + project + @"\roads.ttkgp"));
        Assert.Contains(lines, l => l.Contains(" Export Finished in ") && l.EndsWith(" seconds"));
        Application.OpenForms["frm_export"]?.Close();

        int errors = f_glob.mErrorsCounter;
        // insertLogError adds one to the error counter and appends a line ending with " Error "
        // and the given text.
        Fixture.Call(Fixture.F, "insertLogError", "f_test");
        Assert.Equal(errors + 1, f_glob.mErrorsCounter);
        Assert.EndsWith(" Error f_test", Fixture.Lines(log).Last());
    }

    [Fact]
    public void Editor_example_prints_the_enums_with_their_values()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // Main is static and non-public, so it is found by reflection; the console is restored in
        // finally so a failing run cannot leave output captured.
        try { Assembly.Load("EditorEnums").GetType("Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null); }
        finally { Console.SetOut(console); }
        string[] lines = output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        // Each enum prints its name and GUID on one line, then one indented "name = value" line
        // per member.
        Assert.Equal("esriVersion {121A14E2-96B0-11D2-8526-0000F875B9C6}", lines[0]);
        Assert.Equal("  esriCurrentVersion = 4", lines[5]);
        Assert.Contains("  E_EDITOR_CANTEDITAIWORKSPACE = -2147220990", lines);
    }
}
