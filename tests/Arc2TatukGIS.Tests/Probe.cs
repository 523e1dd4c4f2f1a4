using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

public class Probe
{
    readonly ITestOutputHelper o;
    public Probe(ITestOutputHelper o) { this.o = o; }

    static string Tree(Control c, string ind) { string s = ind + c.GetType().Name + ":" + c.Text + "\n"; foreach (Control k in c.Controls) s += Tree(k, ind + " "); return s; }

    [Fact]
    public void Folder()
    {
        System.IO.Directory.CreateDirectory("/tmp/probe/chosen");
        string seen = "";
        var t = new Timer { Interval = 300 };
        t.Tick += (s, e) =>
        {
            t.Stop();
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                seen += f.GetType().FullName + "|" + f.Text + ";";
                var bf = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public;
                for (Type ty = f.GetType(); ty != typeof(Form); ty = ty.BaseType)
                foreach (var fi in ty.GetFields(bf | BindingFlags.DeclaredOnly)) seen += fi.Name + "=" + fi.GetValue(f) + ",";
                seen += "\n" + Tree(f, "");
                var owner = (FolderBrowserDialog)f.GetType().GetField("owner", bf)?.GetValue(f);
                if (owner != null) owner.SelectedPath = "/tmp/probe/chosen";
                Button b = AllButtons(f).FirstOrDefault(x => x.Text == "OK");
                if (b != null) b.PerformClick(); else f.Close();
            }
        };
        t.Start();
        var d = new FolderBrowserDialog { SelectedPath = "/tmp" };
        var r = d.ShowDialog();
        o.WriteLine(seen + " " + r + " " + d.SelectedPath);
    }
    static System.Collections.Generic.IEnumerable<Button> AllButtons(Control c) { foreach (Control k in c.Controls) { if (k is Button bb) yield return bb; foreach (var x in AllButtons(k)) yield return x; } }
}
