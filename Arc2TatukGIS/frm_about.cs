/*
 * About box handlers: on load, a short version string is built from the executing assembly's
 * identity. The two link labels try to open a web page in the default browser and close the
 * window, or show the address in a message box if the launch fails. The email label only shows an
 * address, and OK closes the form.
 */
using System;
using System.Windows.Forms;
using System.Reflection;

namespace Arc2TatukGIS
{
    public partial class frm_about : Form
    {
        /// <summary>
        /// Runs on form load; any failure leaves the designer text "Version 1.xx" in place because
        /// exceptions are swallowed.
        /// </summary>
        private void frm_about_Load(object sender, EventArgs e)
        {
            try
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string fullName = assembly.FullName;
                string[] nameParts = fullName.Split(',');
                string[] versionParts = nameParts[1].Substring(nameParts[1].IndexOf('=') + 1).Split('.');
                string version = versionParts[0] + "." + versionParts[1] + versionParts[2];
                m_lbl_version.Text = "Version 10 (build" + version + " )";
            }
            catch { }
        }

        private void m_lbl_tatuk_Click(object sender, EventArgs e)
        {
            try
            {
                // The window closes only after the browser launch succeeds; on failure the address
                // is shown in a message box instead.
                System.Diagnostics.Process.Start(@"http://www.tatukgis.com/Products/3rd-party-products/Arc2TatukGIS.aspx");
                this.Close();
            }
            catch
            {
                MsgBox.ShowOk("http://www.tatukgis.com");
            }
        }

        private void m_lbl_elrarex_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(@"http://www.vendor.example");
                this.Close();
            }
            catch
            {
                MsgBox.ShowOk("http://www.vendor.example");
            }
        }

        private void m_lbl_email_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the address rather than launching a mail program; the catch repeats the
                // same call.
                MsgBox.ShowOk("contact@vendor.example");
            }
            catch
            {
                MsgBox.ShowOk("contact@vendor.example");
            }
        }
        private void m_btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
        }
    }
}
