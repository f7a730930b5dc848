/*
 * Keeps a legacy-format application as the list of text lines it is given, storing that list as
 * Application. ToString rebuilds the text by adding a newline after every line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TransferXENAXData.Data
{
    public class LegacyApplication : XenaxApplication
    {
        public override bool IsLegacyFormat()
        {
            return true;
        }

        public override void parseData(object fromXenax)
        {
            // Casts to List<string>, so an argument of any other type throws InvalidCastException.
            parseData((List<string>)fromXenax);
        }
        public override void parseData(List<string> data)
        {
            Application = data;
        }

        public override string ToString()
        {
            StringBuilder outAppString = new StringBuilder("");

            foreach (string outAppStringLine in Application)
            {
                outAppString.Append(outAppStringLine + "\n");
            }

            return outAppString.ToString();
        }
    }
}
