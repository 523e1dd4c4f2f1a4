/*
 * Fills the point INI template for a layer whose renderer draws every feature with one marker
 * symbol, and writes it to <layer>.shp.ini in the current folder. A clone of the symbol, enlarged
 * by the quality factor, is drawn to a bitmap saved beside the INI under the global bitmap
 * counter, while the INI's size keys use the original size. Any failure closes the writer and is
 * logged, not thrown.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.esriSystem;

namespace Arc2TatukGIS
{
    /// <summary>
    /// Writes the .shp.ini for a point layer drawn with a single symbol: one section and one
    /// bitmap, as f_layer_point_unique does for each value.
    /// </summary>
    public class f_layer_point_simple
    {
        public static void manipINI()
        {
            StreamWriter sw = null;
            try
            {
                // Each Replace below appends a value after a key, so the template must hold every
                // key with nothing after it.
                string lInside = f_string_files.getPointFile();
                string fileIni = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + ".shp.ini";
                // Passing false overwrites an existing INI, and Encoding.Default writes in the
                // system's ANSI code page.
                sw = new StreamWriter(fileIni, false, Encoding.Default);

                // A renderer that is not a simple one makes this cast throw, and the catch below
                // logs it.
                ISimpleRenderer lSimpleRenderer = (ISimpleRenderer)f_glob.mGeoFeatureLayer.Renderer;

                // The clone is enlarged by the quality factor for the bitmap, while the INI size
                // comes from the original.
                ISymbol lSymbolClone = (ISymbol)((IClone)lSimpleRenderer.Symbol).Clone();
                IMarkerSymbol lMarkerClone = (IMarkerSymbol)lSymbolClone;
                double lMarkerSize = lMarkerClone.Size;
                // Convert.ToInt32 turns the quality into a whole factor first. Example: a size of
                // 8 with a quality of 3 gives a clone of size 24, while lMarkerSize stays 8.
                lMarkerClone.Size = lMarkerSize * Convert.ToInt32(f_glob.mQuality);

                lInside = lInside.Replace("Legend=Other", "Legend=" + f_string_files.get(45));
                lInside = lInside.Replace("Marker.ShowLegend=", "Marker.ShowLegend=YES");
                // The INI size is the original size times mMul_MarkerSize, truncated: 8 times 1.5
                // gives 12.
                lInside = lInside.Replace("Marker.Size=", "Marker.Size=" + (int)(f_glob.mMul_MarkerSize * lMarkerSize));
                lInside = lInside.Replace("Marker.SmartSize=", "Marker.SmartSize=16");

                string lOutput = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + "." + f_glob.mCounterBmp.ToString() + ".bmp";
                // The bitmap is drawn from the enlarged clone, with the original size cut to a
                // whole number (8.7 gives 8).
                Bitmap lBitmap = f_functions.getBitmapFromPoint(lSymbolClone, (int)lMarkerSize, false);
                f_functions.saveBmp(lBitmap, lOutput);
                // The counter moves on only after the save succeeds, so the next bitmap takes the
                // next number and a failed save leaves it unchanged.
                f_glob.mCounterBmp++;
                // Only the file name goes into the INI, because the bitmap sits in the same folder
                // as the INI.
                lInside = lInside.Replace("Marker.Symbol=", "Marker.Symbol=" + new FileInfo(lOutput).Name + "?TRUE");

                // The rotation key is filled only when the renderer supports rotation and names a
                // field; otherwise it stays empty.
                if (lSimpleRenderer is IRotationRenderer && ((IRotationRenderer)lSimpleRenderer).RotationField != "")
                {
                    lInside = lInside.Replace("Marker.SymbolRotateEx.Field=", "Marker.SymbolRotateEx.Field=" + ((IRotationRenderer)lSimpleRenderer).RotationField);
                }

                f_functions.streamWriterWrite(sw, lInside);
                sw.Close();
                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(21) + " " + f_glob.mLayerName);
            }
            catch (Exception ex)
            {
                // Closing here releases the INI file after a failure; the error is logged and not
                // rethrown, so manipINI returns normally.
                if (sw != null) sw.Close();
                f_functions.insertLogError("f_layer_point_simple:manipINI " + f_glob.mLayerName + " " + ex.Message);
            }
        }
    }
}
