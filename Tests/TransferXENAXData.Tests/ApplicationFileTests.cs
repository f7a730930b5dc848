/*
 * Checks the application file classes against real files in the temp folder. A legacy line list is
 * loaded from disk, printed, saved under a new name and read back through XenaxApplication. A
 * controller JSON is parsed by JsonApplication, rebuilt into JsonString, saved and read back.
 * Loading a missing file and saving beneath a regular file are both expected to return false
 * rather than throw. The last case trims the JSON's correction list and runs the parse on a task,
 * so a parse that never ends fails the test instead of hanging the run.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using TransferXENAXData.Data;
using Xunit;

namespace TransferXENAXData.Tests
{
    public class ApplicationFileTests
    {
        [Fact]
        public void LegacyApplicationLoadsSavesAndPrints()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string file = Path.Combine(dir, "app.txt");
            Directory.CreateDirectory(dir);
            // The file uses CRLF and ends in an extra blank line, yet Load must give back exactly
            // the five lines, so both the line-ending stripping and the dropping of the trailing
            // empty line are checked.
            File.WriteAllText(file, string.Join("\r\n", TestData.LegacyLines()) + "\r\n\r\n");

            LegacyApplication app = new LegacyApplication();
            Assert.True(app.Load(file));
            Assert.Equal(TestData.LegacyLines(), app.Application);
            // ToString joins with LF, not the file's CRLF, and ends in one LF, so five lines give
            // "IL\nPROG 1\n...\nEND\n".
            Assert.Equal(string.Join("\n", TestData.LegacyLines()) + "\n", app.ToString());

            app.FileName = Path.Combine(dir, "copy.txt");
            Assert.True(app.Save());
            // Reading the copy with XenaxApplication checks that it accepts what LegacyApplication
            // wrote.
            XenaxApplication back = new XenaxApplication();
            Assert.True(back.Load(app.FileName));
            Assert.Equal(TestData.LegacyLines(), back.Application);

            // a place that can't hold the file (below a file) is reported, not taken as saved
            app.FileName = Path.Combine(file, "copy.txt");
            Assert.False(app.Save());
        }

        [Fact]
        public void LoadOfMissingFileGivesNoData()
        {
            XenaxApplication app = new XenaxApplication();
            // The directory does not exist either; Load is expected to return false, not throw.
            Assert.False(app.Load(Path.Combine(Path.GetTempPath(), "no-such-dir", "none.txt")));
        }

        [Fact]
        public void JsonApplicationParsesRebuildsAndSaves()
        {
            JsonApplication app = new JsonApplication();
            app.parseData(TestData.ControllerJson());

            // JsonString is rebuilt from the parsed fields, and the checks below expect the bit_N
            // keys of the input under plain names: bit_19's file_id comes back as file_id and
            // bit_9 as correction_table. Of the 1230 program slots, only the two filled ones come
            // back as program lines.
            string json = app.JsonString;
            Newtonsoft.Json.Linq.JObject rebuilt = Newtonsoft.Json.Linq.JObject.Parse(json);
            Assert.Equal(0, (int)rebuilt["progmapping"]);
            Assert.Equal("IN1 ", (string)rebuilt["input_function_list"][0]["code"]);
            Assert.Equal(-100, (int)rebuilt["profile_list"][0]["start_position"]);
            Assert.Equal(2, ((Newtonsoft.Json.Linq.JArray)rebuilt["index_list"]).Count);
            Newtonsoft.Json.Linq.JToken lines = rebuilt["program_list"][0]["program_lines"];
            Assert.Equal(2, ((Newtonsoft.Json.Linq.JArray)lines).Count);
            Assert.Equal(10, (int)lines[0]["parameter"]);
            Assert.Equal(0xF5, (int)lines[0]["percent"]);
            Assert.Equal(8, (int)rebuilt["drive_iforce_list"][0]["force"]);
            // The input list holds 52 pairs; the test expects 51 in correction_table.
            Assert.Equal(51, ((Newtonsoft.Json.Linq.JArray)rebuilt["correction_table"]["List"]).Count);
            Assert.Equal(7, (int)rebuilt["file_id"]);

            app.FileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".json");
            app.Save();
            XenaxApplication back = new XenaxApplication();
            Assert.True(back.Load(app.FileName));
            // The test expects the saved file to read back as JsonString split into lines.
            Assert.Equal(Transfer.Transfer.SplitLines(json), back.Application);

            // a short correction list with no '[' after it ends the table after its last pair
            JsonApplication shortList = new JsonApplication();
            // The lazy .*? stops at the first "]]", the end of the pair list, which leaves two
            // pairs. The Replace turns the only "[2]" (under bit_21) into 2, so no '[' follows the
            // list.
            string shortJson = Regex.Replace(TestData.ControllerJson(), @"""List"":\[.*?\]\]", @"""List"":[[1,2],[3,4]]").Replace("[2]", "2");
            // Wait(10000) turns an endless parse into a failed assertion; the task itself is not
            // stopped.
            Assert.True(Task.Run(() => shortList.parseData(shortJson)).Wait(10000), "parse did not end");
            Assert.Equal("[[1,2],[3,4]]", Newtonsoft.Json.Linq.JObject.Parse(shortList.JsonString)["correction_table"]["List"].ToString(Newtonsoft.Json.Formatting.None));
        }
    }
}
