/*
 * Carries a set of search criteria as a WCF data contract: a phrase, a date range, a customer id
 * and a group of boolean flags, each marked DataMember so the serializer sends all of them.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace PrivaRen.Communication {
    [DataContract]
    public class SearchSettings {

        [DataMember]
        public String Phrase { get; set; }

        /// <summary>
        /// DateTime is not nullable, so a range bound the caller never set is sent as
        /// DateTime.MinValue rather than left out.
        /// </summary>
        [DataMember]
        public DateTime DateFrom { get; set; }
        [DataMember]
        public DateTime DateTo { get; set; }
        [DataMember]
        public bool CheckExpires { get; set; }

        [DataMember]
        public bool CheckUpcomming { get; set; }

        [DataMember]
        public bool CheckShortNameOnly { get; set; }

        [DataMember]
        public bool CheckContactPerson { get; set; }

        [DataMember]
        public bool CheckByTestDate { get; set; }

        [DataMember]
        public bool CheckByAddDate { get; set; }

        [DataMember]
        public long CustomerId { get; set; }

        [DataMember]
        public bool CheckShortName {get; set; }

        [DataMember]
        public bool CheckOtherValues { get; set; }

        [DataMember]
        public bool ChechNotYetTested { get; set; }

        [DataMember]
        public bool chechkNotYetTestesInAllClient { get; set; }
    }
}
