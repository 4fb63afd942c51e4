// Stand-in for the game's mail server, the endpoint that MandrillApi posts its form to: a plain
// HTTP server on loopback. It answers {"status":"success"} when the form has a key, a to_email with
// an @, a subject and a content, else {"status":"error","message":...}, and keeps each form.
// Clients reach it through the HTTP proxy setting pointed at Address; it answers any URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class MailEndpoint : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

    /// <summary>Each form received, field by field.</summary>
    public readonly List<Dictionary<string, string>> received = new List<Dictionary<string, string>>();

    public MailEndpoint()
    {
        listener.Start();
        Task.Run(Serve);
    }

    public string Address { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public void Dispose() { listener.Stop(); }

    async Task Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = await listener.AcceptTcpClientAsync(); }
            catch (Exception) { return; }
            using (client)
            {
                try { Answer(client.GetStream()); }
                catch (IOException) { }
            }
        }
    }

    void Answer(NetworkStream stream)
    {
        StringBuilder head = new StringBuilder();
        while (!head.ToString().EndsWith("\r\n\r\n"))
        {
            int b = stream.ReadByte();
            if (b < 0) return;
            head.Append((char)b);
        }
        int length = 0;
        foreach (string line in head.ToString().Split("\r\n"))
            if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
        byte[] body = new byte[length];
        for (int read = 0; read < length;)
        {
            int n = stream.Read(body, read, length - read);
            if (n == 0) return;
            read += n;
        }
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (string pair in Encoding.UTF8.GetString(body).Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
        }
        lock (received) received.Add(form);
        string reply = Missing(form) == null ? "{\"status\":\"success\"}" : "{\"status\":\"error\",\"message\":\"" + Missing(form) + "\"}";
        byte[] bytes = Encoding.UTF8.GetBytes(reply);
        string header = "HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
        stream.Write(Encoding.ASCII.GetBytes(header));
        stream.Write(bytes);
    }

    static string Missing(Dictionary<string, string> form)
    {
        foreach (string field in new[] { "key", "to_email", "subject", "content" })
            if (!form.ContainsKey(field) || form[field].Trim() == "") return field + " is missing";
        return form["to_email"].Contains("@") ? null : "to_email is not an address";
    }
}
