/*
 * Decodes one fixed-width program line: a code of up to four characters, then hexadecimal fields
 * at fixed offsets. Parameter takes 7 digits, b1 and b0 two each, remote id one and percent two,
 * so a line needs at least 18 characters.
 */
using System;
using TransferXENAXData.Data;
using TransferXENAXData.Data.JsonProgramClasses;

namespace TransferXENAXData.Data.JsonProgramClasses
{
    internal class ProgramLine
    {
        internal int LineNbr { get; set; }
        internal string Code { get; set; }
        internal uint Parameter { get; set; }
        internal uint B1 { get; set; }
        internal uint B0 { get; set; }
        internal uint RemoteID { get; set; }
        internal uint Percent { get; set; }

        public ProgramLine(string data, int lineNbr)
        {
            LineNbr = lineNbr;
            Code = JsonApplication.GetCodeAtIndex(data, 0);
            // For example, "00003E8" at offset 4 gives a parameter of 1000.
            Parameter = Convert.ToUInt32(data.Substring(4, 7), 16);
            B1 = Convert.ToUInt32(data.Substring(11, 2), 16);
            B0 = Convert.ToUInt32(data.Substring(13, 2), 16);
            RemoteID = Convert.ToUInt32(data.Substring(15, 1), 16);
            Percent = Convert.ToUInt32(data.Substring(16, 2), 16);
        }
    }
}
