/*
 * Entity for a room: optional dimensions and derived size values, plus text details of the floor.
 * Tree refers to it through RoomId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    public class Room
    {
        public Room()
        {
            
        }
        [Key]
        [DataMember]
        public long Id { get; set; }
        /// <summary>
        /// The dimensions and UsableArea/UsableVolume are independent nullable doubles. Nothing
        /// here computes the area or volume from Lenght, Width and Height, so each value is stored
        /// exactly as it is given.
        /// </summary>
        [DataMember]
        public Nullable<double> Lenght { get; set; }
        [DataMember]
        public Nullable<double> Width { get; set; }
        [DataMember]
        public Nullable<double> Height { get; set; }
        [DataMember]
        public Nullable<double> UsableArea { get; set; }
        [DataMember]
        public Nullable<double> UsableVolume { get; set; }
        [DataMember]
        public string FloorType { get; set; }
        [DataMember]
        public string FloorManufacturer { get; set; }
        [DataMember]
        public string FloorClasyfication { get; set; }
        [DataMember]
        public string FloorColor { get; set; }
    }
}
