// Stand-in for the game's server, which is not rebuilt: ads.php and askUpdate.php on 127.0.0.1,
// answering from what it was started with.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly string adsReply, latestVersion, marketUrl;
    public readonly string url;

    /// <summary>
    /// adsReply: the number of game overs to skip between ads, or "false".
    /// </summary>
    public GameServer(string adsReply, string latestVersion, string marketUrl)
    {
        this.adsReply = adsReply;
        this.latestVersion = latestVersion;
        this.marketUrl = marketUrl;
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        listener.Prefixes.Add(url);
        listener.Start();
        Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            string reply = "false";
            if (context.Request.Url.AbsolutePath.EndsWith("ads.php"))
                reply = adsReply;
            else if (context.Request.Url.AbsolutePath.EndsWith("askUpdate.php"))
            {
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                Version asked;
                if (Version.TryParse(HttpUtility.ParseQueryString(body)["v"], out asked) && asked < Version.Parse(latestVersion))
                    reply = marketUrl;
            }
            else
                context.Response.StatusCode = 404;
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    public void Stop()
    {
        listener.Stop();
    }
}
