using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TransferXENAXData.Data.JsonProgramClasses;

namespace TransferXENAXData.Data
{
    /// <summary>
    /// Holds one application as typed lists parsed from the device JSON and rebuilds indented JSON
    /// from them; parseData must run before ToString because the correction table is only created
    /// there.
    /// </summary>
    public class JsonApplication : XenaxApplication
    {
        List<string> motionParams = new List<string>();

        #region JSON Application Classes
        List<IOFunction> inputFunctionList = new List<IOFunction>();
        List<IOFunction> outputFunctionList = new List<IOFunction>();
        List<Profile> profileList = new List<Profile>();
        List<Dictionary<string, int>> indexList = new List<Dictionary<string, int>>();
        Dictionary<int, List<ProgramLine>> programList = new Dictionary<int, List<ProgramLine>>();
        List<Dictionary<string, int>> driveIForceList = new List<Dictionary<string, int>>();
        List<Dictionary<string, int>> sectorIForceList = new List<Dictionary<string, int>>();

        private string jsonString = string.Empty;
        private string systemInfo;
        private string fileID;
        private int progmapping;
        private string setupHomeMotionData;
        private CorrectionTable correctionTable;
        private string CoProcessorData;
        private string MappingTableData;

        private int jsonDepth;
        private StringBuilder jsonStringBuilder;

        public string JsonString { get => jsonString; }
        #endregion

        #region Parser extensions
        #region parse int string
        public override bool IsJsonFormat()
        {
            return true;
        }

        /// <summary>
        /// Converts a string of chars to a integer
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index">Starting index of string to be parsed</param>
        /// <returns></returns>
        internal static int GetIntAtIndex(string data, int index)
        {
            // Reads consecutive decimal digits from index, e.g. "-125," gives -125. Non-digits at
            // index give 0, and a string that ends in digits throws because no terminator stops
            // the loop.
            int outNbr = 0;
            int isNbr = 0;
            int sign = 1;
            if (data[index] == '-')            //Catching negtive numbers
            {
                sign = -1;
                index++;
            }
            // int.TryParse on one character accepts only a digit, so the first comma, space or
            // quote ends the number.
            while (int.TryParse(data[index].ToString(), out isNbr))            //We want to check if there is any more numbers afer this first one
            {
                outNbr *= 10;              //
                outNbr += isNbr;           //
                index++;                   // move foward in the string
            }
            return outNbr * sign;
        }

        /// <summary>
        /// Finds a key in a string and converts the value following it to an integer
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key">string representation of key to search for within data should look like <c>\"keyname\"</c></param>
        /// <returns></returns>
        internal static int GetIntAfterKey(string data, string key)
        {
            int outNbr = 0;
            int isNbr = 0;
            int sign = 1;
            int index;
            // If the key is missing, IndexOf gives -1 and the scan starts at key.Length - 1, so
            // the value of some unrelated later number is returned.
            index = data.IndexOf(key) + key.Length;
            // Skips the colon, spaces and quotes up to the first digit; any '-' seen on the way
            // makes the result negative, even one well before the digit.
            while (!int.TryParse(data[index].ToString(), out isNbr))
            {
                if (data[index] == '-')     //Catching negtive numbers
                    sign = -1;
                index++;
                // At the end of the string the loop stops, but the digit loop below then reads
                // past the end and throws.
                if (index >= data.Length)
                {
                    break;
                }
            }
            while (int.TryParse(data[index].ToString(), out isNbr))        //We want to check if there is any more numbers afer this first one
            {
                outNbr *= 10;
                outNbr += isNbr;
                index++;        // move foward in the string
            }
            return outNbr * sign;
        }
        #endregion

        #region parse code string
        /// <summary>
        /// Converts up to 4 characters of a string into a code string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index">Starting index of string to be parsed</param>
        /// <returns></returns>
        internal static string GetCodeAtIndex(string data, int index)
        {
            // Takes at most 4 characters from the range 'A'..'z', digits or spaces, e.g. "MV
            // 0001..." gives "MV  ". The range 'A'..'z' also admits '[', '\\', ']', '^', '_' and
            // '`'.
            string outCode = "";
            int i = 0;
            while ((('A' <= data[index] && data[index] <= 'z') || data[index] == ' ') || ('0' <= data[index] && data[index] <= '9'))
            {
                outCode += data[index];
                if (++i >= 4)
                {
                    break;
                }
                index++;
            }
            return outCode;
        }

