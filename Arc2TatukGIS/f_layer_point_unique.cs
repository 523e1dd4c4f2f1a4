/*
 * Writes the layer's TatukGIS .shp.ini for a point layer drawn with a unique-value renderer. For
 * each renderer value, manipINI fills a copy of the point pattern with a query built from that
 * value's field values, its label, a marker size, an optional rotation field, and the name of a
 * bitmap drawn from a quality-scaled clone of its symbol. Sections are written in renderer order.
 * A value that throws is logged and skipped, and the remaining values are still processed.
 */
using System;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;
using System.IO;
using System.Text;
using System.Drawing;

namespace Arc2TatukGIS
{
    public class f_layer_point_unique
    {
        /// <summary>
        /// Count of sections written so far; reset at the start of each manipINI call and used to
        /// number section headers.
        /// </summary>
        static int mIniOrder = 0;

        public static void manipINI()
        {
            try
            {
                string lPattern = f_string_files.getPointFile();
                // The INI sits in the current folder and is overwritten rather than appended,
                // because the second StreamWriter argument is false.
                string fileIni = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + ".shp.ini";

                StreamWriter sw = new StreamWriter(fileIni, false, Encoding.Default);

                mIniOrder = 0;
                IFeatureRenderer lFeatureRenderer = f_glob.mGeoFeatureLayer.Renderer;
                IUniqueValueRenderer lUniqueRenderer = (IUniqueValueRenderer)lFeatureRenderer;

                string lField1 = "";
                string lField2 = "";
                string lField3 = "";
                int lFieldCount = lUniqueRenderer.FieldCount;

                if (lFieldCount > 0) lField1 = lUniqueRenderer.get_Field(0);
                if (lFieldCount > 1) lField2 = lUniqueRenderer.get_Field(1);
                if (lFieldCount > 2) lField3 = lUniqueRenderer.get_Field(2);

                string lFieldRotation = "";
                // The rotation field is read once here; if it stays empty, the rotation key is
                // left unfilled in every section.
                if (lUniqueRenderer is IRotationRenderer)
                {
                    IRotationRenderer lRotationRenderer = (IRotationRenderer)lUniqueRenderer;
                    lFieldRotation = lRotationRenderer.RotationField;
                }

                f_functions.insertLog(f_string_files.get(21) + " BMP");

                ISymbol lSymbolBackup = null;
                for (int i = 0; i < lUniqueRenderer.ValueCount; i++)
                {
                    try
                    {
                        string lInside = lPattern;
                        // The first section keeps the pattern's plain header and later ones are
                        // numbered from 1, so the third written value gets "[TatukGIS Layer 2]".
                        // mIniOrder rises only after a successful write, so a skipped value leaves
                        // no gap in the numbering.
                        if (mIniOrder > 0) lInside = lInside.Replace("[TatukGIS Layer]", "[TatukGIS Layer " + mIniOrder.ToString() + "]");

                        string lValue = lUniqueRenderer.get_Value(i);
                        string lValue1 = "";
                        string lValue2 = "";
                        string lValue3 = "";

                        // A multi-field value is split on commas, so "A, B" gives "A" and "B"; a
                        // value with fewer parts than fields throws, and the catch below skips it.
                        if (lFieldCount > 0) lValue1 = lValue.Split(',')[0].Trim();
                        if (lFieldCount > 1) lValue2 = lValue.Split(',')[1].Trim();
                        if (lFieldCount > 2) lValue3 = lValue.Split(',')[2].Trim();

                        string lWhere = f_functions.getWhere(lField1, lField2, lField3, lValue1, lValue2, lValue3);
                        lInside = lInside.Replace("Query=", "Query=" + lWhere);

                        // A null symbol falls back to the last non-null one seen. If the first
                        // symbol is null, lSymbolBackup stays null, the clone below throws, and
                        // the value is skipped.
                        ISymbol lSymbol = lUniqueRenderer.get_Symbol(lValue);
                        if (lSymbol != null) lSymbolBackup = lSymbol;

                        string lLabel = lUniqueRenderer.get_Label(lValue);
                        lInside = lInside.Replace("Legend=Other", "Legend=" + lLabel);

                        IClone lClone = (IClone)lSymbolBackup;
                        ISymbol lSymbolClone = (ISymbol)lClone.Clone();
                        double lMarkerSize = 1;

                        // Only the clone is enlarged, by the integer quality factor, while
                        // lMarkerSize keeps the original size. With size 8 and quality "5", the
                        // clone is drawn at 40, but 8 is passed to the bitmap call and Marker.Size
                        // is written as (int)(mMul_MarkerSize * 8). A symbol of neither marker
                        // type leaves lMarkerSize at 1.
                        if (lSymbolClone is IMultiLayerMarkerSymbol)
                        {
                            IMultiLayerMarkerSymbol lMultiOrg = (IMultiLayerMarkerSymbol)lSymbolBackup;
                            IMultiLayerMarkerSymbol lMultiClone = (IMultiLayerMarkerSymbol)lSymbolClone;

                            lMultiClone.Size = lMultiClone.Size * Convert.ToInt32(f_glob.mQuality);
                            lMarkerSize = lMultiOrg.Size;
                        }
                        else if (lSymbolClone is IMarkerSymbol)
                        {
                            IMarkerSymbol lMarkerOrg = (IMarkerSymbol)lSymbolBackup;
                            IMarkerSymbol lMarkerClone = (IMarkerSymbol)lSymbolClone;

                            lMarkerClone.Size = lMarkerClone.Size * Convert.ToInt32(f_glob.mQuality);
                            lMarkerSize = lMarkerOrg.Size;
                        }

                        lInside = lInside.Replace("Marker.ShowLegend=", "Marker.ShowLegend=YES");
                        lInside = lInside.Replace("Marker.Size=", "Marker.Size=" + (int)(f_glob.mMul_MarkerSize * lMarkerSize));
                        lInside = lInside.Replace("Marker.SmartSize=", "Marker.SmartSize=16");

                        // mCounterBmp is global and not reset here, so every saved bitmap gets a
                        // fresh numbered name across values and calls.
                        string lOutput = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + "." + f_glob.mCounterBmp.ToString() + ".bmp";

                        Bitmap lBitmap = f_functions.getBitmapFromPoint(lSymbolClone, (int)lMarkerSize, false);
                        f_functions.saveBmp(lBitmap, lOutput);
                        f_glob.mCounterBmp++;

                        FileInfo lFile = new FileInfo(lOutput);
                        // Only the bitmap's file name, without its folder, goes into the INI,
                        // followed by ?TRUE.
                        lInside = lInside.Replace("Marker.Symbol=", "Marker.Symbol=" + lFile.Name + "?TRUE");

                        if (lFieldRotation != "")
                        {
                            lInside = lInside.Replace("Marker.SymbolRotateEx.Field=", "Marker.SymbolRotateEx.Field=" + lFieldRotation);
                        }

                        f_functions.streamWriterWrite(sw, lInside);
                        f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(35) + " " + f_glob.mLayerName);
                        mIniOrder++;
                    }
                    catch (Exception ex)
                    {
                        f_functions.insertLogError("f_layer_point_unique:manipINI inside " + f_glob.mLayerName + " " + ex.Message);
                    }
                }
                sw.Close();

                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(21) + " " + f_glob.mLayerName);
            }
            catch (Exception ex)
            {
                f_functions.insertLogError("f_layer_point_unique:manipINI " + f_glob.mLayerName + " " + ex.Message);
            }
        }
    }
}
