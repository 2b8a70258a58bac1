/*
 * Tests that the update XML loads into revisions, that a device is compared with its revision's
 * firmware and software versions, and that a UDP scan lists each device that answers with JSON.
 * The update tests share one sample document copied beside the test binaries. The scan tests play
 * a device on a loopback socket bound to a free port, then point Scanner.Scan at that port.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace PROScanner.Tests
{
    public class UpdateTests
    {
        // The sample that stubs/UpdateServer serves, copied beside the tests.
        static UpdateData Sample() => UpdateCheck.Load(System.IO.Path.Combine(AppContext.BaseDirectory, "UpdateData.xml"));

        [Fact]
        public void DocumentReadsEveryValueIntoItsPlace()
        {
            UpdateData data = Sample();

            // Each revision is joined into one string, so a single assert checks every field and
            // the order of revisions 2 and 3.
            Assert.Equal(new[] {
                "2 1.4.0 ProV3_rev2_fw_1.4.0.bin 5d41402abc4b2a76b9719d911017c592 2.1.0 ProV3_rev2_sw_2.1.0.zip 7d793037a0760186574b0282f2f435e7",
                "3 2.0.1 ProV3_rev3_fw_2.0.1.bin 9e107d9d372bb6826bd81d3542a419d6 3.0.0 ProV3_rev3_sw_3.0.0.zip e4d909c290d0fb1ca068ffaddf22cbd0" },
                data.Revision.ConvertAll(r => string.Join(" ", r.RevisionVersion, r.Firmware.Version, r.Firmware.File, r.Firmware.MD5, r.Software.Version, r.Software.File, r.Software.MD5)));
        }

        [Fact]
        public void DocumentWithoutRevisionGivesEmptyList()
        {
            string path = System.IO.Path.GetTempFileName();
            // With no Revision elements, Load must give an empty list and not null.
            System.IO.File.WriteAllText(path, "<UpdateData></UpdateData>");

            Assert.Empty(UpdateCheck.Load(path).Revision);
        }

        [Theory]
        [InlineData(2, "1.3.0", "2.1.0", true, "updateFirmware 1.4.0 ProV3_rev2_fw_1.4.0.bin")]
        [InlineData(2, "1.3.0", "2.0.0", true, "updateFirmware 1.4.0 ProV3_rev2_fw_1.4.0.bin; updateSoftware 2.1.0 ProV3_rev2_sw_2.1.0.zip")]
        [InlineData(2, "1.4.0", "2.1.0", false, "updateNone")]
        // Compared as versions: as text, 1.10.0 would come before 1.4.0.
        [InlineData(2, "1.10.0", "2.1.0", false, "updateNone")]
        [InlineData(7, "1.0.0", "1.0.0", false, "updateNoRevision")]
        public void DeviceIsComparedWithItsRevision(int revision, string fw, string sw, bool hasUpdate, string description)
        {
            ProV3DeviceClass device = new ProV3DeviceClass() { Revision = revision, FWVersion = fw, SWVersion = sw };

            // Each key is formatted with the version and file, and both keys are joined by "; "
            // when both are older. Example: revision 2 with 1.3.0 and 2.0.0 is behind 1.4.0 and
            // 2.1.0. Revision 7 is not in the sample, so it gives updateNoRevision.
            Assert.Equal(hasUpdate, UpdateCheck.Describe(device, Sample(), key => key + " {0} {1}"));
            // Keys shown without arguments, such as updateNone, keep their placeholders, and the
            // Replace removes them.
            Assert.Equal(description, device.DescriptionOfUpdate.Replace(" {0} {1}", ""));
        }
    }

    /// <summary>
    /// The static constructor runs before any test, so the pack URI that Picture builds can be
    /// parsed.
    /// </summary>
    public class ScanTests
    {
        // WPF registers the pack scheme that Picture uses as it starts; the tests run without WPF.
        static ScanTests() => UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);

        static string Row(ProV3DeviceClass d) => string.Join(" ", d.IP, d.Id, d.Model, d.Name, d.HWVersion, d.FWVersion, d.SWVersion, d.Revision, d.Picture);

        [Fact]
        public async Task ScanListsEveryDeviceThatAnswers()
        {
            using (UdpClient device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                // Plays two devices; an answer that is not a device's JSON is passed over.
                Task answer = Task.Run(async () =>
                {
                    // The device waits for the scan request and answers the endpoint it came from.
                    UdpReceiveResult request = await device.ReceiveAsync();
                    // The quotes are swapped to double quotes before sending, and the middle
                    // answer must be skipped.
                    foreach (string json in new[] { "{'DeviceId':'A1','DeviceModel':'PRO V3','DeviceHwVersion':'2','DeviceFwVersion':'1.3.0','DeviceSwVersion':'2.1.0','DeviceName':'Hall'}",
                        "not json", "{'DeviceId':'B2','DeviceModel':'PRO V3','DeviceHwVersion':'3','DeviceFwVersion':'2.0.1','DeviceSwVersion':'3.0.0','DeviceName':'Gate'}" })
                        await device.SendAsync(Encoding.UTF8.GetBytes(json.Replace('\'', '"')), request.RemoteEndPoint);
                });

                var found = Scanner.Scan("127.0.0.1", ((IPEndPoint)device.Client.LocalEndPoint).Port, 1000);
                // Awaiting here makes any failure inside the device task fail the test.
                await answer;

                Assert.Equal(2, found.Count);
                // The revision follows the hardware version, and the picture follows the model.
                Assert.Equal("127.0.0.1 A1 PRO V3 Hall 2 1.3.0 2.1.0 2 pack://application:,,,/Resources/ProV3.png", Row(found[0]));
                Assert.Equal("127.0.0.1 B2 PRO V3 Gate 3 2.0.1 3.0.0 3 pack://application:,,,/Resources/ProV3.png", Row(found[1]));
            }
        }

        [Fact]
        public void ScanWithNothingAnsweringFindsNoDevice()
        {
            int port;
            // The port is freed before scanning, so nothing answers and the scan must end empty
            // after its wait.
            using (UdpClient closed = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                port = ((IPEndPoint)closed.Client.LocalEndPoint).Port;

            Assert.Empty(Scanner.Scan("127.0.0.1", port, 500));
        }
    }
}
