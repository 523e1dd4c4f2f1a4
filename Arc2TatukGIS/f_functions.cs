/*
 * Static helpers that other code calls while reading an ArcMap document and writing its layers out
 * as bitmaps, INI text and feature data. Most methods read shared state from f_glob: the map, the
 * current feature layer, the quality factor, the domain-export switch, the progress label and the
 * error counter. Layer lookups go by name through a recursive walk of the map's layers, and that
 * walk also feeds cursor building and polygon union. Nearly every method catches its own
 * exceptions, logs them through insertLogError to export.log, bumps the error counter, and returns
 * null, "" or 0, so callers must check the result instead of catching.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Display;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Drawing;

namespace Arc2TatukGIS
{
    /// <summary>
    /// Stateless static helpers. Because they rely on f_glob fields, f_glob.mMap must be set before
    /// any layer lookup returns results.
    /// </summary>
    class f_functions
    {
        /// <summary>
        /// Wraps a raw window handle as an IWin32Window, so a WinForms dialog can take the ArcMap
        /// application window as its owner.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }

            public IntPtr Handle
            {
                get { return _hwnd; }
            }

            private IntPtr _hwnd;
        }

        /// <summary>
        /// Walks every layer of f_glob.mMap, recursing into groups when sRecursive is set, and
        /// keeps those whose kind matches sType. An empty sType keeps every layer.
        /// sEsriGeometryType narrows only the "GeoFeatureLayer" case. Returns an empty array when
        /// there is no map or it has no layers, and null when an exception occurs, so callers must
        /// handle both results.
        /// </summary>
        public static IArray getLayersArrayFromMap(string sType, esriGeometryType sEsriGeometryType, bool sValidOnly, bool sRecursive)
        {
            try
            {
                IArray LyArray = new ArrayClass();

                // Returns an empty array rather than null when there is nothing to enumerate, so
                // callers can loop over Count without a null check.
                if (f_glob.mMap == null) return LyArray; if (f_glob.mMap.LayerCount == 0) return LyArray;

                // A null UID asks the map for layers of every type. The sType switch below does
                // the filtering instead.
                IEnumLayer enumLayer = f_glob.mMap.get_Layers(null, sRecursive);
                ILayer oLayer = enumLayer.Next();
                while (oLayer != null)
                {
                    // With sValidOnly set, layers whose data source is broken (Valid false) are
                    // skipped. Otherwise every layer is examined.
                    if ((sValidOnly && oLayer.Valid) || !sValidOnly)
                    {
                        switch (sType)
                        {
                            case "":
                                LyArray.Add(oLayer);
                                break;
                            case "CoverageAnnotationLayer":
                                if (oLayer is ICoverageAnnotationLayer) LyArray.Add(oLayer);
                                break;
                            case "DataLayer":
                                if (oLayer is IDataLayer) LyArray.Add(oLayer);
                                break;
                            case "FDOGraphicsLayer":
                                if (oLayer is IFDOGraphicsLayer) LyArray.Add(oLayer);
                                break;
                            case "GeoFeatureLayer":
                                if (oLayer is IGeoFeatureLayer)
                                {
                                    // esriGeometryAny accepts any shape type. Otherwise the
                                    // feature class shape type must equal the requested one; for
                                    // example, esriGeometryPolygon keeps only polygon layers.
                                    if (sEsriGeometryType == esriGeometryType.esriGeometryAny)
                                    {
                                        LyArray.Add(oLayer);
                                    }
                                    else
                                    {
                                        IGeoFeatureLayer geoFeatureLayer = (IGeoFeatureLayer)oLayer;
                                        if (geoFeatureLayer.FeatureClass.ShapeType == sEsriGeometryType) LyArray.Add(oLayer);
                                    }
                                }
                                break;
                            case "GraphicsLayer":
                                if (oLayer is IGraphicsLayer) LyArray.Add(oLayer);
                                break;
                            case "GroupLayer":
                                if (oLayer is IGroupLayer) LyArray.Add(oLayer);
                                break;
                            case "RasterLayer":
                                if (oLayer is IRasterLayer) LyArray.Add(oLayer);
                                break;
                            // An unknown sType adds nothing, and the error is logged once for each
                            // layer visited, not once per call.
                            default:
                                insertLogError("f_functions:GetArrayLayer Wrong Case");
                                break;
                        }
                    }
                    oLayer = enumLayer.Next();
                }
                return LyArray;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getLayersArrayFromMap " + sType + " " + sEsriGeometryType.ToString() + " " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// Shows the form of type t with the ArcMap main window as its owner, or brings an already
        /// open instance of it to the front. The open instance is found by a Form.Name equal to the
        /// type name. Modal display blocks until the form closes and then returns the closed form.
        /// Any failure returns null.
        /// </summary>
        public static Form showForm(Type t, bool sModal)
        {
            try
            {
                Form form = Application.OpenForms[t.Name];
                if (form == null)
                {
                    // Creates the form through its parameterless constructor; a type without one
                    // throws here and the method returns null.
                    form = (Form)Activator.CreateInstance(t);
                    if (sModal) form.ShowDialog(new WindowWrapper(new IntPtr(f_glob.mApp.hWnd)));
                    else form.Show(new WindowWrapper(new IntPtr(f_glob.mApp.hWnd)));
                }
                else
                {
                    form.Activate();
                }
                return form;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Opens a search or update cursor on the named layer's feature class, found in the shared
        /// map. When sUseLayerfilter is set, the layer's definition query is ANDed onto sWhere. For
        /// example, "A = 1" with a definition of "B &gt; 2" becomes "A = 1 and B &gt; 2", and an
        /// empty sWhere takes the definition alone. A null sGeometry gives a plain attribute query;
        /// otherwise a spatial filter using sEsriSpatialRelEnum is applied.
        /// </summary>
        public static IFeatureCursor getFeatureCursor(IMap sMap, string sLayerName, string sWhere, bool sUpdate, IGeometry sGeometry, esriSpatialRelEnum sEsriSpatialRelEnum, bool sUseLayerfilter)
        {
            try
            {

                if (f_glob.mMap == null) return null; if (f_glob.mMap.LayerCount == 0) return null;

                IFeatureClass featureClass = getFeatureClass(sLayerName, true);
                // A missing layer, a non-feature layer or an invalid layer all give a null feature
                // class here. Each is logged and yields a null cursor.
                if (featureClass == null) { insertLogError("FATAL getFeatrueCursor1 " + sLayerName); return null; }

                String filter = filterFeatureLayerGet(sLayerName);
                if (sUseLayerfilter)
                {
                    if (filter != "")
                    {
                        if (sWhere == "") sWhere = filter;
                        else sWhere += " and " + filter;
                    }
                }

                if (sGeometry == null)
                {
                    IQueryFilter queryFilter = new QueryFilterClass();
                    queryFilter.WhereClause = sWhere;
                    // The attribute-only search uses a recycling cursor, so each NextFeature
                    // reuses one feature object. Callers must copy any values they need before
                    // advancing.
                    if (sUpdate) return featureClass.Update(queryFilter, false);
                    else return featureClass.Search(queryFilter, true);
                }
                else
                {
                    ISpatialFilter spatialFilter = new SpatialFilterClass();
                    spatialFilter.Geometry = sGeometry;
                    // The spatial relation is tested against the feature class's own shape field.
                    spatialFilter.GeometryField = featureClass.ShapeFieldName;
                    spatialFilter.SpatialRel = sEsriSpatialRelEnum;
                    spatialFilter.WhereClause = sWhere;
                    if (sUpdate) return featureClass.Update(spatialFilter, false);
                    else return featureClass.Search(spatialFilter, false);
                }
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getFeatureCursor " + sLayerName + " " + sWhere + " " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// Counts features by reading the cursor to its end. The cursor is used up afterwards, so a
        /// caller that also needs the features must open a new cursor. A null cursor or a read
        /// error gives 0.
        /// </summary>
        public static int getFeatureCursorCount(IFeatureCursor sFeatureCursor)
        {
            try
            {
                if (sFeatureCursor == null) return 0;

                IFeature feature = sFeatureCursor.NextFeature();
                int lCount = 0;
                while (feature != null)
                {
                    lCount++;
                    feature = sFeatureCursor.NextFeature();
                }
                return lCount;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getFeatrueCursorCount " + err.Message);
                return 0;
            }
        }

        /// <summary>
        /// Resolves a layer name to its feature class through getLayerFromMap. An empty or null
        /// name, a missing map or an unknown layer returns null. A name that matches a non-feature
        /// layer fails the IFeatureLayer cast, which is logged and also returns null.
        /// </summary>
        public static IFeatureClass getFeatureClass(string sLayerName, bool sValidOnly)
        {
            try
            {
                if (sLayerName == null) return null; if (sLayerName == "") return null;
                if (f_glob.mMap == null) return null; if (f_glob.mMap.LayerCount == 0) return null;

                IFeatureLayer featureLayer = (IFeatureLayer)getLayerFromMap(sLayerName, sValidOnly);
                if (featureLayer == null) return null;
                return featureLayer.FeatureClass;

            }
            catch (Exception err)
            {
                insertLogError("f_functions:getFeatureClass " + sLayerName + " " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the layer's definition query, or "" for a null layer. The method assumes the
        /// layer implements IFeatureLayerDefinition; if it does not, the cast throws and "" is
        /// returned after logging.
        /// </summary>
        public static String filterFeatureLayerGet(IFeatureLayer sFeatureLayer)
        {
            try
            {
                if (sFeatureLayer == null) return "";
                IFeatureLayerDefinition featureLayerDefinition = (IFeatureLayerDefinition)sFeatureLayer;
                return featureLayerDefinition.DefinitionExpression;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:filterFeatureLayerGet1 " + sFeatureLayer.Name + " " + err.Message);
                return "";
            }
        }

        /// <summary>
        /// Looks the layer up among valid layers only. An unknown name yields a null layer, which
        /// the overload above turns into "".
        /// </summary>
        public static String filterFeatureLayerGet(string sLayerName)
        {
            try
            {
                if (sLayerName == "") return "";
                IFeatureLayer featureLayer = (IFeatureLayer)getLayerFromMap(sLayerName, true);
                return filterFeatureLayerGet(featureLayer);
            }
            catch (Exception err)
            {
                insertLogError("f_functions:filterFeatureLayerGet2 " + sLayerName + " " + err.Message);
                return "";
            }
        }

        /// <summary>
        /// Returns the first layer, in recursive map order, whose Name equals sLayerName exactly
        /// (case-sensitive). When two layers share a name, only the first is reachable through this
        /// method and everything built on it.
        /// </summary>
        public static ILayer getLayerFromMap(string sLayerName, bool sValidOnly)
        {
            try
            {
                if (f_glob.mMap == null) return null; if (f_glob.mMap.LayerCount == 0) return null;
                IArray LyArray = getLayersArrayFromMap("", esriGeometryType.esriGeometryAny, sValidOnly, true);
                for (int q = 0; q < LyArray.Count; q++)
                {
                    ILayer layer = (ILayer)LyArray.get_Element(q);
                    if (layer.Name == sLayerName) return layer;
                }
                return null;

            }
            catch (Exception err)
            {
                insertLogError("f_functions:getLayerFromMap " + sLayerName + " " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// Reads one attribute by name. A null feature gives null, a field that cannot be found
        /// gives the boxed sErrorReturnValue, and an exception gives null, so callers must tell
        /// these three results apart.
        /// </summary>
        public static object getValueFromFeature(IFeature sFeature, string sFieldName, int sErrorReturnValue)
        {
            try
            {
                if (sFeature == null) return null;
                // Drops everything up to the first dot, so a qualified "T.NAME" is looked up as
                // "NAME". A name with two dots keeps its second part; for example, "A.B.C" becomes
                // "B.C".
                if (sFieldName.Contains("."))
                {
                    sFieldName = sFieldName.Substring(sFieldName.IndexOf(".") + 1);
                }

                int fieldIndex = sFeature.Fields.FindField(sFieldName);
                if (fieldIndex < 0) return sErrorReturnValue;
                return sFeature.get_Value(fieldIndex);
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getValueFromFeature " + sFeature.OID.ToString() + " " + sFieldName + " " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// Writes one attribute by name without storing the feature, so the caller must still call
        /// Store or use an update cursor. An unknown field is skipped silently. A null sNewValue
        /// makes ToString throw, which is only logged.
        /// </summary>
        public static void setValueToFeature(IFeature sFeature, string sFieldName, object sNewValue)
        {
            try
            {
                if (sFeature == null) return;
                int fieldIndex = sFeature.Fields.FindField(sFieldName);
                if (fieldIndex < 0) return;

                // The text "Null" acts as a sentinel that clears the field to null. This means a
                // string value that is literally "Null" can never be written.
                if (sNewValue.ToString() == "Null")
                {
                    sFeature.set_Value(fieldIndex, null);
                }
                else
                {
                    sFeature.set_Value(fieldIndex, sNewValue);
                }
            }
            catch (Exception err)
            {
                insertLogError("f_functions:setValueToFeature " + sFieldName + " " + err.Message);
            }
        }

        /// <summary>
        /// Copies attributes by field name from sFeature1 to sFeature2, starting at field index 1,
        /// so index 0 is never copied. Fields missing from the target are skipped inside
        /// setValueToFeature.
        /// </summary>
        public static void copyFeatureToFeature(IFeature sFeature1, IFeature sFeature2)
        {
            try
            {
                if (sFeature1 == null) return; if (sFeature2 == null) return;

                for (int q = 1; q < sFeature1.Fields.FieldCount; q++)
                {
                    IField myField = sFeature1.Fields.get_Field(q);
                    // A value is copied unchanged when domain export is "0", when the field has no
                    // domain, or when the domain is not a coded-value domain. Otherwise the code
                    // is replaced by its description.
                    if (f_glob.mExportDomains == "0" || myField.Domain == null || !(myField.Domain is ICodedValueDomain))
                    {
                        setValueToFeature(sFeature2, myField.Name, sFeature1.get_Value(q));
                    }
                    else
                    {
                        string val = "";
                        try
                        {
                            object d = sFeature1.get_Value(q);
                            // An empty value, which includes a DBNull, leaves val as "". A lookup
                            // error is swallowed, so the target then receives "" rather than the
                            // code.
                            if (d.ToString().Length > 0)
                                val = get_domain_name_by_code(myField.Domain, d);
                        }
                        catch
                        {
                        }
                        f_functions.setValueToFeature(sFeature2, myField.Name, val);
                    }
                }

            }
            catch (Exception err)
            {
                insertLogError("f_functions:copyFeatureToFeature " + sFeature1.OID.ToString() + " -> " + sFeature2.OID.ToString() + " " + err.Message);
            }
        }

        /// <summary>
        /// Reads a string setting from the current user's hive, creating the key if it is absent. A
        /// missing value makes ToString throw on null; the catch then stores sDefaultValue and
        /// returns it, so the first read seeds the default.
        /// </summary>
        public static string registryGet(string sName, string sDefaultValue)
        {
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Elrarex\Arc2TatukGIS"))
                    return regKey.GetValue(sName).ToString();
            }
            catch
            {
                registrySet(sName, sDefaultValue);
                return sDefaultValue;
            }
        }

        /// <summary>
        /// Opens the key for writing without creating it. If registryGet has never run, OpenSubKey
        /// returns null, the write throws, and the failure is ignored.
        /// </summary>
        public static void registrySet(string sName, string sValue)
        {
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Elrarex\Arc2TatukGIS", true))
                    regKey.SetValue(sName, sValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns a copy of the given rectangle in the source pixel format. A rectangle reaching
        /// outside the bitmap makes Clone throw, and null is returned.
        /// </summary>
        public static Bitmap CropBitmap(Bitmap bitmap, int cropX, int cropY, int cropWidth, int cropHeight)
        {
            try
            {
                Rectangle rect = new Rectangle(cropX, cropY, cropWidth, cropHeight);
                return bitmap.Clone(rect, bitmap.PixelFormat);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Draws a marker symbol through its own drawing into the middle of a new white bitmap. The
        /// symbol arrives already enlarged by the quality factor, so the side is sSize times the
        /// quality, doubled to leave room for outlines; sCrop cuts the bitmap to the marker's own
        /// square, as fill patterns need. Returns null on any error.
        /// </summary>
        public static Bitmap getBitmapFromPoint(ISymbol sSymbol, double sSize, bool sCrop)
        {
            try
            {
                // Example: sSize 10 with a quality factor of 2 gives side 20, so the symbol is
                // drawn at (20, 20) on a 40x40 bitmap, and cropping keeps the 20x20 square that
                // starts at (10, 10). Math.Max keeps the side at least 1 pixel when sSize is zero
                // or very small.
                int side = Math.Max(1, (int)Math.Ceiling(sSize * System.Convert.ToInt32(f_glob.mQuality)));
                IPoint point = new PointClass();
                point.X = side;
                point.Y = side;
                Bitmap b = drawSymbol(sSymbol, point, side * 2, side * 2);
                // If cropping fails, CropBitmap returns null and that null is returned.
                if (sCrop) b = CropBitmap(b, side / 2, side / 2, side, side);
                return b;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getBitmapFromPoint " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// Draws a line symbol through its own drawing as a horizontal line across the middle of a
        /// new white bitmap of the given size. Returns null on any error.
        /// </summary>
        public static Bitmap getBitmapFromLine2(ISymbol sSymbol, int sWidth, int sHeight)
        {
            try
            {
                IPoint from = new PointClass();
                from.X = 0;
                // Integer halving places the line on row 7 for a height of 15.
                from.Y = sHeight / 2;
                IPoint to = new PointClass();
                to.X = sWidth;
                to.Y = sHeight / 2;
                IPolyline line = new PolylineClass();
                line.FromPoint = from;
                line.ToPoint = to;
                return drawSymbol(sSymbol, line, sWidth, sHeight);
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getBitmapFromLine2 " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// The device context is handed to the symbol whole: cut to an int, the pointer would be
        /// wrong on a 64-bit system.
        /// </summary>
        private static Bitmap drawSymbol(ISymbol sSymbol, IGeometry sGeometry, int sWidth, int sHeight)
        {
            // The bitmap starts out cleared to white, so any area the symbol does not paint stays
            // white in the output.
            Bitmap b = new Bitmap(sWidth, sHeight);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                // While the HDC is held, the Graphics object must not be used. ReleaseHdc has to
                // come after ResetDC and before the using block disposes g.
                IntPtr hdc = g.GetHdc();
                // SetupDC must precede Draw and ResetDC must follow it; the symbol draws only
                // between the two calls.
                sSymbol.SetupDC(hdc.ToInt64(), null);
                sSymbol.Draw(sGeometry);
                sSymbol.ResetDC();
                g.ReleaseHdc(hdc);
            }
            return b;
        }

        /// <summary>
        /// Saves in BMP format at the full path that FileInfo resolves, so a relative path is taken
        /// against the current directory. Success is logged and shown on the progress label; a
        /// failure is only logged, so the caller cannot tell whether the file was written.
        /// </summary>
        public static void saveBmp(Bitmap b, string sBmpPath)
        {
            try
            {
                FileInfo fi = new FileInfo(sBmpPath);
                b.Save(fi.FullName, System.Drawing.Imaging.ImageFormat.Bmp);
                insertLog(f_string_files.get(40) + " BMP : " + sBmpPath);
                updateProgress("BMP:" + fi.Name);
            }
            catch (Exception err)
            {
                insertLogError("f_functions:saveBmp " + sBmpPath + " " + err.Message);
            }
        }

        /// <summary>
        /// Builds a where clause matching one unique-value class over up to three fields; an empty
        /// field name means that field is not used. The field types come from the shared feature
        /// layer's display feature class. A name that FindField cannot resolve gives index -1,
        /// get_Field then throws, and the method returns "".
        /// </summary>
        public static string getWhere(string sUniqueField0, string sUniqueField1, string sUniqueField2, string sUniqueValue0, string sUniqueValue1, string sUniqueValue2)
        {
            try
            {
                int idxF0 = 0;
                int idxF1 = 0;
                int idxF2 = 0;
                if (sUniqueField0 != "") idxF0 = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.FindField(sUniqueField0);
                if (sUniqueField1 != "") idxF1 = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.FindField(sUniqueField1);
                if (sUniqueField2 != "") idxF2 = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.FindField(sUniqueField2);

                // These defaults matter only for unused fields, because each is overwritten
                // whenever its field name is non-empty.
                esriFieldType field0Type = esriFieldType.esriFieldTypeSmallInteger;
                esriFieldType field1Type = esriFieldType.esriFieldTypeSmallInteger;
                esriFieldType field2Type = esriFieldType.esriFieldTypeSmallInteger;
                if (sUniqueField0 != "") field0Type = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.get_Field(idxF0).Type;
                if (sUniqueField1 != "") field1Type = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.get_Field(idxF1).Type;
                if (sUniqueField2 != "") field2Type = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.get_Field(idxF2).Type;

                string val = "";
                // The clause uses at most the first 10 characters of each name, while the type
                // lookup above used the full name.
                if (sUniqueField0.Length > 10) sUniqueField0 = sUniqueField0.Substring(0, 10);
                if (sUniqueField1.Length > 10) sUniqueField1 = sUniqueField1.Substring(0, 10);
                if (sUniqueField2.Length > 10) sUniqueField2 = sUniqueField2.Substring(0, 10);
                if (sUniqueField0 != "")
                {
                    // The "<Null>" value becomes an IS NULL test. The second and third terms are
                    // joined with " And " for null values and " and " otherwise; both are the same
                    // SQL keyword.
                    if (sUniqueValue0 == "<Null>")
                    {
                        val = sUniqueField0 + " IS NULL";
                    }
                    else
                    {
                        // String and date values are quoted, and embedded apostrophes are doubled.
                        // For example, NAME with the value O'Hara gives NAME = 'O''Hara'. Other
                        // types are inserted unquoted, as in CODE = 5.
                        if (field0Type == esriFieldType.esriFieldTypeString || field0Type == esriFieldType.esriFieldTypeDate)
                            val = sUniqueField0 + " = '" + sUniqueValue0.ToString().Replace("'", "''") + "'";
                        else
                            val = sUniqueField0 + " = " + sUniqueValue0.ToString();
                    }
                }
                if (sUniqueField1 != "")
                {
                    if (sUniqueValue1 == "<Null>")
                    {
                        val += " And " + sUniqueField1 + " IS NULL" ;
                    }
                    else
                    {
                        if (field1Type == esriFieldType.esriFieldTypeString || field1Type == esriFieldType.esriFieldTypeDate)
                            val += " and " + sUniqueField1 + " = '" + sUniqueValue1.ToString().Replace("'", "''") + "'";
                        else
                            val += " and " + sUniqueField1 + " = " + sUniqueValue1.ToString();
                    }
                }
                if (sUniqueField2 != "")
                {
                    if (sUniqueValue2 == "<Null>")
                    {
                        val += " And " + sUniqueField2 + " IS NULL";
                    }
                    else
                    {
                        if (field2Type == esriFieldType.esriFieldTypeString || field2Type == esriFieldType.esriFieldTypeDate)
                            val += " and " + sUniqueField2 + " = '" + sUniqueValue2.ToString().Replace("'", "''") + "'";
                        else
                            val += " and " + sUniqueField2 + " = " + sUniqueValue2.ToString();
                    }
                }

                return val;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getWhere " + f_glob.mLayerName + " " + sUniqueField0 + " " + sUniqueValue0 + " " + err.Message);
                return "";
            }
        }

        /// <summary>
        /// Same clause as getWhere, except that "&lt;Null&gt;" becomes an equality with an empty
        /// value instead of IS NULL. This form suits targets that store no nulls.
        /// </summary>
        public static string getWhereNoNull(string sUniqueField0, string sUniqueField1, string sUniqueField2, string sUniqueValue0, string sUniqueValue1, string sUniqueValue2)
        {
            try
            {
                int idxF0 = 0;
                int idxF1 = 0;
                int idxF2 = 0;
                if (sUniqueField0 != "") idxF0 = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.FindField(sUniqueField0);
                if (sUniqueField1 != "") idxF1 = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.FindField(sUniqueField1);
                if (sUniqueField2 != "") idxF2 = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.FindField(sUniqueField2);
                // Here names are truncated after FindField but before get_Field. get_Field uses
                // the index already found, so the field types still come from the full names.
                if (sUniqueField0.Length > 10) sUniqueField0 = sUniqueField0.Substring(0, 10);
                if (sUniqueField1.Length > 10) sUniqueField1 = sUniqueField1.Substring(0, 10);
                if (sUniqueField2.Length > 10) sUniqueField2 = sUniqueField2.Substring(0, 10);

                esriFieldType field0Type = esriFieldType.esriFieldTypeSmallInteger;
                esriFieldType field1Type = esriFieldType.esriFieldTypeSmallInteger;
                esriFieldType field2Type = esriFieldType.esriFieldTypeSmallInteger;
                if (sUniqueField0 != "") field0Type = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.get_Field(idxF0).Type;
                if (sUniqueField1 != "") field1Type = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.get_Field(idxF1).Type;
                if (sUniqueField2 != "") field2Type = f_glob.mGeoFeatureLayer.DisplayFeatureClass.Fields.get_Field(idxF2).Type;

                string val = "";
                if (sUniqueField0 != "")
                {
                    if (sUniqueValue0 == "<Null>")
                    {
                        // A null string or date turns into NAME = '', and a null number turns into
                        // NAME = 0. For example, a "<Null>" value for a numeric field POP yields
                        // POP = 0.
                        if (field0Type == esriFieldType.esriFieldTypeString || field0Type == esriFieldType.esriFieldTypeDate)
                            val = sUniqueField0 + " = ''";
                        else
                            val = sUniqueField0 + " = 0";
                    }
                    else
                    {
                        if (field0Type == esriFieldType.esriFieldTypeString || field0Type == esriFieldType.esriFieldTypeDate)
                            val = sUniqueField0 + " = '" + sUniqueValue0.ToString().Replace("'", "''") + "'";
                        else
                            val = sUniqueField0 + " = " + sUniqueValue0.ToString();
                    }
                }
                if (sUniqueField1 != "")
                {
                    if (sUniqueValue1 == "<Null>")
                    {
                        if (field1Type == esriFieldType.esriFieldTypeString || field1Type == esriFieldType.esriFieldTypeDate)
                            val += " And " + sUniqueField1 + " = ''";
                        else
                            val += " And " + sUniqueField1 + " = 0";
                    }
                    else
                    {
                        if (field1Type == esriFieldType.esriFieldTypeString || field1Type == esriFieldType.esriFieldTypeDate)
                            val += " and " + sUniqueField1 + " = '" + sUniqueValue1.ToString().Replace("'", "''") + "'";
                        else
                            val += " and " + sUniqueField1 + " = " + sUniqueValue1.ToString();
                    }
                }
                if (sUniqueField2 != "")
                {
                    if (sUniqueValue2 == "<Null>")
                    {
                        if (field2Type == esriFieldType.esriFieldTypeString || field2Type == esriFieldType.esriFieldTypeDate)
                            val += " And " + sUniqueField2 + " = ''";
                        else
                            val += " And " + sUniqueField2 + " = 0";
                    }
                    else
                    {
                        if (field2Type == esriFieldType.esriFieldTypeString || field2Type == esriFieldType.esriFieldTypeDate)
                            val += " and " + sUniqueField2 + " = '" + sUniqueValue2.ToString().Replace("'", "''") + "'";
                        else
                            val += " and " + sUniqueField2 + " = " + sUniqueValue2.ToString();
                    }
                }

                return val;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getWhereNoNull " + f_glob.mLayerName + " " + sUniqueField0 + " " + sUniqueValue0 + " " + sUniqueField1 + " " + sUniqueValue1 + " " + sUniqueField2 + " " + sUniqueValue2 + " " + err.Message);
                return "";
            }
        }

        /// <summary>
        /// Appends one line to export.log in the user's local application data folder. Each line
        /// starts with DateTime.Now in the current culture's format. Any failure, including a
        /// failed translation, is swallowed so that logging never stops an export.
        /// </summary>
        public static void insertLog(string sLine)
        {
            try
            {
                // Each English keyword is replaced by its translated text wherever it appears. The
                // match is a case-sensitive substring match, so it also applies inside layer names
                // or messages that contain these words.
                sLine = sLine.Replace("Error", f_string_files.get(20));
                sLine = sLine.Replace("Created", f_string_files.get(21));
                sLine = sLine.Replace("Finished", f_string_files.get(22));
                sLine = sLine.Replace("Wrong Case", f_string_files.get(23));
                sLine = sLine.Replace("Started", f_string_files.get(24));

                using (StreamWriter sw = new StreamWriter((Application.LocalUserAppDataPath) + "\\export.log", true))
                {
                    sw.WriteLine(DateTime.Now + " " + sLine);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The added "Error " prefix is itself translated by insertLog. The counter rises after
        /// logging, even when the log write failed silently.
        /// </summary>
        public static void insertLogError(string sLine)
        {
            try
            {
                sLine = "Error " + sLine;
                insertLog(sLine);
                f_glob.mErrorsCounter++;
            }
            catch
            {
            }
        }

        /// <summary>
        /// DoEvents lets the label repaint during long synchronous loops, but it also runs any
        /// other queued UI messages at that point.
        /// </summary>
        public static void updateProgress(string sLine)
        {
            try
            {
                f_glob.mLblProgress.Text = sLine;
                Application.DoEvents();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Formats a DateTime with zero-padded parts and a 24-hour clock. "date" gives
        /// year/month/day, "time" gives hh:mm:ss, "datetime" gives day/month/year hh:mm:ss, and
        /// "filename" gives yyyyMMdd_HHmmss without separators. For example, month 3 and day 7
        /// become "03" and "07". Any other sOpt returns "".
        /// </summary>
        public static string convertDateTimeToString(DateTime dt, string sOpt)
        {
            try
            {
                string year = dt.Year.ToString();
                string month = dt.Month.ToString();
                if (month.Length == 1) month = "0" + month;
                string day = dt.Day.ToString();
                if (day.Length == 1) day = "0" + day;
                string hour = dt.Hour.ToString();
                if (hour.Length == 1) hour = "0" + hour;
                string minute = dt.Minute.ToString();
                if (minute.Length == 1) minute = "0" + minute;
                string second = dt.Second.ToString();
                if (second.Length == 1) second = "0" + second;

                if (sOpt == "date") return year + "/" + month + "/" + day;
                else if (sOpt == "time") return hour + ":" + minute + ":" + second;
                else if (sOpt == "datetime") return day + "/" + month + "/" + year + " " + hour + ":" + minute + ":" + second;
                else if (sOpt == "filename") return (year + month + day + "_" + hour + minute + second);
                else return "";
            }
            catch (Exception err)
            {
                insertLogError("f_functions.convertDateTimeToString " + err.Message);
                return "";
            }
        }

        /// <summary>
        /// Reduces a geometry to one representative point: the centroid or label point for a
        /// polygon, an endpoint or the endpoints' midpoint for a polyline, the point itself for a
        /// point, and the first vertex for a multipoint. A non-negative sDigits rounds X and Y to
        /// that many decimals; a negative value skips rounding.
        /// </summary>
        public static IPoint getPointFromGeometry(IGeometry sGeometry, string sType, int sDigits)
        {
            try
            {
                if (sGeometry == null) return null;
                IPoint point = null;

                if (sGeometry is IPolygon) point = getPointFromPolygon((IPolygon)sGeometry, sType);
                if (sGeometry is IPolyline) point = getPointFromPolyline((IPolyline)sGeometry, sType);
                // For a point input, no copy is made, so the rounding below changes the caller's
                // geometry itself.
                if (sGeometry is IPoint) point = (IPoint)sGeometry;
                if (sGeometry is IMultipoint) point = ((IPointCollection)sGeometry).get_Point(0);

                // Any other geometry type leaves point null, and IsEmpty then throws, which is
                // logged and returns null. An unrecognized sType makes the helpers return a new
                // empty point, which this check also turns into null.
                if (point.IsEmpty) return null;
                if (sDigits >= 0)
                {
                    point.X = Math.Round(point.X, sDigits);
                    point.Y = Math.Round(point.Y, sDigits);
                }
                return point;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:getPointFromGeometry " + err.Message);
                return null;
            }
        }

        /// <summary>
        /// The type is matched by a case-insensitive prefix: "cen..." gives the centroid and
        /// "lab..." gives the label point. An empty sType means centroid.
        /// </summary>
        private static IPoint getPointFromPolygon(IPolygon sPolygon, string sType)
        {
            try
            {
                if (sPolygon == null) return null;
                if (sType == "") sType = "cen";
                IArea area = (IArea)sPolygon;
                IPoint point = new PointClass();

                if (sType.ToLower().StartsWith("cen"))
                    point = area.Centroid;
                else if (sType.ToLower().StartsWith("lab"))
                    point = area.LabelPoint;
                else
                    insertLogError("f_functions:getPointFromPolygon case else");
                return point;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The type is matched by a case-insensitive prefix: "fro..." gives FromPoint, "to..."
        /// gives ToPoint and "avg..." gives the midpoint of the two endpoints. An empty sType means
        /// "avg".
        /// </summary>
        private static IPoint getPointFromPolyline(IPolyline sPolyline, string sType)
        {
            try
            {
                if (sPolyline == null) return null;
                if (sType == "") sType = "avg";
                IPoint point = new PointClass();

                if (sType.ToLower().StartsWith("fro"))
                    point = sPolyline.FromPoint;
                else if (sType.ToLower().StartsWith("to"))
                    point = sPolyline.ToPoint;
                else if (sType.ToLower().StartsWith("avg"))
                {
                    // The result is the midpoint of the endpoints, not a point along the line. For
                    // example, X values of 10 and 30 give 5 + 15 = 20.
                    point.X = sPolyline.FromPoint.X / 2 + sPolyline.ToPoint.X / 2;
                    point.Y = sPolyline.FromPoint.Y / 2 + sPolyline.ToPoint.Y / 2;
                }
                else
                    insertLogError("f_functions:getPointFromPolyline case else");
                return point;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Unions the selected features of every valid polygon feature layer, searched recursively,
        /// into one polygon and then shrinks it by 0.1 map units. Returns null when nothing is
        /// selected or when any step throws.
        /// </summary>
        public static IPolygon getPolygonFromSelected()
        {
            try
            {
                ITopologicalOperator Union = new PolygonClass();
                int selectionCount = 0;
                IArray LyArray = getLayersArrayFromMap("GeoFeatureLayer", esriGeometryType.esriGeometryPolygon, true, true);

                // Starting from an empty polygon lets the first selection be unioned in the same
                // way as the rest.
                IGeometry poly = (IGeometry)Union;
                for (int q = 0; q < LyArray.Count; q++)
                {
                    IGeoFeatureLayer geoFeatureLayer = (IGeoFeatureLayer)LyArray.get_Element(q);
                    IFeatureSelection selection = (IFeatureSelection)geoFeatureLayer;
                    ISelectionSet selectionSet = selection.SelectionSet;
                    if (selectionSet.Count > 0)
                    {
                        ICursor cursor; selectionSet.Search(null, false, out cursor);
                        IFeatureCursor featureCursor = (IFeatureCursor)cursor;
                        // If a layer's selection yields a null geometry, Union throws and the
                        // whole method returns null.
                        poly = ((ITopologicalOperator)poly).Union(f_functions.getGeometryFromFeatureCursor(featureCursor));
                        selectionCount++;
                    }
                }

                if (selectionCount > 0)
                {
                    try
                    {
                        // A failed inward buffer is ignored, and the union is then returned at its
                        // full size.
                        poly = ((ITopologicalOperator)poly).Buffer(-0.1);
                    }
                    catch
                    {
                    }
                    return (IPolygon)poly;
                }
                else return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Unions the shapes of all remaining features on the cursor and leaves the cursor used up.
        /// ShapeCopy keeps the stored shapes from being altered by the union. A cursor with no
        /// features returns null.
        /// </summary>
        public static IGeometry getGeometryFromFeatureCursor(IFeatureCursor sFeatureCursor)
        {
            try
            {
                if (sFeatureCursor == null) return null;
                IFeature feature = sFeatureCursor.NextFeature();
                if (feature == null) return null;
                IGeometry poly = feature.ShapeCopy;
                feature = sFeatureCursor.NextFeature();
                while (feature != null)
                {
                    ITopologicalOperator topologicalOperator = (ITopologicalOperator)poly;
                    poly = topologicalOperator.Union(feature.ShapeCopy);
                    feature = sFeatureCursor.NextFeature();
                }
                return poly;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Applies the label replacements first and the scale replacements second to the INI text,
        /// then writes the result. If a step fails, that step is skipped and the text written keeps
        /// whatever replacements had already been made.
        /// </summary>
        public static void streamWriterWrite(StreamWriter sStreamWriter, string sINI)
        {
            try
            {
                manipLabelsINI(ref sINI);
                manipScaleINI(ref sINI);

                sStreamWriter.Write(sINI);
            }
            catch (Exception err)
            {
                insertLogError("f_functions:StreamWrite " + err.Message);
            }
        }

        /// <summary>
        /// Fills the label keys of an INI template from the first annotation class of the shared
        /// feature layer. Each Replace acts only where the template contains exactly the default
        /// text shown. If anything throws, for example when there is no annotation class, sIni
        /// keeps whatever replacements had been made before the failure.
        /// </summary>
        private static void manipLabelsINI(ref string sIni)
        {
            try
            {
                if (f_glob.mGeoFeatureLayer == null) return;
                IAnnotateLayerPropertiesCollection annotateLyrProperties = f_glob.mGeoFeatureLayer.AnnotationProperties;
                IAnnotateLayerProperties annotateLyrProperty = null;
                IElementCollection labelCollection = new ElementCollectionClass();
                IElementCollection referenceMarkCollection = new ElementCollectionClass();
                annotateLyrProperties.QueryItem(0, out annotateLyrProperty, out labelCollection, out referenceMarkCollection);
                esriLabelWhichFeatures labelWhichFeature = annotateLyrProperty.LabelWhichFeatures;
                ILabelEngineLayerProperties labelEngineLayerProperties = (ILabelEngineLayerProperties)annotateLyrProperty;
                string expression = labelEngineLayerProperties.Expression;
                string exp = expression.Trim();
                string f = "";
                // Only an expression that is a single bracketed field sets the field name; for
                // example, "[NAME]" gives "NAME". Any other expression leaves the name empty.
                if (exp.StartsWith("[") && exp.EndsWith("]"))
                    f = exp.Substring(1, exp.Length - 2);
                ITextSymbol textSymbol = labelEngineLayerProperties.Symbol;
                stdole.IFontDisp font = textSymbol.Font;
                // Style flags are appended in a fixed order; for example, a bold italic font gives
                // "Normal:BOLD:ITALIC".
                string ss = "Normal";
                if (font.Bold) ss += ":BOLD";
                if (font.Italic) ss += ":ITALIC";
                if (font.Strikethrough) ss += ":STRIKEOUT";
                if (font.Underline) ss += ":UNDERLINE";
                string visible = "NO";
                if (f_glob.mGeoFeatureLayer.DisplayAnnotation) visible = "YES";
                // The font size is a decimal, so Math.Round rounds halves to even: 8.5 gives "8"
                // and 9.5 gives "10".
                string fSize = System.Convert.ToString(Math.Round(textSymbol.Font.Size, 0));

                sIni = sIni.Replace("Label.Alignment=SINGLE", "Label.Alignment=FOLLOW");
                sIni = sIni.Replace("Label.Bitmap=", "Label.Bitmap=");
                sIni = sIni.Replace("Label.Allocator=YES", "Label.Allocator=NO");
                sIni = sIni.Replace("Label.Color=YELLOW", "Label.Color=" + convertToRGB(textSymbol.Color.RGB));
                sIni = sIni.Replace("Label.Duplicates=YES", "Label.Duplicates=YES");
                sIni = sIni.Replace("Label.Field=", "Label.Field=" + f);
                sIni = sIni.Replace("Label.Font.Color=$10101", "Label.Font.Color=" + convertToRGB(textSymbol.Color.RGB));
                sIni = sIni.Replace("Label.Font.Name=Arial", "Label.Font.Name=" + textSymbol.Font.Name);
                sIni = sIni.Replace("Label.Font.Size=8", "Label.Font.Size=" + fSize);
                sIni = sIni.Replace("Label.Font.Style=NORMAL", "Label.Font.Style=" + ss);
                sIni = sIni.Replace("Label.Height=1500", "Label.Height=1500");
                sIni = sIni.Replace("Label.OutlineBitmap=", "Label.OutlineBitmap=");
                sIni = sIni.Replace("Label.OutlineColor=$10101", "Label.OutlineColor=$10101");
                sIni = sIni.Replace("Label.OutlinePattern=SOLID", "Label.OutlinePattern=SOLID");
                sIni = sIni.Replace("Label.OutlineStyle=CLEAR", "Label.OutlineStyle=CLEAR");
                sIni = sIni.Replace("Label.OutlineWidth=1", "Label.OutlineWidth=1");
                sIni = sIni.Replace("Label.Pattern=TRANSPARENT", "Label.Pattern=TRANSPARENT");
                sIni = sIni.Replace("Label.Position=UPRIGHT", "Label.Position=MIDDLECENTER");
                sIni = sIni.Replace("Label.Rotate=0", "Label.Rotate=0");
                sIni = sIni.Replace("Label.ShowLegend=NO", "Label.ShowLegend=NO");
                sIni = sIni.Replace("Label.Label.SmartSize=0", "Label.SmartSize=0");
                sIni = sIni.Replace("Label.SmartSizeField=", "Label.SmartSizeField=");
                sIni = sIni.Replace("Label.Value=", "Label.Value=");
                sIni = sIni.Replace("Label.Visible=YES", "Label.Visible=" + visible);
                sIni = sIni.Replace("Label.Width=1500", "Label.Width=1500");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Converts the layer's scale range into reciprocal values written in invariant culture.
        /// For example, a MaximumScale of 1000 becomes "MaxScale=0.001". A zero scale leaves the
        /// template's default in place, which also avoids dividing by zero.
        /// </summary>
        private static void manipScaleINI(ref string sIni)
        {
            try
            {
                if (f_glob.mGeoFeatureLayer == null) return;
                double dMax = f_glob.mGeoFeatureLayer.MaximumScale;
                double dMin = f_glob.mGeoFeatureLayer.MinimumScale;
                if (dMax != 0) sIni = sIni.Replace("MaxScale=1.7E308", "MaxScale=" + (1 / dMax).ToString(CultureInfo.InvariantCulture));
                if (dMin != 0) sIni = sIni.Replace("MinScale=0", "MinScale=" + (1 / dMin).ToString(CultureInfo.InvariantCulture));
            }
            catch
            {
            }
        }

        /// <summary>
        /// The string is parsed outside any try block, so non-numeric text throws to the caller.
        /// </summary>
        public static string convertToRGB(string sVal)
        {
            return convertToRGB(System.Convert.ToInt32(sVal));
        }

        /// <summary>
        /// Splits a packed color value into "R:G:B", with red in the lowest byte. For example, 255
        /// gives "255:0:0" and 65280 gives "0:255:0". If the split fails, the number itself is
        /// returned as text.
        /// </summary>
        public static string convertToRGB(int sVal)
        {
            try
            {
                IRgbColor rgb = new RgbColorClass();
                rgb.RGB = sVal;
                return rgb.Red.ToString() + ":" + rgb.Green.ToString() + ":" + rgb.Blue.ToString();
            }
            catch
            {
                return sVal.ToString();
            }
        }

        /// <summary>
        /// Briefly highlights a geometry in the focus map's view. Because the symbol uses a NOT-XOR
        /// pen, the second draw restores the pixels the first one changed. The 200 ms pause blocks
        /// the UI thread, and StartDrawing and FinishDrawing must bracket both draws.
        /// </summary>
        public static void flashPolygon(IGeometry sGeometry)
        {
            try
            {
                if (sGeometry == null) return;
                IActiveView activeView = (IActiveView)f_glob.mDoc.FocusMap;
                IScreenDisplay screenDisplay = activeView.ScreenDisplay;
                screenDisplay.StartDrawing(screenDisplay.hDC, (short)esriScreenCache.esriNoScreenCache);
                screenDisplay.SetSymbol(getSymbolPolygonSimple());
                screenDisplay.DrawPolygon(sGeometry);
                System.Threading.Thread.Sleep(200);
                screenDisplay.DrawPolygon(sGeometry);
                screenDisplay.FinishDrawing();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a red fill symbol whose raster operation inverts what lies beneath it. Drawing it
        /// twice in the same place therefore cancels out.
        /// </summary>
        public static ISymbol getSymbolPolygonSimple()
        {
            try
            {
                RgbColor redColor = new RgbColorClass();
                redColor.Red = 255;
                redColor.Green = 0;
                redColor.Blue = 0;
                ISimpleFillSymbol simpleFillSymbol = new SimpleFillSymbolClass();
                simpleFillSymbol.Color = redColor;
                ISymbol symbol = (ISymbol)simpleFillSymbol;
                symbol.ROP2 = esriRasterOpCode.esriROPNotXOrPen;
                return symbol;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Adds one unit in the last decimal place that sMax needs: 12.34 needs 2 places and gives
        /// 12.35, and 7 gives 8. Math.Round accepts at most 15 digits, so a value that still
        /// differs at 15 places throws at i = 16, and sMax is returned unchanged.
        /// </summary>
        public static double getMaxPlus1(double sMax)
        {
            try
            {
                int i = 0;
                while (true)
                {
                    if (sMax == Math.Round(sMax, i)) break;
                    if (i == 20) break;
                    i++;
                }
                double max1 = sMax + 1 / Math.Pow(10, i);
                // Rounding again removes binary noise from the addition, so 12.34 + 0.01 comes out
                // as exactly 12.35.
                max1 = Math.Round(max1, i);
                return max1;
            }
            catch
            {
                return sMax;
            }
        }

        /// <summary>
        /// Returns the description for a code in a coded-value domain, or "" when the domain is not
        /// coded or the code is absent. Codes are compared as text, so a numeric 1 matches a stored
        /// "1".
        /// </summary>
        public static string get_domain_name_by_code(IDomain sDomain, object sCode)
        {
            try
            {
                if (sDomain is ICodedValueDomain)
                {
                    ICodedValueDomain vo = (ICodedValueDomain)sDomain;
                    for (int i = 0; i < vo.CodeCount; i++)
                    {
                        object val = vo.get_Value(i);
                        if (val.ToString() == sCode.ToString())
                        {
                            return vo.get_Name(i);
                        }
                    }
                }
                return "";
            }
            catch (Exception err)
            {
                insertLogError("f_functions:get_domain_name_by_code " + sDomain.Name + " " + sCode.ToString() + " " + err.Message);
                return "";
            }
        }

        /// <summary>
        /// Reverse of get_domain_name_by_code, matching the description exactly and
        /// case-sensitively. An empty name returns null. An unknown name, a domain that is not
        /// coded, or an error returns the string "-1", not a number.
        /// </summary>
        public static object get_domain_code_by_name(IDomain sDomain, string sName)
        {
            try
            {
                if (sDomain is ICodedValueDomain)
                {
                    if (sName == "") return null;
                    ICodedValueDomain vo = (ICodedValueDomain)sDomain;
                    for (int i = 0; i < vo.CodeCount; i++)
                    {
                        string n = vo.get_Name(i);
                        if (sName == n)
                        {
                            return vo.get_Value(i);
                        }
                    }
                }
                return "-1";
            }
            catch (Exception err)
            {
                insertLogError("f_functions:get_domain_code_by_name " + sDomain.Name + " " + sName + " " + err.Message);
                return "-1";
            }
        }

        /// <summary>
        /// Counts the distinct ARGB values in the bitmap with GetPixel. The List.Contains check is
        /// linear, so the cost grows with the pixel count times the number of distinct colors. On
        /// error, the count reached so far is returned.
        /// </summary>
        public static int get_colors_count(Bitmap sBitmap)
        {
            List<int> argbs = new List<int>();
            try
            {
                for (int i = 0; i < sBitmap.Size.Height; i++)
                {
                    for (int j = 0; j < sBitmap.Size.Width; j++)
                    {
                        int argb = sBitmap.GetPixel(j, i).ToArgb();
                        if (!argbs.Contains(argb))
                        {
                            argbs.Add(argb);
                        }
                    }
                }
                return argbs.Count;
            }
            catch (Exception err)
            {
                insertLogError("f_functions:get_colors_count " + err.StackTrace);
                return argbs.Count;
            }
        }
    }
}
