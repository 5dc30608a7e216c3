// Stand-in for the game's server: a small HTTP server on loopback that keeps one record a player
// by uid. Each post names a uid; the other fields it posts are stored in that player's record
// (a login posts the uid alone, so a new uid gets an empty record), and the answer is the record
// as JSON. With a file, the records are kept there across starts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

public class GameServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();
    private readonly Dictionary<string, Dictionary<string, string>> records = new Dictionary<string, Dictionary<string, string>>();
    private readonly string file;

    public GameServer(string address, string file)
    {
        this.file = file;
        if (file != null && File.Exists(file))
            records = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(file));
        listener.Prefixes.Add(address);
        listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                return;
            }
            var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
            string uid = form["uid"];
            byte[] answer;
            if (string.IsNullOrEmpty(uid))
            {
                context.Response.StatusCode = 400;
                answer = new byte[0];
            }
            else lock (records)
            {
                if (!records.TryGetValue(uid, out var record)) records[uid] = record = new Dictionary<string, string>();
                foreach (string key in form.AllKeys)
                {
                    if (key != "uid") record[key] = form[key];
                }
                if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(records));
                answer = JsonSerializer.SerializeToUtf8Bytes(record);
            }
            context.Response.OutputStream.Write(answer);
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}
