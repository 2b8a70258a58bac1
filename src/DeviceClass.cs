/*
 * Plain holder for a device's identity, model, name, and hardware, firmware and software version
 * strings.
 */
namespace PROScanner
{
    class DeviceClass
    {
        public string DeviceId { get; set; }
        public string DeviceModel { get; set; }
        public string DeviceHwVersion { get; set; }
        public string DeviceFwVersion { get; set; }
        public string DeviceSwVersion { get; set; }
        public string DeviceName { get; set; }
    }
}
