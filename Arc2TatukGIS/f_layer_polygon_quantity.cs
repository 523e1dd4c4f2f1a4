/*
 * Writes the .shp.ini for a polygon layer drawn with a class-breaks renderer. It first writes a
 * base copy of the polygon pattern with Query=1=0, which matches no feature. It then writes one
 * numbered section per break, filling in a range query on the renderer field, the break label, a
 * shown legend and the symbol settings that f_layer_polygon_simple.updateINI writes into the
 * section text through its ref argument. On any exception the writer is closed and the error is
 * logged.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Display;
using System.IO;
using System.Text;

namespace Arc2TatukGIS
{
    public class f_layer_polygon_quantity
    {
        static int mIniOrder = 0;

        public static void manipINI()
        {
            StreamWriter sw = null;
            try
            {
                string lPattern = f_string_files.getPolygonFile();
                string fileIni = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + ".shp.ini";

                sw = new StreamWriter(fileIni, false, Encoding.Default);

                string lBase = lPattern;
                lBase = lBase.Replace("Query=", "Query=" + "1=0");
                sw.Write(lBase);

                mIniOrder = 0;
                IFeatureRenderer lFeatureRenderer = f_glob.mGeoFeatureLayer.Renderer;
                IClassBreaksRenderer lClassBreaksRenderer = (IClassBreaksRenderer)lFeatureRenderer;
                string lField = lClassBreaksRenderer.Field;
                double lMinimum = lClassBreaksRenderer.MinimumBreak;
                double lMaximum = -1;

                for (int i = 0; i < lClassBreaksRenderer.BreakCount; i++)
                {
                    lMaximum = lClassBreaksRenderer.get_Break(i);
                    string lLabel = lClassBreaksRenderer.get_Label(i);
                    ISymbol lSymbol = lClassBreaksRenderer.get_Symbol(i);
                    // Each break covers lMinimum up to its break value, both inclusive, and the
                    // next lower bound comes from getMaxPlus1 on this break. Commas become dots,
                    // so a culture that formats 0.5 as "0,5" still yields "AREA >= 0.5 and AREA <=
                    // 10.25".
                    string lWhere = lField + " >= " + lMinimum + " and " + lField + " <= " + lMaximum;
                    lWhere = lWhere.Replace(",", ".");

                    // Incremented before use, so the breaks become [TatukGIS Layer 1], [TatukGIS
                    // Layer 2] and so on, below the unnumbered base section.
                    mIniOrder++;

                    string lInside = lPattern;
                    lInside = lInside.Replace("[TatukGIS Layer]", "[TatukGIS Layer " + mIniOrder.ToString() + "]");

                    lInside = lInside.Replace("Legend=Other", "Legend=" + lLabel);
                    lInside = lInside.Replace("Area.ShowLegend=NO", "Area.ShowLegend=YES");
                    lInside = lInside.Replace("Query=", "Query=" + lWhere);

                    f_layer_polygon_simple.updateINI(lSymbol, ref lInside);
                    f_functions.streamWriterWrite(sw, lInside);

                    lMinimum = f_functions.getMaxPlus1(lMaximum);
                }
                sw.Close();
                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(35) + " " + f_glob.mLayerName);
            }
            catch (Exception ex)
            {
                if (sw != null) sw.Close();
                f_functions.insertLogError("f_layer_point_unique:exportLayer2UniquePoint " + f_glob.mLayerName + " " + ex.Message);
            }
        }
    }
}
