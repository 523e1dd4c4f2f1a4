/*
 * Runs the add-in without ArcMap. It parses the flags and layer arguments, builds a map named
 * Layers from shapefiles and rasters with the renderer, labels and selection each argument asks
 * for, sets the extent, and wraps the map in a document and an application. It then finds the
 * add-in's toolbar by ProgId, creates each of its commands, calls OnCreate with the application,
 * and shows one button per command in a small form whose handle serves as the application window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

// Does ArcMap's part for the add-in: a document with a map "Layers" of the layers given, and a window
// with the add-in's toolbar, one button a command.
// Usage: ArcMapHost [--title NAME] [--extent xmin,ymin,xmax,ymax] LAYER...
//   LAYER: a shapefile path, with options after ';': unique=F1[,F2[,F3]]  breaks=F:b1,b2,...  label=F  select=WHERE
//          or a raster file (.tif, .png, .jpg, .bmp).
class Program
{
    /// <summary>
    /// Numbers in arguments always use a dot, so "0.5" parses the same under any locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    [STAThread]
    static void Main(string[] args)
    {
        string title = "Untitled";
        IEnvelope extent = null;
        List<string> layerArgs = new List<string>();
        for (int i = 0; i < args.Length; i++)
        {
            // args[++i] takes the next argument as the flag's value, so a flag given as the last
            // argument throws.
            if (args[i] == "--title") title = args[++i];
            else if (args[i] == "--extent")
            {
                // Example: "0,0,100,50" gives XMin 0, YMin 0, XMax 100, YMax 50; fewer than four
                // numbers makes the indexing below throw.
                double[] e = args[++i].Split(',').Select(s => double.Parse(s, Inv)).ToArray();
                extent = new EnvelopeClass { XMin = e[0], YMin = e[1], XMax = e[2], YMax = e[3] };
            }
            else layerArgs.Add(args[i]);
        }

        MapClass map = new MapClass { Name = "Layers" };
        layerArgs.Reverse(); // a new layer goes on top: the first argument ends up the top layer
        foreach (string arg in layerArgs) map.AddLayer(MakeLayer(arg));
        // Without --extent, the map extent is the union of the feature layers' extents.
        map.Extent = extent ?? LayersExtent(map);

        MxDocumentClass doc = new MxDocumentClass { Title = title };
        doc.Maps.Add(map);

        Form form = new Form { Text = "ArcMapHost - " + title, Width = 420, Height = 90 };
        FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Fill };
        form.Controls.Add(bar);
        // Reading form.Handle creates the window before Application.Run, so the commands get a
        // valid hWnd.
        ApplicationClass app = new ApplicationClass { Document = doc, hWnd = form.Handle.ToInt32() };

        BaseToolbar toolbar = (BaseToolbar)Create("Arc2TatukGIS.m_toolbar");
        // The toolbar's item values are ProgIds, each of which Create resolves to a command class.
        foreach (string progId in toolbar.Items.Values)
        {
            BaseCommand command = (BaseCommand)Create(progId);
            // OnCreate runs before the button exists, so the application is stored before any
            // click can reach OnClick.
            command.OnCreate(app);
            Button button = new Button { Text = command.Caption, AutoSize = true };
            button.Click += (s, e) => command.OnClick();
            bar.Controls.Add(button);
        }
        Application.Run(form);
    }

    /// <summary>The add-in's class whose ProgId is the one given (no COM here).</summary>
    static object Create(string progId)
    {
        // First throws InvalidOperationException when no class in the add-in assembly carries the
        // ProgId.
        Type type = typeof(Arc2TatukGIS.ArcMap).Assembly.GetTypes().First(t =>
        {
            ProgIdAttribute a = (ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute));
            return a != null && a.Value == progId;
        });
        return Activator.CreateInstance(type);
    }

    /// <summary>
    /// Only feature layers count, so raster layers are skipped; the result is null when the map has
    /// no feature layer.
    /// </summary>
    static IEnvelope LayersExtent(IMap map)
    {
        IEnvelope all = null;
        IEnumLayer layers = map.get_Layers(null, true);
        for (ILayer l = layers.Next(); l != null; l = layers.Next())
        {
            IFeatureLayer fl = l as IFeatureLayer;
            IEnvelope e = fl == null ? null : ((IGeoDataset)fl.FeatureClass).Extent;
            if (e == null) continue;
            if (all == null) all = e; else all.Union(e);
        }
        return all;
    }

    static ILayer MakeLayer(string arg)
    {
        // Example argument: "roads.shp;unique=TYPE;label=NAME" gives the path and two options.
        string[] parts = arg.Split(';');
        string path = Path.GetFullPath(parts[0]);
        string ext = Path.GetExtension(path).ToLowerInvariant();
        // A raster is recognised by its extension alone, and any options after it are ignored.
        if (new[] { ".tif", ".tiff", ".png", ".jpg", ".jpeg", ".bmp" }.Contains(ext))
            return new RasterLayerClass { Name = Path.GetFileName(path), FilePath = path };

        // The workspace is the shapefile's folder, and the class name is the file name without its
        // extension.
        IFeatureWorkspace ws = (IFeatureWorkspace)new ShapefileWorkspaceFactoryClass().OpenFromFile(Path.GetDirectoryName(path), 0);
        IFeatureClass fc = ws.OpenFeatureClass(Path.GetFileNameWithoutExtension(path));
        FeatureLayerClass layer = new FeatureLayerClass { Name = Path.GetFileNameWithoutExtension(path), FeatureClass = fc };
        // Every layer starts with a single symbol in palette colour 0; a unique or breaks option
        // replaces it, and the last such option wins.
        layer.Renderer = new SimpleRendererClass { Symbol = Symbol(fc.ShapeType, 0) };

        foreach (string option in parts.Skip(1))
        {
            int eq = option.IndexOf('=');
            // An option without '=' makes IndexOf return -1, so Substring throws.
            string key = option.Substring(0, eq), value = option.Substring(eq + 1);
            if (key == "unique")
            {
                string[] fields = value.Split(',');
                UniqueValueRendererClass r = new UniqueValueRendererClass { FieldCount = fields.Length };
                for (int i = 0; i < fields.Length; i++) r.set_Field(i, fields[i]);
                int[] idx = fields.Select(f => fc.Fields.FindField(f)).ToArray();
                List<string> found = new List<string>();
                IFeatureCursor cursor = fc.Search(null, false);
                for (IFeature f = cursor.NextFeature(); f != null; f = cursor.NextFeature())
                {
                    // The values are joined with the renderer's FieldDelimiter, the form that
                    // f_layer_polyline_unique splits again. Example: TYPE "road" and LANES 2 give
                    // "road, 2".
                    string v = string.Join(r.FieldDelimiter, idx.Select(i => f.get_Value(i).ToString()));
                    // Values keep the order in which they are first seen, and value i gets palette
                    // colour i.
                    if (!found.Contains(v)) found.Add(v);
                }
                for (int i = 0; i < found.Count; i++) r.AddValue(found[i], "", Symbol(fc.ShapeType, i));
                layer.Renderer = r;
            }
            else if (key == "breaks")
            {
                string field = value.Substring(0, value.IndexOf(':'));
                // Example: "POP:100,500" gives the field POP and the breaks 100 and 500.
                double[] breaks = value.Substring(field.Length + 1).Split(',').Select(s => double.Parse(s, Inv)).ToArray();
                int idx = fc.Fields.FindField(field);
                List<double> values = new List<double>();
                IFeatureCursor cursor = fc.Search(null, false);
                for (IFeature f = cursor.NextFeature(); f != null; f = cursor.NextFeature())
                    if (!(f.get_Value(idx) is DBNull)) values.Add(Convert.ToDouble(f.get_Value(idx), Inv));
                ClassBreaksRendererClass r = new ClassBreaksRendererClass { Field = field, BreakCount = breaks.Length };
                // The lowest non-null value starts the first class, or 0 when every value is null.
                // With a minimum of 12, the labels become "12 - 100" and "100 - 500".
                r.MinimumBreak = values.Count == 0 ? 0 : values.Min();
                double low = r.MinimumBreak;
                for (int i = 0; i < breaks.Length; i++)
                {
                    r.set_Break(i, breaks[i]);
                    r.set_Label(i, low.ToString(Inv) + " - " + breaks[i].ToString(Inv));
                    r.set_Symbol(i, Symbol(fc.ShapeType, i));
                    low = breaks[i];
                }
                layer.Renderer = r;
            }
            else if (key == "label")
            {
                layer.DisplayAnnotation = true;
                // Switches labels on and sets the first label class's expression to the field in
                // brackets, e.g. [NAME].
                layer.AnnotationProperties.QueryItem(0, out IAnnotateLayerProperties props, out _, out _);
                ((ILabelEngineLayerProperties)props).Expression = "[" + value + "]";
            }
            else if (key == "select")
                layer.SelectFeatures(new QueryFilterClass { WhereClause = value }, esriSelectionResultEnum.esriSelectionResultNew, false);
        }
        return layer;
    }

    /// <summary>A symbol of the layer's shape kind in the n-th colour of the palette.</summary>
    static ISymbol Symbol(esriGeometryType shape, int n)
    {
        IRgbColor c = Colour(n);
        if (shape == esriGeometryType.esriGeometryPolyline) return new SimpleLineSymbolClass { Color = c, Width = 2 };
        if (shape == esriGeometryType.esriGeometryPolygon) return new SimpleFillSymbolClass { Color = c };
        // Points, multipoints and any other shape kind get a marker.
        return new SimpleMarkerSymbolClass { Color = c, Size = 8 };
    }

    /// <summary>Hues in golden-angle steps, so that neighbouring values differ.</summary>
    static IRgbColor Colour(int n)
    {
        // The operators group as ((n*137.508+200)%360)/60, so h is a hue sector from 0 up to 6.
        // Example: n = 0 gives h = 3.333 and x = 0.667.
        double h = (n * 137.508 + 200) % 360 / 60, x = 1 - Math.Abs(h % 2 - 1);
        double[] rgb = h < 1 ? new[] { 1, x, 0 } : h < 2 ? new[] { x, 1, 0 } : h < 3 ? new[] { 0, 1, x }
            : h < 4 ? new[] { 0, x, 1 } : h < 5 ? new[] { x, 0, 1 } : new[] { 1, 0, x };
        // Each channel lies between 40 and 230. Example: n = 0 gives {0, 0.667, 1}, which becomes
        // RGB 40, 166, 230; n = 1 gives h = 5.625 and RGB 230, 40, 111.
        return new RgbColorClass { Red = (int)(40 + 190 * rgb[0]), Green = (int)(40 + 190 * rgb[1]), Blue = (int)(40 + 190 * rgb[2]) };
    }
}
