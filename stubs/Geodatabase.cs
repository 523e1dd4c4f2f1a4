// Stand-in for the host's data access library (ESRI.ArcGIS.Geodatabase): feature classes held in memory, with real
// where-clause (System.Data DataTable.Select syntax) and intersects filtering. Only the members the add-in and its
// host example call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    /// <summary>
    /// Imitates the host's data access library with feature classes held in lists. Search, Update
    /// and Insert cursors walk the list that Select returns or add to it. A where clause is run
    /// through a DataTable built from the field values. A spatial filter keeps the features that
    /// intersect its geometry. Flush writes a shapefile class back through its workspace.
    /// </summary>
    public enum esriFieldType { esriFieldTypeSmallInteger = 0, esriFieldTypeInteger = 1, esriFieldTypeSingle = 2, esriFieldTypeDouble = 3, esriFieldTypeString = 4, esriFieldTypeDate = 5, esriFieldTypeOID = 6, esriFieldTypeGeometry = 7 }

    public enum esriFeatureType { esriFTSimple = 1 }

    public enum esriSpatialRelEnum { esriSpatialRelUndefined = 0, esriSpatialRelIntersects = 1 }

    public interface IDomain
    {
        string Name { get; }
    }

    public interface ICodedValueDomain : IDomain
    {
        int CodeCount { get; }
        object get_Value(int index);
        string get_Name(int index);
        void AddCode(object value, string name);
    }

    public class CodedValueDomainClass : ICodedValueDomain
    {
        private readonly List<KeyValuePair<object, string>> codes = new List<KeyValuePair<object, string>>();
        public string Name { get; set; }
        public int CodeCount { get { return codes.Count; } }
        public object get_Value(int index) { return codes[index].Key; }
        public string get_Name(int index) { return codes[index].Value; }
        public void AddCode(object value, string name) { codes.Add(new KeyValuePair<object, string>(value, name)); }
    }

    public interface IField
    {
        string Name { get; }
        string AliasName { get; }
        esriFieldType Type { get; }
        IDomain Domain { get; }
    }

    public interface IFieldEdit : IField
    {
        string Name_2 { set; }
        string AliasName_2 { set; }
        esriFieldType Type_2 { set; }
        bool IsNullable_2 { set; }
        IDomain Domain_2 { set; }
    }

    public class FieldClass : IFieldEdit
    {
        public string Name { get; private set; }
        public string AliasName { get; private set; }
        public esriFieldType Type { get; private set; }
        public IDomain Domain { get; private set; }
        public bool IsNullable { get; private set; } = true;
        /// <summary>The kind of shapes a geometry field holds.</summary>
        internal esriGeometryType GeometryType { get; set; }
        public string Name_2 { set { Name = value; } }
        public string AliasName_2 { set { AliasName = value; } }
        public esriFieldType Type_2 { set { Type = value; } }
        public bool IsNullable_2 { set { IsNullable = value; } }
        public IDomain Domain_2 { set { Domain = value; } }
    }

    public interface IFields
    {
        int FieldCount { get; }
        IField get_Field(int index);
        /// <summary>The index of the field, matched without regard to case, or -1.</summary>
        int FindField(string name);
    }

    public interface IFieldsEdit : IFields
    {
        int FieldCount_2 { set; }
        void set_Field(int index, IField field);
    }

    public interface Fields : IFields { }

    public class FieldsClass : Fields, IFieldsEdit
    {
        private IField[] fields = new IField[0];
        public int FieldCount { get { return fields.Length; } }
        public IField get_Field(int index) { return fields[index]; }
        public int FindField(string name) { return Array.FindIndex(fields, f => f != null && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)); }
        public int FieldCount_2 { set { Array.Resize(ref fields, value); } }
        public void set_Field(int index, IField field) { fields[index] = field; }
    }

    public interface IFeature
    {
        IFields Fields { get; }
        int OID { get; }
        IGeometry Shape { get; set; }
        IGeometry ShapeCopy { get; }
        object get_Value(int index);
        void set_Value(int index, object value);
    }

    public interface IFeatureBuffer { }

    /// <summary>A row of a feature class: one value a field, the shape in the geometry field.</summary>
    public class Feature : IFeature, IFeatureBuffer
    {
        private readonly object[] values;
        public Feature(IFields fields)
        {
            Fields = fields;
            values = Enumerable.Repeat((object)DBNull.Value, fields.FieldCount).ToArray();
        }

        public IFields Fields { get; private set; }
        public int OID { get; internal set; }
        public IGeometry Shape
        {
            get { int i = ShapeIndex(Fields); return i < 0 ? null : values[i] as IGeometry; }
            set { values[ShapeIndex(Fields)] = value; }
        }
        public IGeometry ShapeCopy { get { return Shape == null ? null : (IGeometry)((GeometryBase)Shape).Clone(); } }

        public object get_Value(int index)
        {
            if (Fields.get_Field(index).Type == esriFieldType.esriFieldTypeOID) return OID;
            return values[index];
        }

        public void set_Value(int index, object value) { values[index] = value ?? DBNull.Value; }

        internal static int ShapeIndex(IFields fields)
        {
            for (int i = 0; i < fields.FieldCount; i++) if (fields.get_Field(i).Type == esriFieldType.esriFieldTypeGeometry) return i;
            return -1;
        }
    }

    public interface IQueryFilter
    {
        string WhereClause { get; set; }
    }

    public interface ISpatialFilter : IQueryFilter
    {
        IGeometry Geometry { get; set; }
        string GeometryField { get; set; }
        esriSpatialRelEnum SpatialRel { get; set; }
    }

    public class QueryFilterClass : IQueryFilter
    {
        public string WhereClause { get; set; }
    }

    public class SpatialFilterClass : ISpatialFilter
    {
        public string WhereClause { get; set; }
        public IGeometry Geometry { get; set; }
        public string GeometryField { get; set; }
        public esriSpatialRelEnum SpatialRel { get; set; }
    }

    public interface ICursor { }

    public interface IFeatureCursor
    {
        IFeature NextFeature();
        void InsertFeature(IFeatureBuffer buffer);
        void Flush();
    }

    /// <summary>Walks a list of features; an insert cursor adds to its feature class and Flush saves it.</summary>
    public class FeatureCursor : IFeatureCursor, ICursor
    {
        private readonly IEnumerator<Feature> features;
        private readonly FeatureClass target;

        internal FeatureCursor(IEnumerable<Feature> found, FeatureClass insertInto)
        {
            features = (found ?? new Feature[0]).GetEnumerator();
            target = insertInto;
        }

        /// <summary>
        /// The recycling argument is ignored, and each call returns the stored feature itself, so
        /// edits to it change the class at once. ArcObjects instead reuses one feature object
        /// across calls when recycling is true.
        /// </summary>
        public IFeature NextFeature() { return features.MoveNext() ? features.Current : null; }
        public void InsertFeature(IFeatureBuffer buffer) { target.Add((Feature)buffer); }
        public void Flush() { target.Save(); }
    }

    public interface IWorkspace
    {
        string PathName { get; }
    }

    public interface IWorkspaceFactory
    {
        IWorkspace OpenFromFile(string fileName, int hWnd);
    }

    public interface IFeatureWorkspace
    {
        IFeatureClass OpenFeatureClass(string name);
        IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid, esriFeatureType featureType, string shapeFieldName, string configKeyword);
    }

    public interface IDataset
    {
        string Name { get; }
        IWorkspace Workspace { get; }
    }

    public interface IGeoDataset
    {
        IEnvelope Extent { get; }
    }

    public interface IFeatureClass
    {
        esriGeometryType ShapeType { get; }
        IFields Fields { get; }
        string ShapeFieldName { get; }
        IFeatureCursor Search(IQueryFilter filter, bool recycling);
        IFeatureCursor Update(IQueryFilter filter, bool recycling);
        IFeatureCursor Insert(bool useBuffering);
        IFeatureBuffer CreateFeatureBuffer();
    }

    /// <summary>
    /// A feature class held in memory. One of a shapefile workspace is saved back to its shapefile
    /// by Save (an insert cursor's Flush).
    /// </summary>
    public class FeatureClass : IFeatureClass, IDataset, IGeoDataset
    {
        internal readonly List<Feature> Features = new List<Feature>();

        public FeatureClass(string name, IFields fields, esriGeometryType shapeType, IWorkspace workspace)
        {
            Name = name;
            Fields = fields;
            ShapeType = shapeType;
            Workspace = workspace;
        }

        public string Name { get; private set; }
        public IWorkspace Workspace { get; private set; }
        public esriGeometryType ShapeType { get; private set; }
        public IFields Fields { get; private set; }
        public string ShapeFieldName { get { return Fields.get_Field(Feature.ShapeIndex(Fields)).Name; } }

        public IEnvelope Extent
        {
            get
            {
                IEnvelope extent = null;
                foreach (Feature f in Features.Where(f => f.Shape != null && !f.Shape.IsEmpty))
                    if (extent == null) extent = f.Shape.Envelope; else extent.Union(f.Shape.Envelope);
                return extent;
            }
        }

        public IFeatureCursor Search(IQueryFilter filter, bool recycling) { return new FeatureCursor(Select(filter), null); }
        public IFeatureCursor Update(IQueryFilter filter, bool recycling) { return new FeatureCursor(Select(filter), this); }
        public IFeatureCursor Insert(bool useBuffering) { return new FeatureCursor(null, this); }
        public IFeatureBuffer CreateFeatureBuffer() { return new Feature(Fields); }

        internal void Add(Feature feature)
        {
            feature.OID = Features.Count;
            Features.Add(feature);
        }

        internal void Save()
        {
            DataSourcesFile.ShapefileWorkspace shapefiles = Workspace as DataSourcesFile.ShapefileWorkspace;
            if (shapefiles != null) shapefiles.Save(this);
        }

        /// <summary>The features that pass the filter's where clause and, for a spatial filter, intersect its geometry.</summary>
        internal List<Feature> Select(IQueryFilter filter)
        {
            IEnumerable<Feature> found = Features;
            if (filter != null && !string.IsNullOrEmpty(filter.WhereClause))
            {
                DataTable table = new DataTable();
                List<int> columns = new List<int>();
                for (int i = 0; i < Fields.FieldCount; i++)
                {
                    IField field = Fields.get_Field(i);
                    if (field.Type == esriFieldType.esriFieldTypeGeometry) continue;
                    table.Columns.Add(field.Name, ClrType(field.Type));
                    columns.Add(i);
                }
                table.Columns.Add("#row", typeof(Feature));
                foreach (Feature f in Features) table.Rows.Add(columns.Select(i => f.get_Value(i)).Concat(new object[] { f }).ToArray());
                found = table.Select(filter.WhereClause).Select(row => (Feature)row["#row"]).ToList();
            }
            // SpatialRel and GeometryField are never read: any geometry set on the filter means
            // intersects. ArcObjects applies the chosen relation to the named field.
            ISpatialFilter spatial = filter as ISpatialFilter;
            if (spatial != null && spatial.Geometry != null)
            {
                var area = ((GeometryBase)spatial.Geometry).Nts;
                found = found.Where(f => f.Shape != null && ((GeometryBase)f.Shape).Nts.Intersects(area));
            }
            return found.ToList();
        }

        public static Type ClrType(esriFieldType type)
        {
            switch (type)
            {
                case esriFieldType.esriFieldTypeString: return typeof(string);
                case esriFieldType.esriFieldTypeDate: return typeof(DateTime);
                case esriFieldType.esriFieldTypeSingle:
                case esriFieldType.esriFieldTypeDouble: return typeof(double);
                default: return typeof(int);
            }
        }
    }

    public interface ISelectionSet
    {
        int Count { get; }
        void Search(IQueryFilter filter, bool recycling, out ICursor cursor);
    }

    public class SelectionSet : ISelectionSet
    {
        private readonly List<Feature> features;
        internal SelectionSet(List<Feature> selected) { features = selected; }
        public int Count { get { return features.Count; } }
        /// <summary>
        /// The filter is ignored and every selected feature is returned, unlike ArcObjects, which
        /// applies the filter's conditions to the selection.
        /// </summary>
        public void Search(IQueryFilter filter, bool recycling, out ICursor cursor) { cursor = new FeatureCursor(features, null); }
    }
}