        /// <summary>
        /// Finds a key in a string and converts the value following it to a code string
        /// </summary>
        /// <param name="data"></param>
        /// <param name="key">form of <c>\"keyname\"</c> </param>
        /// <returns></returns>
        internal static string GetCodeAfterKey(string data, string key)
        {
            string outCode = "";
            // Returns the text between the first pair of quotes after the key, e.g. "\"code\":
            // \"WA  \"" gives "WA  ".
            int index = data.IndexOf(key) + key.Length;
            while (index < data.Length && data[index] != '"')
                index++;
            index++;
            while (index < data.Length && data[index] != '"')
            {
                outCode += data[index];
                index++;
            }
            return outCode;
        }

        /// <summary>
        /// Returns a string with characters starting at index until the " character is encountered
        /// </summary>
        /// <param name="data"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal static string GetStringAtIndex(string data, int index)
        {
            // There must be a closing quote after index, or indexing runs past the end and throws.
            string outCode = "";
            while (data[index] != '"')
            {
                outCode += data[index];
                index++;
            }
            return outCode;
        }
        #endregion

        #region misc string helper functions
        /// <summary>
        /// Whether a block kept from the device holds data; empty or "null" means the device sent none.
        /// </summary>
        private static bool IsBlockPresent(string block)
        {
            return !string.IsNullOrEmpty(block) && block.ToLower() != "null";
        }
        private string GetStringAfter(string input, string startAt, int searchOffset = 0)
        {
            // Returns the tail of input that starts at the first startAt found at or after
            // searchOffset; throws if it is not found. An offset of 1 skips a match at position 0,
            // so repeated calls advance one entry at a time.
            return input.Substring(input.IndexOf(startAt, searchOffset), input.Length - input.IndexOf(startAt, searchOffset));
        }
        private string GetStringAfterSecond(string input, string startAt)
        {
            // Same as GetStringAfter from the second occurrence of startAt.
            return input.Substring(input.IndexOf(startAt, input.IndexOf(startAt) + 1), input.Length - input.IndexOf(startAt, input.IndexOf(startAt) + 1));
        }
        private string GetStringBetween(string input, string startAt, string endAt)
        {
            // Both markers must exist with startAt before endAt, or Substring throws on a negative
            // length.
            return input.Substring(input.IndexOf(startAt), input.IndexOf(endAt) - input.IndexOf(startAt));
        }

        #endregion
        #endregion

        #region Initialization and Parsing of XenaxApplication object into classes
        public override void parseData(object fromXenax)
        {
            parseData(fromXenax.ToString());
        }

        /// <summary>
        /// Fills the lists by scanning the raw text for key strings instead of walking the parsed
        /// JSON, so the key order and spacing of the device output matter. Repeated calls add to
        /// the existing lists because they are never cleared.
        /// </summary>
        public override void parseData(string fromXenax)
        {
            // Grab progmapping to select how to parse the program block
            progmapping = GetIntAfterKey(fromXenax, "\"progmapping\"");

            fileID = string.Empty;
            systemInfo = string.Empty;
            setupHomeMotionData = string.Empty;
            //The string given to us by the device needs to be broken into sections to help with accessing the data
            using (JsonTextReader reader = new JsonTextReader(new StringReader(fromXenax)))
            {
                // A JToken cast that is not an object throws here, so the input must be one JSON
                // object.
                JObject jsonObject = (JObject)JToken.ReadFrom(reader);
                JsonSerializer serializer = new JsonSerializer();
                StringBuilder sb = new StringBuilder();

                using (JsonTextWriter writer = new JsonTextWriter(new StringWriter(sb)))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.IndentChar = ' ';
                    writer.Indentation = 3;

                    serializer.Serialize(writer, jsonObject["bit_0"]);
                    // Keeps only the inner members so ToString can paste them straight into the
                    // top-level object. Trim removes braces, CR and LF only from the ends, not the
                    // spaces of indentation.
                    setupHomeMotionData = sb.ToString().Trim('}').Trim("{\r\n".ToCharArray());
                    sb.Clear();

                    serializer.Serialize(writer, jsonObject["bit_18"]);
                    systemInfo = sb.ToString().Trim('}').Trim("{\r\n".ToCharArray());
                    sb.Clear();

                    serializer.Serialize(writer, jsonObject["bit_19"]);
                    fileID = sb.ToString().Trim('}').Trim("{\r\n".ToCharArray());
                    sb.Clear();

                    serializer.Serialize(writer, jsonObject["bit_20"]);
                    CoProcessorData = sb.ToString();
                    // These two blocks are nested twice, so two brace layers are stripped and only
                    // the inner members are kept for rewriting under new names.
                    RemoveOuterJSONLayer(ref CoProcessorData, 2);
                    sb.Clear();

                    serializer.Serialize(writer, jsonObject["bit_21"]);
                    MappingTableData = sb.ToString();
                    RemoveOuterJSONLayer(ref MappingTableData, 2);
                    sb.Clear();
                }

            }

