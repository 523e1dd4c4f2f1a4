using System;
using System.IO;
using System.Text;

using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Display;

namespace Arc2TatukGIS
{
    /// <summary>
    /// Writes the .shp.ini for a line layer drawn with a single symbol and maps line symbols to the
    /// template keys.
    /// </summary>
    public class f_layer_polyline_simple
    {
        public static void manipINI()
        {
            StreamWriter iniWriter = null;
            try
            {
                string sIni = f_string_files.getLineFile();
                string sFullPath = f_glob.mFolderCurrent + @"\" + f_glob.mLayerName + ".shp.ini";
                iniWriter = new StreamWriter(sFullPath, false, Encoding.Default);
                string sNew = sIni;

                sNew = sNew.Replace("Line.ShowLegend=NO", "Line.ShowLegend=YES");
                sNew = sNew.Replace("Legend=Other", "Legend=" + f_string_files.get(45));

                // A non-simple renderer or a symbol that is no line symbol throws here and is only
                // logged.
                ISimpleRenderer pSimpleRenderer = (ISimpleRenderer)f_glob.mGeoFeatureLayer.Renderer;

                updateINI((ILineSymbol)pSimpleRenderer.Symbol, ref sNew);
                f_functions.streamWriterWrite(iniWriter, sNew);
                iniWriter.Close();
                f_functions.insertLog(f_string_files.get(21) + " INI " + f_string_files.get(21) + " " + f_glob.mLayerName);
            }
            catch (System.Exception ex) { if (iniWriter != null) iniWriter.Close(); f_functions.insertLogError("f_layer_polyline_simple:manipINI " + ex.Message); }
        }

        /// <summary>
        /// Rewrites the line keys of the template in sINI with the symbol's colour, width and style.
        /// </summary>
        public static void updateINI(ILineSymbol sSymbolOrig, ref string sINI)
        {
            try
            {
                string sColor = "";
                string sWidth = "";
                string sStyle = "";
                getLineSymbolPar(sSymbolOrig, ref sColor, ref sWidth, ref sStyle);

                sINI = sINI.Replace("Line.Color=YELLOW", "Line.Color=" + f_functions.convertToRGB(sColor));
                sINI = sINI.Replace("Line.Width=60", "Line.Width=" + sWidth);
                sINI = sINI.Replace("Line.Style=SOLID", "Line.Style=" + sStyle);
            }
            catch (System.Exception ex) { f_functions.insertLogError("f_layer_polyline_simple:updateINI " + ex.Message); }
        }

        /// <summary>
        /// Gives the colour as the text of the RGB integer, the width times f_glob.mMul_LineWidth
        /// (width 2 gives 40) and the pen style word. Only the first layer of a multi-layer line
        /// symbol is read; a symbol that is no simple line is written SOLID.
        /// </summary>
        public static void getLineSymbolPar(ILineSymbol sLineSymbol, ref string sColor, ref string sWidth, ref string sStyle)
        {
            ILineSymbol pLineSymbol = sLineSymbol;
            if (pLineSymbol is IMultiLayerLineSymbol) pLineSymbol = ((IMultiLayerLineSymbol)pLineSymbol).get_Layer(0);

            sColor = pLineSymbol.Color.RGB.ToString();
            sWidth = ((int)(f_glob.mMul_LineWidth * pLineSymbol.Width)).ToString();
            sStyle = "SOLID";
            if (pLineSymbol is ISimpleLineSymbol)
            {
                esriSimpleLineStyle pStyle = ((ISimpleLineSymbol)pLineSymbol).Style;
                if (pStyle == esriSimpleLineStyle.esriSLSDash) sStyle = "DASH";
                if (pStyle == esriSimpleLineStyle.esriSLSDot) sStyle = "DOT";
                if (pStyle == esriSimpleLineStyle.esriSLSDashDot) sStyle = "DASHDOT";
                if (pStyle == esriSimpleLineStyle.esriSLSDashDotDot) sStyle = "DASHDOTDOT";
                if (pStyle == esriSimpleLineStyle.esriSLSNull) sStyle = "CLEAR";
            }
        }
    }
}
