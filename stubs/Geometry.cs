// Stand-in for the host's geometry library (ESRI.ArcGIS.Geometry), over NetTopologySuite: only the members the add-in and its host example call.
using ESRI.ArcGIS.esriSystem;
using NG = NetTopologySuite.Geometries;

namespace ESRI.ArcGIS.Geometry
{
    /// <summary>
    /// Imitates the host's geometry types as wrappers over NetTopologySuite geometries, which
    /// supply emptiness, envelopes, union, buffer and cloning.
    /// </summary>
    public enum esriGeometryType { esriGeometryPoint = 1, esriGeometryMultipoint = 2, esriGeometryPolyline = 3, esriGeometryPolygon = 4, esriGeometryAny = 7 }

    public enum esriUnits { esriUnknownUnits, esriInches, esriPoints, esriFeet, esriYards, esriMiles, esriNauticalMiles, esriMillimeters, esriCentimeters, esriMeters, esriKilometers, esriDecimalDegrees, esriDecimeters, esriUnitsLast }

    public interface IGeometry
    {
        bool IsEmpty { get; }
        IEnvelope Envelope { get; }
    }

    public interface IPoint : IGeometry
    {
        double X { get; set; }
        double Y { get; set; }
    }

    public interface IMultipoint : IGeometry { }

    public interface IPointCollection
    {
        IPoint get_Point(int i);
    }

    public interface IPolyline : IGeometry
    {
        IPoint FromPoint { get; set; }
        IPoint ToPoint { get; set; }
    }

    public interface IPolygon : IGeometry { }

    public interface IEnvelope : IGeometry
    {
        double XMin { get; set; }
        double YMin { get; set; }
        double XMax { get; set; }
        double YMax { get; set; }
        void Union(IEnvelope inEnvelope);
    }

    public interface IArea
    {
        IPoint Centroid { get; }
        /// <summary>A point inside the polygon.</summary>
        IPoint LabelPoint { get; }
    }

    public interface ITopologicalOperator
    {
        IGeometry Union(IGeometry other);
        IGeometry Buffer(double distance);
    }

    /// <summary>
    /// Common part of the stand-in's geometries: each is a NetTopologySuite geometry underneath.
    /// </summary>
    public abstract class GeometryBase : IGeometry, ITopologicalOperator, IClone
    {
        internal static readonly NG.GeometryFactory Factory = new NG.GeometryFactory();

        public abstract NG.Geometry Nts { get; }
        public bool IsEmpty { get { return Nts.IsEmpty; } }

        public IEnvelope Envelope
        {
            get
            {
                NG.Envelope e = Nts.EnvelopeInternal;
                return new EnvelopeClass { XMin = e.MinX, YMin = e.MinY, XMax = e.MaxX, YMax = e.MaxY };
            }
        }

        public IGeometry Union(IGeometry other) { return From(Nts.Union(((GeometryBase)other).Nts)); }
        public IGeometry Buffer(double distance) { return From(Nts.Buffer(distance)); }
        /// <summary>
        /// From rewraps by the kind of the underlying geometry, so a cloned envelope comes back as
        /// a PolygonClass. In ArcObjects a clone keeps its type.
        /// </summary>
        public object Clone() { return From(Nts.Copy()); }

        /// <summary>Wraps a NetTopologySuite geometry in the stand-in class of its kind.</summary>
        public static IGeometry From(NG.Geometry g)
        {
            if (g is NG.Point p) return p.IsEmpty ? new PointClass() : new PointClass { X = p.X, Y = p.Y };
            if (g is NG.MultiPoint) return new MultipointClass(g);
            if (g is NG.ILineal) return new PolylineClass(g);
            if (g is NG.IPolygonal || g.IsEmpty) return new PolygonClass(g);
            throw new System.ArgumentException("Unsupported geometry " + g.GeometryType);
        }
    }

    public class PointClass : GeometryBase, IPoint
    {
        private bool empty = true;
        private double x, y;
        public double X { get { return x; } set { x = value; empty = false; } }
        public double Y { get { return y; } set { y = value; empty = false; } }
        public override NG.Geometry Nts { get { return empty ? (NG.Geometry)Factory.CreatePoint() : Factory.CreatePoint(new NG.Coordinate(x, y)); } }
    }

    public class MultipointClass : GeometryBase, IMultipoint, IPointCollection
    {
        private readonly NG.Geometry g;
        public MultipointClass(NG.Geometry geometry) { g = geometry; }
        public override NG.Geometry Nts { get { return g; } }
        public IPoint get_Point(int i) { return (IPoint)From(g.GetGeometryN(i)); }
    }

    public class PolylineClass : GeometryBase, IPolyline
    {
        private NG.Geometry g;
        public PolylineClass() : this(Factory.CreateLineString()) { }
        public PolylineClass(NG.Geometry geometry) { g = geometry; }
        public override NG.Geometry Nts { get { return g; } }

        /// <summary>Setting an end makes the polyline the one segment between its ends.</summary>
        public IPoint FromPoint { get { return Vertex(0); } set { g = Segment(value, g.IsEmpty ? value : ToPoint); } }
        /// <summary>
        /// In ArcObjects, setting either end moves only that vertex and keeps the others. Here both
        /// setters rebuild the line as one two-point segment.
        /// </summary>
        public IPoint ToPoint { get { return Vertex(g.NumPoints - 1); } set { g = Segment(g.IsEmpty ? value : FromPoint, value); } }

        private static NG.Geometry Segment(IPoint from, IPoint to)
        {
            return Factory.CreateLineString(new[] { new NG.Coordinate(from.X, from.Y), new NG.Coordinate(to.X, to.Y) });
        }

        private IPoint Vertex(int i)
        {
            NG.Coordinate c = g.Coordinates[i];
            return new PointClass { X = c.X, Y = c.Y };
        }
    }

    public class PolygonClass : GeometryBase, IPolygon, IArea
    {
        private readonly NG.Geometry g;
        public PolygonClass() : this(Factory.CreatePolygon()) { }
        public PolygonClass(NG.Geometry geometry) { g = geometry; }
        public override NG.Geometry Nts { get { return g; } }
        public IPoint Centroid { get { return (IPoint)From(g.Centroid); } }
        public IPoint LabelPoint { get { return (IPoint)From(g.InteriorPoint); } }
    }

    public class EnvelopeClass : GeometryBase, IEnvelope
    {
        /// <summary>
        /// A new envelope here is the point 0,0 and is never empty, so Union widens it to include
        /// the origin. ArcObjects starts a new envelope empty.
        /// </summary>
        public double XMin { get; set; }
        public double YMin { get; set; }
        public double XMax { get; set; }
        public double YMax { get; set; }
        public override NG.Geometry Nts { get { return Factory.ToGeometry(new NG.Envelope(XMin, XMax, YMin, YMax)); } }

        public void Union(IEnvelope inEnvelope)
        {
            XMin = System.Math.Min(XMin, inEnvelope.XMin);
            YMin = System.Math.Min(YMin, inEnvelope.YMin);
            XMax = System.Math.Max(XMax, inEnvelope.XMax);
            YMax = System.Math.Max(YMax, inEnvelope.YMax);
        }
    }
}
