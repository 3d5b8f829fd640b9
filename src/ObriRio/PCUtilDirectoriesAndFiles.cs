/*
 * Wraps common file, folder and XML operations so their failures come back as false instead of
 * exceptions. Most of them run through PrivateTry, which catches any exception and traces it under
 * the DIRECTORY category; the getters taking ref assign the caller's variable only after success.
 * The existence and time getters check File.Exists instead of catching, and GetVersion formats the
 * assembly version.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace ObriRio
{
    /// <summary>
    /// File and folder helpers. Each returns false when the operation fails (the reason is traced
    /// under LOG_LEVEL.DIRECTORY) and leaves the caller's ref values as they were.
    /// </summary>
    public static class PCUtilDirectoriesAndFiles
    {
        public static bool FileExists(string FileName)
        {
            return File.Exists(FileName);
        }

        public static bool PathExists(string PathName)
        {
            return Directory.Exists(PathName);
        }

        public static bool Copy(string Source, string Destination, bool Overwrite)
        {
            return PrivateTry("Copy", Source, () => File.Copy(Source, Destination, Overwrite));
        }

        public static bool Delete(string FileName)
        {
            // A missing file returns false without a trace, since the check short-circuits
            // PrivateTry.
            return File.Exists(FileName) && PrivateTry("Delete", FileName, () => File.Delete(FileName));
        }

        public static bool CreateDirectory(string PathName)
        {
            return PrivateTry("CreateDirectory", PathName, () => Directory.CreateDirectory(PathName));
        }

        public static bool CreateFile(string FileName)
        {
            // File.Create truncates an existing file to zero length, and Dispose releases the
            // handle at once so the file can be opened again.
            return PrivateTry("CreateFile", FileName, () => File.Create(FileName).Dispose());
        }

        public static bool WriteProtection(bool IsProtected, string FileName)
        {
            return PrivateTry("WriteProtection", FileName, () =>
            {
                FileAttributes Attributes = File.GetAttributes(FileName);
                // Only the ReadOnly bit changes; all other attributes are kept.
                File.SetAttributes(FileName, IsProtected ? Attributes | FileAttributes.ReadOnly : Attributes & ~FileAttributes.ReadOnly);
            });
        }

        public static bool GetFiles(string PathName, string Pattern, ref string[] Files)
        {
            // Found is assigned inside the lambda, so Files stays as passed when the listing
            // throws.
            string[] Found = null;
            if (false == PrivateTry("GetFiles", PathName, () => Found = Directory.GetFiles(PathName, Pattern)))
            {
                return false;
            }
            Files = Found;
            return true;
        }

        public static bool GetFileName(string PathName, ref string FileName)
        {
            // Works on the string alone: a path ending in a separator gives an empty name and
            // returns false.
            string Name = Path.GetFileName(PathName);
            if (string.IsNullOrEmpty(Name))
            {
                return false;
            }
            FileName = Name;
            return true;
        }

        public static bool GetLastWriteTime(string FileName, ref string Date)
        {
            DateTime Time = DateTime.MinValue;
            if (false == GetUpdateTime(FileName, ref Time))
            {
                return false;
            }
            // "g" is the current culture's short date followed by its short time.
            Date = Time.ToString("g");
            return true;
        }

        public static bool GetCreationTime(string FileName, ref DateTime Time)
        {
            if (false == File.Exists(FileName))
            {
                return false;
            }
            Time = File.GetCreationTime(FileName);
            return true;
        }

        public static bool GetUpdateTime(string FileName, ref DateTime Time)
        {
            if (false == File.Exists(FileName))
            {
                return false;
            }
            Time = File.GetLastWriteTime(FileName);
            return true;
        }

        public static bool ReadFileContentToString(string FileName, ref string Content)
        {
            string Text = null;
            if (false == PrivateTry("ReadFileContentToString", FileName, () => Text = File.ReadAllText(FileName)))
            {
                return false;
            }
            Content = Text;
            return true;
        }

        /// <summary>
        /// Replaces every line that contains Match with NewLine, which carries its own indentation.
        /// False when the file can't be read or written, or no line matches.
        /// </summary>
        public static bool ReplaceLineFromFileContent(string FileName, string Match, string NewLine)
        {
            // Set inside the lambda; the trailing && makes a file with no match return false
            // although nothing failed.
            bool IsFound = false;
            return PrivateTry("ReplaceLineFromFileContent", FileName, () =>
            {
                string[] Lines = File.ReadAllLines(FileName);
                for (int i = 0; i < Lines.Length; i++)
                {
                    if (Lines[i].Contains(Match))
                    {
                        // The whole line is replaced, its old indentation included.
                        Lines[i] = NewLine;
                        IsFound = true;
                    }
                }
                if (IsFound)
                {
                    // A file with no matching line is not rewritten.
                    File.WriteAllLines(FileName, Lines);
                }
            }) && IsFound;
        }

        public static bool FileNameValid(string FileName)
        {
            // Rejects null, blank names and any name holding a character Windows forbids in file
            // names, such as a slash.
            return false == string.IsNullOrWhiteSpace(FileName) && FileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// The Version attribute of the root element, as the program writes it in CurrentSettings.xml.
        /// </summary>
        public static bool ConfigVersionGet(string FileName, out string Version)
        {
            Version = "";
            string Found = "";
            // A missing attribute casts to null and becomes empty, so the method returns false
            // though the load succeeded; unreadable files or bad XML throw into PrivateTry.
            bool IsRead = PrivateTry("ConfigVersionGet", FileName, () => Found = (string)XDocument.Load(FileName).Root.Attribute("Version") ?? "");
            // Version is empty whenever nothing was read.
            Version = Found;
            return IsRead && Found.Length > 0;
        }

        public static string GetVersion()
        {
            Version Version = Assembly.GetExecutingAssembly().GetName().Version;
            return "V" + Version.ToString(3);
        }

        private static bool PrivateTry(string Name, string PathName, Action Work)
        {
            try
            {
                Work();
                return true;
            }
            catch (Exception ex)
            {
                // Traced under DIRECTORY, not ERROR, so these failures appear only when that
                // category is on.
                LOGGER.Trace(LOG_LEVEL.DIRECTORY, "PCUtilDirectoriesAndFiles::" + Name + " | " + PathName + " | " + ex.Message);
                return false;
            }
        }
    }
}
