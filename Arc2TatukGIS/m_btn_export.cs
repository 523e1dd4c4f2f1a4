/*
 * A toolbar command captioned Export that opens frm_export through f_functions.showForm;
 * registration and the host hook are inherited from m_btn_command.
 */
using System.Runtime.InteropServices;

namespace Arc2TatukGIS
{
    [Guid("4c2d5210-aa7b-48ee-ba13-1cb9a84ce139")]
    [ProgId("Arc2TatukGIS.m_btn_export")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class m_btn_export : m_btn_command
    {
        public m_btn_export() : base("m_btn_export", "Export", "Export the map's layers to a TatukGIS project")
        {
        }

        public override void OnClick()
        {
            f_functions.showForm(typeof(frm_export), false);
        }
    }
}
