// Stand-in for reg_wspulne.Programy and reg_wspulne.SerialNumber of the maker's licence system.
using System;
using System.Collections.Generic;

namespace reg_wspulne
{
    public static class Programy
    {
        [Flags]
        public enum ListaProgramow : int
        {
            PAKIET = 1,
            SPRZETOWY = 2,
            KonfiguratorUSB = 4
        }

        public static int StaryNrZListyProgramow(ListaProgramow programy)
        {
            return 0;
        }

        public static ListaProgramow ListaProgramowZStaregoNr(int numer)
        {
            return 0;
        }

        public static List<string> ListaProgramowFromNumber(ListaProgramow programy)
        {
            List<string> lista = new List<string>();
            foreach (ListaProgramow p in Enum.GetValues(typeof(ListaProgramow)))
                if ((programy & p) == p)
                    lista.Add(p.ToString());
            return lista;
        }
    }

    public class SerialNumber
    {
        public int NrWywolania;
        public string SN;
        public Programy.ListaProgramow Programy;
        public bool UpDate;
        public Programy.ListaProgramow OldProgram;
        public bool OK;
    }
}
