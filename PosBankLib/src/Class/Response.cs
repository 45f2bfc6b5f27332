using System.Collections.Generic;

namespace PosBankLib.Class
{
    public class Response
    {
        /// <summary>
        /// Reads the labelled fields ("TR = ...") that follow the response code in the Parsian
        /// terminal's raw reply, each after a ';', and returns the success text in the form of
        /// SamanLan's. A reply that lacks one of them throws.
        /// </summary>
        public string GetParsedResp(string raw_response)
        {
            var fields = new Dictionary<string, string>();
            string[] parts = raw_response.Split(';');
            for (int i = 1; i < parts.Length; i++)
            {
                string[] pair = parts[i].Split(new[] { " = " }, 2, System.StringSplitOptions.None);
                fields[pair[0]] = pair[1];
            }
            return string.Format(@"پیگیری: {0} مرجع: {1} شماره کارت:{2}  تاریخ:{3}", fields["TR"], fields["RN"], fields["PN"], fields["TI"]);
        }
    }
}
