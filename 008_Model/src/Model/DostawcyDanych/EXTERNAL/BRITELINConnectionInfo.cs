/*
 * Plain settable holder for one external connection: an address plus FTP host, user name and
 * password, with no validation.
 */
namespace Model.DostawcyDanych.EXTERNAL
{
    public class BRITELINConnectionInfo
    {
        public string ZenroVelAddress { get; set; }

        public string FtpAddress { get; set; }

        public string FtpUserName { get; set; }

        public string FtpUserPassword { get; set; }
    }
}
