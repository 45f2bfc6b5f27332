// Stand-in helper shared by the bank PC-POS library stand-ins in this folder: one sale exchange with
// the card-terminal stand-in (stubs/PosTerminal) in its line format.
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace PosStubs
{
    static class TerminalLink
    {
        /// <summary>
        /// Sends the amount and receipt text to the terminal at ip:port and returns the reply's fields
        /// by name. A refused connection, or no reply within timeOut milliseconds, throws.
        /// </summary>
        public static Dictionary<string, string> Sale(string ip, int port, string amount, string receiptText, int timeOut)
        {
            using (var client = new TcpClient())
            {
                client.Connect(ip, port);
                client.ReceiveTimeout = timeOut;
                var utf8 = new UTF8Encoding(false);
                var writer = new StreamWriter(client.GetStream(), utf8);
                writer.WriteLine(amount + "\t" + (receiptText ?? "").Replace('\n', ' ').Replace('\r', ' '));
                writer.Flush();
                string reply = new StreamReader(client.GetStream(), utf8).ReadLine();
                if (reply == null)
                    throw new IOException("کارتخوان پاسخی نداد");
                var fields = new Dictionary<string, string>();
                foreach (string field in reply.Split(';'))
                {
                    string[] pair = field.Split(new[] { '=' }, 2);
                    fields[pair[0]] = pair[1];
                }
                return fields;
            }
        }

        /// <summary>The description of a response code.</summary>
        public static string Describe(string code)
        {
            return code == "00" ? "تراکنش موفق" : "تراکنش ناموفق، کد " + code;
        }
    }
}
