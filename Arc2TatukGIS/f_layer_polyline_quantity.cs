/*
 * Writes a line layer's `.shp.ini` file for a class-breaks renderer. First it writes the template
 * section with `Query=1=0`, which selects no features. It then writes one numbered section per
 * break, each with a range query on the renderer field, the break's label as its legend, and the
 * break's line symbol applied by `f_layer_polyline_simple.updateINI`. The static `mIniOrder`
 * numbers these sections and is reset on every call.
 */
using System;
using System.IO;
using System.Text;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;


namespace Arc2TatukGIS
{
    public class f_layer_polyline_quantity
    {
        /// <summary>
        /// This counter numbers the `[TatukGIS Layer n]` sections; it is static, so it is reset to
        /// 0 before the loop.
        /// </summary>
        static int mIniOrder = 0;

        public static void manipINI()
        {
            StreamWriter iniWriter = null;
            try
            {
                string sIni = f_string_files.getLineFile();
                string sFullPath = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + ".shp.ini";
                iniWriter = new StreamWriter(sFullPath, false, Encoding.Default);
                string sNew = sIni;

                //Query
                sNew = sNew.Replace("Query=", "Query=1=0");
                // The base section is written before any class sections, so the per-break sections
                // follow it in the file.
                iniWriter.Write(sNew);
                mIniOrder = 0;

                //IFeatureRenderer Common
                IFeatureRenderer pFeatureRenderer = f_glob.mGeoFeatureLayer.Renderer;
                // Throws for any other renderer type; the catch below closes the partly written
                // file and logs.
                IClassBreaksRenderer pClassBreaksRenderer = (IClassBreaksRenderer)pFeatureRenderer;
                string sField = pClassBreaksRenderer.Field;

                //set first query val - greater than all classes min
                double dblPrev = pClassBreaksRenderer.MinimumBreak;
                double dblCurr = -1;

                string sLabel = "";
                ISymbol pSymbol;
                string sQuery = "";
                // Each break covers the range from the previous lower bound up to its own break
                // value. The first lower bound is `MinimumBreak`, and each later one is
                // `getMaxPlus1` of the previous break.
                for (int i = 0; i < pClassBreaksRenderer.BreakCount; i++)
                {
                    dblCurr = pClassBreaksRenderer.get_Break(i);
                    sLabel = pClassBreaksRenderer.get_Label(i);
                    pSymbol = pClassBreaksRenderer.get_Symbol(i);
                    // `ToString` uses the current culture, so a value may print as `2,5`; the next
                    // line turns every comma into a dot, including any comma in the field name.
                    sQuery = sField + " >= " + dblPrev.ToString() + " and " + sField + " <= " + dblCurr.ToString();
                    sQuery = sQuery.Replace(",",".");

                    mIniOrder++;
                    // Each section is built from a fresh copy of the template, so no replacement
                    // carries over from the previous break.
                    sNew = sIni;
                    sNew = sNew.Replace("[TatukGIS Layer]", "[TatukGIS Layer " + mIniOrder.ToString() + "]");
                    sNew = sNew.Replace("Legend=Other", "Legend=" + sLabel);
                    sNew = sNew.Replace("Line.ShowLegend=NO", "Line.ShowLegend=YES");
                    sNew = sNew.Replace("Query=", "Query=" + sQuery);
                    // A break symbol that is not an `ILineSymbol` throws here; sections already
                    // written stay in the file, and the catch closes the writer.
                    f_layer_polyline_simple.updateINI((ILineSymbol)pSymbol,ref sNew);
                    f_functions.streamWriterWrite(iniWriter, sNew);
                    dblPrev = f_functions.getMaxPlus1(dblCurr);
                }
                iniWriter.Close();
                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(35) + " " + f_glob.mLayerName);

            }
            catch (System.Exception ex)
            {
                if (iniWriter != null) iniWriter.Close();
                f_functions.insertLogError("f_layer_point_unique:exportLayer2UniquePoint " + f_glob.mLayerName + " " + ex.Message);

            }
        }
    }
}
