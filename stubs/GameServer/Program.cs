// Stand-in for the game server. It listens on 127.0.0.1:10000 (or the port given), decodes each
// request as GameCtrl.Send encodes it (CompressHelper over the JSON of a PK_JsonPack), prints the
// packet's type and content, and answers as GameCtrl.RecvFunc reads it: a JSON byte array holding
// the compressed JSON of the list of packets it received.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Common;
using Newtonsoft.Json;

public static class GameServer
{
    public static void Main(string[] args)
    {
        string prefix = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "10000") + "/";
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        Console.WriteLine("Game server stand-in listening on " + prefix);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                byte[] body;
                using (var memory = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(memory);
                    body = memory.ToArray();
                }
                var packet = JsonConvert.DeserializeObject<PK_JsonPack>(CompressHelper.DecompressString(body));
                Console.WriteLine((PacketType)packet.type + " " + packet.JsonStr);
                string reply = JsonConvert.SerializeObject(CompressHelper.CompressString(JsonConvert.SerializeObject(new List<PK_JsonPack> { packet })));
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception e)
            {
                Console.WriteLine("Bad request: " + e.Message);
                context.Response.StatusCode = 400;
            }
            context.Response.Close();
        }
    }
}
