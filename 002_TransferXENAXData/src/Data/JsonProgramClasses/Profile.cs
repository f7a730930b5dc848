/*
 * Parses one motion profile from a text slice that starts at its "profile_nbr" key. The four
 * header integers come from the first match of each key. Up to seven segments follow, each read
 * into a dictionary keyed by segment_nbr, position, speed and accel. JsonApplication creates one
 * Profile per profile and writes these dictionaries back out key by key.
 */
using System;
using System.Collections.Generic;
using TransferXENAXData.Data;

namespace TransferXENAXData.Data.JsonProgramClasses
{
    internal class Profile
    {
        internal int ProfileNbr { get; set; }
        internal int StartPosition { get; set; }
        internal int SCurve { get; set; }
        internal int ActiveSegments { get; set; }
        internal List<Dictionary<string, int>> ProfileSegments;
        /// <summary>
        /// Lists the four keys read for each segment, and the order in which they are added to each
        /// segment dictionary.
        /// </summary>
        private List<string> profileSegmentsParams;

        internal Profile()
        {
            ProfileNbr = 0;
            StartPosition = 0;
            SCurve = 0;
            ActiveSegments = 0;
            ProfileSegments = new List<Dictionary<string, int>>();
            profileSegmentsParams = new List<string>();

            profileSegmentsParams.Add("segment_nbr");
            profileSegmentsParams.Add("position");
            profileSegmentsParams.Add("speed");
            profileSegmentsParams.Add("accel");
        }

        /// <summary>
        /// Goes through profile data from XenaX parsing each new profile and its given segments.
        /// Because the Json is inconsistent it cant just use GetPosDataAfterKey to grab all segments
        /// unfortunately
        /// </summary>
        /// <param name="data"></param>
        internal void ParseProfileData(string data)
        {
            ProfileNbr = JsonApplication.GetIntAfterKey(data, "\"profile_nbr\"");
            StartPosition = JsonApplication.GetIntAfterKey(data, "\"start_position\"");
            SCurve = JsonApplication.GetIntAfterKey(data, "\"s_curve\"");
            ActiveSegments = JsonApplication.GetIntAfterKey(data, "\"active_segments\"");

            string profilesegments = data.Substring(data.IndexOf("\"profile_segments\""), data.Length - data.IndexOf("\"profile_segments\""));
            // The segment slice starts at the first "segment_nbr" in data, so every key lookup
            // below begins inside the segment list.
            profilesegments = data.Substring(data.IndexOf("\"segment_nbr\""), data.Length - data.IndexOf("\"segment_nbr\""));
            // At most seven segments are read, because data itself never shrinks. Otherwise the
            // loop ends only through the break below.
            for (int i = 0; i < 7 && data.IndexOf("\"segment_nbr\"") != -1; i++)
            {
                ProfileSegments.Add(new Dictionary<string, int>());                                 // add list for data pair
                foreach (string key in profileSegmentsParams)
                {
                    // Reads the first match in the current slice, which is the segment at its
                    // head; a slice starting `"segment_nbr":2,"position":-500` gives position
                    // -500.
                    ProfileSegments[i][key] = JsonApplication.GetIntAfterKey(profilesegments, "\"" + key + "\"");
                }

                // Searching from index 1 skips the key at position 0 and finds the next segment;
                // -1 means this segment was the last.
                if (profilesegments.IndexOf("\"segment_nbr\"", 1) == -1)        // Check to see if last item in profile_nbr has been processed
                {
                    break;
                }

                // Crops the slice so that the next segment's "segment_nbr" sits at index 0 for the
                // next pass.
                profilesegments = profilesegments.Substring(profilesegments.IndexOf("\"segment_nbr\"", 1), profilesegments.Length - profilesegments.IndexOf("\"segment_nbr\"", 1));
            }
        }
    }
}
