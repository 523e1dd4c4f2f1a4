// Stand-in for the host's mapping library (ESRI.ArcGIS.Carto): the map, its layers, renderers and label settings.
// Only the members the add-in and its host example call.
using System.Collections.Generic;
using System.Linq;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Carto
{
    public enum esriLabelWhichFeatures { esriAllFeatures = 0 }

    public enum esriSelectionResultEnum { esriSelectionResultNew = 0 }

    public interface IActiveView
    {
        IEnvelope Extent { get; set; }
        IScreenDisplay ScreenDisplay { get; }
    }

    public interface IEnumLayer
    {
        ILayer Next();
    }

    public interface IMap
    {
        string Name { get; set; }
        esriUnits MapUnits { get; set; }
        int LayerCount { get; }
        IEnumLayer get_Layers(object uid, bool recursive);
        void AddLayer(ILayer layer);
    }

    public class MapClass : IMap, IActiveView, IEnumLayer
    {
        private readonly List<ILayer> layers = new List<ILayer>();
        private int next;

        public string Name { get; set; }
        public esriUnits MapUnits { get; set; }
        public IEnvelope Extent { get; set; }
        public IScreenDisplay ScreenDisplay { get; } = new ScreenDisplayClass();
        public int LayerCount { get { return layers.Count; } }

        /// <summary>A new layer goes on top, at index 0.</summary>
        public void AddLayer(ILayer layer) { layers.Insert(0, layer); }

        /// <summary>
        /// In this stub, uid and recursive are ignored and every layer is returned; the map itself
        /// is the enumerator, so a second get_Layers call restarts any enumeration still running.
        /// In ArcMap, a UID limits the result to one kind of layer, and each call returns its own
        /// enumerator.
        /// </summary>
        public IEnumLayer get_Layers(object uid, bool recursive)
        {
            next = 0;
            return this;
        }

        public ILayer Next() { return next < layers.Count ? layers[next++] : null; }
    }

    public interface ILayer
    {
        string Name { get; set; }
        bool Visible { get; set; }
        bool Valid { get; }
        double MinimumScale { get; set; }
        double MaximumScale { get; set; }
    }

    public interface IDataLayer { }
    public interface IGroupLayer { }
    public interface IGraphicsLayer { }
    public interface IFDOGraphicsLayer { }
    public interface ICoverageAnnotationLayer { }

    public interface IRasterLayer : ILayer
    {
        string FilePath { get; }
    }

    public class RasterLayerClass : IRasterLayer, IDataLayer
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public bool Valid { get { return System.IO.File.Exists(FilePath); } }
        public double MinimumScale { get; set; }
        public double MaximumScale { get; set; }
        public string FilePath { get; set; }
    }

    public interface IFeatureLayer : ILayer
    {
        IFeatureClass FeatureClass { get; set; }
        string DataSourceType { get; }
    }

    public interface IGeoFeatureLayer : IFeatureLayer
    {
        IFeatureRenderer Renderer { get; set; }
        IFeatureClass DisplayFeatureClass { get; }
        IAnnotateLayerPropertiesCollection AnnotationProperties { get; }
        bool DisplayAnnotation { get; set; }
    }

    public interface IFeatureLayerDefinition
    {
        string DefinitionExpression { get; set; }
    }

    public interface IFeatureSelection
    {
        ISelectionSet SelectionSet { get; }
        void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne);
    }

    public class FeatureLayerClass : IGeoFeatureLayer, IFeatureLayerDefinition, IFeatureSelection, IDataLayer
    {
        private List<Feature> selected = new List<Feature>();

        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public bool Valid { get { return FeatureClass != null; } }
        public double MinimumScale { get; set; }
        public double MaximumScale { get; set; }
        public IFeatureClass FeatureClass { get; set; }
        public IFeatureClass DisplayFeatureClass { get { return FeatureClass; } }
        public string DataSourceType { get { return ((IDataset)FeatureClass).Workspace is DataSourcesFile.ShapefileWorkspace ? "Shapefile Feature Class" : "Feature Class"; } }
        public IFeatureRenderer Renderer { get; set; } = new SimpleRendererClass();
        public IAnnotateLayerPropertiesCollection AnnotationProperties { get; } = new AnnotateLayerPropertiesCollectionClass();
        public bool DisplayAnnotation { get; set; }
        public string DefinitionExpression { get; set; } = "";

        public ISelectionSet SelectionSet { get { return new SelectionSet(selected); } }

        /// <summary>
        /// This stub ignores method and justOne and always replaces the selection with every
        /// matching feature, whereas ArcMap can also add to, subtract from or intersect the
        /// selection and stops at one feature when justOne is true.
        /// </summary>
        public void SelectFeatures(IQueryFilter filter, esriSelectionResultEnum method, bool justOne)
        {
            selected = ((FeatureClass)FeatureClass).Select(filter);
        }
    }

    public interface IFeatureRenderer { }

    public interface IRotationRenderer
    {
        string RotationField { get; set; }
    }

    public interface ISimpleRenderer : IFeatureRenderer
    {
        ISymbol Symbol { get; set; }
    }

    public class SimpleRendererClass : ISimpleRenderer, IRotationRenderer
    {
        public ISymbol Symbol { get; set; }
        public string RotationField { get; set; } = "";
    }

    public interface IUniqueValueRenderer : IFeatureRenderer
    {
        int FieldCount { get; set; }
        string get_Field(int index);
        void set_Field(int index, string field);
        string FieldDelimiter { get; set; }
        int ValueCount { get; }
        string get_Value(int index);
        void AddValue(string value, string heading, ISymbol symbol);
        ISymbol get_Symbol(string value);
        string get_Label(string value);
    }

    public class UniqueValueRendererClass : IUniqueValueRenderer, IRotationRenderer
    {
        private readonly string[] fields = new string[3];
        private readonly List<string> values = new List<string>();
        private readonly Dictionary<string, ISymbol> symbols = new Dictionary<string, ISymbol>();

        public int FieldCount { get; set; }
        public string get_Field(int index) { return fields[index]; }
        public void set_Field(int index, string field) { fields[index] = field; }
        /// <summary>Joins the fields' values in a value of several fields.</summary>
        public string FieldDelimiter { get; set; } = ", ";
        public string RotationField { get; set; } = "";
        public int ValueCount { get { return values.Count; } }
        public string get_Value(int index) { return values[index]; }

        public void AddValue(string value, string heading, ISymbol symbol)
        {
            values.Add(value);
            symbols[value] = symbol;
        }

        public ISymbol get_Symbol(string value) { return symbols.TryGetValue(value, out ISymbol s) ? s : null; }
        /// <summary>A value's label is the value itself.</summary>
        public string get_Label(string value) { return values.Contains(value) ? value : ""; }
    }

    public interface IClassBreaksRenderer : IFeatureRenderer
    {
        string Field { get; set; }
        int BreakCount { get; set; }
        double MinimumBreak { get; set; }
        double get_Break(int index);
        void set_Break(int index, double value);
        string get_Label(int index);
        void set_Label(int index, string label);
        ISymbol get_Symbol(int index);
        void set_Symbol(int index, ISymbol symbol);
    }

    public class ClassBreaksRendererClass : IClassBreaksRenderer, IRotationRenderer
    {
        private double[] breaks = new double[0];
        private string[] labels = new string[0];
        private ISymbol[] symbols = new ISymbol[0];

        public string Field { get; set; }
        public double MinimumBreak { get; set; }
        public string RotationField { get; set; } = "";

        public int BreakCount
        {
            get { return breaks.Length; }
            set
            {
                System.Array.Resize(ref breaks, value);
                System.Array.Resize(ref labels, value);
                System.Array.Resize(ref symbols, value);
            }
        }

        public double get_Break(int index) { return breaks[index]; }
        public void set_Break(int index, double value) { breaks[index] = value; }
        public string get_Label(int index) { return labels[index]; }
        public void set_Label(int index, string label) { labels[index] = label; }
        public ISymbol get_Symbol(int index) { return symbols[index]; }
        public void set_Symbol(int index, ISymbol symbol) { symbols[index] = symbol; }
    }

    public interface IElementCollection { }

    public class ElementCollectionClass : IElementCollection { }

    public interface IAnnotateLayerProperties
    {
        esriLabelWhichFeatures LabelWhichFeatures { get; set; }
    }

    public interface ILabelEngineLayerProperties
    {
        string Expression { get; set; }
        ITextSymbol Symbol { get; set; }
    }

    public class LabelEngineLayerPropertiesClass : IAnnotateLayerProperties, ILabelEngineLayerProperties
    {
        public esriLabelWhichFeatures LabelWhichFeatures { get; set; }
        public string Expression { get; set; } = "";
        public ITextSymbol Symbol { get; set; } = new TextSymbolClass();
    }

    public interface IAnnotateLayerPropertiesCollection
    {
        void QueryItem(int index, out IAnnotateLayerProperties properties, out IElementCollection placedElements, out IElementCollection unplacedElements);
    }

    /// <summary>A layer's label classes; a new layer has one with an empty expression.</summary>
    public class AnnotateLayerPropertiesCollectionClass : IAnnotateLayerPropertiesCollection
    {
        private readonly List<IAnnotateLayerProperties> items = new List<IAnnotateLayerProperties> { new LabelEngineLayerPropertiesClass() };

        public void QueryItem(int index, out IAnnotateLayerProperties properties, out IElementCollection placedElements, out IElementCollection unplacedElements)
        {
            properties = items[index];
            placedElements = new ElementCollectionClass();
            unplacedElements = new ElementCollectionClass();
        }
    }
}
