/*
 * Parses the bank, terminal address, port and amount from the command line, hands them to that
 * bank's Sale and prints the JSON it returns. Main exits with 0 after printing; with 1 when
 * construction or Sale throws, writing the message to stderr and nothing to stdout; and with 2 for
 * bad arguments or an unknown bank.
 */
using System;

namespace fullpcpos
{
    static class Program
    {
        /// <summary>
        /// fullpcpos &lt;bank&gt; &lt;ip&gt; &lt;port&gt; &lt;amount&gt;: charges the sale on that bank's terminal and
        /// prints the JSON that its Sale returns. SamanKish's sale runs a WinForms control.
        /// </summary>
        [STAThread]
        internal static int Main(string[] args)
        {
            int port;
            long amount;
            // Exactly four arguments are needed; a non-integer port or amount gives the usage text
            // rather than an exception.
            if (args.Length != 4 || !int.TryParse(args[2], out port) || !long.TryParse(args[3], out amount))
                return Usage();
            string json;
            try
            {
                // Each case builds a fresh bank object for the run, and the name must match
                // exactly.
                switch (args[0])
                {
                    case "AsanPardakht": json = new AsanPardakht().Sale(args[1], port, amount); break;
                    case "BehPardakht": json = new BehPardakht().Sale(args[1], port, amount); break;
                    case "Parsian": json = new Parsian().Sale(args[1], port, amount); break;
                    case "Pasargad": json = new Pasargad().Sale(args[1], port, amount); break;
                    case "Sadad": json = new Sadad().Sale(args[1], port, amount); break;
                    case "SamanKish": json = new SamanKish().Sale(args[1], port, amount); break;
                    default: return Usage();
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            Console.WriteLine(json);
            return 0;
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: fullpcpos <AsanPardakht|BehPardakht|Parsian|Pasargad|Sadad|SamanKish> <ip> <port> <amount>");
            return 2;
        }
    }
}
