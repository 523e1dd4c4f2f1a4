/*
 * Writes the TatukGIS INI file for a polygon layer drawn with a unique-value renderer of up to
 * three fields. A catch-all section with query 1=1 comes first. Each renderer value is then split
 * into per-field values, turned into a query, and written as a numbered section by saveINI. That
 * method fills the symbol keys through f_layer_polygon_simple.updateINI. An error inside saveINI
 * is logged and the loop continues; an error elsewhere ends the export.
 */
using System;
using System.Text;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using System.IO;
using ESRI.ArcGIS.Carto;

namespace Arc2TatukGIS
{
    public class f_layer_polygon_unique
    {
        private static int mIniOrder = 0;

        public static void manipINI()
        {
            StreamWriter SWriter = null;
            try
            {
                string iniMaster = f_string_files.getPolygonFile();

                string iniPath = f_glob.mFolderCurrent + "\\" + f_glob.mLayerName + ".shp.ini";
                SWriter = new StreamWriter(iniPath, false, System.Text.Encoding.Default);

                //add query for the list of existing values
                string iniMaster2 = iniMaster; 
                // This first section keeps the plain header and matches every feature; the value
                // sections written after it are numbered from 1.
                iniMaster2 = iniMaster2.Replace("Query=", "Query=1=1");
                SWriter.Write(iniMaster2);

                mIniOrder = 0;

                //gets fields of unique renderer
                IFeatureRenderer featureRenderer = f_glob.mGeoFeatureLayer.Renderer;
                IUniqueValueRenderer uniqueValueRenderer = (IUniqueValueRenderer)featureRenderer;
                
                string unField0 = "";
                string unField1 = "";
                string unField2 = "";
                string unValue0 = "";
                string unValue1 = "";
                string unValue2 = "";

                // Sets the delimiter on the layer's own renderer so that get_Value returns parts
                // joined by ", ", which are split below.
                uniqueValueRenderer.FieldDelimiter = ", ";

                int unFieldCount = uniqueValueRenderer.FieldCount;
                if (unFieldCount > 0) unField0 = uniqueValueRenderer.get_Field(0);
                if (unFieldCount > 1) unField1 = uniqueValueRenderer.get_Field(1);
                if (unFieldCount > 2) unField2 = uniqueValueRenderer.get_Field(2);

                ISymbol mySymbol = null;

                for (int i = 0; i < uniqueValueRenderer.ValueCount; i++)
                {
                    string unValue = uniqueValueRenderer.get_Value(i);
                    // For example "Road, 2" becomes "Road;2", giving "Road" and "2".
                    string unValueSplit = unValue.Replace(", ", ";");
                                        
                    unValue0 = "";
                    unValue1 = "";
                    unValue2 = "";

                    if (unFieldCount > 0) unValue0 = unValueSplit.Split(';')[0].Trim();
                    // A value with fewer parts than the field count throws
                    // IndexOutOfRangeException, which ends the whole export in the outer catch.
                    if (unFieldCount > 1) unValue1 = unValueSplit.Split(';')[1].Trim();
                    if (unFieldCount > 2) unValue2 = unValueSplit.Split(';')[2].Trim();

                    // Decimal commas become points; empty values stay empty.
                    unValue0 = unValue0.Replace(",", ".");
                    unValue1 = unValue1.Replace(",", ".");
                    unValue2 = unValue2.Replace(",", ".");

                    ISymbol sy = uniqueValueRenderer.get_Symbol(unValue);
                    // When a value has no symbol, the last non-null symbol is reused; before the
                    // first one is found it is null.
                    if (sy != null) mySymbol = sy;

                    string unLabel = uniqueValueRenderer.get_Label(unValue);

                    saveINI(mySymbol, unField0, unField1, unField2, unValue0, unValue1, unValue2, unLabel, iniMaster, SWriter);
                }

                SWriter.Close();
                
                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(21) +
                    " " + f_glob.mLayerName);
            }
            catch (Exception ex)
            {
                if (SWriter != null) SWriter.Close();
                f_functions.insertLogError("f_layer_polygon_unique:manipINI " + ex.Message);
            }
        }

        /// <summary>
        /// Builds one numbered section from the template and appends it to the open writer. The
        /// counter is incremented before use, so sections after the catch-all start at 1.
        /// </summary>
        private static void saveINI(ISymbol sSymbol, string sUnField0, string sUnField1, string sUnField2, string sUnValue0, string sUnValue1, string sUnValue2,
            string sLegend, string sIniTemplate, StreamWriter sStreamWriter)
        {
            try
            {
                // Query from up to three field/value pairs; empty fields are passed as empty
                // strings.
                string sWhere = f_functions.getWhereNoNull(sUnField0, sUnField1, sUnField2, sUnValue0, sUnValue1, sUnValue2);
                
                mIniOrder++;

                string iniSection = sIniTemplate;
                iniSection = iniSection.Replace("[TatukGIS Layer]", "[TatukGIS Layer " + mIniOrder.ToString() + "]");
                
                iniSection = iniSection.Replace("Legend=Other", "Legend=" + sLegend);
                // Value sections show in the legend, unlike the template default.
                iniSection = iniSection.Replace("Area.ShowLegend=NO", "Area.ShowLegend=YES");
                
                iniSection = iniSection.Replace("Query=", "Query=" + sWhere);
              
                // Fills the area symbol keys of the section in place.
                f_layer_polygon_simple.updateINI(sSymbol, ref  iniSection);

                f_functions.streamWriterWrite(sStreamWriter, iniSection);
            }
            catch (Exception ex)
            {
                // Logs and returns, so one failing value skips only its own section.
                f_functions.insertLogError("f_layer_polygon_unique:saveINIs " + f_glob.mLayerName + " " + sUnField0 + " " + sUnValue0 + " " + ex.Message);
            }
        }
    }
}