            string inputs = null, outputs = null;
            // Input functions are only parsed when both list keys are present, because the end
            // marker is the start of the output list.
            if (fromXenax.Contains("\"input_function_list\"") && fromXenax.Contains("\"output_function_list\""))
            {
                inputs = GetStringBetween(fromXenax, "\"input_function_list\"", "\"output_function_list\"");
                inputs = GetStringAfter(inputs, "\"code\"");
            }
            if (fromXenax.Contains("\"output_function_list\"") && fromXenax.Contains("\"bit_3\""))
            {
                outputs = GetStringBetween(fromXenax, "\"output_function_list\"", "\"bit_3\"");
                outputs = GetStringAfter(outputs, "\"code\"");
            }
            // At most 8 functions per direction are read. Index i matches the list position only
            // because each list grows by exactly one per pass until its source runs out.
            for (int i = 0; i < 8; i++)
            {
                if (inputs != null)
                {
                    inputFunctionList.Add(new IOFunction());         // add new function to list
                    inputFunctionList[i].parseIOFunction(inputs);    // parse and fill function added
                    // Offset 1 skips the "code" key at the start of the current remainder, so this
                    // finds the following function.
                    if (inputs.IndexOf("\"code\"", 1) != -1)             // Check whether another function follows
                    {
                        inputs = GetStringAfterSecond(inputs, "\"code\"");// crop string 
                    }
                    else
                    {
                        inputs = null;         // last function reached
                    }
                }

                if (outputs != null)
                {
                    outputFunctionList.Add(new IOFunction(true));
                    outputFunctionList[i].parseIOFunction(outputs);
                    if (outputs.IndexOf("\"code\"", 1) != -1)
                    {
                        outputs = GetStringAfterSecond(outputs, "\"code\"");
                    }
                    else
                    {
                        outputs = null;
                    }
                }
            }


            // Throws if "profile_list" is missing. At most 5 profiles are read.
            string profiles = GetStringAfter(fromXenax, "\"profile_list\"");
            for (int i = 0; profiles.IndexOf("\"profile_nbr\"") != -1 && i < 5; i++)
            {
                // remove part already processed
                profiles = GetStringAfter(profiles, "\"profile_nbr\"", 1);              //GetStringbetween will break out one profile

                profileList.Add(new Profile());                                       //Add Profile to parse
                profileList[i].ParseProfileData(profiles);

                if (profiles.IndexOf("\"profile_nbr\"", 1) == -1)           // Break out if the last profile has been parsed
                {
                    break;
                }
            }

            // clean up temp objects to help with saving space
            profiles = null;


            string indexSearchEndPoint;
            // The index list ends at "bit_2" when it exists, otherwise at "bit_3".
            if (fromXenax.Contains("\"bit_2\""))
            {
                indexSearchEndPoint = "\"bit_2\"";
            }
            else
            {
                indexSearchEndPoint = "\"bit_3\"";
            }

            string index = GetStringBetween(fromXenax, "\"index_list\"", indexSearchEndPoint);
            // Stops after 50 entries, or when no "abs_rel" is left. Each entry needs an "nbr"
            // before its other keys.
            for (int i = 0; index.IndexOf("\"abs_rel\"") != -1 && i < 50; i++)
            {
                index = GetStringAfter(index, "\"nbr\"", 1);    // remove part already processed

                indexList.Add(new Dictionary<string, int>());           // save new dictionay in index list

                // initialize members
                indexList[i]["nbr"] = GetIntAfterKey(index, "\"nbr\"");
                indexList[i]["accel"] = GetIntAfterKey(index, "\"accel\"");
                indexList[i]["speed"] = GetIntAfterKey(index, "\"speed\"");
                indexList[i]["dist"] = GetIntAfterKey(index, "\"dist\"");
                indexList[i]["abs_rel"] = GetIntAfterKey(index, "\"abs_rel\"");

                // Looks for a second "abs_rel" in the remainder to tell whether another entry
                // follows.
                if (index.IndexOf("\"abs_rel\"", index.IndexOf("\"abs_rel\"") + 1) == -1)
                {
                    break;  // check to see if we are at the last index
                }
            }

