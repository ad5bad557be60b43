/*
 * Parses measurement strings such as "4,7 kΩ" or "230V" into a number, an EnumUnit and an
 * EnumPrefix, rescales values between prefixes, and rewrites values for display with a prefix
 * chosen from the value's size. Every parser first runs NormaliseString, which strips spaces,
 * brackets and angle brackets and turns both '.' and ',' into the current culture's decimal
 * separator. It then strips a trailing unit name and then a trailing prefix name before parsing
 * the rest as a number. ParseToAwesomeValue chains ParseToDefaultUnit, ConvertString and
 * ParseUnitFromValue. All members are static and share no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Model
{
    public class ValueOperation
    {
        /// <summary>
        /// Member names are the exact suffix text matched by the parsers and written by
        /// ConvertString. Values run from 0 in declaration order, so Enum.GetValues scans them in
        /// that order and the first matching suffix wins: VA is tried before A and V, so "10kVA"
        /// gives VA. Percent is never matched by name; callers test for '%' separately. NaN marks
        /// that no unit was found.
        /// </summary>
        public enum EnumUnit
        {
            VA = 0,
            Wh,
            A,
            V,
            m,
            s,
            Ω,
            W,
            Hz,
            var,
            lx,
            Percent,
            NaN,
        }

        /// <summary>
        /// Each underlying value is the power-of-ten exponent used when scaling, so converting
        /// between two prefixes multiplies by 10^(old - new). NaN is 0, a factor of 1, and
        /// ConvertString does not print it. Prefix names are distinct single letters plus "NaN", so
        /// at most one can match the end of a string.
        /// </summary>
        public enum EnumPrefix
        {
            T = 12,
            G = 9,
            M = 6,
            k = 3,
            d = 2,
            NaN = 0,
            m = -3,
            μ = -6,
            n = -9,
            p = -12,
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws for a name that is not a member, so unknown text
        /// raises an exception instead of reaching the NaN return. A numeric string such as "3" is
        /// accepted and cast to that value.
        /// </summary>
        public static EnumUnit ParseUnit(string unit)
        {
            if (string.IsNullOrEmpty(unit))
                return EnumUnit.NaN;

            Object tempObject = Enum.Parse(typeof(EnumUnit), unit);
            if (tempObject != null)
                return (EnumUnit)tempObject;

            return EnumUnit.NaN;
        }

        /// <summary>
        /// Works on the raw string without NormaliseString. It returns the first unit name the text
        /// ends with, in declaration order: "230V" gives V and "5mA" gives A.
        /// </summary>
        public static EnumUnit ParseUnitFromValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return EnumUnit.NaN;

            foreach (EnumUnit item in Enum.GetValues(typeof(EnumUnit)))
            {
                if (value.EndsWith(item.ToString()))
                    return item;
            }

            return EnumUnit.NaN;
        }

        /// <summary>
        /// The '%' test comes first because the Percent member's name never appears in a value
        /// string. Otherwise it returns the matched unit's name, or an empty string when none
        /// matches.
        /// </summary>
        public static string ParseUnitFromValueString(string value)
        {
            if (string.IsNullOrEmpty(value))
                return String.Empty;
            else if (value.EndsWith("%"))
                return "%";

            foreach (EnumUnit item in Enum.GetValues(typeof(EnumUnit)))
            {
                if (value.EndsWith(item.ToString()))
                    return item.ToString();
            }

            return String.Empty;
        }

        /// <summary>
        /// Follows the same rules as ParseUnit: any non-member name makes Enum.Parse throw.
        /// </summary>
        public static EnumPrefix ParsePrefix(string prefix)
        {
            if (string.IsNullOrEmpty(prefix))
                return EnumPrefix.NaN;

            Object tempObject = Enum.Parse(typeof(EnumPrefix), prefix);
            if (tempObject != null)
                return (EnumPrefix)tempObject;

            return EnumPrefix.NaN;
        }

        /// <summary>
        /// Only the character just before the last one is read. This finds the prefix only when the
        /// unit is a single character: "10kV" gives k. Any character that is not a prefix name
        /// makes Enum.Parse throw, and the catch turns that into NaN.
        /// </summary>
        public static EnumPrefix ParsePrefixFromValue(string value)
        {
            try
            {

                if (string.IsNullOrEmpty(value))
                    return EnumPrefix.NaN;

                value = NormaliseString(value);
                
                if (value.Length > 1)
                {
                    Object tempObject = null;
                    // A digit here means the value has no prefix, as in "10V". Strings of length
                    // one or less skip this block and return NaN.
                    char c = value[value.Length - 2];
                    if (Char.IsDigit(c))
                    { 
                        tempObject = EnumPrefix.NaN; 
                    }
                    else
                    { 
                        tempObject = Enum.Parse(typeof(EnumPrefix), c.ToString()); 
                    }
                    if (tempObject != null)
                        return (EnumPrefix)tempObject;
                }

                return EnumPrefix.NaN;

            }catch{
                return EnumPrefix.NaN;
            }

        }

        /// <summary>
        /// string.Replace with a null new value deletes the matched text. Mapping "Ohm" to Ω lets
        /// the unit scan match resistances. The separator swap lets double.TryParse and
        /// decimal.TryParse, which use the current culture, read either "1.5" or "1,5".
        /// </summary>
        private static string NormaliseString(string tekst)
        {
            // usunięcie niepotrzebnych znaków i zamiana separatora tak, aby całość była kompatybilna w obecnych ustawieniach regionalnych
            return tekst.Replace(" ", null)
                    .Replace("[", null)
                    .Replace("(", null)
                    .Replace("]", null)
                    .Replace(")", null)
                    .Replace(">", null)
                    .Replace("<", null)
                    .Replace("Ohm","Ω")
                    .Replace('Ω', 'Ω')
                    .Replace(".", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator)
                    .Replace(",", CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
        }

        /// <summary>
        /// The value returned is the number without the prefix applied. For example, "1,5 kV"
        /// becomes "1&lt;sep&gt;5kV" after normalising. V is matched and stripped, then k, so value
        /// is 1.5, unit V and prefix k.
        /// </summary>
        public static bool TryParse(string valueString, out double value, out EnumUnit unit, out EnumPrefix prefix)
        {
            // Zwraca ciąg liczbowy, zamieniony na wartość liczbową
            // metoda wykrywa jednostkę, odczytuje i zwraca wartość repezentowaną przez ciąg w podstawowej formie 

            value = 0d;
            unit = EnumUnit.NaN;
            prefix = EnumPrefix.NaN;

            // Sprawdzenie wstępne, czy ciąg nie jest pusty
            if (string.IsNullOrEmpty(valueString))
                return false;

            valueString = NormaliseString(valueString);

            bool result = false;

            // Wartość procenowa wykrywana na samym początku, obsługa błędu braku prefiksu (pomimo braku w opisie modułu, nadprogramowa funkcjonalność)
            if (valueString.EndsWith("%"))
            {
                // A trailing '%' is handled before the unit scan. A prefix is still looked for
                // afterwards, so "5k%" yields prefix k.
                unit = EnumUnit.Percent;
                valueString = valueString.Remove(valueString.Length - 1);
                result = true;
            }

            if (result == false)
            {
                // Sprawdzenie, jaka jednostka
                foreach (EnumUnit item in Enum.GetValues(typeof(EnumUnit)))
                {
                    // Only the first matching unit in declaration order is removed; the break
                    // stops the scan.
                    if (valueString.EndsWith(item.ToString()))
                    {
                        unit = item;
                        valueString = valueString.Remove(valueString.Length - item.ToString().Length);
                        result = true;
                        break;
                    }
                } 

                
            }

            // The prefix is only looked for after a unit or '%' was found. Without a unit, a
            // trailing letter stays in the string and makes the numeric parse fail.
            if (result)
            {
                // Sprawdzenie, jakiego rzędu prefix -> do 10^k
                foreach (EnumPrefix item in Enum.GetValues(typeof(EnumPrefix)))
                {
                    if (valueString.EndsWith(item.ToString()))
                    {
                        prefix = item;
                        valueString = valueString.Remove(valueString.Length - item.ToString().Length);
                        result = true;
                        break;
                    }
                }
            }

            // result is false only when no unit matched, which leaves unit at NaN, so this parse
            // runs for every non-empty input. For a plain "42" it returns true with unit and
            // prefix both NaN.
            if (result == true || unit == EnumUnit.NaN)
            {
                result = double.TryParse(valueString, out value);
            }

            return result;
        }

        /// <summary>
        /// Konwersja wartości podanej w ciągu znaków według parametrów
        /// </summary>
        public static string ConvertString(string valueString, EnumPrefix newPrefix, string formatString, string defaultValue)
        {
            // Rescales a parsed string to newPrefix and rebuilds it as number, space, prefix,
            // unit. Example: "1500 V" to k gives 1500 × 10^(0-3) = 1.5, printed "1.5 kV". The
            // decimal round trip trims double noise, and it throws OverflowException when the
            // scaled value is outside decimal's range. When no unit was found, the unit text is
            // "NaN". Unparsable input returns defaultValue.
            EnumPrefix oldPrefix;
            EnumUnit unit;
            double tempValue;
            if (TryParse(valueString, out tempValue, out unit, out oldPrefix))
            {
                if (string.IsNullOrEmpty(formatString)) formatString = "0.##";
                // Konwersja do nowej formy prefiksu (normowanej z newPrefix)
                tempValue = (double)(Convert.ToDecimal(tempValue * Math.Pow(10d, (int)oldPrefix - (int)newPrefix)));
                // konwersja elementu do signowanego stringa
                valueString = tempValue.ToString(formatString) + " ";
                if ((int)newPrefix != 0) valueString += newPrefix.ToString();
                valueString += unit.ToString();
                return valueString;
            }
            else
                return defaultValue;
        }

        /// <summary>
        /// Konwersja wartości podanej liczby do innego prefiksu
        /// </summary>
        public static decimal ConvertFromTo(decimal value, EnumPrefix oldPrefix, EnumPrefix newPrefix)
        {
            // Konwersja do nowej formy prefiksu (normowanej z newPrefix)
            value *= Convert.ToDecimal(Math.Pow(10d, (int)oldPrefix - (int)newPrefix));
            // Example: 2500 with prefix NaN to k multiplies by 10^-3, giving 2.5.
            return value;
        }

        /// <summary>
        /// Konwersja wartości podanej liczby do innego prefiksu z podaniem optymalnego formatu prezentacji wyniku
        /// </summary>
        public static string ConvertFromTo(decimal value, EnumPrefix oldPrefix, EnumPrefix newPrefix, string formatString)
        {
            // Konwersja do nowej formy prefiksu (normowanej z newPrefix)
            value *= Convert.ToDecimal(Math.Pow(10d, (int)oldPrefix - (int)newPrefix));
            // Same scaling as the decimal overload; the result is formatted with formatString
            // under the current culture.
            return value.ToString(formatString);
        }

        /// <summary>
        /// Konwersja wartości podanej liczby do innego prefiksu z zaokrągleniem do podanej liczby miejsc po przecinku
        /// </summary>
        public static decimal ConvertFromTo(decimal value, EnumPrefix oldPrefix, EnumPrefix newPrefix, int decimalPlace)
        {
            // Konwersja do nowej formy prefiksu (normowanej z newPrefix)
            value = Convert.ToDecimal(decimal.ToDouble(value) * Math.Pow(10d, (int)oldPrefix - (int)newPrefix));
            // The scaling goes through double, then rounds midpoints away from zero: 2.5 rounded
            // to 0 places gives 3.
            return decimal.Round(value, decimalPlace, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Przekształca wartość wejściową do powiedzmy wyświetlanej wartości
        /// </summary>
        /// <param name="valueString">Ciąg wejściowy</param>
        public static bool ParseToDefaultUnit(string valueString, out double wynik)
        {
            // Delegates to the decimal overload and sets double.NaN when parsing fails.
            decimal tempWynik;
            if (ParseToDefaultUnit(valueString, out tempWynik))
            {
                wynik = Convert.ToDouble(tempWynik);
                return true;
            }
            else
            {
                wynik = double.NaN;
                return false;
            }
        }

        /// <summary>
        /// Przekształca wartość wejściową do postaci w jednostkach podstawowych
        /// </summary>
        /// <param name="valueString">Ciąg wejściowy</param>
        public static bool ParseToDefaultUnit(string valueString, out decimal wynik)
        {
            // Unlike TryParse, the prefix is stripped even when no unit matched, and there is no
            // '%' handling, so "50%" fails to parse. Example: "4.7 kΩ" loses Ω, then k, leaving
            // 4.7, which is scaled by 10^3 to 4700.
            valueString = NormaliseString(valueString); // Zamiana separatora i usunięcie białych znaków
            
            foreach (EnumUnit item in Enum.GetValues(typeof(EnumUnit)))
            { 
                // Usunięcie jednostki z ciągu znaków
                if (valueString.EndsWith(item.ToString()))
                {
                    valueString = valueString.Remove(valueString.Length - item.ToString().Length);
                    break;
                }
            }

            EnumPrefix oldPrefix = EnumPrefix.NaN;

            foreach (EnumPrefix item in Enum.GetValues(typeof(EnumPrefix)))
            {
                // Wykrycie prefiksu
                if (valueString.EndsWith(item.ToString()))
                {
                    oldPrefix = item;
                    valueString = valueString.Remove(valueString.Length - item.ToString().Length);
                    break;
                }
            }

            valueString = valueString.TrimStart(new char[] { '>' }); // Usunięcie znaku mniejszości na początku wartości

            double outd = -1.0d;
            // decimal.TryParse with default styles rejects exponent notation such as "1E3", which
            // the double fallback below accepts.
            if (decimal.TryParse(valueString, out wynik))
            {
                wynik = Convert.ToDecimal(decimal.ToDouble(wynik) * Math.Pow(10, (int)oldPrefix));
                return true;
            }
            else if (double.TryParse(valueString.ToLower(), out outd))
            {
                // Scales the double by the same 10^prefix factor before converting it to decimal.
                wynik = Convert.ToDecimal(outd * Math.Pow(10, (int)oldPrefix));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true as soon as any character is a digit. A null input throws inside the try,
        /// and the catch returns false.
        /// </summary>
        private static Boolean HasDigits(String value)
        {
            try
            {
                var digits = value.ToCharArray();
                foreach (var digit in digits)
                {
                    if (Char.IsDigit(digit))
                        return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Treats any non-digit last character as a unit, so "5%" counts. Null or empty input
        /// throws inside the try and yields false.
        /// </summary>
        private static Boolean EndsWithUnit(String input)
        {
            try
            {
                return !Char.IsDigit(input[input.Length - 1]);
            }
            catch
            {
                return false;
            }

            
        }


        public static String ParseToAwesomeValue(String valueString)
        {
            // Input with no digits, or ending in a digit, is returned unchanged, since there is no
            // unit to rescale.
            try
            {
                if (!HasDigits(valueString))
                {
                    return valueString;
                }
                else if (!EndsWithUnit(valueString))
                {
                    return valueString;
                }

                String minMax = String.Empty;

                // Every occurrence of the label is removed and it is put back once at the front of
                // the result. MIN is only checked when MAX is absent.
                if (valueString.Contains("MAX"))
                {
                    valueString = valueString.Replace("MAX", "");
                    minMax += "MAX ";
                }
                else if (valueString.Contains("MIN"))
                {
                    valueString = valueString.Replace("MIN", "");
                    minMax += "MIN ";
                }
                else
                {
                    minMax += "";
                }

                // Composite labels of this kind are returned here, after the MAX/MIN text has
                // already been removed from them.
                if ((valueString.Contains("U") && valueString.Contains("V") && valueString.Contains("A") && valueString.Contains("/"))
                    || (valueString.Contains("UOC") && valueString.Contains("ISC") && valueString.Contains("RISO")))
                {
                    return valueString;
                }
                
                valueString = NormaliseString(valueString);

                String result = valueString;

                double parseValue = -1;
                // string does not implement IFormattable, so the 0.00 specifier is ignored and the
                // string passes through unchanged. parseValue is the value in base units.
                if (ParseToDefaultUnit(String.Format("{0:0.00}",valueString.ToString()), out parseValue))
                {
                    // Thresholds are tried from the largest down, so the largest prefix that
                    // leaves a value of at least 1 wins. Example: "1500000 W" gives 1.5e6, chosen
                    // as M, and ConvertString with "N" prints "1.50 MW" in a culture using '.'.
                    if (parseValue / 1000000000000 >= 1)
                    {
                        result = ConvertString(valueString, EnumPrefix.T, "N", valueString);

                    }else 
                    if (parseValue / 1000000000 >= 1)
                    {
                        result = ConvertString(valueString, EnumPrefix.G, "N", valueString);

                    }else 
                    if (parseValue / 1000000 >= 1)
                    {
                        result = ConvertString(valueString, EnumPrefix.M, "N", valueString);

                    }else 
                    if (parseValue / 1000 >= 1)
                    {
                        result = ConvertString(valueString, EnumPrefix.k, "N", valueString);

                    }else
                    if ((parseValue < 1) && ((parseValue * 1000) >= 1)) // najlepsza konwersja
                    {
                        // Values below 1 are multiplied up by hand, with no space before the
                        // prefix. For example, 0.0047 A becomes "4.70mA".
                        result = (parseValue * 1000).ToString("N") + EnumPrefix.m.ToString() + ParseUnitFromValue(valueString);

                    }else 
                    if ((parseValue < 1) && ((parseValue * 1000000) >= 1))
                    {
                        result = (parseValue * 1000000).ToString("N") + EnumPrefix.μ.ToString() + ParseUnitFromValue(valueString);

                    }else 
                    if ((parseValue < 1) && ((parseValue * 1000000000) >= 1))
                    {
                        result = (parseValue * 1000000000).ToString("N") + EnumPrefix.n.ToString() + ParseUnitFromValue(valueString);

                    }else 
                    if ((parseValue < 1) && ((parseValue * 1000000000000) >= 1))
                    {
                        result = (parseValue * 1000000000000).ToString("N") + EnumPrefix.p.ToString() + ParseUnitFromValue(valueString);

                    }else
                    if(!(Double.NaN == parseValue))
                    {
                        // Reached for values from 1 up to below 1000, zero, negatives, and
                        // magnitudes below one pico-unit. These keep base units.
                        result = parseValue.ToString("N") + ParseUnitFromValue(valueString);
                    }
                }

                // Removes the "NaN" text that an unrecognised unit or prefix leaves in the output,
                // so "1.50 kNaN" becomes "1.50 k".
                return (minMax + result).Replace("NaN","");
                
            }
            catch (Exception)
            {
                // Returns valueString as it stands when the failure happens, which may already be
                // normalised and stripped of MAX/MIN.
                return valueString;
            }
        }
    }
}
