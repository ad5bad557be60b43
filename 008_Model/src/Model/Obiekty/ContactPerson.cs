using System;

namespace Model.Obiekty
{
    /// <summary>
    /// A contact person (table ContactPeson of the settings database).
    /// </summary>
    public class ContactPerson
    {
        /// <summary>Column names of the ContactPeson table.</summary>
        public enum DbField
        {
            CPk_1_ID,
            CP_Name,
            CP_SurrName,
            CP_Phone,
            CP_EMail
        }

        public ContactPerson()
        {
        }

        public long ID { get; set; }

        public string Name { get; set; }

        public string Surrname { get; set; }

        public string PhoneNo { get; set; }

        public string eMail { get; set; }

        /// <summary>Two persons are the same when all their fields are equal.</summary>
        public static bool ComparePersons(ContactPerson a, ContactPerson b)
        {
            if (a == null || b == null) return a == b;
            return a.ID == b.ID && a.Name == b.Name && a.Surrname == b.Surrname && a.PhoneNo == b.PhoneNo && a.eMail == b.eMail;
        }

        public void Dispose()
        {
        }
    }
}
