/*
 * Calls the add-in's private helpers one at a time through Fixture.Call, on Fixture.F or on
 * frm_export, setting f_glob fields such as mGeoFeatureLayer, mMap and mFolderCurrent directly in
 * place of the export dialog. The helpers build text: where clauses, numbers, dates, points and
 * style file lines, and the tests compare that text exactly. Helpers that edit a style file take
 * it by reference, so Edit reads the changed text back from the argument array. Rules that only
 * show up in a whole conversion, such as field name cutting, domains, culture and paths, go
 * through the same Fixture host and Convert path as the end-to-end tests. Tests that touch the
 * shared settings begin with Fixture.Reset.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Linq;
using System.Windows.Forms;
using Arc2TatukGIS;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.IO;
using Xunit;

/// <summary>The rules, branches and error paths that the conversion and the dialogs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void Where_clauses_quote_text_and_dates_cut_names_and_treat_Null()
    {
        // POPULATION_TOTAL is longer than ten characters, so the clause uses its first ten,
        // POPULATION, as the shapefile copy does.
        IFieldsEdit fields = new FieldsClass { FieldCount_2 = 3 };
        fields.set_Field(0, new FieldClass { Name_2 = "NAME", Type_2 = esriFieldType.esriFieldTypeString });
        fields.set_Field(1, new FieldClass { Name_2 = "BORN", Type_2 = esriFieldType.esriFieldTypeDate });
        fields.set_Field(2, new FieldClass { Name_2 = "POPULATION_TOTAL", Type_2 = esriFieldType.esriFieldTypeInteger });
        f_glob.mGeoFeatureLayer = new FeatureLayerClass { FeatureClass = new FeatureClass("t", fields, esriGeometryType.esriGeometryPoint, null) };

        // Text is quoted with apostrophes doubled, dates are quoted too, and "<Null>" becomes IS
        // NULL; conditions join with "and" and "And" exactly as written.
        Assert.Equal("NAME = 'O''Neil' and BORN = '2020-01-02' And POPULATION IS NULL",
            Fixture.Call(Fixture.F, "getWhere", "NAME", "BORN", "POPULATION_TOTAL", "O'Neil", "2020-01-02", "<Null>"));
        // Empty field names leave out their conditions, and an integer value is not quoted.
        Assert.Equal("POPULATION = 5", Fixture.Call(Fixture.F, "getWhere", "POPULATION_TOTAL", "", "", "5", "", ""));
        Assert.Equal("NAME IS NULL", Fixture.Call(Fixture.F, "getWhere", "NAME", "", "", "<Null>", "", ""));
        // getWhereNoNull turns "<Null>" into '' for text and 0 for a number instead of IS NULL.
        Assert.Equal("NAME = '' And POPULATION = 0 and BORN = '2020-01-02'",
            Fixture.Call(Fixture.F, "getWhereNoNull", "NAME", "POPULATION_TOTAL", "BORN", "<Null>", "<Null>", "2020-01-02"));
    }

    [Fact]
    public void Max_plus_one_adds_a_unit_of_the_last_decimal()
    {
        // One unit of the last decimal place is added: 12.34 has two decimals, so 0.01 gives
        // 12.35; 7.0 has none, so 1 gives 8.
        Assert.Equal(12.35, Fixture.Call(Fixture.F, "getMaxPlus1", 12.34));
        Assert.Equal(8.0, Fixture.Call(Fixture.F, "getMaxPlus1", 7.0));
    }

    [Fact]
    public void Date_time_text_follows_the_option()
    {
        Func<string, object> text = option => Fixture.Call(Fixture.F, "convertDateTimeToString", new DateTime(2024, 3, 5, 9, 7, 2), option);
        Assert.Equal("2024/03/05", text("date"));
        Assert.Equal("09:07:02", text("time"));
        Assert.Equal("05/03/2024 09:07:02", text("datetime"));
        Assert.Equal("20240305_090702", text("filename"));
        // An option that is not recognised gives an empty string.
        Assert.Equal("", text("other"));
    }

    [Fact]
    public void Point_of_a_geometry_by_its_kind()
    {
        // A null geometry text passes a null geometry; digits of -1 means no rounding.
        Func<string, string, int, IPoint> point = (wkt, type, digits) =>
            (IPoint)Fixture.Call(Fixture.F, "getPointFromGeometry", wkt == null ? null : GeometryBase.From(new WKTReader().Read(wkt)), type, digits);
        Func<IPoint, (double, double)> xy = p => (p.X, p.Y);
        const string L = "POLYGON((0 0,10 0,10 1,1 1,1 10,0 10,0 0))", Line = "LINESTRING(0 0,3 4,10 10)";
        // The L shape has area 19 and centroid 54.5 / 19 ≈ 2.868 on both axes, which lies outside
        // the L since both coordinates exceed 1; the "label" kind must instead return a point
        // inside.
        Assert.Equal((2.868, 2.868), xy(point(L, "", 3)));
        IPoint inside = point(L, "label", -1);
        Assert.True(new WKTReader().Read(L).Contains(new NetTopologySuite.Geometries.Point(inside.X, inside.Y)));
        // (5,5) is the centre of the line's envelope; the point halfway along the line would be
        // near (4.60, 5.37).
        Assert.Equal((5.0, 5.0), xy(point(Line, "", 3)));
        Assert.Equal((0.0, 0.0), xy(point(Line, "from", 3)));
        // The kind is matched without regard to case, so "To" gives the last vertex and "from" the
        // first.
        Assert.Equal((10.0, 10.0), xy(point(Line, "To", 3)));
        Assert.Equal((1.23, 2.0), xy(point("POINT(1.23456 2)", "", 2)));
        Assert.Equal((1.23456, 2.0), xy(point("POINT(1.23456 2)", "", -1)));
        // A multipoint gives its first point; an empty or null geometry gives null.
        Assert.Equal((1.0, 2.0), xy(point("MULTIPOINT((1 2),(3 4))", "", 3)));
        Assert.Null(point("POINT EMPTY", "", 2));
        Assert.Null(point(null, "", 2));
    }

    [Fact]
    public void Field_names_the_shapefile_refuses_are_cut_to_ten_and_made_unique()
    {
        Fixture.Reset();
        // Both renamed fields share their first ten characters; the first keeps POPULATION, the
        // second becomes POPULATI_1, cut to eight plus a suffix to stay within ten.
        FeatureLayerClass parcels = Fixture.Layer(Fixture.Dir(), "parcels", Fixture.Square(0, 0));
        ((IFieldEdit)parcels.FeatureClass.Fields.get_Field(2)).Name_2 = "POPULATION_NAME";
        ((IFieldEdit)parcels.FeatureClass.Fields.get_Field(3)).Name_2 = "POPULATION_TOTAL";
        string project = Fixture.Convert(Fixture.Export(Fixture.Host("m", parcels)), Fixture.Dir());
        IFeatureClass copy = Fixture.Open(project + "/parcels", "parcels");
        Assert.Equal(new object[] { "A" }, Fixture.Values(copy, "POPULATION"));
        Assert.Equal(new object[] { 10 }, Fixture.Values(copy, "POPULATI_1"));
        Application.OpenForms["frm_export"]?.Close();
    }

    [Theory]
    [InlineData("1", "Ten")]
    [InlineData("0", 10)]
    public void Coded_values_are_copied_as_their_names_when_domains_are_exported(string exportDomains, object copied)
    {
        // With ExportDomains "1" the coded value 10 is copied as its name; codes are added out of
        // order so a match by position would give the wrong name.
        Fixture.Reset("ExportDomains", exportDomains);
        FeatureLayerClass parcels = Fixture.Layer(Fixture.Dir(), "parcels", Fixture.Square(0, 0));
        CodedValueDomainClass domain = new CodedValueDomainClass { Name = "d" };
        domain.AddCode(20, "Twenty");
        domain.AddCode(10, "Ten");
        ((IFieldEdit)parcels.FeatureClass.Fields.get_Field(3)).Domain_2 = domain;
        string project = Fixture.Convert(Fixture.Export(Fixture.Host("m", parcels)), Fixture.Dir());
        Assert.Equal(new[] { copied }, Fixture.Values(Fixture.Open(project + "/parcels", "parcels"), "POP"));
        Application.OpenForms["frm_export"]?.Close();
    }

    /// <summary>
    /// The helper takes the style text by reference, so Call writes the edited text back into args;
    /// carriage returns are trimmed after splitting.
    /// </summary>
    static string[] Edit(string method, string ini)
    {
        object[] args = { ini };
        Fixture.Call(Fixture.F, method, args);
        return ((string)args[0]).Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
    }

    [Fact]
    public void Labels_take_a_bracketed_field_the_font_and_the_display_setting()
    {
        FeatureLayerClass layer = new FeatureLayerClass { DisplayAnnotation = true };
        layer.AnnotationProperties.QueryItem(0, out IAnnotateLayerProperties p, out _, out _);
        ILabelEngineLayerProperties label = (ILabelEngineLayerProperties)p;
        // Spaces round a single bracketed field still give Label.Field=NAME; font size 9.6 is
        // rounded to 10, and one colour fills both colour keys.
        label.Expression = " [NAME] ";
        label.Symbol.Font = new FontClass { Name = "Tahoma", Size = 9.6m, Bold = true, Italic = true };
        label.Symbol.Color = new RgbColorClass { Blue = 255 };
        f_glob.mGeoFeatureLayer = layer;
        string[] ini = Edit("manipLabelsINI", f_string_files.getPointFile());
        foreach (string line in new[] { "Label.Field=NAME", "Label.Font.Name=Tahoma", "Label.Font.Size=10", "Label.Font.Style=Normal:BOLD:ITALIC",
            "Label.Color=0:0:255", "Label.Font.Color=0:0:255", "Label.Visible=YES", "Label.Alignment=FOLLOW", "Label.Position=MIDDLECENTER", "Label.SmartSize=0" })
            Assert.Contains(line, ini);

        // An expression with more than a single field gives an empty Label.Field, and turning
        // annotation off gives Label.Visible=NO.
        label.Expression = "[NAME] & \" m\"";
        layer.DisplayAnnotation = false;
        ini = Edit("manipLabelsINI", f_string_files.getPointFile());
        Assert.Contains("Label.Field=", ini);
        Assert.Contains("Label.Visible=NO", ini);
    }

    [Fact]
    public void Scale_range_is_written_as_reciprocals_only_when_set()
    {
        // Scales are written as reciprocals: 1/5000 = 0.0002 and 1/250000 = 4E-06; when none is
        // set, MaxScale is 1.7E308 and MinScale 0.
        f_glob.mGeoFeatureLayer = new FeatureLayerClass { MaximumScale = 5000, MinimumScale = 250000 };
        string[] ini = Edit("manipScaleINI", f_string_files.getLineFile());
        Assert.Contains("MaxScale=0.0002", ini);
        Assert.Contains("MinScale=4E-06", ini);
        f_glob.mGeoFeatureLayer = new FeatureLayerClass();
        ini = Edit("manipScaleINI", f_string_files.getLineFile());
        Assert.Contains("MaxScale=1.7E308", ini);
        Assert.Contains("MinScale=0", ini);
    }

    [Fact]
    public void Numbers_are_written_with_a_decimal_point_whatever_the_culture()
    {
        Fixture.Reset();
        FeatureLayerClass parcels = Fixture.Layer(Fixture.Dir(), "parcels", Fixture.Square(0, 0));
        parcels.MaximumScale = 5000;
        ((ISimpleRenderer)parcels.Renderer).Symbol = new LineFillSymbolClass { Angle = 45, Separation = 2.25 };
        IApplication app = Fixture.Host("m", parcels);
        ((IActiveView)((IMxDocument)app.Document).FocusMap).Extent = new EnvelopeClass { XMin = 0.5, XMax = 100, YMax = 50 };
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // Polish culture uses a decimal comma; the culture is put back in finally even if the
        // conversion throws.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
        string project;
        try { project = Fixture.Convert(Fixture.Export(app), Fixture.Dir()); }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
        Assert.Contains("VisibleExtent.XMin=0.5", Fixture.Lines(project + "/m.ttkgp"));
        string[] ini = Fixture.Lines(project + "/parcels/parcels.shp.ini");
        // The 45 degree fill angle is written in radians, 0.785398163397448, and every number,
        // including the 0.5 extent, uses a point.
        Assert.Contains("Area.SymbolRotate=0.785398163397448", ini);
        Assert.Contains("Area.SymbolGap=4.5", ini);
        Assert.Contains("MaxScale=0.0002", ini);
        Application.OpenForms["frm_export"]?.Close();
    }

    [Theory]
    [InlineData("0", esriUnits.esriDecimalDegrees, "Units=DEGREEDECIMAL", "Path=parcels.shp")]
    [InlineData("1", esriUnits.esriYards, "Units=YARDSEARS", @"Path={0}\parcels.shp")]
    public void Project_file_units_and_layer_paths_in_one_folder_or_in_place(string placeInOrig, esriUnits units, string ttkUnits, string path)
    {
        // SubFolders "0" puts the shapefile straight in the project folder; with PlaceInOrig "1"
        // the project path points to the source folder instead.
        Fixture.Reset("SubFolders", "0", "PlaceInOrig", placeInOrig);
        string dir = Fixture.Dir();
        FeatureLayerClass parcels = Fixture.Layer(dir, "parcels", Fixture.Square(0, 0));
        // A hidden layer is written with Active=NO.
        parcels.Visible = false;
        IApplication app = Fixture.Host("m", parcels);
        ((IMxDocument)app.Document).FocusMap.MapUnits = units;
        string project = Fixture.Convert(Fixture.Export(app), Fixture.Dir());
        string[] ttk = Fixture.Lines(project + "/m.ttkgp");
        Assert.Contains(ttkUnits, ttk);
        Assert.Contains(string.Format(path, dir), ttk);
        Assert.Contains("Active=NO", ttk);
        Assert.True(File.Exists(project + "/parcels.shp"));
        Application.OpenForms["frm_export"]?.Close();
    }

    /// <summary>The style file that the convert writes for the layer.</summary>
    static string[] Ini(FeatureLayerClass layer)
    {
        // Sets the f_glob fields that exportLayer2INI reads in place of the dialog, and reads the
        // style file from mFolderCurrent.
        Fixture.Reset();
        f_glob.mGeoFeatureLayer = layer;
        f_glob.mLayerName = layer.Name;
        f_glob.mFolderCurrent = Fixture.Dir();
        Fixture.Call(typeof(frm_export), "exportLayer2INI");
        return Fixture.Lines(f_glob.mFolderCurrent + "/" + layer.Name + ".shp.ini");
    }

    [Theory]
    [InlineData("POINT(5 5)")]
    [InlineData("LINESTRING(0 0,10 10)")]
    [InlineData("POLYGON((0 0,10 0,10 10,0 10,0 0))")]
    public void Class_breaks_become_adjacent_inclusive_ranges(string shape)
    {
        FeatureLayerClass layer = Fixture.Layer(Fixture.Dir(), "t", shape);
        // Breaks run from a minimum of 10 through 15 and 25.5; the second range starts at 15 plus
        // one unit of its last decimal, 16, so the ranges meet without overlap.
        ClassBreaksRendererClass breaks = new ClassBreaksRendererClass { Field = "POP", BreakCount = 2, MinimumBreak = 10 };
        breaks.set_Break(0, 15);
        breaks.set_Break(1, 25.5);
        for (int i = 0; i < 2; i++) breaks.set_Symbol(i, Fixture.Symbol(layer.FeatureClass.ShapeType));
        layer.Renderer = breaks;
        string[] ini = Ini(layer);
        Assert.Contains("Query=POP >= 10 and POP <= 15", ini);
        Assert.Contains("Query=POP >= 16 and POP <= 25.5", ini);
    }

    [Theory]
    [InlineData("POINT(5 5)")]
    [InlineData("LINESTRING(0 0,10 10)")]
    [InlineData("POLYGON((0 0,10 0,10 10,0 10,0 0))")]
    public void Unique_values_over_two_fields_get_a_section_each(string shape)
    {
        FeatureLayerClass layer = Fixture.Layer(Fixture.Dir(), "t", shape, shape);
        UniqueValueRendererClass unique = new UniqueValueRendererClass { FieldCount = 2 };
        unique.set_Field(0, "NAME");
        unique.set_Field(1, "POP");
        // Each value lists the two fields' values separated by ", ", split into one condition per
        // field.
        unique.AddValue("A, 10", "", Fixture.Symbol(layer.FeatureClass.ShapeType));
        unique.AddValue("B, 20", "", Fixture.Symbol(layer.FeatureClass.ShapeType));
        layer.Renderer = unique;
        string[] ini = Ini(layer);
        Assert.Contains("Query=NAME = 'A' and POP = 10", ini);
        Assert.Contains("Query=NAME = 'B' and POP = 20", ini);
        Assert.Contains("[TatukGIS Layer 1]", ini);
    }

    [Fact]
    public void Save_settings_refuses_an_empty_or_missing_folder()
    {
        // Refused saves write nothing, so the seeded folder must still be there afterwards.
        Fixture.Reset("FolderOUT", "/kept");
        frm_export form = Fixture.Export(Fixture.Host("m"));
        TextBox folder = Fixture.Get<TextBox>(form, "m_txt_folder_out");
        Action save = () => Fixture.Call(form, "m_btn_save_properties_Click", form, EventArgs.Empty);
        // A folder of only spaces counts as empty.
        folder.Text = " ";
        Assert.Equal("Choose an output folder", Fixture.Modal(save));
        folder.Text = Fixture.Dir() + "/none";
        Assert.Equal("The output folder does not exist", Fixture.Modal(save));
        Assert.Equal("/kept", Fixture.Settings.GetValue("FolderOUT"));
        form.Close();
    }

    [Fact]
    public void Advanced_settings_blank_code_page_falls_back_to_1255()
    {
        Fixture.Reset();
        frm_export form = Fixture.Export(Fixture.Host("m"));
        Fixture.Modal(() => Fixture.Call(form, "m_btn_advanced_settings_Click", form, EventArgs.Empty), d =>
        {
            // A code page of only spaces falls back to 1255.
            Fixture.Get<TextBox>(d, "m_txt_codepage").Text = " ";
            d.Close();
        });
        Assert.Equal("1255", f_glob.mCodePage);
        form.Close();
    }

    [Fact]
    public void Selected_polygons_of_every_layer_are_unioned()
    {
        Fixture.Reset();
        string dir = Fixture.Dir();
        // A's square spans x 0 to 10 and B's 20 to 30; with A selected in both layers, the union's
        // centroid is x 15, while either square alone would give 5 or 25.
        FeatureLayerClass a = Fixture.Layer(dir, "a", Fixture.Square(0, 0)), b = Fixture.Layer(dir, "b", Fixture.Square(20, 0));
        foreach (FeatureLayerClass layer in new[] { a, b })
            layer.SelectFeatures(new QueryFilterClass { WhereClause = "NAME = 'A'" }, esriSelectionResultEnum.esriSelectionResultNew, false);
        f_glob.mMap = ((IMxDocument)Fixture.Host("m", a, b).Document).FocusMap;
        IArea union = (IArea)Fixture.Call(Fixture.F, "getPolygonFromSelected");
        Assert.Equal(15, Math.Round(union.Centroid.X, 6));
    }

    [Fact]
    public void Clip_by_selected_polygon_without_a_selection_is_refused_and_falls_back()
    {
        Fixture.Reset();
        frm_export form = Fixture.Export(Fixture.Host("m", Fixture.Layer(Fixture.Dir(), "parcels", Fixture.Square(0, 0))));
        RadioButton byPolygon = Fixture.Get<RadioButton>(form, "m_rad_selected_polygon");
        byPolygon.Checked = true;
        string outDir = Fixture.Dir();
        // With no polygon selected, convert shows the given message and writes nothing to the
        // output folder.
        Fixture.Convert(form, outDir, box: "No polygon is selected");
        Assert.Empty(Directory.GetFileSystemEntries(outDir));

        // The mouse-up handler, finding no selection, switches the choice back to the whole layer.
        Fixture.Call(form, "m_rad_selected_polygon_MouseUp", form, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        Assert.True(Fixture.Get<RadioButton>(form, "m_rad_whole_layer").Checked);
        form.Close();
    }
}
