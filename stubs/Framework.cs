// Stand-in for the ArcMap host application (ESRI.ArcGIS.Framework and ESRI.ArcGIS.ArcMapUI): only the members the add-in and its host example call.
using ESRI.ArcGIS.Carto;

namespace ESRI.ArcGIS.Framework
{
    public interface IDocument
    {
        string Title { get; }
    }

    public interface IApplication
    {
        IDocument Document { get; }
        /// <summary>The host window's handle.</summary>
        int hWnd { get; }
    }

    public class ApplicationClass : IApplication
    {
        public IDocument Document { get; set; }
        public int hWnd { get; set; }
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    using System.Collections.Generic;
    using ESRI.ArcGIS.Framework;

    public interface IMaps
    {
        IMap get_Item(int index);
        void Add(IMap map);
    }

    public interface IMxDocument : IDocument
    {
        IMap FocusMap { get; }
        IMaps Maps { get; }
        IActiveView ActiveView { get; }
    }

    public class MxDocumentClass : IMxDocument, IMaps
    {
        private readonly List<IMap> maps = new List<IMap>();
        public string Title { get; set; }
        /// <summary>The first map added, unless set.</summary>
        public IMap FocusMap { get; set; }
        public IMaps Maps { get { return this; } }
        public IActiveView ActiveView { get { return (IActiveView)FocusMap; } }

        public IMap get_Item(int index) { return maps[index]; }
        public void Add(IMap map) { maps.Add(map); if (FocusMap == null) FocusMap = map; }
    }
}
