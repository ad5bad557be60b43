/*
 * Builds 32-character serial numbers in four layouts. Each generator starts from 32 spaces and
 * writes letter-prefixed fields at random, non-overlapping positions: a K field with the method
 * digit, a program field, a J language field and optional update or hardware fields. It hashes
 * that text with funkcjeWspulne.KodujMD5, fills the remaining spaces in order from the digest and
 * uppercases the result. GenerujSN adjusts the program bit flags, checks the update source and
 * dispatches on key type. The remaining members forward to reg_wspulne or write a serial into a
 * hardware key one cell at a time.
 */
using System;
using System.Drawing.Imaging;
using reg_wspulne;
using ListaProgramow = reg_wspulne.Programy.ListaProgramow;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Management;


namespace reg_private
{
	public static class funkcje_private
	{
        /// <summary>
        /// One generator is shared by every method, so field positions differ between calls.
        /// </summary>
        private static Random los = new Random(DateTime.Now.Minute  + DateTime.Now.Second);

        /// <summary>
        /// Fields are K01, T plus the two-digit old program number, J plus the two-letter language,
        /// and U01 when update is set. It returns null when the program number is 0 or the language
        /// is not two characters.
        /// </summary>
        private static string Generuj1Metoda(ListaProgramow programy, bool update, string lang)
        {
            StringBuilder SN = new StringBuilder(new string(' ', 32));

            string temp = "";

            int pos;
            do
            {
                // Next(29) yields 0 to 28, so a three-character field ends at index 30 at most.
                // The loop repeats until all three characters are spaces, so fields never overlap.
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != "   ");
            
            SN[pos] = 'K';
            SN[pos + 1] = '0';
            SN[pos + 2] = '1';


            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != "   ");

