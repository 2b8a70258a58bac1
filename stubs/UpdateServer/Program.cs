// Stand-in for the maker's update server, which this machine lacks. It serves the files of its own
// folder (UpdateData.xml, copied beside the program) at http://localhost:8080/ until stopped.
//   dotnet run --project stubs/UpdateServer
using System.Net;

string root = AppContext.BaseDirectory;
var listener = new HttpListener();
listener.Prefixes.Add("http://localhost:8080/");
listener.Start();
Console.WriteLine($"Serving {root} at http://localhost:8080/");
while (true)
{
    HttpListenerContext context = await listener.GetContextAsync();
    string path = Path.Combine(root, context.Request.Url!.AbsolutePath.TrimStart('/'));
    if (File.Exists(path))
        context.Response.OutputStream.Write(File.ReadAllBytes(path));
    else
        context.Response.StatusCode = 404;
    context.Response.Close();
}
