/*
 * Exposes serial generation and decoding, activation key generation, and USB key operations
 * through a class with an AutoDual COM interface. Most methods forward to funkcje_private or
 * funkcjeWspulne. GenerujNumerSeryjny first checks that the requested key type agrees with whether
 * a hardware key is present. GenerujSNandAKforHardware merges several comma-separated serials into
 * one hardware serial and derives its activation key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using reg_wspulne;

namespace reg_private
{
    /// <summary>
    /// AutoDual builds the COM interface from the public members, so changing their order or
    /// signatures changes what COM clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class reg_private : IDisposable
    {
        /// <summary>
        /// Asking for a non-hardware key while a key is plugged in, or for a hardware key with none
        /// present, shows a message and returns null. Exceptions are also shown and turned into
        /// null.
        /// </summary>
        public string GenerujNumerSeryjny(uint program, bool update, string jezyk, int metoda, bool hardware, uint oldProgram)
        {
            try
            {
                if (funkcjeWspulne.SprawdzObecnoscKlucza().Exists)
                {
                    if (!hardware)
                    {
                        MessageBox.Show("Konflik rzadanego typu klucza:\nGenerowane są klucze licencji jednostanowiskowej a wykryto klucz sprzętowy!");
                        return null;
                    }
                }
                else if (hardware)
                {
                    MessageBox.Show("Konflik rzadanego typu klucza:\nGenerowane są klucze sprzętowe a nie włożono żadnego klucza!");
                    return null;
                }
                return funkcje_private.GenerujSN(program, metoda, update, jezyk, hardware, oldProgram);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Błąd:\n" + ex.Message);
                return null;
            }
        }

        public string GenerujAktywacyjnyNumer(int typ, string nazwa, string hid, string SN)
        {
            return funkcje_private.GenerujAK(typ, nazwa, hid, SN);
        }

        /// <summary>
        /// On success, SN is replaced by the merged hardware serial and AK receives its activation
        /// key.
        /// </summary>
        public bool GenerujSNandAKforHardware(ref string SN, string hid, string name, out string AK)
        {
            AK = null;
            uint programy = 0;
            string[] numery = SN.Split(',');
            string jezyk = "PL";
            if (numery.Length == 0)
                return false;

            int pos = numery[0].IndexOf('J');
            // The language is taken from the two characters after the first J in the first serial.
            // If there is no J, IndexOf returns -1 and the first two characters are used.
            jezyk = numery[0].Substring(pos + 1, 2);

            int typKlucza;
            for (int i = 0; i < numery.Length; i++)
            {
                SerialNumber numer = new SerialNumber();
                numer.NrWywolania++;
                numer.SN = numery[i];
                funkcjeWspulne.AnalizujSN(ref numer);
                numer.NrWywolania++;
                // Serials that AnalizujSN marks as not OK add nothing to the combined flags.
                if (numer.OK)
                {
                    numer.NrWywolania++;
                    programy |= (uint)numer.Programy;
                }
                numer = null;
            }

            typKlucza = 3;
            // The type 3 layout holds values only up to 254,999, so any set above 16 bits uses
            // type 4. For example, 0x00012345 selects type 4.
            if (programy > 65535u)
                typKlucza = 4;

            // This is a non-update call with hardware set, so GenerujSN also adds bit value 2.
            SN = funkcje_private.GenerujSN(programy, typKlucza, false, jezyk, true, 0);
            if (SN == null)
                return false;

            AK = funkcje_private.GenerujAK(0, name, hid, SN);
            if (AK == null)
                return false;

            return true;
        }

        public TeleKluczInfo SprawdzObecnoscKluczbaUSB()
        {
            return funkcjeWspulne.SprawdzObecnoscKlucza();
        }

        public bool ZapiszPeselDoUSB(TeleKeyTyp typ, string pesel)
        {
            return funkcje_private.ZapiszPesel(typ, pesel);
        }

        public bool CzyscKluczUSB(TeleKeyTyp typ, bool klucze, bool pesel)
        {
            return funkcje_private.WyczyscKlucz(typ, klucze, pesel);
        }

        public bool ZapiszSNDoUSB(TeleKeyTyp typ, string SN)
        {
            return funkcje_private.ZapiszSNHardwareKey(typ, SN);
        }

        /// <summary>
        /// Enum.GetNames orders the names by their underlying value, so the list follows that
        /// order.
        /// </summary>
        public string DajListeProgramow()
        {
            string ret = "";
            string[] nazwy = Enum.GetNames(typeof(Programy.ListaProgramow));
            for (int i = 0; i < nazwy.Length; i++)
            {
                if (ret.Length > 0)
                    ret += "\n";
                ret += nazwy[i];
            }
            return ret;
        }

        public string DajNazweProgramuZIDStarego(int id)
        {
            return Programy.ListaProgramowZStaregoNr(id).ToString();
        }

        public string OdkodujASCI(string tekst)
        {
            return funkcjeWspulne.DekodujASCI(tekst);
        }

        /// <summary>
        /// Builds the report even for an invalid serial and ends it with the verdict line.
        /// </summary>
        public string RozszyfrujSN(string snString)
        {
            SerialNumber numer = new SerialNumber();
            numer.NrWywolania++;
            numer.SN = snString;
            funkcjeWspulne.AnalizujSN(ref numer);
            numer.NrWywolania++;

            string ret = "";
            ret = ret + "Klucz:" + numer.SN + "\n";
            numer.NrWywolania++;
            ret = ret + "'TYP PROGRAMU:" + ((int)numer.Programy).ToString();
            numer.NrWywolania++;
            ret = ret + "-" + numer.Programy.ToString() + "\n";
            numer.NrWywolania++;
            ret = ret + "TYP UPDATE:" + numer.UpDate.ToString() + "\n";
            numer.NrWywolania++;
            ret = ret + "update from:" + ((int)numer.OldProgram).ToString();
            numer.NrWywolania++;
            ret = ret + " - :" + numer.OldProgram.ToString();
            numer.NrWywolania++;

            if (numer.OK)
                ret += "\nNUMER JEST POPRAWNY !!!";
            else
                ret += "\nNUMER JEST ZŁY !!!";

            return ret;
        }

        public void RozszyfrujSN(string snString, out uint programy, out bool upDate, out bool isOK)
        {
            SerialNumber numer = new SerialNumber();
            numer.NrWywolania++;
            numer.SN = snString;
            funkcjeWspulne.AnalizujSN(ref numer);
            numer.NrWywolania++;
            programy = (uint)numer.Programy;
            numer.NrWywolania++;
            upDate = numer.UpDate;
            numer.NrWywolania++;
            isOK = numer.OK;
            numer = null;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so extended data from the key that contains
        /// PESEL, SN or AK aborts the read.
        /// </summary>
        public Dictionary<string, string> CzytajCalosc(TeleKeyTyp typ)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            ret.Add("PESEL", reg.funkcjeReg.OdczytajPeselKluczaUSB(typ));
            ret.Add("SN", reg.funkcjeReg.OdczytajSNZKluczaUSB(typ));
            ret.Add("AK", reg.funkcjeReg.OdczytajAKzKluczaUSB(typ));
            foreach (KeyValuePair<string, string> para in reg.funkcjeReg.OdczytajRozszezoneDaneZkluczaUSB(typ))
            {
                ret.Add(para.Key, para.Value);
            }
            return ret;
        }

        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
