using System;

namespace ConverterLib.Example
{
    /// <summary>
    /// Does a caller's part: converts a database to XML, XML to a database, or upgrades a
    /// database in place, as the arguments say.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string job = args.Length > 0 ? args[0].ToLowerInvariant() : "";
            if (job == "toxml" && args.Length == 3)
                Converter.ToXML(args[1], args[2]);
            else if (job == "tosdf" && args.Length == 3)
                Converter.ToSDF(args[1], args[2]);
            else if (job == "update" && args.Length == 2)
                Converter.UpdateDB(args[1]);
            else
            {
                Console.Error.WriteLine("usage: ConverterLib.Example.exe toxml <in.sdf> <out.xml> | tosdf <in.xml> <out.sdf> | update <file.sdf>");
                return 1;
            }
            Console.WriteLine(job + " done.");
            return 0;
        }
    }
}
