/*
 * Base for the add-in's toolbar commands. When the assembly is registered for COM, it files each
 * command class under the ArcMap commands category. It sets the name, caption, tooltip and status
 * message, and at OnCreate it stores the application the host hands in. Derived classes add only a
 * Guid, a ProgId and OnClick.
 */
using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.Framework;

namespace Arc2TatukGIS
{
    /// <summary>
    /// Common part of the toolbar's commands: COM registration under the ArcMap commands category,
    /// and the application that the host hands to OnCreate.
    /// </summary>
    [ComVisible(false)]
    public abstract class m_btn_command : BaseCommand
    {
        [ComRegisterFunction()]
        [ComVisible(false)]
        static void RegisterFunction(Type registerType)
        {
            // For m_btn_about this gives
            // HKEY_CLASSES_ROOT\CLSID\{59cfd294-a2fe-44e6-978d-3c6c52ec1593}; each tripled brace
            // yields one literal brace around the GUID.
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Register(regKey);
        }

        [ComUnregisterFunction()]
        [ComVisible(false)]
        static void UnregisterFunction(Type registerType)
        {
            string regKey = string.Format("HKEY_CLASSES_ROOT\\CLSID\\{{{0}}}", registerType.GUID);
            MxCommands.Unregister(regKey);
        }

        protected m_btn_command(string sName, string sCaption, string sToolTip)
        {
            base.m_category = "Arc2TatukGIS";
            // Example: Arc2TatukGIS_m_btn_about.
            base.m_name = "Arc2TatukGIS_" + sName;
            base.m_caption = sCaption;
            base.m_toolTip = sToolTip;
            base.m_message = sToolTip;
        }

        public override void OnCreate(object hook)
        {
            // The hook is the host's IApplication, stored in both ArcMap.Application and
            // f_glob.mApp; ArcMapHost calls OnCreate before it wires any click.
            ArcMap.Application = (IApplication)hook;
            f_glob.mApp = ArcMap.Application;
        }
    }
}
