// Stands in for the game's web server: the clock (GET /time.txt) and files such as the ranking (GET /NAME from data/), over HTTP on 127.0.0.1.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace StandIn
{
    public class WebServer
    {
        public int Port { get; private set; }
        // what /time.txt answers, as Unix seconds
        public Func<DateTimeOffset> Clock = () => DateTimeOffset.UtcNow;
        static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");
        HttpListener http;

        // on a free port
        public void Start()
        {
            Port = Ports.Free();
            http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            http.Start();
            HttpListener h = http;
            new Thread(() => serve(h)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            http.Close();
        }

        void serve(HttpListener h)
        {
            while (true)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = h.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string name = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath.TrimStart('/'));
                string file = Path.Combine(DataFolder, name);
                byte[] body = null;
                if (name == "time.txt")
                    body = Encoding.UTF8.GetBytes(Clock().ToUnixTimeSeconds().ToString());
                else if (name != "" && name == Path.GetFileName(name) && File.Exists(file))
                    body = File.ReadAllBytes(file);
                try
                {
                    ctx.Response.StatusCode = body == null ? 404 : 200;
                    if (body != null)
                        ctx.Response.OutputStream.Write(body);
                    ctx.Response.Close();
                }
                catch (Exception)
                {
                    // the client went away
                }
            }
        }
    }
}
