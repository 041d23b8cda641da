// Stand-in for the game's ranking server (score.php): the command line, `--port P [--data FILE]`.
using System;
using System.Threading;

namespace RankServer
{
    internal static class Program
    {
        public static void Main(string[] args)
        {
            int port = 8765;
            string data = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") data = args[i + 1];
            }
            Server server = Server.Start(port, data);
            Console.WriteLine("score.php stand-in listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
