/*
 * Data holder for one device record: network address, identity and version strings, an integer
 * revision, a picture location and a text describing an update.
 */
using System;

namespace PROScanner
{
    class ProV3DeviceClass
    {
        public string IP{ get; set; }
        public string Id { get; set; }
        public string Model { get; set; }
        public string Name { get; set; }
        public string HWVersion { get; set; }
        public string FWVersion { get; set; }
        public string SWVersion { get; set; }
        public int Revision { get; set; }
        public Uri Picture { get; set; }
        public string DescriptionOfUpdate { get; set; }
    }
}
