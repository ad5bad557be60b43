/*
 * Models a table header as rows of columns and computes its pixel layout. Row heights are added up
 * for vertical positions, spans and the total height, and column widths are added up per row, with
 * the widest row giving the header width. Both lists start as null and must be assigned before any
 * member here is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;

class TabelaNaglowek
{
    public List<Wiersz> wiersze = null;
    public List<int> szerokosci_kolumn = null;

    /// <summary>
    /// Adds the heights of the rows above the requested one. For heights 10, 20 and 15, row 2 gives
    /// 30. An index at or beyond the row count returns 0.
    /// </summary>
    public int DajPozycjeTop( int numerwiersza )
    {
        int pozycja = 0;
        if(numerwiersza < wiersze.Count)
        {
            for (int i=0; i< numerwiersza; i++)
            {
                pozycja += wiersze[i].Wysokosc_wiersza;
            }
        }

        return pozycja;
    }

    /// <summary>
    /// Returns the combined height of the rows that a cell spans, starting at numer_wiersza. A span
    /// of zero or less gives 0. A span of 1, or a start in the last row, gives just that row's
    /// height.
    /// </summary>
    public int DajWysokoscKolumny(int hspan, int numer_wiersza)
    {
        int wysokosc = 0;
        if (hspan <= 0)
            return 0;
        if (hspan == 1 || numer_wiersza > (wiersze.Count - 2))
            return wiersze[numer_wiersza].Wysokosc_wiersza;

        int max_wiersz = 0;
        // The end is clamped to the row count. With heights 10, 20 and 15, row 0 with hspan 5
        // stops at 3 and returns 45.
        if ((numer_wiersza + hspan) <= wiersze.Count)
        {
            max_wiersz = numer_wiersza + hspan;
        }
        else
        {
            max_wiersz = wiersze.Count;
        }

        for (int i = numer_wiersza; i < max_wiersz; i++)
        {
            wysokosc += wiersze[i].Wysokosc_wiersza;
        }

        return wysokosc;
    }

    public int Wysokosc
    {
        get
        {
            int h = 0;
            foreach (Wiersz wier in wiersze)
            {
                h += wier.Wysokosc_wiersza;
            }

            return h;
        }
    }

    /// <summary>
    /// The header width is the widest row, not the sum of all rows.
    /// </summary>
    public int Szerokosc
    {
        get
        {
            int w = 0;
            foreach (Wiersz wier in wiersze)
            {
                int nw = wier.Szerokosc_wiersza;
                if(nw > w)
                    w = nw;
            }

            return w;
        }
    }

    public class Wiersz
    {
        public List<Kolumna> kolumny = null;
        /// <summary>
        /// Each row defaults to a height of 10.
        /// </summary>
        public int Wysokosc_wiersza = 10;

        /// <summary>
        /// The row width is the sum of its column widths; the kolumny list must be set first.
        /// </summary>
        public int Szerokosc_wiersza
        {
            get
            {
                int s = 0;
                foreach (Kolumna kol in kolumny)
                {
                    s += kol.width;
                }

                return s;
            }
        }

        public class Kolumna
        {
            public string symbol = "";
            public string opis = "";
            public string name = "";
            public int width = 0;
            public string db_value = "";
            public int hspan = 0;
            public int vspan = 0;
            public bool pionowo = false;
            public float fontSize = 12;
        }
    }
}
