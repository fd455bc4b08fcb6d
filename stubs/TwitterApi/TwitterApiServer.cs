// A stand-in of the Twitter REST API v1.1 for tests and examples: in memory, on loopback
// (HttpListener on http://127.0.0.1:PORT/). It does not verify OAuth signatures: the caller is the
// account whose access token is the oauth_token of the "Authorization: OAuth ..." header.
// This file: the HTTP host, the request parsing (query, form, multipart), the public API and the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using static TwitterApi.ApiError;

namespace TwitterApi;

/// <summary>Hosts the stand-in. Port 0 picks a free port; BaseAddress ends with "/1.1/".</summary>
public sealed class TwitterApiServer : IDisposable
{
    HttpListener listener;
    readonly Api api;
    readonly Thread loop;
    static readonly JavaScriptSerializer Json = new JavaScriptSerializer { MaxJsonLength = int.MaxValue };

    /// <summary>
    /// Port 0 retries up to five times because another process can take the free port between
    /// FreePort and Start; a fixed port gets no retry.
    /// </summary>
    public TwitterApiServer(int port = 0, int rateLimit = 180, int rateWindowSeconds = 900)
    {
        for (int attempt = 0; ; attempt++)
        {
            Port = port != 0 ? port : FreePort();
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            try { listener.Start(); break; }
            catch (Exception e) when (port == 0 && attempt < 5 && (e is HttpListenerException || e is SocketException)) { }
        }
        BaseAddress = new Uri("http://127.0.0.1:" + Port + "/1.1/");
        api = new Api(ReadSeed(), BaseAddress.ToString(), rateLimit, TimeSpan.FromSeconds(rateWindowSeconds));
        loop = new Thread(Serve) { IsBackground = true, Name = "TwitterApi" };
        loop.Start();
    }

    public int Port { get; private set; }
    public Uri BaseAddress { get; private set; }
    /// <summary>The seeded accounts with their OAuth keys.</summary>
    public IList<TwitterApiAccount> Accounts { get { return api.Accounts.AsReadOnly(); } }

    public void Stop()
    {
        if (!listener.IsListening) return;
        try { listener.Stop(); listener.Close(); } catch (ObjectDisposedException) { }
        loop.Join(2000);
    }

    public void Dispose() { Stop(); }

    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        try { return ((IPEndPoint)l.LocalEndpoint).Port; } finally { l.Stop(); }
    }

    // The seed data: seed.json, embedded in the assembly.
    static string ReadSeed()
    {
        using (var s = Assembly.GetExecutingAssembly().GetManifestResourceStream("TwitterApi.seed.json"))
        using (var r = new StreamReader(s, Encoding.UTF8)) return r.ReadToEnd();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }
            ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
        }
    }

    void Answer(HttpListenerContext ctx)
    {
        try
        {
            var req = ctx.Request;
            byte[] body;
            using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
            Reply reply = api.Handle(req.HttpMethod, req.RawUrl, req.Headers["Authorization"], req.ContentType, body);
            byte[] bytes = new UTF8Encoding(false).GetBytes(Json.Serialize(reply.Body));
            var res = ctx.Response;
            res.StatusCode = reply.Status;
            res.ContentType = "application/json; charset=utf-8";
            res.ContentLength64 = bytes.Length;
            res.OutputStream.Write(bytes, 0, bytes.Length);
            res.OutputStream.Close();
        }
        catch (Exception) { try { ctx.Response.Abort(); } catch (Exception) { } }
    }
}

/// <summary>One seeded account: its identity and OAuth keys (the state behind it is internal).</summary>
public sealed class TwitterApiAccount
{
    public long Id { get; internal set; }
    public string ScreenName { get; internal set; }
    public string Name { get; internal set; }
    public bool Protected { get; internal set; }
    public string ConsumerKey { get; internal set; }
    public string ConsumerSecret { get; internal set; }
    public string AccessToken { get; internal set; }
    public string AccessTokenSecret { get; internal set; }
    internal string Lang, Description;
    internal DateTime CreatedAt;
    internal object Banner;
    internal Dictionary<string, object> Settings;
    internal List<long> Following = new(), Pending = new(), Blocks = new();
    internal List<long> Contributors = new(), Favorites = new();
}

internal sealed class Reply
{
    public int Status = 200;
    public object Body;
}

internal sealed class ApiError : Exception
{
    public readonly int Status, Code;
    public ApiError(int status, int code, string message) : base(message) { Status = status; Code = code; }
    public static ApiError Err(int status, int code, string message) => new ApiError(status, code, message);
}

internal sealed class Part { public string FileName; }

