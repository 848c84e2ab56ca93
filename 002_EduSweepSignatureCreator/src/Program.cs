using System;
using System.Linq;

namespace EduSweep_Signature_Creator
{
    static class Program
    {
        /// <summary>
        /// Writes a new signature from the command line: name, creator, comma-separated extension
        /// traces, comma-separated keyword traces, then the files to trace.
        /// </summary>
        internal static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("Usage: EduSweepSignatureCreator <name> <creator> <extensions> <keywords> [file ...]");
                return 1;
            }

            string[] extensionTraces = args[2].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] keywordTraces = args[3].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] fileTraces = args.Skip(4).ToArray();
            int traceCount = extensionTraces.Length + keywordTraces.Length + fileTraces.Length;

            new SignatureWriter().writeNew(args[0], args[1], traceCount, extensionTraces, keywordTraces, fileTraces);
            return 0;
        }
    }
}
