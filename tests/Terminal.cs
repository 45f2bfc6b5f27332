using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fullpcpos.Tests
{
    /// <summary>
    /// One card-terminal stand-in for all tests, on the port that the Saman stand-in reaches. Amounts
    /// up to Balance are approved; Declined is above it.
    /// </summary>
    static class Terminal
    {
        public const int Port = SSP1126.PcPos.BaseClasses.PcPosFactory.Port;
        public const long Balance = 100000000;
        public const long Declined = 10 * Balance;
        public static readonly StringWriter Received = new StringWriter();

        static Terminal()
        {
            var terminal = new PosTerminal.Terminal(Port, Balance) { Log = Received };
            new Thread(terminal.Run) { IsBackground = true }.Start();
        }

        /// <summary>A field, not a constant, so that reading it starts the terminal.</summary>
        public static readonly string Address = "127.0.0.1";

        /// <summary>The last request line that the terminal received.</summary>
        public static string LastRequest
        {
            get
            {
                string[] lines = Received.ToString().Split(new[] { Received.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
                return lines[lines.Length - 1];
            }
        }
    }
}