            index = null;


            // Program memory is read as fixed-width strings, not parsed JSON.
            string program = GetStringAfter(fromXenax, "\"bit_3\"");
            int iProg = 1;      // count of programs, starts at 1 for the program list
            int programLineNbr = 1; // line number, always started on the program list
            string line = "";
            // This assumes the device writes exactly `"bit_3":["` before the first line (its
            // compact layout), so any change in whitespace moves every slice.
            int groupOffset = "\"bit_3\":[\"".Length; // offset of where first program starts
            // Each slot is 21 characters wide, e.g. slot i starts at IndexOf("bit_3") + 21 * i +
            // 10. 1230 slots are read.
            int charNbrEnd = 21; // distance between the starts of two program lines
            for (int i = 0; i < 1230; i++)
            {
                line = GetStringAtIndex(program, program.IndexOf("\"bit_3\"") + i * charNbrEnd + groupOffset);  // get line of program from program string

                // A line that begins with four spaces is an empty slot; it is skipped but still
                // counts toward the line number.
                if (!(line.StartsWith("    ")))                          // Transfer XI only store program memories that are populated skipping empty groups
                {
                    if (!programList.ContainsKey(iProg))
                    {
                        programList.Add(iProg, new List<ProgramLine>());
                    }

                    programList[iProg].Add(new ProgramLine(line, programLineNbr));                    // Temp ProgramLine that the JSON parser is using to parse lines
                }
                programLineNbr++;                                           // Increment line number

                // Check to see if we are the real end of this memory block
                if ((iProg >= 16 && programLineNbr > 10) || ((progmapping == 0 && programLineNbr > 50) || ((progmapping == 1 && iProg <= 5) && programLineNbr > 130) || ((progmapping == 1 && iProg > 5) && programLineNbr > 10)))
                {
                    programLineNbr = 1;// reset line counter for next program
                    iProg++;           // increment program
                }
            }
            // clean up temp objects to help with saving space
            program = null;


            string driveForce = GetStringAfter(fromXenax, "\"drive_iforce_list\"");
            for (int i = 0; driveForce.IndexOf("nbr") != -1 && i <= 10; i++)
            {
                driveForce = GetStringAfter(driveForce, "\"nbr\"", 1);    // remove part already processed
                // The uint cast turns a missing sector list (-1) into a very large value, so the
                // check only stops when the sector list really exists and has been reached.
                if (fromXenax.IndexOf(driveForce) >= (uint)fromXenax.IndexOf("\"sector_iforce_list\""))
                {
                    // the sector list has been reached
                    break;
                }
                driveIForceList.Add(new Dictionary<string, int>());           // save new dictionay in index list
                // initialize members
                driveIForceList[i]["nbr"] = GetIntAfterKey(driveForce, "\"nbr\"");
                driveIForceList[i]["accel"] = GetIntAfterKey(driveForce, "\"accel\"");
                driveIForceList[i]["speed"] = GetIntAfterKey(driveForce, "\"speed\"");
                driveIForceList[i]["i_force"] = GetIntAfterKey(driveForce, "\"i_force\"");
                // "force" is read only if the key appears anywhere in the input, so older data
                // without it gives entries with no "force" key.
                if (fromXenax.Contains("\"force\""))
                {
                    driveIForceList[i]["force"] = GetIntAfterKey(driveForce, "\"force\"");
                }
                driveIForceList[i]["direction"] = GetIntAfterKey(driveForce, "\"direction\"");
                if (driveForce.IndexOf("\"nbr\"", 1) == -1)
                    break;  // check to see if we are at the last entry
            }
            driveForce = null;

