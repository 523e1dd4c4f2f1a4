/*
 * Shared static state for exporting an ArcMap document to TatukGIS: the hosting application,
 * document and map, export options held as "0"/"1" strings, and the layer currently being
 * exported. Layer writers such as f_layer_point_quantity and f_layer_polygon_unique read the
 * output folder, layer name and layer from here, so these fields must be set before a writer runs.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Framework;

namespace Arc2TatukGIS
{
    public static class f_glob
    {
        public static IApplication mApp;
        public static IMxDocument mDoc;
        public static IMap mMap;

        public static string _build = "000";

        public static Dictionary<string, string> mDict = new Dictionary<string, string>();
        public static string mLanguage = "eng";

        public static string mCheckAll = "1";
        public static string mExportDomains = "1";
        /// <summary>
        /// Numeric string that the point writer converts with Convert.ToInt32 and multiplies marker
        /// sizes by before rendering bitmaps; a non-numeric value throws there.
        /// </summary>
        public static string mQuality = "1";
        public static string mCodePage = "";
        public static string mFolderOUT = "";
        public static string mCreateTTK = "1";
        public static string mCreateINI = "1";
        public static string mCreateSHP = "1";
        public static string mSubFolders = "1";
        public static string mPlaceInOrig = "0";

        public static string mProjectName = "";
        public static string mFolderProject = "";
        public static string mFolderCurrent = "";

        public static IGeoFeatureLayer mGeoFeatureLayer = null;
        public static string mLayerName = "";

        /// <summary>
        /// Incremented before each marker bitmap is named; nothing shown resets it, so bitmap names
        /// keep counting up across layers.
        /// </summary>
        public static int mCounterBmp = 0;
        public static IGeometry mTichum = null;

        public static Label mLblProgress = null;
        public static int mErrorsCounter = 0;
        public static bool mAddOutputShapeToMap;
        /// <summary>
        /// Factor applied to the original marker size when writing Marker.Size, for example 40 * 8
        /// = 320.
        /// </summary>
        public static int mMul_MarkerSize = 40;
        public static int mMul_LineWidth = 20;
    }
}
