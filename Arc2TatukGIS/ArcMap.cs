using ESRI.ArcGIS.Framework;

namespace Arc2TatukGIS
{
    /// <summary>
    /// The ArcMap application that the host handed to the commands in OnCreate.
    /// </summary>
    public static class ArcMap
    {
        public static IApplication Application { get; set; }
    }
}
