/*
 * Writes the TatukGIS `.shp.ini` style file for a polygon layer that uses a single-symbol
 * renderer. It starts from the polygon template text and turns the legend on. It then overwrites
 * the template's default key=value pairs with the outline, colour, pattern or pattern-fill details
 * of the layer's fill symbol. Marker and line pattern fills are drawn to BMP files placed beside
 * the ini file and named from the shared counter `f_glob.mCounterBmp`. `f_glob.mFolderCurrent`,
 * `mLayerName` and `mGeoFeatureLayer` must be set before `manipINI` runs, and every method logs
 * its errors instead of throwing them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Display;
using System.Drawing;

namespace Arc2TatukGIS
{
    public class f_layer_polygon_simple
    {
        public static void manipINI()
        {
            try
            {
                string sIni = f_string_files.getPolygonFile();
                // The target path is the layer name plus `.shp.ini` in the current folder, e.g.
                // folder `C:\out` and layer `Lakes` give `C:\out\Lakes.shp.ini`.
                string sFullPath = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + ".shp.ini";
                // Passing false overwrites any existing file rather than appending, and
                // `Encoding.Default` writes in the system's ANSI code page.
                StreamWriter iniWriter = new StreamWriter(sFullPath, false, Encoding.Default);
                string sNew = sIni;

                // `Replace` only acts when the template holds exactly this default text; if it
                // does not, the key keeps whatever the template has.
                sNew = sNew.Replace("Area.ShowLegend=NO", "Area.ShowLegend=YES");
                sNew = sNew.Replace("Legend=Other", "Legend=" + f_string_files.get(45));

                IFeatureRenderer pFeatureRenderer = f_glob.mGeoFeatureLayer.Renderer;
                // Any renderer that is not an `ISimpleRenderer` makes this cast throw, and the
                // catch below logs the layer instead of writing styled text.
                ISimpleRenderer pSimpleRenderer = (ISimpleRenderer)pFeatureRenderer;

                // `updateINI` edits `sNew` through the ref argument, so it must run before the
                // text is written out.
                updateINI(pSimpleRenderer.Symbol, ref sNew);
                f_functions.streamWriterWrite(iniWriter, sNew);
                iniWriter.Close();
                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(21) + " " + f_glob.mLayerName);
            }
            catch (System.Exception ex) { f_functions.insertLogError("f_layer_polygon_simple:manipINI " + ex.Message); }
        }

        /// <summary>
        /// Every change is a `Replace` of one exact template default, such as `Area.Color=WHITE`,
        /// so the method only works on text still holding those defaults; a symbol that is not an
        /// `IFillSymbol` leaves `sINI` untouched.
        /// </summary>
        public static void updateINI(ISymbol sSymbolOrig, ref string sINI)
        {
            try
            {
                if (!(sSymbolOrig is IFillSymbol)) {  return;}

                // The method reads from a copy of the symbol, so the renderer's own symbol is
                // never handed on to the helpers below.
                IClone pCloneOrig = (IClone)sSymbolOrig;
                ISymbol pSymbRef = (ISymbol)pCloneOrig.Clone();

                IFillSymbol pFillSymbol = (IFillSymbol)pSymbRef;
                // From a multilayer fill only layer 0 is exported, and the checks below run on
                // that layer alone.
                if (pFillSymbol is IMultiLayerFillSymbol) // get all and take first
                {
                    IMultiLayerFillSymbol pMultiLayerFillSymbol = (IMultiLayerFillSymbol)pFillSymbol;
                    pFillSymbol = pMultiLayerFillSymbol.get_Layer(0);
                }

                ILineSymbol pLineSymbol = pFillSymbol.Outline;
                string sColor = "";
                string sWidth = "";
                string sStyle = "";
                // The outline colour, width and style come back as strings through the three ref
                // arguments of the polyline helper.
                f_layer_polyline_simple.getLineSymbolPar(pLineSymbol, ref sColor, ref sWidth, ref sStyle);
                
                sINI = sINI.Replace("Area.OutlineColor=YELLOW", "Area.OutlineColor=" + f_functions.convertToRGB(sColor));
                sINI = sINI.Replace("Area.OutlineWidth=60", "Area.OutlineWidth=" + sWidth);
                sINI = sINI.Replace("Area.OutlineStyle=SOLID", "Area.OutlineStyle=" + sStyle);
                

                // These type checks are separate ifs, not else-ifs, so a symbol matching several
                // interfaces goes through each block.
                if (pFillSymbol is ISimpleFillSymbol)
                {
                    ISimpleFillSymbol pSimpleFillSymbol = (ISimpleFillSymbol)pFillSymbol;
                    IColor pColor = pSimpleFillSymbol.Color;

                    sINI = sINI.Replace("Area.Color=WHITE", "Area.Color=" + f_functions.convertToRGB(pColor.RGB));
                        
                    // The pattern stays `TRANSPARENT` when the colour's `Transparency` is 0; any
                    // positive value picks the pattern from the fill style, e.g. `esriSFSCross`
                    // gives `CROSS`.
                    string sTransparent = "TRANSPARENT";
                    if (pColor.Transparency > 0)
                    {
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSBackwardDiagonal) { sTransparent = "BDIAGONAL"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSCross) { sTransparent = "CROSS"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSDiagonalCross) { sTransparent = "DIAGCROSS"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSForwardDiagonal) { sTransparent = "FDIAGONAL"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSHollow) { sTransparent = "DASHDOTDOT"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSHorizontal) { sTransparent = "HORIZONTAL"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSNull) { sTransparent = "TRANSPARENT"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSSolid) { sTransparent = "SOLID"; }
                        if (pSimpleFillSymbol.Style == esriSimpleFillStyle.esriSFSVertical) { sTransparent = "VERTICAL"; }
                    }
                    sINI = sINI.Replace("Area.Pattern=TRANSPARENT", "Area.Pattern=" + sTransparent);
                }

                if (pFillSymbol is IMarkerFillSymbol)
                {
                    IMarkerFillSymbol pMarkerFillSymbol = (IMarkerFillSymbol)pFillSymbol;
                    // The same object is also read as `IFillProperties` to get the horizontal
                    // spacing between markers.
                    IFillProperties pFillProperties = (IFillProperties)pMarkerFillSymbol;
                    IMarkerSymbol pMarkerSymbol = pMarkerFillSymbol.MarkerSymbol;

                    sINI = sINI.Replace("Area.SmartSize=15", "Area.SmartSize=15");
                    // The key `Area.Symbol=` needs the `=` right after `Symbol`, so it does not
                    // match `Area.SymbolGap` or `Area.SymbolSize`. The value becomes the BMP file
                    // name plus `?TRUE`, or nothing if the bitmap failed.
                    sINI = sINI.Replace("Area.Symbol=", "Area.Symbol=" + createAndGetFillBmp(pMarkerSymbol));
                    // Example: `XSeparation` 30 gives `SymbolGap=120` and marker `Size` 6 gives
                    // `SymbolSize=120`; `InvariantCulture` keeps a dot as the decimal separator.
                    sINI = sINI.Replace("Area.SymbolGap=120", "Area.SymbolGap=" + (pFillProperties.XSeparation * 4).ToString(CultureInfo.InvariantCulture));
                    sINI = sINI.Replace("Area.SymbolSize=120", "Area.SymbolSize=" + (pMarkerSymbol.Size * 20).ToString(CultureInfo.InvariantCulture));
                }

                if (pFillSymbol is ILineFillSymbol)
                {
                    ILineFillSymbol pLineFillSymbol = (ILineFillSymbol)pFillSymbol;
                    double dblAngle = pLineFillSymbol.Angle;
                    ILineSymbol pSymbol = pLineFillSymbol.LineSymbol;
                    double dblSeparation = pLineFillSymbol.Separation;

                    sINI = sINI.Replace("Area.SmartSize=15", "Area.SmartSize=15");
                    sINI = sINI.Replace("Area.Symbol=", "Area.Symbol=" + createAndGetFillBmp(pSymbol));
                    // Example: `Separation` 10 gives `SymbolGap=20`, and a line `Width` of 1 gives
                    // `SymbolSize=400`.
                    sINI = sINI.Replace("Area.SymbolGap=120", "Area.SymbolGap=" + (dblSeparation * 2).ToString(CultureInfo.InvariantCulture));
                    sINI = sINI.Replace("Area.SymbolSize=120", "Area.SymbolSize=" + (pSymbol.Width * 400).ToString(CultureInfo.InvariantCulture));
                    // Converts degrees to radians; e.g. 90 becomes 1.5707963267949.
                    sINI = sINI.Replace("Area.SymbolRotate=0", "Area.SymbolRotate=" + (dblAngle * Math.PI / 180).ToString(CultureInfo.InvariantCulture));
                }

            }
            catch (System.Exception ex) { f_functions.insertLogError("f_layer_polygon_simple:updateINI " + ex.Message); }
        }

        /// <summary>
        /// Draws a marker to a bitmap, saves it as `&lt;layer&gt;.&lt;counter&gt;.bmp` in the
        /// current folder and returns the file name with `?TRUE` appended; on any failure it logs
        /// and returns an empty string.
        /// </summary>
        private static string createAndGetFillBmp(IMarkerSymbol sMarkerSymbol)
        {
            try
            {
                IClone pCloneOrig = (IClone)sMarkerSymbol;
                IMarkerSymbol pSymbRef = (IMarkerSymbol)pCloneOrig.Clone();
                // Only the clone is enlarged by `mQuality`, which is rounded to an integer first,
                // e.g. size 8 with quality 2 gives 16. The size passed on below is still the
                // original 8.
                pSymbRef.Size = pSymbRef.Size * System.Convert.ToInt32(f_glob.mQuality);
                
                double dblSize = sMarkerSymbol.Size;

                            
                // The counter goes up before the file name is built, so each call gets a new
                // number, and a call that later fails still uses one up.
                f_glob.mCounterBmp++;

                FileInfo fi =  new FileInfo(f_glob.mFolderCurrent + "\\" + f_glob.mLayerName + "." + f_glob.mCounterBmp.ToString() + ".bmp");
                Bitmap b = f_functions.getBitmapFromPoint((ISymbol)pSymbRef, dblSize, true);
                f_functions.saveBmp(b, fi.FullName);
                return fi.Name+"?TRUE";
            }
            catch (System.Exception ex) { f_functions.insertLogError("f_layer_polygon_simple:createAndGetFillBmp "+ex.Message); return "";}
        }

        /// <summary>
        /// This is the line-symbol version: it draws the clone into a fixed 50×50 bitmap and uses
        /// the same naming, return value and failure result as the marker version.
        /// </summary>
        private static string createAndGetFillBmp(ILineSymbol sLineSymbol)
        {
            try
            {
                IClone pCloneOrig = (IClone)sLineSymbol;
                ILineSymbol pSymbRef = (ILineSymbol)pCloneOrig.Clone();

                f_glob.mCounterBmp++;

                FileInfo fi = new FileInfo(f_glob.mFolderCurrent + "\\" + f_glob.mLayerName + "." + f_glob.mCounterBmp.ToString() + ".bmp");
                Bitmap b = f_functions.getBitmapFromLine2((ISymbol)pSymbRef,50,50);
                f_functions.saveBmp(b, fi.FullName);
                return fi.Name + "?TRUE";
            }
            catch (System.Exception ex) { f_functions.insertLogError("f_layer_polygon_simple:createAndGetFillBmp " + ex.Message); return ""; }
        }
    }
}
