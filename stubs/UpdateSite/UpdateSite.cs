// Stand-in for the update site the program checks for new versions (UpdatesCheck), which can't be had: not part of
// WorkBench. An HTTP server on 127.0.0.1 at the given port serving the files of a folder by GET (404 for a missing
// file, 405 for other methods). site/config-data/updates/ holds the updates.xml UpdatesCheck reads and the files it
// names: the installer (a placeholder) and the updater (stubs/UpdateUtility, which the build adds to the output's
// site/). Point the appSettings UpdateSite at http://127.0.0.1:PORT/config-data/updates/.
// Start: mono UpdateSite.exe PORT FOLDER
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Stubs
{
    public class UpdateSite
    {
        readonly string root;
        readonly HttpListener listener = new HttpListener();

        public UpdateSite(string folder)
        {
            root = Path.GetFullPath(folder);
        }

        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: UpdateSite.exe PORT FOLDER");
                return 2;
            }
            new UpdateSite(args[1]).Start(int.Parse(args[0]));
            Console.WriteLine("UpdateSite serving " + args[1] + " on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath).TrimStart('/')));
                if (ctx.Request.HttpMethod != "GET")
                    ctx.Response.StatusCode = 405;
                else if (!file.StartsWith(root) || !File.Exists(file))
                    ctx.Response.StatusCode = 404;
                else
                {
                    byte[] body = File.ReadAllBytes(file);
                    ctx.Response.ContentLength64 = body.Length;
                    ctx.Response.OutputStream.Write(body, 0, body.Length);
                }
                ctx.Response.Close();
            }
        }
    }
}
