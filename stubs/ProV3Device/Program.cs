// Stand-in for PRO V3 devices, which this machine lacks. It plays the devices given on its command
// line and answers every datagram that reaches its UDP port with one JSON answer per device, sent
// back to the sender, the way PROScanner's Scan expects.
//   dotnet run --project stubs/ProV3Device -- [--port N] id,model,name,hw,fw,sw ...
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

int port = 50505;
var answers = new List<byte[]>();
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--port")
    {
        port = int.Parse(args[++i]);
        continue;
    }
    string[] f = args[i].Split(',');
    answers.Add(Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new
    {
        DeviceId = f[0], DeviceModel = f[1], DeviceName = f[2],
        DeviceHwVersion = f[3], DeviceFwVersion = f[4], DeviceSwVersion = f[5]
    })));
}

using var udp = new UdpClient(port);
Console.WriteLine($"Playing {answers.Count} device(s) on UDP port {port}");
while (true)
{
    UdpReceiveResult request = await udp.ReceiveAsync();
    foreach (byte[] answer in answers)
        await udp.SendAsync(answer, request.RemoteEndPoint);
}
