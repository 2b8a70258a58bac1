using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace PROScanner
{
    /// <summary>
    /// Reads the maker's update document and compares a device with it.
    /// </summary>
    static class UpdateCheck
    {
        /// <summary>
        /// Fetches the document at url and reads it into UpdateData; throws when it can't be
        /// fetched or read.
        /// </summary>
        public static UpdateData Load(string url)
        {
            using (XmlReader reader = XmlReader.Create(url))
                return (UpdateData)new XmlSerializer(typeof(UpdateData)).Deserialize(reader);
        }

        /// <summary>
        /// Fills the device's DescriptionOfUpdate from the Revision matching its own, with texts
        /// from text(key); returns whether a newer firmware or software is there.
        /// </summary>
        public static bool Describe(ProV3DeviceClass device, UpdateData data, Func<string, string> text)
        {
            Revision revision = data.Revision.FirstOrDefault(r => r.RevisionVersion == device.Revision.ToString());
            if (revision == null)
            {
                device.DescriptionOfUpdate = text("updateNoRevision");
                return false;
            }

            List<string> news = new List<string>();
            if (new Version(revision.Firmware.Version) > new Version(device.FWVersion))
                news.Add(string.Format(text("updateFirmware"), revision.Firmware.Version, revision.Firmware.File));
            if (new Version(revision.Software.Version) > new Version(device.SWVersion))
                news.Add(string.Format(text("updateSoftware"), revision.Software.Version, revision.Software.File));

            device.DescriptionOfUpdate = news.Count > 0 ? string.Join("; ", news) : text("updateNone");
            return news.Count > 0;
        }
    }
}