            string sectorForce = GetStringAfter(fromXenax, "\"sector_iforce_list\"");
            for (int i = 0; sectorForce.IndexOf("nbr") != -1 && i <= 10; i++)
            {
                sectorForce = GetStringAfter(sectorForce, "\"nbr\"", 1);    // remove part already processed
                // Stops when the sector list comes before the drive list and the scan has moved
                // into the drive list, so sector entries do not take in drive entries.
                if (fromXenax.IndexOf("\"sector_iforce_list\"") <= fromXenax.IndexOf("\"drive_iforce_list\"") && fromXenax.IndexOf(sectorForce) >= (uint)fromXenax.IndexOf("\"drive_iforce_list\""))
                {
                    // If there is more than one object returned by the XenaX during the getapplication phase
                    // a workaround is needed to break out the next list in here, which was not the case for
                    // input_function_list or profile_list 
                    break;
                }
                sectorIForceList.Add(new Dictionary<string, int>());           // save new dictionay in index list
                // initialize members
                sectorIForceList[i]["nbr"] = GetIntAfterKey(sectorForce, "\"nbr\"");
                sectorIForceList[i]["sifs"] = GetIntAfterKey(sectorForce, "\"sifs\"");
                sectorIForceList[i]["sife"] = GetIntAfterKey(sectorForce, "\"sife\"");
                sectorIForceList[i]["ifl"] = GetIntAfterKey(sectorForce, "\"ifl\"");
                sectorIForceList[i]["ifh"] = GetIntAfterKey(sectorForce, "\"ifh\"");
                // "fl" and "fh" are added only when the input contains "fl", so ToString writes
                // the same key set that was read.
                if (fromXenax.Contains("\"fl\""))
                {
                    sectorIForceList[i]["fl"] = GetIntAfterKey(sectorForce, "\"fl\"");
                    sectorIForceList[i]["fh"] = GetIntAfterKey(sectorForce, "\"fh\"");
                }
                sectorIForceList[i]["stc"] = GetIntAfterKey(sectorForce, "\"stc\"");

                if (sectorForce.IndexOf("\"nbr\"", 1) == -1)
                    break;  // check to see if we are at the last entry
            }
            sectorForce = null;


            // Everything from "bit_9" onward goes to the correction table; the input must contain
            // "bit_9" or Substring throws.
            correctionTable = new CorrectionTable(fromXenax.Substring(fromXenax.IndexOf("\"bit_9\""), fromXenax.Length - fromXenax.IndexOf("\"bit_9\"")));
            // Builds jsonString and Application right away so they match the parsed data.
            ToString();
        }
        #endregion

