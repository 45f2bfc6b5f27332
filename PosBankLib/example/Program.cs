// Example for PosBankLib's controls: pays an amount on a Parsian or Saman terminal and prints
// PayPrice's result and its Error text.
using System;
using PosBankLib.BLL;

namespace PosBankLib.Example
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            int port;
            long amount;
            string error = null;
            // The fifth argument, if given, is the receipt text; without it PayPrice gets null.
            string additionalText = args.Length > 4 ? args[4] : null;
            bool paid;
            // At least four arguments are needed, and the port and amount must parse; any failure,
            // or an unknown bank, exits with 2 through Usage.
            if (args.Length < 4 || !int.TryParse(args[2], out port) || !long.TryParse(args[3], out amount))
                return Usage();
            // The bank name matches case-sensitively; only the Parsian call takes the port, so a
            // Saman run uses the third argument only for the parse check.
            if (args[0] == "Parsian")
                using (var parsian = new ParsianLan())
                    paid = parsian.PayPrice(amount, 0, additionalText, args[1], null, port, ref error);
            else if (args[0] == "Saman")
                using (var saman = new SamanLan())
                    paid = saman.PayPrice(amount, 0, additionalText, args[1], null, ref error);
            else
                return Usage();
            // Prints whether the payment went through, then the text that PayPrice left in error.
            Console.WriteLine(paid);
            Console.WriteLine(error);
            return 0;
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: example <Parsian|Saman> <ip> <port> <amount> [additional text]");
            return 2;
        }
    }
}
