using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PROScanner
{
    /// <summary>
    /// Finds PRO V3 devices: one UDP datagram out, one JSON answer back from each device.
    /// </summary>
    static class Scanner
    {
        /// <summary>
        /// Sends one datagram to address:port and collects the answers that arrive within waitMs.
        /// An answer that is not a device's JSON is passed over.
        /// </summary>
        public static List<ProV3DeviceClass> Scan(string address, int port, int waitMs)
        {
            List<ProV3DeviceClass> devices = new List<ProV3DeviceClass>();
            using (UdpClient udp = new UdpClient())
            {
                udp.EnableBroadcast = true;
                byte[] request = Encoding.UTF8.GetBytes("PROV3?");
                udp.Send(request, request.Length, address, port);

                DateTime until = DateTime.Now.AddMilliseconds(waitMs);
                int left;
                while ((left = (int)(until - DateTime.Now).TotalMilliseconds) > 0)
                {
                    IPEndPoint sender = null;
                    byte[] answer;
                    udp.Client.ReceiveTimeout = left;
                    try
                    {
                        answer = udp.Receive(ref sender);
                    }
                    // Time is up, or nothing listens on that port.
                    catch (SocketException)
                    {
                        break;
                    }

                    DeviceClass device;
                    try
                    {
                        device = JsonConvert.DeserializeObject<DeviceClass>(Encoding.UTF8.GetString(answer));
                    }
                    catch (JsonException)
                    {
                        continue;
                    }
                    if (device == null)
                        continue;

                    int.TryParse(device.DeviceHwVersion, out int revision);
                    devices.Add(new ProV3DeviceClass()
                    {
                        IP = sender.Address.ToString(),
                        Id = device.DeviceId,
                        Model = device.DeviceModel,
                        Name = device.DeviceName,
                        HWVersion = device.DeviceHwVersion,
                        FWVersion = device.DeviceFwVersion,
                        SWVersion = device.DeviceSwVersion,
                        Revision = revision,
                        Picture = new Uri("pack://application:,,,/Resources/ProV3.png")
                    });
                }
            }
            return devices;
        }
    }
}