        #region File Saving and Create JSON String
        // Formats application to json string method similar to legacy format
        public override string ToString()
        {
            jsonString = "";
            jsonStringBuilder = new StringBuilder("");
            jsonDepth = 0;
            OpenJsonObject();

            // version & system
            if (IsBlockPresent(fileID))
            {
                // fileID and systemInfo already hold inner members and are written without a key;
                // a value of "null" means the block was absent.
                jsonStringBuilder.Append($"{fileID},\r\n");
            }
            if (IsBlockPresent(systemInfo))
            {
                jsonStringBuilder.Append($"{systemInfo},\r\n");
            }

            // progmapping
            WriteInteger("progmapping", progmapping);

            // startup, left out like the blocks above when the device sent none
            if (IsBlockPresent(setupHomeMotionData))
            {
                jsonStringBuilder.Append($"{setupHomeMotionData}" + ",\r\n");
            }

            // Start of Input Function List
            if (inputFunctionList.Count > 0)
            {
                OpenJsonArray("input_function_list");
                foreach (IOFunction iF in inputFunctionList)
                {
                    OpenJsonObject();
                    WriteString("code", iF.Code);
                    WriteInteger("parameter", iF.Parameter);
                    WriteInteger("b1", iF.B1);
                    WriteInteger("b0", iF.B0, true);
                    CloseJsonObject();
                }
                CloseJsonArray();
            }

         
            // Start of Output Function List
            if (outputFunctionList.Count > 0)
            {
                OpenJsonArray("output_function_list");
                foreach (IOFunction oF in outputFunctionList)
                {
                    OpenJsonObject();
                    WriteString("code", oF.Code);
                    WriteInteger("parameter", oF.Parameter);
                    WriteInteger("b1", oF.B1);
                    WriteInteger("b0", oF.B0, true);
                    CloseJsonObject();
                }
                CloseJsonArray();
            }

            // Start of Profile List
            OpenJsonArray("profile_list", (profileList.Count == 0));
            foreach (Profile p in profileList)
            {
                OpenJsonObject();
                WriteInteger("profile_nbr", p.ProfileNbr);
                WriteInteger("start_position", p.StartPosition);
                WriteInteger("s_curve", p.SCurve);
                WriteInteger("active_segments", p.ActiveSegments);
                OpenJsonArray("profile_segments");
                foreach (Dictionary<string, int> dict in p.ProfileSegments)
                {
                    OpenJsonObject();
                    foreach (string key in dict.Keys)
                    {
                        // The last key of each dictionary gets no trailing comma, so key order
                        // follows insertion order.
                        WriteInteger(key, dict[key], key == dict.Keys.Last());
                    }
                    CloseJsonObject();
                }
                CloseJsonArray(true);
                CloseJsonObject();
            }
            CloseJsonArray(false, profileList.Count == 0);

            //start of index list
            OpenJsonArray("index_list", (indexList.Count == 0));
            foreach (Dictionary<string, int> dict in indexList)
            {
                OpenJsonObject();
                foreach (string key in dict.Keys)
                {
                    WriteInteger(key, dict[key], key == dict.Keys.Last());
                }
                CloseJsonObject();
            }
            CloseJsonArray(false, indexList.Count == 0);

            //start of program list
            OpenJsonArray("program_list", (programList.Count == 0));
            foreach (int programNbr in programList.Keys)
            {
                OpenJsonObject();
                WriteInteger("program_nbr", programNbr);
                OpenJsonArray("program_lines");
                foreach (ProgramLine pL in programList[programNbr])
                {
                    OpenJsonObject();
                    WriteInteger("line_nbr", pL.LineNbr);
                    WriteString("code", pL.Code);
                    WriteInteger("parameter", (int)pL.Parameter);
                    WriteInteger("b1", (int)pL.B1);
                    WriteInteger("b0", (int)pL.B0);
                    WriteInteger("remote_id", (int)pL.RemoteID);
                    WriteInteger("percent", (int)pL.Percent, true);
                    CloseJsonObject();
                }
                CloseJsonArray(true);
                CloseJsonObject();
            }
            CloseJsonArray(false, programList.Count == 0);

            // drive force list
            OpenJsonArray("drive_iforce_list", (driveIForceList.Count == 0));
            foreach (Dictionary<string, int> dict in driveIForceList)
            {
                OpenJsonObject();
                foreach (string key in dict.Keys)
                {
                    WriteInteger(key, dict[key], key == dict.Keys.Last());
                }
                CloseJsonObject();
            }
            CloseJsonArray(false, driveIForceList.Count == 0);

            //sector force list
            OpenJsonArray("sector_iforce_list", (sectorIForceList.Count == 0));
            foreach (Dictionary<string, int> dict in sectorIForceList)
            {
                OpenJsonObject();
                foreach (string key in dict.Keys)
                {
                    WriteInteger(key, dict[key], key == dict.Keys.Last());
                }
                CloseJsonObject();
            }
            CloseJsonArray(false, sectorIForceList.Count == 0);

            // correction list
            OpenJsonObject("correction_table");
            WriteInteger("StartPos", correctionTable.StartPos);
            WriteInteger("PointDist", correctionTable.PointDist);
            WriteInteger("Status", correctionTable.Status);
            OpenJsonArray("List");
            foreach (var correctionPair in correctionTable.CorrectionList)
            {
                OpenJsonArray();
                WriteInteger("", correctionPair[0]);
                WriteInteger("", correctionPair[1], true);
                // The last pair closes without a trailing comma; the check compares references, so
                // it holds only for the final list object.
                CloseJsonArray(correctionPair == correctionTable.CorrectionList.Last());
            }
            CloseJsonArray(true);
            CloseJsonObject();   // close correction_table

            //coprocessor
            if (IsBlockPresent(CoProcessorData))
            {
                OpenJsonObject("co_processor");
                jsonStringBuilder.Append(CoProcessorData);
                CloseJsonObject();
            }

            //postition mapping table
            if (IsBlockPresent(MappingTableData))
            {
                OpenJsonObject("position_mapping");
                jsonStringBuilder.Append(MappingTableData);
                CloseJsonObject();
            }

            // Closes the outer object opened at the start.
            CloseJsonObject();  // close object
            jsonString = jsonStringBuilder.ToString(); // save string for other parts
            // Application then holds the whole JSON as one line, and Save writes it as it is.
            Application = new List<string>();
            Application.Add(jsonString);
            return jsonString;
        }