/// <summary>One request: the caller, its parameters (query, form or multipart fields) and path values.</summary>
internal sealed class Call
{
    public TwitterApiAccount Me;
    public string Token;
    public readonly Dictionary<string, string> Q = new();
    public readonly List<string> Args = new();
    public readonly List<Part> Files = new();

    public string Str(string n) { string v; return Q.TryGetValue(n, out v) && v.Length > 0 ? v : null; }
    public string Need(string n) => Str(n) ?? throw Err(400, 38, n + " parameter is missing.");
    public long? Long(string n) => ToLong(n, Str(n));
    public long NeedLong(string n) => ToLong(n, Need(n)).Value;
    public int Int(string n, int def, int max)
    {
        long? v = Long(n);
        return v.HasValue && v.Value > 0 ? (int)Math.Min(v.Value, max) : def;
    }
    public bool Bool(string n, bool def) => Str(n) == null ? def : new[] { "true", "t", "1" }.Contains(Str(n).ToLowerInvariant());
    public double? Dbl(string n, double range)
    {
        string v = Str(n);
        if (v == null) return null;
        double d;
        if (!double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) || Math.Abs(d) > range)
            throw Err(400, 3, "Invalid coordinates: " + n + ".");
        return d;
    }
    public double NeedDbl(string n, double range) { Need(n); return Dbl(n, range).Value; }
    public bool WithStatus => !Bool("skip_status", false);
    public bool Entities => Bool("include_entities", true);
    public bool Trim => Bool("trim_user", false);
    public long Arg(int i) => ToLong("id", Args[i]).Value;

    static long? ToLong(string n, string v)
    {
        if (v == null) return null;
        long r;
        if (!long.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out r))
            throw Err(400, 44, n + " parameter is invalid.");
        return r;
    }

    public void AddQuery(string q)
    {
        foreach (string pair in q.Split('&'))
        {
            if (pair.Length == 0) continue;
            int eq = pair.IndexOf('=');
            string k = Decode(eq < 0 ? pair : pair.Substring(0, eq)), v = eq < 0 ? "" : Decode(pair.Substring(eq + 1));
            Q[k] = v;
        }
    }

    static string Decode(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

    // Reads a multipart/form-data body; the boundary comes from the content type.
    public void AddMultipart(byte[] body, string contentType)
    {
        var latin = Encoding.GetEncoding("ISO-8859-1");
        string s = latin.GetString(body);
        var m = Regex.Match(contentType, "boundary=\"?([^\";]+)\"?");
        if (!m.Success) throw Err(400, 44, "The multipart content type has no boundary.");
        string boundary = m.Groups[1].Value;
        foreach (string raw in s.Split(new[] { "--" + boundary }, StringSplitOptions.None).Skip(1))
        {
            if (raw.StartsWith("--")) break;
            string part = raw.StartsWith("\r\n") ? raw.Substring(2) : raw;
            int end = part.IndexOf("\r\n\r\n");
            if (end < 0) continue;
            string head = part.Substring(0, end), data = part.Substring(end + 4);
            if (data.EndsWith("\r\n")) data = data.Substring(0, data.Length - 2);
            var name = Regex.Match(head, "(?<!file)name=\"([^\"]*)\"");
            var file = Regex.Match(head, "filename=\"([^\"]*)\"");
            if (!name.Success) continue;
            if (file.Success || name.Groups[1].Value.StartsWith("media"))
                Files.Add(new Part { FileName = Encoding.UTF8.GetString(latin.GetBytes(file.Groups[1].Value)) });
            else
                Q[name.Groups[1].Value] = Encoding.UTF8.GetString(latin.GetBytes(data));
        }
    }
}

internal static class Program
{
    // TwitterApi.exe [--port N] [--rate-limit L] [--rate-window SECONDS]: prints the base address
    // (http://127.0.0.1:N/1.1/) and serves until killed.
    static int Main(string[] args)
    {
        int port = 8780, limit = 180, window = 900;
        for (int i = 0; i < args.Length; i += 2)
        {
            string v = i + 1 < args.Length ? args[i + 1] : null;
            if (v != null && args[i] == "--port") port = int.Parse(v);
            else if (v != null && args[i] == "--rate-limit") limit = int.Parse(v);
            else if (v != null && args[i] == "--rate-window") window = int.Parse(v);
            else { Console.Error.WriteLine("usage: TwitterApi.exe [--port N] [--rate-limit L] [--rate-window SECONDS]"); return 2; }
        }
        using (var server = new TwitterApiServer(port, limit, window))
        {
            Console.WriteLine(server.BaseAddress);
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
        }
        return 0;
    }
}
