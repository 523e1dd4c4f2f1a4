// Stand-in for the host's display library (ESRI.ArcGIS.Display): colours, symbols that draw themselves with
// System.Drawing on the device context handed in, and a screen display that draws nothing. Only the members the
// add-in and its host example call.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Display
{
    /// <summary>
    /// Imitates the host's display library. Symbols draw with System.Drawing onto the device
    /// context given to SetupDC, until ResetDC disposes it. Clone copies a symbol's colour and its
    /// nested symbols. The screen display draws nothing.
    /// </summary>
    public enum esriRasterOpCode { esriROPNotXOrPen = 10, esriROPCopyPen = 13 }

    public enum esriScreenCache { esriNoScreenCache = -1 }

    public enum esriSimpleFillStyle { esriSFSSolid, esriSFSNull, esriSFSHollow, esriSFSHorizontal, esriSFSVertical, esriSFSForwardDiagonal, esriSFSBackwardDiagonal, esriSFSCross, esriSFSDiagonalCross }

    public enum esriSimpleLineStyle { esriSLSSolid, esriSLSDash, esriSLSDot, esriSLSDashDot, esriSLSDashDotDot, esriSLSNull, esriSLSInsideFrame }

    public interface IColor
    {
        /// <summary>Red + Green x 256 + Blue x 65536.</summary>
        int RGB { get; set; }
        byte Transparency { get; set; }
    }

    public interface IRgbColor : IColor
    {
        int Red { get; set; }
        int Green { get; set; }
        int Blue { get; set; }
    }

    public interface RgbColor : IRgbColor { }

    public class RgbColorClass : RgbColor, IClone
    {
        public int RGB { get; set; }
        public byte Transparency { get; set; } = 255;
        public int Red { get { return RGB & 0xFF; } set { RGB = (RGB & 0xFFFF00) | (value & 0xFF); } }
        public int Green { get { return (RGB >> 8) & 0xFF; } set { RGB = (RGB & 0xFF00FF) | ((value & 0xFF) << 8); } }
        public int Blue { get { return (RGB >> 16) & 0xFF; } set { RGB = (RGB & 0x00FFFF) | ((value & 0xFF) << 16); } }
        public object Clone() { return MemberwiseClone(); }

        internal static Color ToColor(IColor color)
        {
            IRgbColor rgb = new RgbColorClass { RGB = color.RGB };
            return Color.FromArgb(color.Transparency, rgb.Red, rgb.Green, rgb.Blue);
        }
    }

    /// <summary>A font for text and character marker symbols.</summary>
    public class FontClass : stdole.IFontDisp
    {
        public string Name { get; set; } = "Arial";
        public decimal Size { get; set; } = 8;
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public short Weight { get; set; } = 400;
        public short Charset { get; set; }
    }

    public interface ISymbol
    {
        esriRasterOpCode ROP2 { get; set; }
        /// <summary>Draws from now on onto this device context; the geometry's coordinates are its pixels.</summary>
        void SetupDC(long hDC, object transformation);
        void Draw(IGeometry geometry);
        void ResetDC();
    }

    public interface IMarkerSymbol
    {
        double Size { get; set; }
        IColor Color { get; set; }
    }

    public interface IMultiLayerMarkerSymbol : IMarkerSymbol
    {
        int LayerCount { get; }
        IMarkerSymbol get_Layer(int index);
        void AddLayer(IMarkerSymbol layer);
    }

    public interface ILineSymbol
    {
        IColor Color { get; set; }
        double Width { get; set; }
    }

    public interface ISimpleLineSymbol : ILineSymbol
    {
        esriSimpleLineStyle Style { get; set; }
    }

    public interface IMultiLayerLineSymbol : ILineSymbol
    {
        int LayerCount { get; }
        ILineSymbol get_Layer(int index);
        void AddLayer(ILineSymbol layer);
    }

    public interface IFillSymbol
    {
        IColor Color { get; set; }
        ILineSymbol Outline { get; set; }
    }

    public interface ISimpleFillSymbol : IFillSymbol
    {
        esriSimpleFillStyle Style { get; set; }
    }

    public interface IMarkerFillSymbol : IFillSymbol
    {
        IMarkerSymbol MarkerSymbol { get; set; }
    }

    public interface IFillProperties
    {
        double XSeparation { get; set; }
    }

    public interface ILineFillSymbol : IFillSymbol
    {
        double Angle { get; set; }
        ILineSymbol LineSymbol { get; set; }
        double Separation { get; set; }
    }

    public interface IMultiLayerFillSymbol : IFillSymbol
    {
        int LayerCount { get; }
        IFillSymbol get_Layer(int index);
        void AddLayer(IFillSymbol layer);
    }

    public interface ITextSymbol
    {
        stdole.IFontDisp Font { get; set; }
        IColor Color { get; set; }
    }

    public class TextSymbolClass : ITextSymbol
    {
        public stdole.IFontDisp Font { get; set; } = new FontClass();
        public IColor Color { get; set; } = new RgbColorClass();
    }

    /// <summary>
    /// Common part of the symbols: drawing onto the device context set up, and a deep copy by Clone.
    /// </summary>
    public abstract class SymbolBase : ISymbol, IClone
    {
        private Graphics graphics;
        /// <summary>
        /// No drawing code reads ROP2 here, so an esriROPNotXOrPen symbol paints like a copy pen,
        /// unlike ArcObjects, which applies the raster operation.
        /// </summary>
        public esriRasterOpCode ROP2 { get; set; } = esriRasterOpCode.esriROPCopyPen;
        public IColor Color { get; set; } = new RgbColorClass();

        /// <summary>
        /// The transformation is ignored and geometry coordinates are drawn as pixels, whereas
        /// ArcObjects maps map units to the device through the display transformation.
        /// </summary>
        public void SetupDC(long hDC, object transformation) { graphics = Graphics.FromHdc(new IntPtr(hDC)); }
        public void Draw(IGeometry geometry) { if (graphics != null) DrawOn(graphics, geometry); }
        public void ResetDC()
        {
            if (graphics != null) graphics.Dispose();
            graphics = null;
        }

        internal virtual void DrawOn(Graphics g, IGeometry geometry) { }

        public object Clone()
        {
            SymbolBase copy = (SymbolBase)MemberwiseClone();
            copy.graphics = null;
            copy.Color = (IColor)Copy(Color);
            copy.CopyParts();
            return copy;
        }

        /// <summary>Replaces the copied references to other symbols with copies of them.</summary>
        internal virtual void CopyParts() { }

        internal static object Copy(object part) { return part == null ? null : ((IClone)part).Clone(); }

        internal static PointF[] Pixels(IGeometry geometry)
        {
            return ((GeometryBase)geometry).Nts.Coordinates.Select(c => new PointF((float)c.X, (float)c.Y)).ToArray();
        }
    }

    public abstract class MarkerSymbolBase : SymbolBase, IMarkerSymbol
    {
        public virtual double Size { get; set; } = 8;
    }

    public class SimpleMarkerSymbolClass : MarkerSymbolBase
    {
        internal override void DrawOn(Graphics g, IGeometry geometry)
        {
            // The marker is always a filled circle whose diameter is Size in pixels; ArcObjects
            // gives marker sizes in points.
            float s = (float)Size;
            foreach (PointF p in Pixels(geometry))
                using (Brush brush = new SolidBrush(RgbColorClass.ToColor(Color))) g.FillEllipse(brush, p.X - s / 2, p.Y - s / 2, s, s);
        }
    }

    public class MultiLayerMarkerSymbolClass : MarkerSymbolBase, IMultiLayerMarkerSymbol
    {
        private List<IMarkerSymbol> layers = new List<IMarkerSymbol>();
        public int LayerCount { get { return layers.Count; } }
        public IMarkerSymbol get_Layer(int index) { return layers[index]; }
        public void AddLayer(IMarkerSymbol layer) { layers.Insert(0, layer); }

        /// <summary>The largest layer's size; setting it scales every layer alike.</summary>
        public override double Size
        {
            get { return layers.Count == 0 ? 0 : layers.Max(l => l.Size); }
            set
            {
                double old = Size;
                foreach (IMarkerSymbol layer in layers) layer.Size = old == 0 ? value : layer.Size * value / old;
            }
        }

        /// <summary>The first layer lies on top, so the layers are drawn from the last.</summary>
        internal override void DrawOn(Graphics g, IGeometry geometry)
        {
            for (int i = layers.Count - 1; i >= 0; i--) ((SymbolBase)layers[i]).DrawOn(g, geometry);
        }

        internal override void CopyParts() { layers = layers.Select(l => (IMarkerSymbol)Copy(l)).ToList(); }
    }

    public class SimpleLineSymbolClass : SymbolBase, ISimpleLineSymbol
    {
        public double Width { get; set; } = 1;
        public esriSimpleLineStyle Style { get; set; }

        internal override void DrawOn(Graphics g, IGeometry geometry)
        {
            if (Style == esriSimpleLineStyle.esriSLSNull) return;
            using (Pen pen = new Pen(RgbColorClass.ToColor(Color), (float)Math.Max(Width, 1)))
            {
                if (Style == esriSimpleLineStyle.esriSLSDash) pen.DashStyle = DashStyle.Dash;
                if (Style == esriSimpleLineStyle.esriSLSDot) pen.DashStyle = DashStyle.Dot;
                if (Style == esriSimpleLineStyle.esriSLSDashDot) pen.DashStyle = DashStyle.DashDot;
                if (Style == esriSimpleLineStyle.esriSLSDashDotDot) pen.DashStyle = DashStyle.DashDotDot;
                g.DrawLines(pen, Pixels(geometry));
            }
        }
    }

    public class MultiLayerLineSymbolClass : SymbolBase, IMultiLayerLineSymbol
    {
        private List<ILineSymbol> layers = new List<ILineSymbol>();
        public int LayerCount { get { return layers.Count; } }
        public ILineSymbol get_Layer(int index) { return layers[index]; }
        public void AddLayer(ILineSymbol layer) { layers.Insert(0, layer); }

        /// <summary>The widest layer's width; setting it sets every layer's.</summary>
        public double Width
        {
            get { return layers.Count == 0 ? 0 : layers.Max(l => l.Width); }
            set { foreach (ILineSymbol layer in layers) layer.Width = value; }
        }

        internal override void DrawOn(Graphics g, IGeometry geometry)
        {
            for (int i = layers.Count - 1; i >= 0; i--) ((SymbolBase)layers[i]).DrawOn(g, geometry);
        }

        internal override void CopyParts() { layers = layers.Select(l => (ILineSymbol)Copy(l)).ToList(); }
    }

    public abstract class FillSymbolBase : SymbolBase, IFillSymbol
    {
        public ILineSymbol Outline { get; set; } = new SimpleLineSymbolClass();
        internal override void CopyParts() { Outline = (ILineSymbol)Copy(Outline); }
    }

    /// <summary>
    /// This class and the other fill symbols keep the empty DrawOn of SymbolBase, so in this stub
    /// they draw nothing, unlike ArcObjects, which fills the polygon and strokes its outline.
    /// </summary>
    public class SimpleFillSymbolClass : FillSymbolBase, ISimpleFillSymbol
    {
        public esriSimpleFillStyle Style { get; set; }
    }

    public class MarkerFillSymbolClass : FillSymbolBase, IMarkerFillSymbol, IFillProperties
    {
        public IMarkerSymbol MarkerSymbol { get; set; } = new SimpleMarkerSymbolClass();
        public double XSeparation { get; set; }

        internal override void CopyParts()
        {
            base.CopyParts();
            MarkerSymbol = (IMarkerSymbol)Copy(MarkerSymbol);
        }
    }

    public class LineFillSymbolClass : FillSymbolBase, ILineFillSymbol
    {
        public double Angle { get; set; }
        public ILineSymbol LineSymbol { get; set; } = new SimpleLineSymbolClass();
        public double Separation { get; set; }

        internal override void CopyParts()
        {
            base.CopyParts();
            LineSymbol = (ILineSymbol)Copy(LineSymbol);
        }
    }

    public class MultiLayerFillSymbolClass : FillSymbolBase, IMultiLayerFillSymbol
    {
        private List<IFillSymbol> layers = new List<IFillSymbol>();
        public int LayerCount { get { return layers.Count; } }
        public IFillSymbol get_Layer(int index) { return layers[index]; }
        public void AddLayer(IFillSymbol layer) { layers.Insert(0, layer); }

        internal override void CopyParts()
        {
            base.CopyParts();
            layers = layers.Select(l => (IFillSymbol)Copy(l)).ToList();
        }
    }

    public interface IScreenDisplay
    {
        long hDC { get; }
        void StartDrawing(long hDC, short cacheID);
        void SetSymbol(ISymbol symbol);
        void DrawPolygon(IGeometry geometry);
        void FinishDrawing();
    }

    /// <summary>The map window's display: the stand-in has no map window, so it draws nothing.</summary>
    public class ScreenDisplayClass : IScreenDisplay
    {
        public long hDC { get { return 0; } }
        public void StartDrawing(long hDC, short cacheID) { }
        public void SetSymbol(ISymbol symbol) { }
        public void DrawPolygon(IGeometry geometry) { }
        public void FinishDrawing() { }
    }
}
