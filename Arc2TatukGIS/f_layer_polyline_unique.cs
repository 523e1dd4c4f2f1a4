/*
 * Builds <layer>.shp.ini for a line layer drawn by unique values. The file starts with the line
 * template under an always-true query, then holds one numbered copy of the template per renderer
 * value, each with the value's label, a where clause over up to three renderer fields, and the
 * line style filled by f_layer_polyline_simple.updateINI. Failures close the writer and are
 * logged, not thrown.
 */
using System;
using System.IO;
using System.Text;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace Arc2TatukGIS
{
    /// <summary>
    /// Writes one TatukGIS layer section per unique value of the current line layer's renderer
    /// into &lt;layer&gt;.shp.ini in the current folder, as f_layer_polygon_unique does for polygons.
    /// </summary>
    public class f_layer_polyline_unique
    {
        /// <summary>
        /// Static, so it keeps its value between calls; manipINI resets it before numbering.
        /// </summary>
        private static int mIniOrder = 0;

        public static void manipINI()
        {
            StreamWriter SWriter = null;
            try
            {
                string iniMaster = f_string_files.getLineFile();
                string iniPath = f_glob.mFolderCurrent + "\\" + f_glob.mLayerName + ".shp.ini";
                SWriter = new StreamWriter(iniPath, false, Encoding.Default);

                // The base section with an always-true query comes first.
                SWriter.Write(iniMaster.Replace("Query=", "Query=1=1"));

                // Resetting here makes each file's sections start at [TatukGIS Layer 1], whatever
                // an earlier layer left behind.
                mIniOrder = 0;

                IUniqueValueRenderer uniqueValueRenderer = (IUniqueValueRenderer)f_glob.mGeoFeatureLayer.Renderer;

                string[] unFields = { "", "", "" };
                int unFieldCount = uniqueValueRenderer.FieldCount;
                // Unused field slots stay empty, and fields past the third are ignored.
                for (int f = 0; f < unFieldCount && f < 3; f++) unFields[f] = uniqueValueRenderer.get_Field(f);

                ISymbol mySymbol = null;

                for (int i = 0; i < uniqueValueRenderer.ValueCount; i++)
                {
                    string unValue = uniqueValueRenderer.get_Value(i);
                    // A value of several fields is split at ", " after each such pair is turned
                    // into ";". Example: "Main, 10,5" becomes "Main;10,5", which gives "Main" and
                    // "10,5"; a comma left inside a part then becomes a dot, so the second field
                    // is compared with 10.5.
                    string[] unParts = unValue.Replace(", ", ";").Split(';');
                    string[] unValues = { "", "", "" };
                    for (int f = 0; f < unFieldCount && f < 3; f++) unValues[f] = unParts[f].Trim().Replace(",", ".");

                    ISymbol sy = uniqueValueRenderer.get_Symbol(unValue);
                    // A value without a symbol reuses the previous value's symbol, so mySymbol is
                    // null only until the first value that has one.
                    if (sy != null) mySymbol = sy;

                    // Empty field and value slots are passed along with the used ones.
                    string sWhere = f_functions.getWhereNoNull(unFields[0], unFields[1], unFields[2], unValues[0], unValues[1], unValues[2]);

                    mIniOrder++;
                    string sNew = iniMaster;
                    // Every section starts from the same template text, and only the header and
                    // the keys replaced here differ between sections.
                    sNew = sNew.Replace("[TatukGIS Layer]", "[TatukGIS Layer " + mIniOrder.ToString() + "]");
                    sNew = sNew.Replace("Legend=Other", "Legend=" + uniqueValueRenderer.get_Label(unValue));
                    sNew = sNew.Replace("Line.ShowLegend=NO", "Line.ShowLegend=YES");
                    sNew = sNew.Replace("Query=", "Query=" + sWhere);
                    // updateINI edits sNew in place through ref, filling the line keys from the
                    // symbol; a symbol that is not a line symbol makes this cast throw.
                    f_layer_polyline_simple.updateINI((ILineSymbol)mySymbol, ref sNew);
                    f_functions.streamWriterWrite(SWriter, sNew);
                }

                SWriter.Close();
                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(21) + " " + f_glob.mLayerName);
            }
            catch (Exception ex)
            {
                if (SWriter != null) SWriter.Close();
                f_functions.insertLogError("f_layer_polyline_unique:manipINI " + f_glob.mLayerName + " " + ex.Message);
            }
        }
    }
}
