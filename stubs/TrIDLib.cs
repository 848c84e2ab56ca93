// Stand-in for TrIDLib, the native file-identification library and its .NET wrapper, which can't
// be had here. It keeps the four calls that FileScanner makes and does the identification itself
// from a plain-text TrIDDefs.TRD, one definition a line: extension|file type|offset|hex bytes.
// A file matches a definition when its bytes at that offset are those bytes, one point a byte.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EduSweep_2.Backends
{
    static class TrIDLib
    {
        static readonly List<(string extension, string fileType, int offset, byte[] bytes)> definitions = new List<(string, string, int, byte[])>();
        static List<(string extension, string fileType, int offset, byte[] bytes)> matches = new List<(string, string, int, byte[])>();
        static string submittedFile;

        /// <summary>
        /// Loads TrIDDefs.TRD from the given folder, which ends with a separator; returns the
        /// number of definitions loaded.
        /// </summary>
        public static int TrID_LoadDefsPack(string defsFolder)
        {
            definitions.Clear();
            try
            {
                foreach (string line in File.ReadAllLines(defsFolder + "TrIDDefs.TRD"))
                {
                    string[] parts = line.Split('|');
                    if (parts.Length != 4)
                        continue;

                    byte[] bytes = Enumerable.Range(0, parts[3].Length / 2).Select(i => Convert.ToByte(parts[3].Substring(i * 2, 2), 16)).ToArray();
                    definitions.Add((parts[0], parts[1], int.Parse(parts[2]), bytes));
                }
            }
            catch { }

            return definitions.Count;
        }

        public static int TrID_SubmitFileA(string fileName)
        {
            submittedFile = fileName;
            return 1;
        }

        /// <summary>
        /// Matches the submitted file against the loaded definitions, best score first; returns 0
        /// when no definitions are loaded or the file can't be read.
        /// </summary>
        public static int TrID_Analyze()
        {
            matches.Clear();
            if (definitions.Count == 0)
                return 0;

            byte[] head = new byte[definitions.Max(d => d.offset + d.bytes.Length)];
            int length = 0;
            try
            {
                using (FileStream fs = File.OpenRead(submittedFile))
                {
                    int read;
                    while (length < head.Length && (read = fs.Read(head, length, head.Length - length)) > 0)
                        length += read;
                }
            }
            catch
            {
                return 0;
            }

            matches = definitions.Where(d => d.offset + d.bytes.Length <= length && d.bytes.SequenceEqual(head.Skip(d.offset).Take(d.bytes.Length)))
                .OrderByDescending(d => d.bytes.Length).ToList();
            return 1;
        }

        /// <summary>
        /// Query 1 returns the number of matches; for match index (1-based, best first) query 2
        /// sets the file type, 3 the extension, and 4 returns its points.
        /// </summary>
        public static int TrID_GetInfoNET(int infoType, int index, ref string info)
        {
            switch (infoType)
            {
                case 1:
                    return matches.Count;
                case 2:
                    info = matches[index - 1].fileType;
                    break;
                case 3:
                    info = matches[index - 1].extension;
                    break;
                case 4:
                    return matches[index - 1].bytes.Length;
            }

            return 0;
        }
    }
}
