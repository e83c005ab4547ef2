// Stand-in MusicVault server as a program: mono MusicVault.exe [port]
using System;
using System.Threading;

namespace MusicVault
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? Int32.Parse(args[0]) : MusicVaultHost.DefaultPort;
            using (MusicVaultServer server = MusicVaultHost.Start(port))
            {
                Console.WriteLine("MusicVault stand-in serving " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
