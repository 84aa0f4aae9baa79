// Replacement for the level-data server (https://downloads.example): a small loopback HTTP file
// server serving the files of one folder (data/). Start returns its origin, for DOWNLOADS_ORIGIN.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

public static class LevelDataServer
{
    public static string Start(string folder)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string origin = "http://127.0.0.1:" + port;
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(origin + "/");
        listener.Start();
        Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                string path = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                context.Response.StatusCode = File.Exists(path) ? 200 : 404;
                if (File.Exists(path))
                {
                    byte[] body = File.ReadAllBytes(path);
                    await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
                }
                context.Response.Close();
            }
        });
        return origin;
    }
}
