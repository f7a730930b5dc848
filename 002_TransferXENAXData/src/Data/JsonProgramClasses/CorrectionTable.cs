using System.Collections.Generic;
using TransferXENAXData.Data;

namespace TransferXENAXData.Data.JsonProgramClasses
{
    internal class CorrectionTable
    {
        internal int StartPos { get; set; }
        internal int PointDist { get; set; }
        internal int Status { get; set; }

        internal List<List<int>> CorrectionList = new List<List<int>>();

        public CorrectionTable(string data)
        {
            StartPos = JsonApplication.GetIntAfterKey(data, "\"StartPos\"");
            PointDist = JsonApplication.GetIntAfterKey(data, "\"PointDist\"");
            Status = JsonApplication.GetIntAfterKey(data, "\"Status\"");

            // Skips "\"List\"" plus 2 characters, `:[` in the device's compact layout, so the
            // first pair's '[' is next.
            data = data.Substring(data.IndexOf("\"List\"") + 8, data.Length - data.IndexOf("\"List\"") - 8);// remove already processed part
            for (int i = 0; i <= 50 && data.IndexOf("[") != -1; i++)                           //check for bounds or if we are at the last atom
            {
                data = data.Substring(data.IndexOf("[") + 1, data.Length - data.IndexOf("[") - 1);      // remove part already processed
                CorrectionList.Add(new List<int>());                                        // add list for data pair
                CorrectionList[i].Add(JsonApplication.GetIntAtIndex(data, 0));    // add first part
                // The second value is read just after the first comma in the rest of the text.
                CorrectionList[i].Add(JsonApplication.GetIntAtIndex(data, data.IndexOf(",") + 1));    // add second part
            }
        }
    }
}
