// Stand-in for the host's object library (ESRI.ArcGIS.esriSystem): only the members the add-in and its host example call.
using System.Collections.Generic;

namespace ESRI.ArcGIS.esriSystem
{
    public interface IArray
    {
        int Count { get; }
        object get_Element(int index);
        void Add(object unk);
    }

    public class ArrayClass : IArray
    {
        private readonly List<object> items = new List<object>();
        public int Count { get { return items.Count; } }
        public object get_Element(int index) { return items[index]; }
        public void Add(object unk) { items.Add(unk); }
    }

    public interface IClone
    {
        object Clone();
    }

    public enum esriLicenseProductCode { esriLicenseProductCodeBasic = 40, esriLicenseProductCodeStandard = 50, esriLicenseProductCodeAdvanced = 60 }

    public enum esriLicenseStatus { esriLicenseAvailable = 10, esriLicenseNotLicensed = 20, esriLicenseUnavailable = 30, esriLicenseFailure = 40 }

    public interface IAoInitialize
    {
        esriLicenseStatus IsProductCodeAvailable(esriLicenseProductCode productCode);
        esriLicenseStatus Initialize(esriLicenseProductCode productCode);
    }

    /// <summary>
    /// Licence initialisation of the stand-in: no product code is ever available here, and
    /// Initialize always refuses.
    /// </summary>
    public class AoInitializeClass : IAoInitialize
    {
        public esriLicenseStatus IsProductCodeAvailable(esriLicenseProductCode productCode) { return esriLicenseStatus.esriLicenseNotLicensed; }
        public esriLicenseStatus Initialize(esriLicenseProductCode productCode) { return esriLicenseStatus.esriLicenseFailure; }
    }
}
