/*
 * A toolbar command captioned About that opens frm_about through f_functions.showForm; its COM
 * registration and host hook come from m_btn_command.
 */
using System.Runtime.InteropServices;

namespace Arc2TatukGIS
{
    [Guid("59cfd294-a2fe-44e6-978d-3c6c52ec1593")]
    [ProgId("Arc2TatukGIS.m_btn_about")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class m_btn_about : m_btn_command
    {
        public m_btn_about() : base("m_btn_about", "About", "About Arc2TatukGIS")
        {
        }

        public override void OnClick()
        {
            f_functions.showForm(typeof(frm_about), false);
        }
    }
}
