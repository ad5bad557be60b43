/*
 * Holds a detected key's type; a zero type means no key is present.
 */
namespace reg_wspulne
{
    public class TeleKluczInfo
    {
        public TeleKeyTyp TYP;

        public bool Exists
        {
            get
            {
                return TYP != 0;
            }
        }
    }
}
