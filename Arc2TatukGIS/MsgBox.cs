using System.Windows.Forms;

namespace Arc2TatukGIS
{
    /// <summary>
    /// Message boxes with an OK button and the add-in's name as caption.
    /// </summary>
    public class MsgBox
    {
        public static void ShowOk(string sText)
        {
            MessageBox.Show(sText, "Arc2TatukGIS", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static void ShowOkError(string sText)
        {
            MessageBox.Show(sText, "Arc2TatukGIS", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
