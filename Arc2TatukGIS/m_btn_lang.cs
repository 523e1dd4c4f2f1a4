using System.Runtime.InteropServices;

namespace Arc2TatukGIS
{
    [Guid("b43f5cac-b1c1-46f7-a98a-5c3229e388d1")]
    [ProgId("Arc2TatukGIS.m_btn_lang")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class m_btn_lang : m_btn_command
    {
        public m_btn_lang() : base("m_btn_lang", "Language", "Interface language: eng, heb, pol")
        {
        }

        /// <summary>
        /// Moves on to the next language (eng, heb, pol, then eng again) and saves it. The texts
        /// loaded for the old language are dropped, so the next dialog opens in the new one.
        /// </summary>
        public override void OnClick()
        {
            try
            {
                if (f_glob.mLanguage == "eng") f_glob.mLanguage = "heb";
                else if (f_glob.mLanguage == "heb") f_glob.mLanguage = "pol";
                else f_glob.mLanguage = "eng";
                f_functions.registrySet("Language", f_glob.mLanguage);
                f_glob.mDict.Clear();
            }
            catch
            {
            }
        }
    }
}
