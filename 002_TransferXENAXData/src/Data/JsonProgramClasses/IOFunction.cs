/*
 * Holds one entry of the input or output function lists: a code string plus parameter, b1 and b0
 * integers. parseIOFunction fills them by searching a text slice for each quoted key.
 */
using TransferXENAXData.Data;

namespace TransferXENAXData.Data.JsonProgramClasses
{
    internal class IOFunction
    {
        internal string Code { get; set; }
        internal int Parameter { get; set; }
        internal int B1 { get; set; }
        internal int B0 { get; set; }

        private bool isOutputFunction;

        internal IOFunction()
        {
            isOutputFunction = false;
            Code = "    ";
            Parameter = 0;
            B1 = 0;
            B0 = 0;
        }

        internal IOFunction(bool isOutputFunction) : this()
        {
            this.isOutputFunction = isOutputFunction;
        }

        /// <summary>
        /// Each lookup takes the first match of its key in data, so data must begin at the entry to
        /// read; JsonApplication crops the list text so that this entry's "code" comes first.
        /// </summary>
        internal void parseIOFunction(string data)
        {
            Code = JsonApplication.GetCodeAfterKey(data, "\"code\"");
            Parameter = JsonApplication.GetIntAfterKey(data, "\"parameter\"");
            B1 = JsonApplication.GetIntAfterKey(data, "\"b1\"");
            B0 = JsonApplication.GetIntAfterKey(data, "\"b0\"");
        }

        public override string ToString()
        {
            return "";
        }
    }
}
