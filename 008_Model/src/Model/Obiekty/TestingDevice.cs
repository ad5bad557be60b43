/*
 * Plain holder for the meter used in a test: serial number, software version, model and name.
 */
using static Model.DostawcyDanych.Settings;


namespace Model.Obiekty
{
    public class TestingDevice
    {
        public string SerialNumber { get; set; }
        public string SoftwareVersion { get; set; }

        public TesterModel Model { get; set; }

        public string Name { get; set; }
    }
}
