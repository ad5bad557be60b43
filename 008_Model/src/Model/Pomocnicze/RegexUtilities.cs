using System.Text.RegularExpressions;

namespace Model.Pomocnicze
{
    public class RegexUtilities
    {
        /// <summary>True for one address of the form name@domain.tld.</summary>
        public bool IsValidEmail(string strIn)
        {
            if (string.IsNullOrEmpty(strIn)) return false;
            return Regex.IsMatch(strIn, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