        #region JSON String Creation helper functions
        /// <summary>
        /// Appends enough spaces to the jsonStringBuilder to display
        /// it in a human readable form using jsondepth properly
        /// </summary>
        private void Indent()
        {
            // Indent is 3 spaces per depth, matching the Newtonsoft writer set up in parseData.
            for (int i = 0; i < jsonDepth * 3; i++)
            {
                jsonStringBuilder.Append(" ");
            }
        }

        /// <summary>
        /// Adds a open bracket and indents the jsonstringbuilder
        /// can still create merge error, but is better than it was
        /// </summary>
        /// <param name="name"></param>
        private void OpenJsonObject(string name = "")
        {
            // When the previous text ends in '}' or ']', a comma is added first, because
            // CloseJsonObject writes no comma or newline itself.
            string curr = jsonStringBuilder.ToString();     // save current string for making sure last char is correct
            jsonDepth++;
            if (curr.Length != 0 && (curr[curr.Length - 1] == '}' || curr[curr.Length - 1] == ']'))
            {
                jsonStringBuilder.Append(",\n");
            }
            Indent(); // indent necessary number of spaces human readablity
            if (name != "")
            {
                jsonStringBuilder.Append("\"" + name + "\": ");
            }
            jsonStringBuilder.Append("{\n");
        }

        /// <summary>
        /// close out the current object
        /// </summary>
        private void CloseJsonObject()
        {
            // Never goes below zero, so an extra close writes nothing.
            if (jsonDepth != 0)
            {
                jsonDepth--;
                Indent(); // indent necessary number of spaces human readablity
                jsonStringBuilder.Append("}");
            }
        }

        /// <summary>
        /// Open new array in json string
        /// </summary>
        /// <param name="name"></param>
        /// <param name="empty"></param>
        private void OpenJsonArray(string name = "", bool empty = false)
        {
            Indent();
            if (name != "")
            {
                jsonStringBuilder.Append("\"" + name + "\": ");
            }
            jsonDepth++;
            jsonStringBuilder.Append("[");
            if (!empty)
            {
                jsonStringBuilder.Append("\n");
            }
        }

        /// <summary>
        /// Closes json string in string object
        /// </summary>
        /// <param name="last"></param>
        /// <param name="empty"></param>
        private void CloseJsonArray(bool last = false, bool empty = false)
        {
            // CloseJsonArray always adds a newline, and a comma unless last is set.
            jsonDepth--;
            if (!empty)
            {
                Indent();
            }
            jsonStringBuilder.Append("]");
            if (!last)
            {
                jsonStringBuilder.Append(",");
            }
            jsonStringBuilder.Append("\n");
        }

        /// <summary>
        /// Creaates a key value pair object in the jsonstringBuilder
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="last"></param>
        private void WriteInteger(string name, int value, bool last = false)
        {
            Indent();
            if (name != "")
            {
                jsonStringBuilder.Append("\"" + name + "\": ");
            }
            jsonStringBuilder.Append($"{value}");
            if (!last)
            {
                jsonStringBuilder.Append(",");
            }
            jsonStringBuilder.Append("\n");
        }

        /// <summary>
        /// Creaates a key value pair object in the jsonstringBuilder
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <param name="last"></param>
        private void WriteString(string name, string value, bool last = false)
        {
            Indent();
            // The value is written with no escaping, so quotes or backslashes in it give invalid
            // JSON.
            jsonStringBuilder.Append("\"" + name + "\": \"" + value + "\"");
            if (!last)
            {
                jsonStringBuilder.Append(",");
            }
            jsonStringBuilder.Append("\n");
        }

        /// <summary>
        /// Removes n outer JSON layers from the input 
        /// string on the RegisterMap and other json objects
        /// that have outer layers from Newtonsoft
        /// </summary>
        /// <param name="dataString">data being passed in</param>
        /// <param name="depth">Number of outer layers to remove from the string</param>
        private void RemoveOuterJSONLayer(ref string dataString, int depth)
        {
            try
            {
                // Each pass drops the last '}' with the character before it and everything up to
                // and including the first '{'.
                for (int i = 0; i < depth; i++)
                {
                    dataString = dataString.Remove(dataString.LastIndexOf('}') - 1);   //Removes last part
                    dataString = dataString.Remove(0, dataString.IndexOf('{') + 1);
                }
            }
            // if the string is bad and doesnt match the format arrayindexoutofboundsexception will be thrown in .remove
            catch
            {
                dataString = "";
            }

        }
        #endregion
        #endregion
    }
}
