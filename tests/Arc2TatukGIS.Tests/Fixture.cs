using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Arc2TatukGIS;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using Microsoft.Win32;
using NetTopologySuite.IO;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What the host does for the add-in (as example/ArcMapHost does), and reflection on the add-in's private parts.
/// </summary>
static class Fixture
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    public static readonly Assembly AddIn = typeof(m_toolbar).Assembly;
    public static readonly Type F = AddIn.GetType("Arc2TatukGIS.f_functions");
    static readonly string Root = Path.Combine(Path.GetTempPath(), "a2t-tests");
    static readonly Form Window = new Form();

    static Fixture() { if (Directory.Exists(Root)) Directory.Delete(Root, true); }

    /// <summary>Calls a method, private or not, of an object, or a static one of a Type; ref arguments come back in args.</summary>
    public static object Call(object on, string name, params object[] args)
    {
        MethodInfo m = (on as Type ?? on.GetType()).GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length
            && x.GetParameters().Select((p, i) => args[i] == null || (p.ParameterType.GetElementType() ?? p.ParameterType).IsInstanceOfType(args[i])).All(ok => ok));
        return m.Invoke(on is Type ? null : on, args);
    }

    public static T Get<T>(object on, string field) { return (T)on.GetType().GetField(field, All).GetValue(on); }

    /// <summary>The add-in's class of that ProgId, created as the host does.</summary>
    public static object Create(string progId)
    {
        return Activator.CreateInstance(AddIn.GetTypes().First(t => ((ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute)))?.Value == progId));
    }

    public static BaseCommand Command(string name, IApplication app)
    {
        BaseCommand c = (BaseCommand)Create("Arc2TatukGIS." + name);
        c.OnCreate(app);
        return c;
    }

    public static RegistryKey Settings { get { return Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elrarex\Arc2TatukGIS"); } }

    /// <summary>Closes the forms left open, empties the saved settings but the pairs given, and resets the add-in's state.</summary>
    public static void Reset(params string[] nameValue)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
        Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Elrarex\Arc2TatukGIS", false);
        RegistryKey settings = Settings;
        for (int i = 0; i < nameValue.Length; i += 2) settings.SetValue(nameValue[i], nameValue[i + 1]);
        f_glob.mLanguage = "eng";
        f_glob.mDict.Clear();
        f_glob.mQuality = "1";
        f_glob.mCodePage = "1252";
        f_glob.mExportDomains = "1";
        f_glob.mCheckAll = "1";
        f_glob.mLblProgress = new Label();
        f_glob.mApp = null;
    }

    public static string Dir()
    {
        string d = Path.Combine(Root, Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(d);
        return d;
    }

    public static string Square(int x, int y) { return string.Format("POLYGON(({0} {1},{2} {1},{2} {3},{0} {3},{0} {1}))", x, y, x + 10, y + 10); }

    /// <summary>
    /// A layer over a new shapefile dir/name.shp of the shapes given (WKT), whose fields NAME and POP hold
    /// "A", "B", ... and 10, 20, ...; drawn with a simple renderer of a red symbol.
    /// </summary>
    public static FeatureLayerClass Layer(string dir, string name, params string[] wkt)
    {
        NetTopologySuite.Geometries.Geometry[] shapes = wkt.Select(w => new WKTReader().Read(w)).ToArray();
        ShapeType type = wkt[0].StartsWith("POINT") ? ShapeType.Point : wkt[0].StartsWith("LINE") ? ShapeType.PolyLine : ShapeType.Polygon;
        using (var w = Shapefile.OpenWrite(Path.Combine(dir, name + ".shp"), new ShapefileWriterOptions(type, new DbfCharacterField("NAME", 20), new DbfNumericInt32Field("POP"))))
            for (int i = 0; i < shapes.Length; i++)
            {
                w.Geometry = shapes[i];
                w.Fields["NAME"].Value = ((char)('A' + i)).ToString();
                w.Fields["POP"].Value = 10 * (i + 1);
                w.Write();
            }
        IFeatureClass fc = Open(dir, name);
        return new FeatureLayerClass { Name = name, FeatureClass = fc, Renderer = new SimpleRendererClass { Symbol = Symbol(fc.ShapeType) } };
    }

    public static ISymbol Symbol(esriGeometryType shape)
    {
        IRgbColor red = new RgbColorClass { Red = 255 };
        if (shape == esriGeometryType.esriGeometryPolyline) return new SimpleLineSymbolClass { Color = red, Width = 2 };
        if (shape == esriGeometryType.esriGeometryPolygon) return new SimpleFillSymbolClass { Color = red };
        return new SimpleMarkerSymbolClass { Color = red, Size = 8 };
    }

    public static IFeatureClass Open(string dir, string name)
    {
        return ((IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(dir, 0)).OpenFeatureClass(name);
    }

    /// <summary>The values of a field over the features, in order.</summary>
    public static object[] Values(IFeatureClass fc, string field)
    {
        int i = fc.Fields.FindField(field);
        IFeatureCursor cursor = fc.Search(null, false);
        List<object> values = new List<object>();
        for (IFeature f = cursor.NextFeature(); f != null; f = cursor.NextFeature()) values.Add(f.get_Value(i));
        return values.ToArray();
    }

    /// <summary>The map "Layers" of the layers given (the first on top) in a document, and the application.</summary>
    public static IApplication Host(string title, params ILayer[] layers)
    {
        MapClass map = new MapClass { Name = "Layers", MapUnits = esriUnits.esriMeters, Extent = new EnvelopeClass { XMax = 100, YMax = 50 } };
        foreach (ILayer l in layers.Reverse()) map.AddLayer(l);
        MxDocumentClass doc = new MxDocumentClass { Title = title };
        doc.Maps.Add(map);
        return new ApplicationClass { Document = doc, hWnd = Window.Handle.ToInt32() };
    }

    /// <summary>The export dialog, opened by its command as the host's button does.</summary>
    public static frm_export Export(IApplication app)
    {
        Command("m_btn_export", app).OnClick();
        return (frm_export)Application.OpenForms["frm_export"];
    }

    /// <summary>
    /// Sets the output folder and presses convert; asserts the message box shown (none by default).
    /// Returns the project folder (with / only).
    /// </summary>
    public static string Convert(frm_export form, string outDir, MouseButtons button = MouseButtons.Left, string box = null)
    {
        Get<TextBox>(form, "m_txt_folder_out").Text = outDir;
        Assert.Equal(box, Modal(() => Call(form, "m_btn_convert_MouseDown", form, new MouseEventArgs(button, 1, 0, 0, 0))));
        return f_glob.mFolderProject.Replace('\\', '/');
    }

    /// <summary>
    /// Runs act; a modal window that it opens (a message box or a dialog) is handed to answer, or closed.
    /// Returns the message box's text (the dialog's title), or null when none opened.
    /// </summary>
    public static string Modal(Action act, Action<Form> answer = null)
    {
        string text = null;
        using (Timer t = new Timer { Interval = 100 })
        {
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                if (f == null) return;
                t.Stop();
                text = f.GetType().GetField("msgbox_text", All)?.GetValue(f) as string ?? f.Text;
                if (answer != null) answer(f); else f.Close();
            };
            t.Start();
            act();
        }
        return text;
    }

    public static string[] Lines(string file) { return File.ReadAllLines(file); }
}
