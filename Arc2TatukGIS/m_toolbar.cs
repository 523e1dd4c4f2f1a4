/*
 * Defines the Arc2TatukGIS toolbar as a COM class for ArcMap. When the assembly is registered or
 * unregistered for COM, the two hooks add or remove its CLSID key in the `MxCommandBars` component
 * category. The constructor places the language, export and about commands by ProgID. It also
 * loads the saved language setting, defaulting to `eng`, into `f_glob.mLanguage`.
 */
using System;
using System.ComponentModel;

using ESRI.ArcGIS.Desktop.AddIns;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;

using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesFile;

using System.Runtime.InteropServices;


namespace Arc2TatukGIS
{
    [Guid("888f991f-9e6a-44f9-8a4d-6de6e3025360")]
    [ProgId("Arc2TatukGIS.m_toolbar")]
    [ClassInterface(ClassInterfaceType.None)]

    public sealed class m_toolbar : BaseToolbar
    {
        [ComVisible(false)]
        [ComRegisterFunction()]
        static void RegisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        static void UnregisterFunction(Type registerType)
        {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }


        private static void ArcGISCategoryRegistration(Type registerType)
        {
            // The doubled braces print literal braces, giving
            // `HKEY_CLASSES_ROOT\CLSID\{888f991f-9e6a-44f9-8a4d-6de6e3025360}` for this class.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Register(regKey);
        }

        private static void ArcGISCategoryUnregistration(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommandBars.Unregister(regKey);
        }

        public m_toolbar()
        {
            AddItem("Arc2TatukGIS.m_btn_lang", 1);
            AddItem("Arc2TatukGIS.m_btn_export", 2);
            AddItem("Arc2TatukGIS.m_btn_about", 3);
            // Each time the toolbar is built, this overwrites the global language with the
            // registry value, or with `eng` when no value is stored.
            f_glob.mLanguage = f_functions.registryGet("Language","eng");
        }

        /// <summary>
        /// The caption is the title ArcMap shows for the toolbar.
        /// </summary>
        public override string Caption
        {
            get
            {
                return ("Arc2TatukGIS");
            }
        }

        public override string Name
        {
            get
            {
                //Return the value you want ArcGIS to use when saving customizations to the toolbar.
                return ("m_toolbar");
            }
        }
    }
}
