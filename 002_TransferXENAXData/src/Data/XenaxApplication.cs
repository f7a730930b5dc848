using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TransferXENAXData.Data
{
    /// <summary>
    /// Serves as a wrapper for both Legacy and Json formats to conver their data into a common format 
    /// </summary>
    public class XenaxApplication
    {
        private List<string> _application;
        
        /// <summary>
        /// Contains the data of the application in the legacy or conversion format
        /// </summary>
        public List<string> Application { get => _application; protected set => _application = value; }
        
        /// <summary>
        /// File path or directory for the data to be saved or loaded from
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Saves the present data using Application to the FileName destination
        /// </summary>
        /// <returns>True if the file was written, false if it could not be or there is no data</returns>
        public virtual bool Save()
        {
            // write lines legacy format instead of writing as whole string
            if (Application != null)
            {
                return CreateFileWriteLines(FileName);
            }
            // Nothing is written while Application is null.
            return false;
        }

        /// <summary>
        /// Checks if application data is in Json format and replies with boolean
        /// </summary>
        /// <returns></returns>
        public virtual bool IsJsonFormat()
        {
            return false;
        }
        public virtual bool IsLegacyFormat()
        {
            return false;
        }
        /// <summary>
        /// Loads application data from the file path and saves it to the Application
        /// </summary>
        /// <param name="filePath">Filepath to file with data to be loaded</param>
        /// <returns>True if data is loaded false if there is no data in the file</returns> 
        public virtual bool Load(string filePath)
        {
            // An unreadable file gives an empty list, so this returns false instead of throwing.
            // Non-IO exceptions such as access denied still propagate.
            Application = OpenFileReadLines(filePath);
            return (Application.Count > 0);
        }
        #region File IO Helper functions
        /// <summary>
        /// Helper function to make sure that there is no empty lines/returns
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private static List<string> OpenFileReadLines(string filePath)
        {
            List<string> lines = new List<string>();
            try
            {
                using (StreamReader streamReader = new StreamReader(filePath))
                {
                    // Splitting on both CR and LF and dropping empty parts removes blank lines and
                    // makes CRLF and LF files read the same.
                    string[] data = streamReader.ReadToEnd().Split(new char[] { '\n', '\r' });
                    foreach (string line in data)
                    {
                        if (line != "")
                        {
                            lines.Add(line);
                        }
                    }
                }
            }
            catch (IOException)
            {
                lines.Clear();
            }
            return lines;
        }
        /// <summary>
        /// Helper function to help with writing the data to the file location
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool CreateFileWriteLines(string filePath)
        {
            try
            {
                // Check to see if directory exists before saving in it
                string[] paths = filePath.Split('\\');
                var dir = String.Join("\\", paths, 0, paths.Length - 1);
                if (!Directory.Exists(dir) && dir.Length > 0)
                {
                    Directory.CreateDirectory(dir);
                }

                using (StreamWriter streamWriter = new StreamWriter(filePath))
                {
                    for (int i = 0; i < Application.Count; i++)
                    {
                        // The last entry is written without a line terminator, so loading and
                        // saving again does not add a trailing empty line.
                        if (i != Application.Count - 1)
                        {
                            streamWriter.WriteLine(Application[i]);
                        }
                        else
                        {
                            streamWriter.Write(Application[i]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // IO and null errors give false; others are rethrown with `throw e`, which resets
                // the stack trace.
                if (e is IOException || e is NullReferenceException)
                    return false;
                else
                    throw e;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Parses legacy data from the XenaX and saved it into the common application var
        /// </summary>
        /// <param name="data"></param>
        public virtual void parseData(string data)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Parses object data from the XenaX and saved it into the common application var
        /// </summary>
        /// <param name="fromXenax"></param>
        public virtual void parseData(Object fromXenax)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Parses List of strings data from the XenaX and saved it into the common application var
        /// </summary>
        /// <param name="data"></param>
        public virtual void parseData(List<string> data)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Checks if the file at the filepath is of legacy format or not
        /// </summary>
        /// <param name="filePath">File to check</param>
        /// <returns></returns>
        private static bool IsLegacyFormat(string filePath)
        {
            // Throws when the file is empty or unreadable, because the list then has no element 0.
            return OpenFileReadLines(filePath)[0] == "IL";
        }
    }
}
