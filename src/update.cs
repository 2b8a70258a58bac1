/*
 * XmlSerializer model of an UpdateData document holding repeated Revision elements, each with a
 * version string plus firmware and software entries giving version, file and MD5 text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PROScanner
{
    [XmlRoot("UpdateData")]
    public class UpdateData
    {
        public UpdateData()
        {
            // The list is created up front, so a document with no Revision elements still yields
            // an empty list.
            Revision = new List<Revision>();
        }
        [XmlElement("Revision")]
        public List<Revision> Revision { get; set; }
    }

    public class Revision
    {
        [XmlElement("RevisionVersion")]
        public string RevisionVersion { get; set; }
        [XmlElement("Firmware")]
        public Firmware Firmware = new Firmware();
        [XmlElement("Software")]
        public Software Software = new Software();
    }
    public class Firmware
    {
        [XmlElement("Version")]
        public string Version { get; set; }
        [XmlElement("File")]
        public string File { get; set; }
        [XmlElement("MD5")]
        public string MD5 { get; set; }
    }
    /// <summary>
    /// Software reuses Firmware's Version, File and MD5 elements unchanged.
    /// </summary>
    public class Software : Firmware
    {
    }
}
