/*
 * Builds the inputs the tests share: a five-line legacy program and a controller JSON assembled by
 * hand. Each call returns a new object, so one test changing its copy cannot affect another.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TransferXENAXData.Tests
{
    /// <summary>Application files as a controller delivers them, built here.</summary>
    internal static class TestData
    {
        public static List<string> LegacyLines()
        {
            return new List<string> { "IL", "PROG 1", "WA  0000064000000", "MV  00003E8000000", "END" };
        }

        /// <summary>A controller JSON with every key JsonApplication reads; program memory in 1230 fixed-width slots.</summary>
        public static string ControllerJson()
        {
            StringBuilder slots = new StringBuilder();
            for (int i = 0; i < 1230; i++)
            {
                // Slots 0 and 1 hold the only program lines, each 18 characters long. The other
                // 1228 slots are 18 spaces, the same width but blank.
                string line = i == 0 ? "WA  000000A01020F5" : i == 1 ? "MV  00003E803040A6" : new string(' ', 18);
                // A comma goes before every slot but the first, giving a JSON array of 1230
                // strings.
                slots.Append(i == 0 ? "" : ",").Append('"').Append(line).Append('"');
            }
            // 52 pairs of [i, 2i], from [0,0] to [51,102].
            string pairs = string.Join(",", Enumerable.Range(0, 52).Select(i => "[" + i + "," + (i * 2) + "]"));
            // Most sections sit under bit_N keys: bit_19 holds file_id, bit_3 the program slots
            // and bit_9 the correction table. Lists such as profile_list use their own names. The
            // "[2]" under bit_21 is the one the short-list test in ApplicationFileTests rewrites.
            return "{\"bit_19\":{\"file_id\":7},\"bit_18\":{\"system\":\"Xvi48V8\"},\"progmapping\":0,"
                + "\"bit_0\":{\"startup\":1,\"home\":2},"
                + "\"input_function_list\":[{\"code\":\"IN1 \",\"parameter\":5,\"b1\":1,\"b0\":0}],"
                + "\"output_function_list\":[{\"code\":\"OUT1\",\"parameter\":6,\"b1\":0,\"b0\":1}],"
                + "\"profile_list\":[{\"profile_nbr\":1,\"start_position\":-100,\"s_curve\":3,\"active_segments\":1,\"profile_segments\":[{\"segment_nbr\":1,\"position\":500,\"speed\":10,\"accel\":20}]}],"
                + "\"index_list\":[{\"nbr\":1,\"accel\":100,\"speed\":200,\"dist\":300,\"abs_rel\":0},{\"nbr\":2,\"accel\":101,\"speed\":201,\"dist\":301,\"abs_rel\":1}],"
                + "\"bit_3\":[" + slots + "],"
                + "\"drive_iforce_list\":[{\"nbr\":1,\"accel\":5,\"speed\":6,\"i_force\":7,\"force\":8,\"direction\":1}],"
                + "\"sector_iforce_list\":[{\"nbr\":1,\"sifs\":1,\"sife\":2,\"ifl\":3,\"ifh\":4,\"fl\":5,\"fh\":6,\"stc\":7}],"
                + "\"bit_9\":{\"StartPos\":10,\"PointDist\":20,\"Status\":1,\"List\":[" + pairs + "]},"
                + "\"bit_20\":{\"co\":{\"a\":1}},\"bit_21\":{\"map\":{\"b\":[2]}}}";
        }
    }
}
