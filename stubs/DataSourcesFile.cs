// Stand-in for the host's shapefile workspace (ESRI.ArcGIS.DataSourcesFile): real shapefiles, read and written with
// NetTopologySuite.IO.Esri.Shapefile. Only the members the add-in and its host example call.
using System;
using System.IO;
using System.Linq;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using NetTopologySuite.IO.Esri;
using NetTopologySuite.IO.Esri.Dbf.Fields;
using NetTopologySuite.IO.Esri.Shapefiles.Readers;
using NetTopologySuite.IO.Esri.Shapefiles.Writers;

namespace ESRI.ArcGIS.DataSourcesFile
{
    public class ShapefileWorkspaceFactoryClass : IWorkspaceFactory
    {
        /// <summary>The folder that holds the shapefiles.</summary>
        public IWorkspace OpenFromFile(string fileName, int hWnd)
        {
            if (!Directory.Exists(fileName)) throw new DirectoryNotFoundException(fileName);
            return new ShapefileWorkspace(fileName);
        }
    }

    public class ShapefileWorkspace : IWorkspace, IFeatureWorkspace
    {
        internal ShapefileWorkspace(string folder) { PathName = folder; }

        public string PathName { get; private set; }

        private string PathOf(string name) { return Path.Combine(PathName, name + ".shp"); }

        public IFeatureClass OpenFeatureClass(string name)
        {
            using (ShapefileReader reader = Shapefile.OpenRead(PathOf(name)))
            {
                IFieldsEdit fields = new FieldsClass();
                fields.FieldCount_2 = reader.Fields.Count + 2;
                fields.set_Field(0, NewField("FID", esriFieldType.esriFieldTypeOID));
                fields.set_Field(1, NewField("Shape", esriFieldType.esriFieldTypeGeometry));
                esriGeometryType shapeType = ShapeType(reader.ShapeType);
                ((FieldClass)fields.get_Field(1)).GeometryType = shapeType;
                for (int i = 0; i < reader.Fields.Count; i++) fields.set_Field(i + 2, NewField(reader.Fields[i].Name, FieldType(reader.Fields[i])));

                FeatureClass featureClass = new FeatureClass(name, fields, shapeType, this);
                while (reader.Read())
                {
                    Feature feature = new Feature(fields);
                    feature.Shape = GeometryBase.From(reader.Geometry);
                    for (int i = 0; i < reader.Fields.Count; i++)
                    {
                        object value = reader.Fields[i].Value;
                        if (value != null) feature.set_Value(i + 2, Convert.ChangeType(value, FeatureClass.ClrType(fields.get_Field(i + 2).Type)));
                    }
                    featureClass.Add(feature);
                }
                return featureClass;
            }
        }

        /// <summary>
        /// Writes an empty shapefile at once, so that a field that the shapefile writer refuses
        /// (a name over 10 characters) fails here.
        /// </summary>
        public IFeatureClass CreateFeatureClass(string name, IFields fields, object clsid, object extClsid, esriFeatureType featureType, string shapeFieldName, string configKeyword)
        {
            // The geometry type is the shape field's, as a shapefile read here set it.
            FieldClass shapeField = (FieldClass)fields.get_Field(fields.FindField(shapeFieldName));
            // clsid, extClsid, featureType and configKeyword are ignored in this stub; ArcObjects
            // uses them to set the class's behaviour, feature type and storage keyword.
            FeatureClass featureClass = new FeatureClass(name, fields, shapeField.GeometryType, this);
            Save(featureClass);
            return featureClass;
        }

        internal void Save(FeatureClass featureClass)
        {
            IField[] attributes = Enumerable.Range(0, featureClass.Fields.FieldCount).Select(i => featureClass.Fields.get_Field(i))
                .Where(f => f.Type != esriFieldType.esriFieldTypeOID && f.Type != esriFieldType.esriFieldTypeGeometry).ToArray();
            DbfField[] dbfFields = attributes.Select(f => DbfField.Create(f.Name, FeatureClass.ClrType(f.Type))).ToArray();
            ShapefileWriterOptions options = new ShapefileWriterOptions(ShapeType(featureClass.ShapeType), dbfFields);
            using (ShapefileWriter writer = Shapefile.OpenWrite(PathOf(featureClass.Name), options))
            {
                foreach (Feature feature in featureClass.Features)
                {
                    writer.Geometry = ((GeometryBase)feature.Shape).Nts;
                    foreach (IField field in attributes)
                    {
                        object value = feature.get_Value(feature.Fields.FindField(field.Name));
                        writer.Fields[field.Name].Value = value is DBNull || value == null ? null : Convert.ChangeType(value, FeatureClass.ClrType(field.Type));
                    }
                    writer.Write();
                }
            }
        }

        private static IField NewField(string name, esriFieldType type)
        {
            IFieldEdit field = new FieldClass();
            field.Name_2 = name;
            field.AliasName_2 = name;
            field.Type_2 = type;
            return field;
        }

        private static esriFieldType FieldType(DbfField field)
        {
            if (field is DbfCharacterField) return esriFieldType.esriFieldTypeString;
            if (field is DbfDateField) return esriFieldType.esriFieldTypeDate;
            if (field is DbfNumericInt32Field || field is DbfNumericInt64Field) return esriFieldType.esriFieldTypeInteger;
            return esriFieldType.esriFieldTypeDouble;
        }

        private static esriGeometryType ShapeType(ShapeType type)
        {
            if (type.IsPoint()) return esriGeometryType.esriGeometryPoint;
            if (type.IsMultiPoint()) return esriGeometryType.esriGeometryMultipoint;
            if (type.IsPolyLine()) return esriGeometryType.esriGeometryPolyline;
            return esriGeometryType.esriGeometryPolygon;
        }

        private static ShapeType ShapeType(esriGeometryType type)
        {
            if (type == esriGeometryType.esriGeometryPoint) return NetTopologySuite.IO.Esri.ShapeType.Point;
            if (type == esriGeometryType.esriGeometryMultipoint) return NetTopologySuite.IO.Esri.ShapeType.MultiPoint;
            if (type == esriGeometryType.esriGeometryPolyline) return NetTopologySuite.IO.Esri.ShapeType.PolyLine;
            return NetTopologySuite.IO.Esri.ShapeType.Polygon;
        }
    }
}
