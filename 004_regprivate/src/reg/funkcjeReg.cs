/*
 * Keeps a program's user registration in the Windows registry and on a USB key, and derives a
 * machine identifier from WMI hardware data. ZapiszREG packs the user fields into a fixed-width
 * byte block and an uppercase MD5 check string under a per-program subkey. OdczytajREG unpacks the
 * same layout, recomputes the check string, and deletes the entry through WyczyscRejestr when
 * either the check string or the stored program ID disagrees. The hive is HKLM for an elevated
 * process and HKCU otherwise, as decided by IsAdmin. The USB methods read and write SN, AK, name,
 * Pesel and address fields through native calls in funkcjeWspulne. They switch on TeleKeyTyp
 * between per-byte access for non-G keys and block transfers for G keys, and each writer and
 * reader pair shares one address map.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Management;
using reg_wspulne;


namespace reg
{
    /// <summary>
    /// Holds no fields; each method reaches the registry, WMI or the USB key directly, so methods
    /// are coupled only through the shared byte layouts and key addresses.
    /// </summary>
    static class funkcjeReg
    {
        /// <summary>
        /// Zwraca informację czy program uruchomiony został z uprawnieniami administratora czy nie (UAC).
        /// </summary>
        internal static bool IsAdmin()
        {
            // Any failure of the identity lookup is logged and treated as not elevated, so callers
            // then fall back to HKEY_CURRENT_USER.
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // Under UAC a non-elevated token reports false here even for a member of
                // Administrators, and this is what decides HKLM versus HKCU in the registry
                // methods.
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception)
            {
                Logger.WriteError("Admin detect error");
            }
            return false;
        }

        /// <summary>
        /// Builds a hardware fingerprint by concatenating, in order, the ProcessorId values, the
        /// BIOS characteristics list, the BIOS serial and the product UUID, then hashing the result
        /// with KodujMD5.
        /// </summary>
        public static string DajHIDCPU2()
        {
            List<string> id_sprzetu=new List<string>();
            //procesor
            try
            {
                ManagementClass mc = new ManagementClass("Win32_Processor");
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    foreach (PropertyData pd in mo.Properties)
                    {
                        if (pd.Name == "ProcessorId")
                        {
                            // A null property value makes ToString throw; the empty catch then
                            // keeps only the parts gathered so far, so the hash depends on which
                            // source failed.
                            id_sprzetu.Add(pd.Value.ToString());
                        }
                    }
                }
                ManagementClass mcbase = new ManagementClass("Win32_BIOS");
                foreach (ManagementObject mo in mcbase.GetInstances())
                {
                    foreach (PropertyData pd in mo.Properties)
                    {
                        if (pd.Name == "BiosCharacteristics")
                        {
                            if (pd.Value is ushort[])
                            {
                                ushort[] cechy = (ushort[])pd.Value;
                                string c = "";
                                for (int i = 0; i < cechy.Length; i++)
                                    c += " " + cechy[i].ToString();
                                id_sprzetu.Add(c);
                            }

                        }
                    }
                }
                //serial BIOS
                ManagementClass mcbase2 = new ManagementClass("Win32_BIOS");
                foreach (ManagementObject mo in mcbase2.GetInstances())
                {
                    foreach (PropertyData pd in mo.Properties)
                    {
                        if (pd.Name == "SerialNumber")
                        {
                            id_sprzetu.Add(pd.Value.ToString());
                        }
                    }
                }
                //uuid procki
                ManagementClass mcbase3 = new ManagementClass("Win32_ComputerSystemProduct");
                foreach (ManagementObject mo in mcbase3.GetInstances())
                {
                    foreach (PropertyData pd in mo.Properties)
                    {
                        if (pd.Name == "UUID")
                        {
                            id_sprzetu.Add(pd.Value.ToString());
                        }
                    }
                }

            }
            catch
            {
            }
            // Parts are joined with no separator; if nothing was collected, the hash is taken of
            // an empty string.
            string keyString="";
            for (int i = 0; i < id_sprzetu.Count; i++)
            {
                keyString += id_sprzetu[i];
            }
            return reg_wspulne.funkcjeWspulne.KodujMD5(keyString);
        }

        /// <summary>
        /// Types 1, 2 and 3 use the plain processor ID; any other value, including 0 or a negative
        /// one, uses the hashed fingerprint from DajHIDCPU2.
        /// </summary>
        public static string DajHIDCPU(int typ)
        {
            if (typ == 1 || typ==2 || typ==3)
                return DajHIDCPU1();
            else
                return DajHIDCPU2();
        }

        /// <summary>
        /// Returns the ProcessorId of the first Win32_Processor instance unhashed, or "-unknown-"
        /// when there is none or WMI throws.
        /// </summary>
        public static string DajHIDCPU1()
        {
            try
            {
                //procesor
                ManagementClass mc = new ManagementClass("Win32_Processor");
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    // Get refreshes the instance's properties from WMI before ProcessorId is read.
                    mo.Get();

                    return mo["ProcessorId"].ToString();
                }
            }
            catch
            {
            }
            return "-unknown-";
        }

        /// <summary>
        /// Writes one registry entry for each ListaProgramow member that shares a bit with
        /// IDProgramu. Each entry holds the RegisterFor block, the check string, IDBit and
        /// FullName, and errors are shown in a message box instead of being thrown.
        /// </summary>
        public static void ZapiszREG(string nazwa, string fullName, string ulica, string kodPocztowy, string miasto, string panstwo, string telefon, string fax, string email, bool aktualizacje, bool reklamy, reg_wspulne.Programy.ListaProgramow IDProgramu, string SN, string SNupdate, bool wyslano, string AK, string hid)
        {
            int licznik = 0;
            string keyPath = "";
            RegistryKey key = null;
            int[] values = (int[])Enum.GetValues(typeof(reg_wspulne.Programy.ListaProgramow));
            foreach (int tmpID in values)
            {
                UInt32 id = (uint)tmpID;
                if ((((UInt32)IDProgramu) & id) > 0)
                {
                    // licznik is not changed anywhere below, so this test passes for every enum
                    // value that shares a bit with IDProgramu.
                    if ((id & 1) > 0 || licznik==0)
                    {
                        StringBuilder sb = new StringBuilder();
                        // Field widths are 50, 50, 6, 20, 20, 20, 20 and 50 characters, padded
                        // with NUL, and OdczytajREG reads the same widths. PadRight does not cut a
                        // longer value, so an oversized field would shift every later offset.
                        sb.Append(nazwa.PadRight(50, '\0'));
                        sb.Append(ulica.PadRight(50, '\0'));
                        sb.Append(kodPocztowy.PadRight(6, '\0'));
                        sb.Append(miasto.PadRight(20, '\0'));
                        sb.Append(panstwo.PadRight(20, '\0'));
                        sb.Append(telefon.PadRight(20, '\0'));
                        sb.Append(fax.PadRight(20, '\0'));
                        sb.Append(email.PadRight(50, '\0'));
                        // The two flag bytes land at offsets 236 (aktualizacje) and 237 (reklamy).
                        if (aktualizacje)
                            sb.Append((char)1);
                        else
                            sb.Append('\0');
                        if (reklamy)
                            sb.Append((char)1);
                        else
                            sb.Append('\0');
                        byte[] bytIDP = BitConverter.GetBytes((UInt64)id);
                        // Eight NUL placeholders occupy offsets 238-245
                        // (50+50+6+20+20+20+20+50+1+1 = 238); the loop after encoding overwrites
                        // them with the bytes of the ID.
                        sb.Append("".PadRight(bytIDP.Length, '\0'));
                        // SN, SNupdate and AK take 255 characters each, with the wyslano flag
                        // between SNupdate and AK, giving a 1012-byte block when no value
                        // overflows its width.
                        sb.Append(SN.PadRight(255, '\0'));
                        sb.Append(SNupdate.PadRight(255, '\0'));
                        if (wyslano)
                            sb.Append((char)1);
                        else
                            sb.Append('\0');
                        sb.Append(AK.PadRight(255, '\0'));
                        // When bit 2 of the ID is set, the hid argument is appended to the subkey
                        // name, so OdczytajREG must be given the same hid to find the entry.
                        if ((id & 2) > 0) //dla KonfiguratoraUSB
                            keyPath = @"SOFTWARE\JALVORIO\" + Enum.GetName(typeof(reg_wspulne.Programy.ListaProgramow),id).Replace(",","_") + "_" + hid;
                        else
                            keyPath = @"SOFTWARE\JALVORIO\" + Enum.GetName(typeof(reg_wspulne.Programy.ListaProgramow), id).Replace(",", "_");
                        // Code page 0 is the system ANSI code page; the fixed offsets assume each
                        // character encodes to exactly one byte.
                        byte[] rejestracja = Encoding.GetEncoding(0).GetBytes(sb.ToString());
                        for (int i = 0; i < bytIDP.Length; i++)
                        {
                            // Copies the 8 ID bytes over the placeholders starting at offset 238.
                            rejestracja[238 + i] = bytIDP[i];
                        }
                        // The check string tags each field with a prefix and hashes the whole.
                        // FullName and the program ID are not part of it, and OdczytajREG must
                        // rebuild it with exactly these prefixes in this order.
                        StringBuilder sbCRC = new StringBuilder();
                        sbCRC.Append("N" + nazwa);
                        sbCRC.Append("u" + ulica);
                        sbCRC.Append("K" + kodPocztowy);
                        sbCRC.Append("M" + miasto);
                        sbCRC.Append("P" + panstwo);
                        sbCRC.Append("T" + telefon);
                        sbCRC.Append("f" + fax);
                        sbCRC.Append("E" + email);
                        // Booleans are added as True or False text; here reklamy comes before
                        // aktualizacje, the reverse of their byte order in the block.
                        sbCRC.Append("R" + reklamy.ToString());
                        sbCRC.Append("iF" + aktualizacje.ToString());
                        sbCRC.Append("SN" + SN);
                        sbCRC.Append("SNu" + SNupdate);
                        sbCRC.Append("wy" + wyslano.ToString());
                        sbCRC.Append("AK" + AK);
                        sbCRC = new StringBuilder(reg_wspulne.funkcjeWspulne.KodujMD5(sbCRC.ToString()).ToUpper());
                        try
                        {
                            // An elevated process writes under HKLM and any other under HKCU,
                            // while OdczytajREG looks in HKCU first and then HKLM.
                            if (funkcjeReg.IsAdmin())
                                key = Registry.LocalMachine;
                            else
                                key = Registry.CurrentUser;
                            // Opens the subkey for writing and creates it only if it does not
                            // exist yet.
                            key = key.OpenSubKey(keyPath, true);
                            if (key == null)
                            {
                                if (funkcjeReg.IsAdmin())
                                    key = Registry.LocalMachine;
                                else
                                    key = Registry.CurrentUser;
                                key = key.CreateSubKey(keyPath, RegistryKeyPermissionCheck.ReadWriteSubTree);
                            }
                            if (key != null)
                            {
                                key.SetValue("RegisterFor", rejestracja, RegistryValueKind.Binary);
                                // With the String kind the builder's text is stored, which is the
                                // uppercased result of KodujMD5.
                                key.SetValue("RegisterForCRC", sbCRC, RegistryValueKind.String);
                                // IDBit 64 tells OdczytajREG that the program ID field is 8 bytes;
                                // entries without this value are read with a 2-byte ID.
                                key.SetValue("IDBit", 64);
                                // An empty fullName falls back to nazwa, so FullName is always
                                // written.
                                if (string.IsNullOrEmpty(fullName))
                                    fullName = nazwa;
                                key.SetValue("FullName", fullName);
                                key.Flush();
                                key.Close();
                                Registry.LocalMachine.Flush();
                                Registry.LocalMachine.Close();
                            }
                            else
                            {
                                string msg = "Register key can`t create:";
                                if (key != null)
                                    msg = msg + "\n" + key.Name + "\\" + keyPath;
                                MessageBox.Show(msg);
                            }
                        }
                        catch (Exception badStuff)
                        {
                            // The catch sits inside the loop, so after a registry failure, such as
                            // missing rights, the message is shown and the next enum value is
                            // still processed.
                            string msg = badStuff.Message;
                            if (key != null)
                                msg = msg + "\n" + key.Name + "\\" + keyPath;
                            MessageBox.Show(msg);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Deletes the subkey named from IDProgramu.ToString() with commas replaced by underscores,
        /// in HKLM when elevated or HKCU otherwise. A missing subkey raises no error because
        /// throwOnMissingSubKey is false.
        /// </summary>
        public static void WyczyscRejestr(reg_wspulne.Programy.ListaProgramow IDProgramu)
        {
            string keyPath = "";
            RegistryKey key = null;
            try
            {
                if (funkcjeReg.IsAdmin())
                    key = Registry.LocalMachine;
                else
                    key = Registry.CurrentUser;

                keyPath = @"SOFTWARE\JALVORIO\" + IDProgramu.ToString().Replace(",", "_");
                key.DeleteSubKey(keyPath, false);
                key.Flush();
                Registry.LocalMachine.Flush();
                key.Close();
                Registry.LocalMachine.Close();
            }
            catch (Exception badStuff)
            {
                string msg = badStuff.Message;
                if (key != null)
                    msg = msg + "\n" + key.Name + "\\" + keyPath;
                MessageBox.Show(msg);
            }
        }

        /// <summary>
        /// Looks for the entry in HKCU, then HKLM, and decodes RegisterFor into the out values. It
        /// returns true only when the recomputed check string equals RegisterForCRC and the stored
        /// program ID equals IDProgramu. A mismatch also deletes the entry through WyczyscRejestr.
        /// </summary>
        public static bool OdczytajREG(reg_wspulne.Programy.ListaProgramow IDProgramu, out string nazwa, out string fullName, out string ulica, out string kodPocztowy, out string miasto, out string panstwo, out string telefon, out string fax, out string email, out bool acceptPE, out bool reklamy, out string SN, out string SNupdate, out bool wyslano, out string AK, string hid)
        {
            RegistryKey key = null;
            string keyPath = "";
            try
            {
                // Out values are set first so that every early return leaves them defined and
                // empty.
                nazwa = "";
                fullName = "";
                ulica = "";
                kodPocztowy = "";
                miasto = "";
                panstwo = "";
                telefon = "";
                fax = "";
                email = "";
                acceptPE = false;
                reklamy = false;
                SN = "";
                SNupdate = "";
                wyslano = false;
                AK = "";

                byte[] regPowstawowy = null;
                string regPowstawowyCRC = null;
                // Without an IDBit value the block is read as the older layout, which has a 2-byte
                // program ID.
                int idBit = 16; //rejestracja starsza
                key = Registry.CurrentUser;

                // Must mirror ZapiszREG's subkey naming; the hid suffix is used only when
                // IDProgramu includes the KonfiguratorUSB bit.
                if (((uint)IDProgramu & (uint)reg_wspulne.Programy.ListaProgramow.KonfiguratorUSB) > 0) //dla programów z HID'em
                    keyPath = @"SOFTWARE\JALVORIO\" + Enum.GetName(typeof(reg_wspulne.Programy.ListaProgramow), IDProgramu).Replace(",", "_") + "_" + hid;
                else
                    keyPath = @"SOFTWARE\JALVORIO\" + Enum.GetName(typeof(reg_wspulne.Programy.ListaProgramow), IDProgramu).Replace(",", "_");
                // The key is opened read-only, and HKCU wins when both hives hold the entry.
                key = key.OpenSubKey(keyPath, false);
                if (key == null)
                {
                    key = Registry.LocalMachine;
                    key = key.OpenSubKey(keyPath, false);
                    if (key == null)
                        return false;
                }
                // Each value is read only after its name is found, so an absent value keeps its
                // default instead of becoming null.
                List<string> valueNames = new List<string>(key.GetValueNames());
                if (valueNames.Contains("RegisterFor"))
                    regPowstawowy = (Byte[])key.GetValue("RegisterFor");

                if (valueNames.Contains("RegisterForCRC"))
                    regPowstawowyCRC = (string)key.GetValue("RegisterForCRC");
                
                if(valueNames.Contains("IDBit"))
                    idBit = (int)key.GetValue("IDBit", 64); //rejestracja nowsza
                if (valueNames.Contains("FullName"))
                    fullName = (string)key.GetValue("FullName");

                key.Close();
                Registry.LocalMachine.Close();

                //rejestracja ważna - jest RegisterFor i niema błędów
                int lp = 0;
                // A block shorter than the layout makes a later GetString or index throw, which
                // the catch reports as a failed read.
                if (regPowstawowy == null || regPowstawowy.Length == 0)
                    return false;
            
                // Each field is read at its fixed width and all NULs are removed, so padding
                // vanishes; lp tracks the running offset and must follow ZapiszREG's widths.
                nazwa = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 50).Replace(((char)0).ToString(), "");
                if (String.IsNullOrEmpty(fullName))
                    fullName = nazwa;
                lp = lp + 50;
                ulica = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 50).Replace(((char)0).ToString(), "");
                lp = lp + 50;
                kodPocztowy = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 6).Replace(((char)0).ToString(), "");
                lp = lp + 6;
                miasto = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 20).Replace(((char)0).ToString(), "");
                lp = lp + 20;
                panstwo = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 20).Replace(((char)0).ToString(), "");
                lp = lp + 20;
                telefon = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 20).Replace(((char)0).ToString(), "");
                lp = lp + 20;
                fax = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 20).Replace(((char)0).ToString(), "");
                lp = lp + 20;
                email = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 50).Replace(((char)0).ToString(), "");
                lp = lp + 50;
                // Offset 236 holds the byte that ZapiszREG fills from aktualizacje, and it is
                // returned here as acceptPE.
                acceptPE = regPowstawowy[lp] == 1;
                lp = lp + 1;
                reklamy = regPowstawowy[lp] == 1;
                lp = lp + 1;
                reg_wspulne.Programy.ListaProgramow IDProgramuTabl = 0;
                // Older entries store a 2-byte ID at offset 238 and newer ones an 8-byte ID, so SN
                // starts at 240 or at 246.
                if (idBit == 16)
                {
                    IDProgramuTabl = (reg_wspulne.Programy.ListaProgramow)BitConverter.ToInt16(regPowstawowy, lp);
                    lp = lp + 2;
                }
                else
                {
                    IDProgramuTabl = (reg_wspulne.Programy.ListaProgramow)BitConverter.ToUInt64(regPowstawowy, lp);
                    lp = lp + 8;
                }
                SN = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 255).Replace(((char)0).ToString(), "");
                lp = lp + 255;
                SNupdate = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 255).Replace(((char)0).ToString(), "");
                lp = lp + 255;
                wyslano = regPowstawowy[lp] == 1;
                lp = lp + 1;
                AK = Encoding.GetEncoding(0).GetString(regPowstawowy, lp, 255).Replace(((char)0).ToString(), "");
                // Rebuilt with the same prefixes and order as in ZapiszREG, so a changed field
                // value or a changed stored hash makes the two strings differ.
                StringBuilder sbCRC = new StringBuilder();
                sbCRC.Append("N" + nazwa);
                sbCRC.Append("u" + ulica);
                sbCRC.Append("K" + kodPocztowy);
                sbCRC.Append("M" + miasto);
                sbCRC.Append("P" + panstwo);
                sbCRC.Append("T" + telefon);
                sbCRC.Append("f" + fax);
                sbCRC.Append("E" + email);
                sbCRC.Append("R" + reklamy.ToString());
                sbCRC.Append("iF" + acceptPE.ToString());
                sbCRC.Append("SN" + SN);
                sbCRC.Append("SNu" + SNupdate);
                sbCRC.Append("wy" + wyslano.ToString());
                sbCRC.Append("AK" + AK);
                sbCRC = new StringBuilder(reg_wspulne.funkcjeWspulne.KodujMD5(sbCRC.ToString()).ToUpper());
                // Either a check-string mismatch or a block written for a different program ID
                // counts as invalid. The entry is then deleted, both hashes and both IDs are
                // logged, and false is returned.
                if (sbCRC.ToString() != regPowstawowyCRC || IDProgramu != IDProgramuTabl)
                {
                    WyczyscRejestr(IDProgramu);
                    Logger.LogInfo("OdczytajREG:" + "\n1:" + sbCRC.ToString() + "\n2:" + regPowstawowyCRC + "\n3:" + IDProgramu.ToString() + "\n4:" + IDProgramuTabl);
                    return false;
                }

                return true;
            }
            catch (Exception badStuff)
            {
                // Any exception resets the out values, logs the error, shows the message with the
                // key path, and returns false.
                nazwa = "";
                fullName = "";
                ulica = "";
                kodPocztowy = "";
                miasto = "";
                panstwo = "";
                telefon = "";
                fax = "";
                email = "";
                acceptPE = false;
                reklamy = false;
                IDProgramu = 0;
                SN = "";
                SNupdate = "";
                wyslano = false;
                AK = "";
                Logger.WriteError("Odczyt z rejestru danych użytkownika:\n" + badStuff.Message + "\n" + badStuff.Source);
                string msg = badStuff.Message;
                if (key != null)
                    msg = msg + "\n" + key.Name + "\n" + keyPath;
                MessageBox.Show(msg);
                return false;
            }
        }

        /// <summary>
        /// Reads the SN from key addresses 0-31, one byte per call; a G-type key goes to the block
        /// reader instead.
        /// </summary>
        public static string OdczytajSNZKluczaUSB(TeleKeyTyp typ)
        {
            if (typ == TeleKeyTyp.G)
                return OdczytajSNZKluczaUSB_G();
            
            ushort data = 0;
            ushort stan = 0;
            string wynik = "";

            for (UInt16 i = 0; i < 32; i++)
            {
                // Reads one byte at address i into data; stan 1 signals failure, which discards
                // everything read so far and returns an empty string.
                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Odczyt, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref i, ref data);
                if (stan == 1)
                {
                    return "";
                }
                else if ((char)data != 0)
                {
                    wynik += Encoding.GetEncoding(0).GetString(new byte[]{(byte)data });
                }
            }
            return wynik;
        }

        /// <summary>
        /// Same per-byte read as OdczytajSNZKluczaUSB, over addresses 32-63, where
        /// ZapiszAKDoKluczaUSB stores AK.
        /// </summary>
        public static string OdczytajAKzKluczaUSB(TeleKeyTyp typ)
        {
            if (typ == TeleKeyTyp.G)
                return OdczytajAKZKluczaUSB_G();

            ushort data = 0;
            ushort stan = 0;
            string wynik = "";

            for (UInt16 i = 32; i < 64; i++)
            {
                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Odczyt, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref i, ref data);
                if (stan == 1)
                {
                    return "";
                }
                else if ((char)data != 0)
                {
                    wynik += Encoding.GetEncoding(0).GetString(new byte[] { (byte)data });
                }
            }
            return wynik;
        }
        /// <summary>
        /// Odczyt Nazwa ze starszego klucza
        /// </summary>
        public static string OdczytajNazweZKluczaUSB(TeleKeyTyp typ)
        {
            // Only a C-type key holds the name, at addresses 64-113; every other type gets an
            // empty string.
            if (typ == TeleKeyTyp.C)
            {
                ushort data = 0;
                ushort stan = 0;
                string wynik = "";

                for (UInt16 i = 64; i < 64 + 50; i++)
                {
                    funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Odczyt, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref i, ref data);
                    if (stan == 1)
                    {
                        return "";
                    }
                    else if ((char)data != 0)
                    {
                        wynik += Encoding.GetEncoding(0).GetString(new byte[] { (byte)data });
                    }
                }
                return wynik;
            }
            return "";
        }

        /// <summary>
        /// Odczyt wersji klucza 128 , 256 
        /// </summary>
        public static string OdczytajWersjeKluczaUSB(TeleKeyTyp typ)
        {
            // Reads address 120 once on a C-type key: a failed read is reported as "128" and a
            // successful one as "256". Other types return null.
            if (typ == TeleKeyTyp.C)
            {
                ushort data = 0;
                ushort stan = 0;
                ushort addres = 120;
                
                    funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Odczyt, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);                
                if (stan == 1)
                {
                    return "128";
                }
                else
                {
                    //odczytany
                    return "256";
                }
            }
            return null;
        }

        /// <summary>
        /// Reads 132 bytes from addresses 120-251 and splits them on character 1 into seven fields,
        /// in the order ZapiszRozszezoneDaneDoKluczaUSB writes them; a failed byte read returns
        /// null.
        /// </summary>
        public static Dictionary<string, string> OdczytajRozszezoneDaneZkluczaUSB(TeleKeyTyp typ)
        {
            if (typ == TeleKeyTyp.G)
                return OdczytajRozszezoneDanezKluczaUSB_G();

            ushort data = 0;
            ushort stan = 0;
            string wynik = "";

            for (UInt16 i = 120; i < 120 + 132; i++)
            {
                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Odczyt, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref i, ref data);
                if (stan == 1)
                {
                    return null;
                }
                else if ((char)data != 0)
                {
                    wynik += Encoding.GetEncoding(0).GetString(new byte[] { (byte)data });
                }
            }

            Dictionary<string, string> wynikS = new Dictionary<string, string>();
            List<string> daneTABL = new List<string>();
            daneTABL.AddRange(wynik.Split((char)1));
            // Missing trailing fields become empty strings so that every key is present. For text
            // A, character 1, B, Miasto is A, KodPocztowy is B and the other five are empty.
            while (daneTABL.Count < 7)
                daneTABL.Add("");
            wynikS.Add("Miasto", daneTABL[0]);
            wynikS.Add("KodPocztowy", daneTABL[1]);
            wynikS.Add("Ulica", daneTABL[2]);
            wynikS.Add("Telefon", daneTABL[3]);
            wynikS.Add("Fax", daneTABL[4]);
            wynikS.Add("Email", daneTABL[5]);
            wynikS.Add("Panstwo", daneTABL[6]);

            return wynikS;
        }

        /// <summary>
        /// Odczytuje Pesel z klucza pod konkretnym adresem
        /// </summary>
        public static string OdczytajPeselKluczaUSB(TeleKeyTyp typ)
        {
            // Reads addresses 114-119 and keeps only letters and digits, so padding and other
            // bytes are dropped.
            if (typ == TeleKeyTyp.G)
                return OdczytajPeselZKluczaUSB_G();

            ushort data = 0;
            ushort stan = 0;
            string wynik = "";

            for (UInt16 i = 114; i < 120 ; i++)
            {
                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Odczyt, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref i, ref data);
                if (stan == 1)
                {
                    return "";
                }
                else
                {
                    //odczytany
                    char c = Encoding.GetEncoding(0).GetString(new byte[] { (byte)data })[0];
                    if (char.IsLetterOrDigit(c))
                        wynik += c;
                }
            }

            return wynik;
            
        }

        /// <summary>
        /// daneSparsowane must hold all seven keys used below; a missing key throws
        /// KeyNotFoundException to the caller.
        /// </summary>
        public static bool ZapiszRozszezoneDaneDoKluczaUSB(TeleKeyTyp typ, Dictionary<string, string> daneSparsowane)
        {
            if (typ == TeleKeyTyp.G)
                return ZapiszRozszezoneDaneDoKluczaUSB_G(daneSparsowane);

            ushort data = 0;
            ushort stan = 0;
            ushort addres = 0;
            string dane = "";
            //zerowanie zapisu
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Write_erase_TYLKO_Wszystkie,
                funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
            // The erase call above runs before any write, and its stan is not checked because the
            // first write overwrites it.
            int maxPamiec = 132;
            dane = daneSparsowane["Miasto"];
            // A field is added with its character-1 separator only while the total stays under
            // 132, so an overlong field is dropped while a later shorter one may still fit. At 120
            // characters, a 15-character Ulica (136) is skipped but a 9-character Telefon (130) is
            // added.
            if ((dane + (char)1 + daneSparsowane["KodPocztowy"]).Length < maxPamiec)
                dane = dane + (char)1 + daneSparsowane["KodPocztowy"];
            if ((dane + (char)1 + daneSparsowane["Ulica"]).Length < maxPamiec)
                dane = dane + (char)1 + daneSparsowane["Ulica"];
            if ((dane + (char)1 + daneSparsowane["Telefon"]).Length < maxPamiec)
                dane = dane + (char)1 + daneSparsowane["Telefon"];
            if ((dane + (char)1 + daneSparsowane["Fax"]).Length < maxPamiec)
                dane = dane + (char)1 + daneSparsowane["Fax"];
            if ((dane + (char)1 + daneSparsowane["Email"]).Length < maxPamiec)
                dane = dane + (char)1 + daneSparsowane["Email"];
            if ((dane + (char)1 + daneSparsowane["Panstwo"]).Length < maxPamiec)
                dane = dane + (char)1 + daneSparsowane["Panstwo"];
            // Miasto is taken whole, so it alone can pass the limit; this cut then keeps its first
            // 132 characters.
            if (dane.Length > maxPamiec)
                dane = dane.Substring(0, maxPamiec);
            addres = 120;
            // Writes exactly 132 bytes to addresses 120-251, padding with zeros after the text;
            // each character becomes the first byte of its ANSI encoding.
            for (int i = 0; i < maxPamiec; i++)
            {
                if (i >= dane.Length)
                    data = 0;
                else
                    data = Encoding.GetEncoding(0).GetBytes(dane[i].ToString())[0];
                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Zapis, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);                
                // stan 1 from any single write returns false at once, and the bytes already
                // written stay on the key.
                if (stan == 1)
                {
                    return false;
                }
                addres++;
            }
            // A final call follows the writes, made with addres already past the written range at
            // 252; stan 1 from it also returns false.
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Operacja_a_NIE_wiadomo_co_robi,
                funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
            if (stan == 1)
            {
                return false;
            }
            return true;
        }

        public static bool ZapiszNazweDoKluczaUSB(TeleKeyTyp typ, string nazwa)
        {
            if (typ == TeleKeyTyp.G)
                return ZapiszNazweDoKluczaUSB_G(nazwa);

            // The name is cut to 50 characters and written, zero-padded, to addresses 64-113 with
            // the same erase, write and final-call sequence.
            int maxPamiec = 50;
            if (nazwa.Length > maxPamiec)
                nazwa = nazwa.Substring(0, maxPamiec);

            ushort data = 0;
            ushort stan = 0;
            ushort addres = 0;

            //zerowanie zapisu
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Write_erase_TYLKO_Wszystkie, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
            addres = 64;
            for (int i = 0; i < maxPamiec; i++)
            {
                if (i >= nazwa.Length)
                    data = 0;
                else
                    data = Encoding.GetEncoding(0).GetBytes(nazwa[i].ToString())[0];

                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Zapis, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
                if (stan == 1)
                {
                    return false;
                }
                addres++;
            }
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Operacja_a_NIE_wiadomo_co_robi, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
            if (stan == 1)
            {
                return false;
            }
            return true;

        }

        public static bool ZapiszSNDoKluczaUSB(TeleKeyTyp typ, string SN)
        {
            if (typ == TeleKeyTyp.G)
                return ZapiszSNDoKluczaUSB_G(SN);

            // SN is cut to 32 characters and written, zero-padded, to addresses 0-31.
            int maxPamiec = 32;
            if (SN.Length > maxPamiec)
                SN = SN.Substring(0, 32);

            ushort data = 0;
            ushort stan = 0;
            ushort addres = 0;

            //zerowanie zapisu
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Write_erase_TYLKO_Wszystkie, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
            addres = 0;
            for (int i = 0; i < maxPamiec; i++)
            {
                if (i >= SN.Length)
                    data = 0;
                else
                    data = Encoding.GetEncoding(0).GetBytes(SN[i].ToString())[0];

                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Zapis, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
                if (stan == 1)
                {
                    return false;
                }
                addres++;
            }
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Operacja_a_NIE_wiadomo_co_robi, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
            if (stan == 1)
            {
                return false;
            }
            return true;
        }

        public static bool ZapiszAKDoKluczaUSB(TeleKeyTyp typ, string AK)
        {
            if (typ == TeleKeyTyp.G)
                return ZapiszAKDoKluczaUSB_G(AK);
            int maxPamiec = 32;
            if (AK.Length > maxPamiec)
                AK = AK.Substring(0, 32);

            ushort data = 0;
            ushort stan = 0;
            ushort addres = 0;

            //zerowanie zapisu
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Write_erase_TYLKO_Wszystkie, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);
            // AK goes to addresses 32-63, directly after the SN area.
            addres = (ushort)maxPamiec;
            for (int i = 0; i < maxPamiec; i++)
            {
                if (i >= AK.Length)
                    data = 0;
                else
                    data = Encoding.GetEncoding(0).GetBytes(AK[i].ToString())[0];

                funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Zapis, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);                
                if (stan == 1)
                {
                    return false;
                }
                addres++;
            }
            funkcjeWspulne.TVK_TeleKey((byte)funkcjeWspulne.Czynnosci.Operacja_a_NIE_wiadomo_co_robi, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref stan, ref addres, ref data);            
            if (stan == 1)
            {
                return false;
            }
            return true;
        }




        


        /// <summary>
        /// Reads the SN from a G-type key with one block call using operation 6, which fills 32
        /// bytes from address 8 into a pinned buffer whose address the native call receives.
        /// </summary>
        public static string OdczytajSNZKluczaUSB_G()
        {

            ushort sizeReplay = 32;
            ushort addert = 8;
            Byte[] buffer = new Byte[sizeReplay];
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            funkcjeWspulne.TVK_TeleKeyTMP(6, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref sizeReplay, ref addert, handle.AddrOfPinnedObject());
            handle.Free();
            // NUL padding is kept, so the returned string is always 32 characters long.
            return Encoding.ASCII.GetString(buffer);
        }

        public static string OdczytajAKZKluczaUSB_G()
        {

            ushort sizeReplay = 32;
            // The AK block sits at 40-71, directly after the SN block at 8-39.
            ushort addert = 40;
            Byte[] buffer = new Byte[sizeReplay];
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            funkcjeWspulne.TVK_TeleKeyTMP(6, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref sizeReplay, ref addert, handle.AddrOfPinnedObject());
            handle.Free();
            return Encoding.ASCII.GetString(buffer);
        }

        public static string OdczytajPeselZKluczaUSB_G()
        {

            ushort sizeReplay = 8;
            ushort addert = 0;
            Byte[] buffer = new Byte[sizeReplay];
            GCHandle handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            funkcjeWspulne.TVK_TeleKeyTMP(6, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref sizeReplay, ref addert, handle.AddrOfPinnedObject());
            handle.Free();
            // Unlike the SN and AK readers, this one trims whitespace and removes NULs from the 8
            // bytes read at address 0.
            return Encoding.ASCII.GetString(buffer).Trim().Replace("\0",null);
        }




        /// <summary>
        /// Accepts only a 32-character SN and writes it with operation 7 in four 8-byte chunks, at
        /// 8, 16, 24 and 32.
        /// </summary>
        public static bool ZapiszSNDoKluczaUSB_G(string SN)
        {
            ushort sizeReplay = 32;
            if (SN.Length != sizeReplay)
            {
                //nie zapisujemy -> błedny SN
                return false;
            }
            //nowy klucz
            ushort addert = 8;
            // ASCII gives one byte per character, so serial has exactly 32 bytes and every 8-byte
            // chunk copy stays in range.
            Byte[] serial = Encoding.ASCII.GetBytes(SN);

            for (UInt16 i = 0; i < serial.Length; )
            {
                UInt16 s = 8;
                Byte[] data = new Byte[s];
                Array.Copy(serial, i, data, 0, s);

                // s goes in as the chunk size and comes back as a status; a value of 1 means
                // failure and stops the write, leaving earlier chunks in place.
                funkcjeWspulne.TVK_TeleKey(7, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref s, ref addert, ref data);
                if (s == 1)
                {
                    return false;
                }

                i += Convert.ToUInt16(data.Length);
                addert += Convert.ToUInt16(data.Length);
            }
            return true;
        }

        /// <summary>
        /// Same as ZapiszSNDoKluczaUSB_G, with a 32-character AK written in chunks at 40, 48, 56
        /// and 64.
        /// </summary>
        public static bool ZapiszAKDoKluczaUSB_G(string AK)
        {
            ushort sizeReplay = 32;
            if (AK.Length != sizeReplay)
            {
                //nie zapisujemy -> błedny AK
                return false;
            }
            //nowy klucz
            ushort addert = 40;
            Byte[] lic = Encoding.ASCII.GetBytes(AK);

            for (UInt16 i = 0; i < lic.Length; )
            {
                UInt16 s = 8;
                Byte[] data = new Byte[s];
                Array.Copy(lic, i, data, 0, s);

                funkcjeWspulne.TVK_TeleKey(7, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref s, ref addert, ref data);                
                if (s == 1)
                {
                    return false;
                }

                i += Convert.ToUInt16(data.Length);
                addert += Convert.ToUInt16(data.Length);
            }
            return true;
        }

        /// <summary>
        /// Reads the area from address 72 upward in 64-byte buffers at positions 72, 136 and so on
        /// up to 968, which is 15 reads in all. The last read asks for 55 bytes (1023 - 968).
        /// </summary>
        public static Dictionary<string, string> OdczytajRozszezoneDanezKluczaUSB_G()
        {
            try
            {
                ushort sizeReplay = 64;
                ushort addert = 64;
                ushort postion = 72;
                StringBuilder wynik = new StringBuilder();
                while (postion < 1023)
                {
                    Byte[] data = new Byte[addert];

                    funkcjeWspulne.TVK_TeleKey(6, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref sizeReplay, ref postion, ref data);
                    
                    // All 64 buffer bytes are decoded each time, and NULs are removed after the
                    // loop.
                    wynik.Append(Encoding.GetEncoding(0).GetString(data));
                    postion += Convert.ToUInt16(data.Length);
                    
                    if (1023 - postion < addert)
                        sizeReplay = (ushort)(1023 - postion);
                    else
                        sizeReplay = addert;
                }
                List<string> daneTABL = new List<string>();
                wynik = wynik.Replace("\0", null);
                // Split on character 1 into eight fields, padded with empty strings, in the order
                // ZapiszRozszezoneDaneDoKluczaUSB_G writes them, with Nazwa first.
                daneTABL.AddRange(wynik.ToString().Split((char)1));
                while (daneTABL.Count < 8)
                    daneTABL.Add("");
                return new Dictionary<string, string>()
                { {"Nazwa", daneTABL[0]},
                { "Miasto", daneTABL[1] },
                { "KodPocztowy", daneTABL[2] },
                { "Ulica", daneTABL[3] },
                { "Telefon", daneTABL[4] },
                { "Fax", daneTABL[5] },
                { "Email", daneTABL[6] },
                { "Panstwo", daneTABL[7] }};
            }
            catch (Exception )
            {
            }
            // Any exception during the reads or the split yields null.
            return null;
        }

        /// <summary>
        /// All eight keys must be present. They are joined with character 1, padded with NULs to
        /// 951 characters (1023 - 72), and written in 8-byte chunks from address 72.
        /// </summary>
        public static bool ZapiszRozszezoneDaneDoKluczaUSB_G(Dictionary<string, string> daneSparsowane)
        {
            StringBuilder dane = new StringBuilder();
            dane.Append(daneSparsowane["Nazwa"] + (char)1);
            dane.Append(daneSparsowane["Miasto"] + (char)1);
            dane.Append(daneSparsowane["KodPocztowy"] + (char)1);
            dane.Append(daneSparsowane["Ulica"] + (char)1);            
            dane.Append(daneSparsowane["Telefon"] + (char)1);
            dane.Append(daneSparsowane["Fax"] + (char)1);
            dane.Append(daneSparsowane["Email"] + (char)1);
            dane.Append(daneSparsowane["Panstwo"]);

            ushort sizeReplay = 8;
            ushort addert = 72;

            // Text already longer than 951 characters is not padded, and only its first 951
            // characters are written.
            while (dane.Length < 1023 - addert)
                dane.Append("\0");

            string daneS = dane.ToString();
            

            while (addert < 1023)
            {
                Byte[] data = new Byte[sizeReplay];                
                
                // The string index is addert - 72, so the chunk written at address 80 holds
                // characters 8-15.
                Encoding.GetEncoding(0).GetBytes(daneS, Convert.ToInt32(addert - 72), Convert.ToInt32(sizeReplay), data, 0);

                // This overload reports failure through its bool result instead of a status of 1.
                if (!funkcjeWspulne.TVK_TeleKey(7, funkcjeWspulne.PASS1, funkcjeWspulne.PASS2, ref sizeReplay, ref addert, ref data))
                {
                    return false;
                }

                addert += Convert.ToUInt16(data.Length);
                // The chunk size shrinks only at the end: 118 chunks of 8 reach 1016, then one
                // chunk of 7 fills up to 1022, and the loop stops at 1023.
                sizeReplay = Convert.ToUInt16(1023 - addert);
                
                if (sizeReplay > 8)
                    sizeReplay = 8;

            }
            return true;
        }

        public static bool ZapiszNazweDoKluczaUSB_G(string nazwa)
        {
            return false;
        }
    }
}
