// Stand-in for the bank's LAN card terminal (PC-POS device), which these machines lack.
// `PosTerminal <port> [balance]` listens on 127.0.0.1. Each connection carries one request line,
// "<amount>\t<receipt text>", and gets one reply line of fields "NAME=value" joined by ';':
// RC response code ("00" within the balance, which it lowers, "51" above it), RN reference number,
// TR trace number, TI date and time, TM terminal id, MR merchant id, PN masked card number, AM amount.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace PosTerminal
{
    public class Terminal
    {
        readonly TcpListener listener;
        long balance;
        int sales;

        /// <summary>Where each request received is written.</summary>
        public TextWriter Log = Console.Out;

        public Terminal(int port, long balance)
        {
            this.balance = balance;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
        }

        public static int Main(string[] args)
        {
            int port;
            long balance = 1000000;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || args.Length > 1 && !long.TryParse(args[1], out balance))
            {
                Console.Error.WriteLine("usage: PosTerminal <port> [balance]");
                return 2;
            }
            var terminal = new Terminal(port, balance);
            Console.WriteLine("listening on 127.0.0.1:" + port + ", balance " + balance);
            terminal.Run();
            return 0;
        }

        public void Run()
        {
            var utf8 = new UTF8Encoding(false);
            while (true)
                using (var client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), utf8))
                using (var writer = new StreamWriter(client.GetStream(), utf8))
                {
                    string request = reader.ReadLine();
                    if (request == null)
                        continue;
                    Log.WriteLine(request);
                    long amount = long.Parse(request.Split('\t')[0]);
                    string code = amount <= balance ? "00" : "51";
                    if (code == "00")
                        balance -= amount;
                    sales++;
                    writer.WriteLine("RC={0};RN={1:D12};TR={2:D6};TI={3:yyyy/MM/dd HH:mm:ss};TM=10203040;MR=500600700;PN=603799******1234;AM={4}",
                        code, 700000 + sales, sales, DateTime.Now, amount);
                }
        }
    }
}
