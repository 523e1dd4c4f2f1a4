// Stand-in for the host's add-in framework (ESRI.ArcGIS.ADF, ESRI.ArcGIS.ADF.BaseClasses, ESRI.ArcGIS.ADF.CATIDs,
// ESRI.ArcGIS.Desktop.AddIns): base classes of toolbars and commands, and their category registration. Only the
// members the add-in and its host example call.
using System.Collections.Generic;
using Microsoft.Win32;

namespace ESRI.ArcGIS.ADF.BaseClasses
{
    /// <summary>A toolbar: the host creates each item by its ProgId, in the order of their numbers.</summary>
    public abstract class BaseToolbar
    {
        public readonly SortedList<int, string> Items = new SortedList<int, string>();

        public void AddItem(string progId, int subType) { Items.Add(subType, progId); }

        public abstract string Caption { get; }
        public abstract string Name { get; }
    }

    /// <summary>A command: the host calls OnCreate with the application, then OnClick on each click.</summary>
    public abstract class BaseCommand
    {
        protected string m_caption;
        protected string m_name;
        protected string m_category;
        protected string m_message;
        protected string m_toolTip;

        public virtual string Caption { get { return m_caption; } }
        public virtual string Name { get { return m_name; } }
        public virtual string Category { get { return m_category; } }
        public virtual string Message { get { return m_message; } }
        public virtual string Tooltip { get { return m_toolTip; } }

        public abstract void OnCreate(object hook);
        public virtual void OnClick() { }
    }
}

namespace ESRI.ArcGIS.ADF.CATIDs
{
    /// <summary>
    /// Records a class key as a member of a component category, under the key's
    /// "Implemented Categories" in the registry.
    /// </summary>
    internal static class ComponentCategory
    {
        internal static void Register(string regKey, string category)
        {
            Registry.SetValue(regKey + @"\Implemented Categories\" + category, "", "");
        }

        internal static void Unregister(string regKey, string category)
        {
            RegistryKey root = Registry.ClassesRoot;
            root.DeleteSubKeyTree(regKey.Substring(regKey.IndexOf('\\') + 1) + @"\Implemented Categories\" + category, false);
        }
    }

    public static class MxCommandBars
    {
        public static void Register(string regKey) { ComponentCategory.Register(regKey, "MxCommandBars"); }
        public static void Unregister(string regKey) { ComponentCategory.Unregister(regKey, "MxCommandBars"); }
    }

    public static class MxCommands
    {
        public static void Register(string regKey) { ComponentCategory.Register(regKey, "MxCommands"); }
        public static void Unregister(string regKey) { ComponentCategory.Unregister(regKey, "MxCommands"); }
    }
}

namespace ESRI.ArcGIS.ADF
{
    internal static class Namespace { }
}

namespace ESRI.ArcGIS.Desktop.AddIns
{
    internal static class Namespace { }
}
