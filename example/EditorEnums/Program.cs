/*
 * Lists every public enum of the ESRI.ArcGIS.Editor assembly, reached through esriEditState, with
 * its Guid attribute (blank when it has none) and each name with its numeric value.
 */
using System;
using System.Runtime.InteropServices;

// Prints every enum of ESRI.ArcGIS.Editor with its Guid and its values.
class Program
{
    static void Main()
    {
        foreach (Type t in typeof(ESRI.ArcGIS.Editor.esriEditState).Assembly.GetExportedTypes())
        {
            if (!t.IsEnum) continue;
            GuidAttribute g = (GuidAttribute)Attribute.GetCustomAttribute(t, typeof(GuidAttribute));
            Console.WriteLine(t.Name + " {" + (g == null ? "" : g.Value) + "}");
            foreach (string n in Enum.GetNames(t))
                Console.WriteLine("  " + n + " = " + Convert.ToInt64(Enum.Parse(t, n)));
        }
    }
}