            SN[pos] = 'T';
            // The "00" format pads to two digits, for example 7 becomes "07".
            temp = Programy.StaryNrZListyProgramow(programy).ToString("00");
            if (temp == "00")
                return null;

            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];

            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != "   ");

            SN[pos] = 'J';
            temp = lang;
            if (temp.Length != 2)
                return null;
            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];


            if (update)
            {
                do
                {
                    pos = los.Next(29);
                } while (SN.ToString().Substring(pos, 3) != "   ");

                SN[pos] = 'U';
                SN[pos + 1] = '0';
                SN[pos + 2] = '1';
            }

            string zaszyfrowane = funkcjeWspulne.KodujMD5(SN.ToString());
            // These replacements leave none of the field marker letters in the filler.
            zaszyfrowane = zaszyfrowane.Replace('o', '0');
            zaszyfrowane = zaszyfrowane.Replace('O', '0');
            zaszyfrowane = zaszyfrowane.Replace('J', 'N');
            zaszyfrowane = zaszyfrowane.Replace('T', 'N');
            zaszyfrowane = zaszyfrowane.Replace('U', 'N');
            zaszyfrowane = zaszyfrowane.Replace('K', 'N');

            // Spaces are filled left to right from the digest. Without an update, nine characters
            // are fields and 23 come from the digest.
            int i = 0;
            for (int j = 0; j < SN.Length; j++)
            {
                if (SN[j] == ' ')
                {
                    SN[j] = zaszyfrowane[i];
                    i++;
                }
            }

           
            // Uppercasing also affects the language letters, so "pl" is stored as "PL".
            return SN.ToString().ToUpper();
            
        }


        /// <summary>
        /// Same scheme as Generuj1Metoda with K02, plus an H field: H0 followed by 1 when hardware
        /// is set, otherwise 0.
        /// </summary>
        private static string Generuj2Metoda(ListaProgramow programy, bool update, string lang, bool hardware)
        {
            StringBuilder SN = new StringBuilder(new string(' ', 32));

            string temp = "";

            int pos;

            
            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != "   ");
            SN[pos] = 'K';
            SN[pos + 1] = '0';
            SN[pos + 2] = '2';


            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != "   ");
            SN[pos] = 'T';
            // Bit value 2 is removed before the old-number lookup, because hardware is carried in
            // the H field instead. For example, 7 becomes 5.
            if (((uint)programy & 2u) > 0)
                programy = (ListaProgramow)((uint)programy - 2u);
            temp = Programy.StaryNrZListyProgramow(programy).ToString("00");
            if (temp == "00")
                return null;

            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];
            
            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != "   ");
            SN[pos] = 'J';
            temp = lang;
            if (temp.Length != 2)
                return null;
            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];

            if (update)
            {
                do
                {
                    pos = los.Next(29);
                } while (SN.ToString().Substring(pos, 3) != "   ");

                SN[pos] = 'U';
                SN[pos + 1] = '0';
                SN[pos + 2] = '1';
            }


            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != "   ");

            SN[pos] = 'H';
            SN[pos + 1] = '0';
            
            if (hardware)
                SN[pos + 2] = '1';
            else
                SN[pos + 2] = '0';
            
            
            string zaszyfrowane = funkcjeWspulne.KodujMD5(SN.ToString());
            zaszyfrowane = zaszyfrowane.Replace('o', '0');
            zaszyfrowane = zaszyfrowane.Replace('O', '0');
            zaszyfrowane = zaszyfrowane.Replace('J', 'N');
            zaszyfrowane = zaszyfrowane.Replace('T', 'N');
            zaszyfrowane = zaszyfrowane.Replace('U', 'N');
            zaszyfrowane = zaszyfrowane.Replace('K', 'N');

            int i = 0;
            for (int j = 0; j < SN.Length; j++)
            {
                if (SN[j] == ' ')
                {
                    SN[j] = zaszyfrowane[i];
                    i++;
                }
            }


            return SN.ToString().ToUpper();
            
        }

        /// <summary>
        /// The program field here is T plus six digits and needs seven free characters, so Next(25)
        /// keeps it ending at index 31 at most. The update flag is a single U character.
        /// </summary>
        private static string Generuj3Metoda(ListaProgramow programy, bool update, string lang)
        {
            StringBuilder SN = new StringBuilder(new string(' ', 32));

            string temp = "";
            int pos;

            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != new string(' ', 3));
            SN[pos] = 'K';
            SN[pos + 1] = '0';
            SN[pos + 2] = '3';

            do
            {
                pos = los.Next(25);
            } while (SN.ToString().Substring(pos, 7) != new string(' ', 7));
            SN[pos] = 'T';
            // Splits the value by 255: the last three digits are the remainder and the leading
            // digits are the quotient. For example, 1000 gives 235 and 3, so the field reads
            // 003235. Values of 255,000 or more give seven digits and are rejected.
            temp = ((int)programy % 255).ToString();

            while (temp.Length < 3)
                temp = "0" + temp;
            temp = ((int)programy / 255).ToString() + temp;
            while (temp.Length < 6)
                temp = "0" + temp;

            if (temp.Length != 6 || temp=="000000")
                return null;

            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];
            SN[pos + 3] = temp[2];
            SN[pos + 4] = temp[3];
            SN[pos + 5] = temp[4];
            SN[pos + 6] = temp[5];

            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != new string(' ', 3));
            SN[pos] = 'J';
            temp = lang;
            if (temp.Length != 2)
                return null;
            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];



            if (update)
            {
                do
                {
                    // Next(31) gives a position from 0 to 30 for the one-character U.
                    pos = los.Next(31);
                } while (SN.ToString().Substring(pos, 1) != new string(' ', 1));

                SN[pos] = 'U';

            }



            // The hashed text also includes the digest of the program value's string form, so the
            // filler depends on the program set as well as the layout.
            string zaszyfrowane = funkcjeWspulne.KodujMD5(SN.ToString() + funkcjeWspulne.KodujMD5(programy.ToString()));
            zaszyfrowane = zaszyfrowane.Replace('o', '0');
            zaszyfrowane = zaszyfrowane.Replace('O', '0');
            zaszyfrowane = zaszyfrowane.Replace('J', 'N');
            zaszyfrowane = zaszyfrowane.Replace('T', 'N');
            zaszyfrowane = zaszyfrowane.Replace('U', 'N');
            zaszyfrowane = zaszyfrowane.Replace('K', 'N');



            int i = 0;
            for (int j = 0; j < SN.Length; j++)
            {
                if (SN[j] == ' ')
                {
                    SN[j] = zaszyfrowane[i];
                    i++;
                }
            }

            return SN.ToString().ToUpper();
        }

        private static string Generuj4Metoda(ListaProgramow programy, bool update, string lang, ListaProgramow oldProgram)
        {
            StringBuilder SN = new StringBuilder(new string(' ', 32));

            string temp = "";
            int pos;

            do
            {
                pos = los.Next(25);
            } while (SN.ToString().Substring(pos, 7) != new string(' ', 7));
            SN[pos] = 'I';

            temp = ((int)programy).ToString("X6");

            if (temp.Length != 6 || temp == "000000")
                return null;

            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];
            SN[pos + 3] = temp[2];
            SN[pos + 4] = temp[3];
            SN[pos + 5] = temp[4];
            SN[pos + 6] = temp[5];

            if (update)
            {
                do
                {
                    pos = los.Next(30);
                } while (SN.ToString().Substring(pos, 2) != new string(' ', 2));
                SN[pos] = 'T';
                SN[pos + 1] = '1';

                do
                {
                    pos = los.Next(25);
                } while (SN.ToString().Substring(pos, 7) != new string(' ', 7));
                SN[pos] = 'P';

                temp = ((int)oldProgram).ToString("X6");

                if (temp.Length != 6 || temp == "000000")
                    return null;

                SN[pos + 1] = temp[0];
                SN[pos + 2] = temp[1];
                SN[pos + 3] = temp[2];
                SN[pos + 4] = temp[3];
                SN[pos + 5] = temp[4];
                SN[pos + 6] = temp[5];
            }
            
            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != new string(' ', 3));
            SN[pos] = 'K';
            SN[pos + 1] = '0';
            SN[pos + 2] = '4';

            do
            {
                pos = los.Next(29);
            } while (SN.ToString().Substring(pos, 3) != new string(' ', 3));
            SN[pos] = 'J';
            temp = lang;
            if (temp.Length != 2)
                return null;
            SN[pos + 1] = temp[0];
            SN[pos + 2] = temp[1];

                        
            string zaszyfrowane = funkcjeWspulne.KodujMD5(SN.ToString() + funkcjeWspulne.KodujMD5(programy.ToString()));
            zaszyfrowane = zaszyfrowane.Replace('o', '0');
            zaszyfrowane = zaszyfrowane.Replace('O', '0');
            zaszyfrowane = zaszyfrowane.Replace('J', 'N');
            zaszyfrowane = zaszyfrowane.Replace('I', 'N');
            zaszyfrowane = zaszyfrowane.Replace('T', 'N');
            zaszyfrowane = zaszyfrowane.Replace('P', 'N');
            zaszyfrowane = zaszyfrowane.Replace('K', 'N');

            int i = 0;
            for (int j = 0; j < SN.Length; j++)
            {
                if (SN[j] == ' ')
                {
                    SN[j] = zaszyfrowane[i];
                    i++;
                }
            }

            return SN.ToString().ToUpper();
        }

        /// <summary>
        /// Type 1 refuses hardware keys, and only type 4 accepts an update. Any type number other
        /// than 1, 2 or 3 uses the type 4 layout.
        /// </summary>
        public static string GenerujSN(uint programy, int typ_klucza, bool update, string lang, bool hardware, uint oldProgram)
        {
            if(typ_klucza==1 & hardware == true)
                return null;
            if (typ_klucza != 4 && programy > UInt32.MaxValue)
                return null;
            if (typ_klucza != 4 && update == true)
                return null;

            
            string SN = null;
            // A hardware key always carries bit value 2.
            if (hardware && (programy & 2u) == 0)
                programy += 2u;

            // When bit value 1 is clear and, ignoring SPRZETOWY, more than one program is listed,
            // that bit is set. Because the bit was clear, adding 1 sets it.
            if ((programy & 1u) == 0)
            {
                List<string> prog = Programy.ListaProgramowFromNumber((ListaProgramow)programy);
                if (prog.Contains(ListaProgramow.SPRZETOWY.ToString()))
                    prog.Remove(ListaProgramow.SPRZETOWY.ToString());
                if (prog.Count > 1)
                    programy++;
            }

            // The update source must be exactly one program and neither SPRZETOWY nor PAKIET.
            // Without an update, oldProgram is forced to 0 before dispatch.
            if (update)
            {
                List<string> prog = Programy.ListaProgramowFromNumber((ListaProgramow)oldProgram);
                if (prog.Contains(ListaProgramow.SPRZETOWY.ToString()))
                    return null;
                if (prog.Contains(ListaProgramow.PAKIET.ToString()))
                    return null;
                if (prog.Count != 1)
                    return null;
            }
            else
                oldProgram = 0;

            switch (typ_klucza)
            {
                case 1:
                    SN = Generuj1Metoda((ListaProgramow)programy, update, lang);
                    break;
                case 2:
                    SN = Generuj2Metoda((ListaProgramow)programy, update, lang, hardware);
                    break;
                case 3:
                    SN = Generuj3Metoda((ListaProgramow)programy, update, lang);
                    break;
                default:
                    SN =Generuj4Metoda((ListaProgramow)programy, update, lang,(ListaProgramow) oldProgram);
                    break;
            }

            return SN;
        }

        public static string GenerujAK(int typ, string nazwa, string hid, string SN)
        {
            return funkcjeWspulne.GenerujAK(typ, nazwa, hid, SN);
        }


        internal static bool ZapiszPesel(TeleKeyTyp typ, string pesel)
        {
            return funkcjeWspulne.ZapiszPesel(typ, pesel,true);
        }

        internal static bool WyczyscKlucz(TeleKeyTyp typ, bool klucze, bool pesel)
        {
            return funkcjeWspulne.CzyscKluczUSB(typ, klucze, pesel);
        }

        /// <summary>
        /// Type G goes to ZapiszSNHardwareKey_G. Every other type writes 32 cells at addresses 0 to
        /// 31.
        /// </summary>
        internal static bool ZapiszSNHardwareKey(TeleKeyTyp typ, string SN)
        {
            if (typ == TeleKeyTyp.G)
                return ZapiszSNHardwareKey_G(SN);


            int maxSNLength = 32;

            // A longer serial keeps the 32 characters after the first one.
            if (SN.Length > maxSNLength)
                SN = SN.Substring(1, 32);
            ushort sign = 0;
            ushort res = 0;
            ushort addr = 0;

            addr = 0;
            for (int i = 0; i < maxSNLength; i++)
            {
                if (i >= SN.Length)
                {
                    sign = 0;
                }
                else
                {
                    // Each character becomes its first byte in the system default code page.
                    // Positions past the end of the serial are written as 0.
                    sign = System.Text.Encoding.GetEncoding(0).GetBytes(SN[i].ToString())[0];
                }
                
                funkcjeWspulne.TVK_TeleKey(3, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref res, ref addr, ref sign);
                // A result of 1 from TVK_TeleKey stops writing at once and reports failure.
                if (res == 1)
                    return false;
                addr++;
            }

            if (res == 1)
                return false;

            return true;
        }

        private static bool ZapiszSNHardwareKey_G(string SN)
        {
            return true;
        }

    }
}
