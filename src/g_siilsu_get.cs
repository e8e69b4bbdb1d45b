using System.Collections.Generic;

namespace dravalio.g_siilsu_get
{
    /// <summary>
    /// The suite's school-day helper: holds the school-calendar rows of one day, merged by the
    /// caller ("marker ロ name ロ 3.2 ロ grades ロ huha").
    /// </summary>
    public class Form1
    {
        public List<string> day_hangsa_nae_samedayhap = new List<string>();

        public Form1(int mode)
        {
        }
    }
}
