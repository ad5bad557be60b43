// Stand-in for the shared licence functions reg_wspulne.funkcjeWspulne of the maker's licence system.
// The TeleKey USB dongle is a device: here no key is ever present. No serial number or key is accepted or generated.
using System;
using System.Security.Cryptography;
using System.Text;

namespace reg_wspulne
{
    public static class funkcjeWspulne
    {
        public const ushort PASS1 = 0;
        public const ushort PASS2 = 0;

        public enum Czynnosci : byte { Odczyt, Zapis, Write_erase_TYLKO_Wszystkie, Operacja_a_NIE_wiadomo_co_robi }

        public static string KodujMD5(string tekst)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(tekst ?? string.Empty)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        // Dongle calls: state 1 means "no key".
        public static bool TVK_TeleKey(byte czynnosc, ushort pass1, ushort pass2, ref ushort stan, ref ushort adres, ref ushort dane)
        {
            stan = 1;
            return false;
        }

        public static bool TVK_TeleKey(byte czynnosc, ushort pass1, ushort pass2, ref ushort stan, ref ushort adres, ref byte[] dane)
        {
            stan = 1;
            return false;
        }

        public static bool TVK_TeleKeyTMP(byte czynnosc, ushort pass1, ushort pass2, ref ushort stan, ref ushort adres, IntPtr bufor)
        {
            stan = 1;
            return false;
        }

        public static TeleKluczInfo SprawdzObecnoscKlucza()
        {
            return new TeleKluczInfo { TYP = TeleKeyTyp.Nan };
        }

        public static void AnalizujSN(ref SerialNumber numer)
        {
            numer.OK = false;
        }

        public static string GenerujAK(int typ, string nazwa, string hid, string SN)
        {
            return string.Empty;
        }

        public static bool ZapiszPesel(TeleKeyTyp typ, string pesel, bool nadpisz)
        {
            return false;
        }

        public static bool CzyscKluczUSB(TeleKeyTyp typ, bool klucze, bool pesel)
        {
            return false;
        }

        public static string DekodujASCI(string tekst)
        {
            return string.Empty;
        }
    }
}
