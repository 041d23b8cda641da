// Stand-in for the game's ranking server (score.php): a small HTTP/1.1 server, reached as the game's http_proxy, answering each select from the players it keeps in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using System.Web;

namespace RankServer
{
    // One stored player; the property names are the seed file's keys (any case).
    internal class Player
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public int SumDistance { get; set; }      // this week's best total
        public int Distance { get; set; }         // this week's best throw
        public int LastSumDistRank { get; set; }  // last week's ranks
        public int LastDistRank { get; set; }
        public int Prize { get; set; }            // 1 = last week's prize not yet claimed
        public int EventPrize { get; set; }       // event items waiting to be claimed
    }

    public class Server : IDisposable
    {
        private readonly TcpListener m_listener;
        private readonly List<Player> m_players;
        private readonly Task m_loop;

        public int Port { get; }

        private Server(int port, List<Player> players)
        {
            m_players = players;
            m_listener = new TcpListener(IPAddress.Loopback, port);
            m_listener.Start();
            Port = ((IPEndPoint)m_listener.LocalEndpoint).Port;
            m_loop = AcceptLoop();
        }

        // Listens on 127.0.0.1:port (0 = any free port, see Port); dataFile is a JSON array of players, or null.
        public static Server Start(int port, string dataFile)
        {
            List<Player> players = string.IsNullOrEmpty(dataFile) ? new List<Player>()
                : JsonSerializer.Deserialize<List<Player>>(File.ReadAllText(dataFile), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            return new Server(port, players);
        }

        public void Stop()
        {
            m_listener.Stop();
            m_loop.Wait();
        }

        public void Dispose()
        {
            Stop();
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await m_listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        // One request per connection: the target may be absolute (proxy form) or a plain path.
        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.Latin1);
                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                int length = 0;
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15).Trim());
                }
                char[] body = new char[length];
                reader.ReadBlock(body, 0, length);

                int status = 404;
                string json = Error("no such page");
                if (requestLine.Length > 1 && requestLine[1].Split('?')[0].EndsWith("/score.php"))
                {
                    try { (status, json) = Answer(HttpUtility.ParseQueryString(new string(body))); }
                    catch (Exception e) { (status, json) = (400, Error(e.Message)); }
                }
                byte[] payload = Encoding.UTF8.GetBytes(json);
                string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Bad Request";
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: "
                    + payload.Length + "\r\nConnection: close\r\n\r\n"));
                stream.Write(payload);
            }
        }

        private (int, string) Answer(NameValueCollection f)
        {
            lock (m_players)
            {
                string id = f["id"] ?? "";
                string mode = f["mode"] == "distance" ? "distance" : "sumDistance";
                Player me = m_players.Find(p => p.Id == id);
                switch (f["select"])
                {
                    case "ContainsId":
                        // The game reads true as "unknown id" and opens name entry.
                        return Data(new JsonObject { ["contains"] = me == null });
                    case "ContainsName":
                        // The game reads true as "name free" and registers it.
                        return Data(new JsonObject { ["contains"] = !m_players.Exists(p => p.Name == f["name"]) });
                    case "Register":
                        if (me != null || m_players.Exists(p => p.Name == f["name"])) return Execute(false);
                        m_players.Add(me = new Player { Id = id, Name = f["name"] });
                        Raise(me, f);
                        return Execute(true);
                    case "RegisterScore":
                        if (me == null) m_players.Add(me = new Player { Id = id });
                        me.Name = f["name"];
                        Raise(me, f);
                        return Execute(true);
                    case "UpdateScore":
                        if (me == null) return Execute(false);
                        Raise(me, f);
                        return Execute(true);
                    case "GetRankTable":
                        int len = int.Parse(f["len"]);
                        int idx = int.Parse(f["idx"]);
                        int myRank = Rank(me, mode);
                        // -1 asks for the page that holds the player.
                        if (idx < 0) idx = myRank > 0 ? (myRank - 1) / len * len : 0;
                        JsonObject table = new JsonObject
                        {
                            ["sumDistanceRank"] = Rank(me, "sumDistance"),
                            ["sumDistance"] = me == null ? 0 : me.SumDistance,
                            ["sumDistanceWeeklyCount"] = Weekly("sumDistance"),
                            ["distanceRank"] = Rank(me, "distance"),
                            ["distance"] = me == null ? 0 : me.Distance,
                            ["distanceWeeklyCount"] = Weekly("distance"),
                            ["curIdx"] = idx,
                            ["totalUserCount"] = m_players.Count,
                            ["remainingTime"] = SecondsToWeekEnd(),
                            ["rankData"] = Page(mode, idx, len),
                            ["prize"] = me == null ? 0 : me.Prize,
                            ["lastSumDistRank"] = me == null ? 0 : me.LastSumDistRank,
                            ["lastDistRank"] = me == null ? 0 : me.LastDistRank,
                            ["eventPrize"] = me == null ? 0 : me.EventPrize,
                        };
                        return (200, table.ToJsonString());
                    case "PrizeClear":
                        if (me == null) return Execute(false);
                        me.Prize = 0;
                        return Execute(true);
                    case "EventPrizeClear":
                        if (me == null) return Execute(false);
                        me.EventPrize = 0;
                        return Execute(true);
                    case "GetRankList":
                        return (200, new JsonObject { ["data"] = Page(mode, Math.Max(0, int.Parse(f["idx"])), int.Parse(f["len"])) }.ToJsonString());
                    case "GetRank":
                        return Data(new JsonObject { ["rank"] = Rank(me, mode) });
                    case "GetWeeklyActivationCountSumDistance":
                        return (200, new JsonObject { ["data"] = new JsonObject { ["count"] = Weekly("sumDistance") } }.ToJsonString());
                    case "GetTotalActivationCountSumDistance":
                        return (200, new JsonObject { ["data"] = new JsonObject { ["count"] = m_players.Count } }.ToJsonString());
                    default:
                        return (400, Error("unknown select"));
                }
            }
        }

        // Keeps the better of the stored and the posted weekly bests.
        private static void Raise(Player p, NameValueCollection f)
        {
            p.SumDistance = Math.Max(p.SumDistance, int.Parse(f["sumDistance"]));
            p.Distance = Math.Max(p.Distance, int.Parse(f["distance"]));
        }

        private static int Score(Player p, string mode)
        {
            return mode == "distance" ? p.Distance : p.SumDistance;
        }

        // Every player, best first; equal scores keep registration order.
        private List<Player> Ordered(string mode)
        {
            return m_players.OrderByDescending(p => Score(p, mode)).ToList();
        }

        // 1-based place in the ordered list, 0 for an unknown player.
        private int Rank(Player me, string mode)
        {
            return me == null ? 0 : Ordered(mode).IndexOf(me) + 1;
        }

        // Players who scored this week.
        private int Weekly(string mode)
        {
            return m_players.Count(p => Score(p, mode) > 0);
        }

        private JsonArray Page(string mode, int idx, int len)
        {
            return new JsonArray(Ordered(mode).Skip(idx).Take(len)
                .Select(p => (JsonNode)new JsonObject { ["name"] = p.Name, ["sumDistance"] = p.SumDistance, ["distance"] = p.Distance }).ToArray());
        }

        // The week ends Monday 00:00 UTC.
        private static int SecondsToWeekEnd()
        {
            DateTime now = DateTime.UtcNow;
            int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
            return (int)(now.Date.AddDays(days == 0 ? 7 : days) - now).TotalSeconds;
        }

        private static (int, string) Data(JsonObject row)
        {
            return (200, new JsonObject { ["data"] = new JsonArray(row) }.ToJsonString());
        }

        private static (int, string) Execute(bool done)
        {
            return Data(new JsonObject { ["execute"] = done });
        }

        private static string Error(string message)
        {
            return new JsonObject { ["error"] = message }.ToJsonString();
        }
    }
}
