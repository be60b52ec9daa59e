using SELTEZA.Grupos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using SELTEZA.Controls;

namespace SELTEZA.Paineis
{
    public static class StaticFunctions
    {
        public static Encoding enc = Encoding.Default;
        public static System.Globalization.DateTimeFormatInfo DateTimeFormatInf = new System.Globalization.DateTimeFormatInfo();

        /// <summary>
        /// Builds the memory image for the project. It returns one byte list per destination, built
        /// from the serialized pages of each of that destination's indicators.
        /// </summary>
        public static List<List<byte>> OrganizaMemoria()
        {
            List<List<byte>> mem = new List<List<byte>>();

            foreach (Destino dest in Program.PROJECTO.grupoDestinos)
            {
                List<List<byte>> configs = new List<List<byte>>();
                int i = 0;
                foreach (InfoIndicador Ind in dest)
                {
                    List<byte> inf = new List<byte>();
                    List<List<byte>> pags = new List<List<byte>>();
                    foreach (Pagina p in Ind)
                    {
                        // Pages are serialized with the project configuration at the indicator's
                        // position; i counts indicators within the current destination and
                        // restarts for each one.
                        pags.Add(p.Serialize(Program.PROJECTO.configs[i]));
                    }
                    // Indicator block layout: one count byte, then a 2-byte offset per page
                    // measured from the block start, then the pages. For example, pages of 10 and
                    // 7 bytes give offsets 5 and 15 and a 22-byte block.
                    inf.Add((byte)Ind.Count);
                    int tampos = 1 + pags.Count * 2;
                    foreach (List<byte> ls in pags)
                    {
                        inf.AddRange(BitConverter.GetBytes((short)tampos));
                        tampos += ls.Count;
                    }
                    foreach (List<byte> ls in pags)
                    {
                        inf.AddRange(ls);
                    }
                    configs.Add(inf);
                    i++;
                }
                List<byte> resultdest = new List<byte>();

                // Destination block layout: a 2-byte length for each indicator block, in order,
                // then the blocks themselves.
                foreach (List<byte> ls in configs)
                {
                    int numbytes = ls.Count;
                    resultdest.AddRange(BitConverter.GetBytes((short)numbytes));
                }

                foreach (List<byte> ls in configs)
                {
                    resultdest.AddRange(ls);
                }

                mem.Add(resultdest);
            }
            return mem;
        }
    }
}
