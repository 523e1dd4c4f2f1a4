/*
 * Writes the TatukGIS INI file for a point layer drawn with a class-breaks renderer, taking the
 * layer, its name and the output folder from f_glob. For each break it clones the symbol, scales
 * the copy by mQuality, saves it as a numbered bitmap, and fills a copy of the point template with
 * the range query, label, bitmap name, rotation field and size. Each break becomes one section.
 * Errors are logged and stop the export, leaving a partial file.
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
    public class f_layer_point_quantity
    {
        /// <summary>
        /// Section counter; reset at the start of each export so the first section keeps the
        /// template header.
        /// </summary>
        private static int mIniOrder = 0;

        public static void manipINI()
        {

            StreamWriter SWriter = null;
            try
            {
                string iniMaster = f_string_files.getPointFile();
                string iniPath = f_glob.mFolderCurrent + "\\" + f_glob.mLayerName + ".shp.ini";
                // Overwrites any existing INI and writes in the system's default ANSI code page.
                SWriter = new StreamWriter(iniPath, false, System.Text.Encoding.Default);

                mIniOrder = 0;
                string rotationField = "";
                IFeatureRenderer featureRenderer = f_glob.mGeoFeatureLayer.Renderer;
                // A renderer that is not class-breaks throws InvalidCastException here, which the
                // catch below logs.
                IClassBreaksRenderer classBreaksRenderer = (IClassBreaksRenderer)featureRenderer;
                if (featureRenderer is IRotationRenderer)
                {
                    IRotationRenderer rotationRenderer = (IRotationRenderer)featureRenderer;
                    rotationField = rotationRenderer.RotationField;
                }
                string breaksField = classBreaksRenderer.Field;

                // The first range starts at MinimumBreak; each later range starts at getMaxPlus1
                // of the previous upper break.
                double breakMin =  classBreaksRenderer.MinimumBreak;
                double breakMax;
                
                for (int i = 0; i < classBreaksRenderer.BreakCount; i++)
                {
                    breakMax = classBreaksRenderer.get_Break(i);
                    string breakLabel = classBreaksRenderer.get_Label(i);
                    ISymbol ourSymbol = classBreaksRenderer.get_Symbol(i);
                    ESRI.ArcGIS.esriSystem.IClone iClone = (ESRI.ArcGIS.esriSystem.IClone)ourSymbol;
                    // The clone is scaled so the symbol in the layer's own renderer keeps its
                    // size.
                    ISymbol newSymbol = (ISymbol)iClone.Clone();
                    
                    // Stays 1 when the symbol is not a marker, so Marker.Size becomes
                    // mMul_MarkerSize.
                    double markerSize = 1;
                    if (ourSymbol is IMultiLayerMarkerSymbol)
                    {
                        IMultiLayerMarkerSymbol mMarkerSymbol = (IMultiLayerMarkerSymbol)ourSymbol;
                        IMultiLayerMarkerSymbol markerTS = (IMultiLayerMarkerSymbol)newSymbol;
                        markerTS.Size = markerTS.Size * Convert.ToInt32(f_glob.mQuality);
                        // markerSize keeps the unscaled size, which drives both the bitmap size
                        // argument and Marker.Size.
                        markerSize = mMarkerSymbol.Size;
                    }
                    else
                        if (ourSymbol is IMarkerSymbol)
                        {
                            IMarkerSymbol mMarkerSymbol = (IMarkerSymbol)ourSymbol;
                            IMarkerSymbol markerTS = (IMarkerSymbol)newSymbol;
                            markerTS.Size = markerTS.Size * Convert.ToInt32(f_glob.mQuality);
                            markerSize = mMarkerSymbol.Size;
                        }
                    f_glob.mCounterBmp++;

                    // The counter makes names unique, for example "roads.3.bmp" for the third
                    // bitmap.
                    string bitmapPath = f_glob.mFolderCurrent + "\\" + f_glob.mLayerName + "." + f_glob.mCounterBmp.ToString() + ".bmp";
                    System.Drawing.Bitmap bitmapNewMarker = f_functions.getBitmapFromPoint(newSymbol, (int)markerSize, false);
                    f_functions.saveBmp(bitmapNewMarker, bitmapPath); 

                    string iniText = iniMaster;

                    // With MinimumBreak 0 and first break 10 this gives "F >= 0 and F <= 10".
                    string breakQuery = breaksField + " >= " + breakMin + " and " + breaksField + " <= " + breakMax;
                    // Turns decimal commas from the current culture into points, so 2,5 becomes
                    // 2.5; commas anywhere in the field name change too.
                    breakQuery = breakQuery.Replace(",", ".");
                    iniText = iniText.Replace("Query=", "Query=" + breakQuery);

                    // The first section keeps "[TatukGIS Layer]" and later ones become "[TatukGIS
                    // Layer 1]", "[TatukGIS Layer 2]" and so on.
                    if(mIniOrder > 0) iniText = iniText.Replace("[TatukGIS Layer]", "[TatukGIS Layer " + mIniOrder.ToString() + "]");

                    iniText = iniText.Replace("Legend=Other", "Legend=" + breakLabel);

                    FileInfo fi = new FileInfo(bitmapPath); 
                    // Only the file name is written, so the bitmap is found next to the INI in the
                    // same folder.
                    iniText = iniText.Replace("Marker.Symbol=", "Marker.Symbol=" + fi.Name + "?TRUE");
                    // The rotation key is filled only when the renderer also implements
                    // IRotationRenderer.
                    if (rotationField != "")
                    {
                        iniText = iniText.Replace("Marker.SymbolRotateEx.Field=", "Marker.SymbolRotateEx.Field=" + rotationField);
                    }
                    iniText = iniText.Replace("Marker.Size=", "Marker.Size=" + (int)(f_glob.mMul_MarkerSize * markerSize));
                    iniText = iniText.Replace("Marker.ShowLegend=", "Marker.ShowLegend=YES");
                    iniText = iniText.Replace("Marker.SmartSize=", "Marker.SmartSize=16");
                    mIniOrder++;

                    f_functions.streamWriterWrite(SWriter, iniText);

                    breakMin =  f_functions.getMaxPlus1(breakMax);
                }

                SWriter.Close();
                f_functions.insertLog(f_string_files.get(21) + " INI " +
                    f_string_files.get(35) + " " + f_glob.mLayerName);
            }
            catch (Exception ex)
            {
                // Closes the writer on failure so the file handle is released; sections written so
                // far stay in the file.
                if (SWriter != null) SWriter.Close();
                f_functions.insertLogError("f_layer_point_quantity:manipINI " + f_glob.mLayerName + " " + ex.Message);
            }
        }
    }
}
