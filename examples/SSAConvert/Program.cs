/*
 * Converts a model file from one format to another through a shared SSADocument. The input file's
 * extension picks a reader that fills the document. The program then prints counts of what was
 * loaded, grouped by kind. Finally, the output file's extension picks a writer for that same
 * document. Each step's result is reduced to text, and only "SUCCESS" lets the run continue. The
 * exit code is 2 for bad arguments or an unknown extension, 1 for a failed read or write, and 0
 * when both succeed.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.SOLLETRO.Data;
using Autodesk.SOLLETRO.SSA.Data;
using Autodesk.SOLLETRO.SSA.IO;

namespace SSAConvert
{
    /// <summary>
    /// The libraries' example: reads a model file into an SSADocument, prints what it read
    /// and writes it out in the format of the output file's extension.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly two arguments are required, input then output; any other count prints usage
            // and exits with 2.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: mono SSAConvert.exe <model in> <model out>   (.inp, .spf, .stm in; .inp, .ainp, .spf, .stm out)");
                return 2;
            }
            SSADocument doc = new SSADocument();
            string result;
            // The extension is lowercased, so "MODEL.INP" is read the same way as "model.inp".
            switch (Path.GetExtension(args[0]).ToLower())
            {
                case ".inp":
                    result = new InpAccess().Read(doc, args[0]).ToString();
                    break;
                case ".spf":
                    result = new SpfAccess().ReadSpfFile(doc, args[0]).ToString();
                    break;
                case ".stm":
                    // The STM importer returns a bool, so it is mapped to the same
                    // "SUCCESS"/"FAILED" text the other readers' results give, letting one check
                    // below handle all three.
                    result = new StmAccess().ImportSTMFile(args[0], doc, false) ? "SUCCESS" : "FAILED";
                    break;
                default:
                    Console.WriteLine("unknown input format: " + args[0]);
                    return 2;
            }
            Console.WriteLine("read " + args[0] + ": " + result);
            // A failed read stops the run before any counts are printed or any file is written.
            if (result != "SUCCESS")
                return 1;

            // Each line is the kind left-aligned in 16 characters, then its count; nodes are
            // grouped by NodeType, while links are grouped by their runtime class name.
            foreach (var kind in doc.Nodes.Cast<Node>().GroupBy(n => n.NodeType))
                Console.WriteLine("  {0,-16} {1}", kind.Key, kind.Count());
            foreach (var kind in doc.Links.Cast<Link>().GroupBy(l => l.GetType().Name))
                Console.WriteLine("  {0,-16} {1}", kind.Key, kind.Count());
            foreach (var kind in doc.ControlNodes.Cast<ControlNode>().GroupBy(c => c.ControlNodeType))
                Console.WriteLine("  {0,-16} {1}", kind.Key, kind.Count());
            Console.WriteLine("  {0,-16} {1}", "SUBBASIN", doc.Areas.Count);
            Console.WriteLine("  {0,-16} {1}", "RAINGAGE", doc.RainGages.Count());
            Console.WriteLine("  {0,-16} {1}", "TIMESERIES", doc.TimeSeriesList.Count());
            Console.WriteLine("  {0,-16} {1}", "CURVE", doc.Curves.Count());
            Console.WriteLine("  {0,-16} {1}", "PATTERN", doc.Patterns.Count());
            Console.WriteLine("  {0,-16} {1}", "POLLUTANT", doc.Pollutants.Count());
            Console.WriteLine("  {0,-16} {1}", "LANDUSE", doc.PollutantLandTypes.Count());

            // The output format is chosen independently of the input, so any readable format can
            // be written to any of the four output formats.
            switch (Path.GetExtension(args[1]).ToLower())
            {
                case ".inp":
                    result = new InpAccess().Write(doc, Path.GetFullPath(args[1]), Autodesk.SOLLETRO.SSA.IO.INP.WRITING_MODE.DEFAULT, Autodesk.SOLLETRO.SSA.IO.AINP.SECTION_WRITING_MODE.INP).ToString();
                    break;
                case ".ainp":
                    result = new AINPAccess().Write(doc, Path.GetFullPath(args[1]), doc.DocTempPath, Autodesk.SOLLETRO.SSA.IO.AINP.SECTION_WRITING_MODE.AINP).ToString();
                    break;
                case ".spf":
                    result = new SpfAccess().WriteSpfFile(doc, Path.GetFullPath(args[1]), doc.DocTempPath).ToString();
                    break;
                case ".stm":
                    doc.FilePath = Path.GetFullPath(args[1]); // the exporter writes its STMLog.log beside the document's file
                    result = new StmAccess().ExportSTMFile(doc, Path.GetFullPath(args[1])).ToString();
                    break;
                default:
                    Console.WriteLine("unknown output format: " + args[1]);
                    return 2;
            }
            Console.WriteLine("wrote " + args[1] + ": " + result);
            // Exit code 0 only when the write result is "SUCCESS"; otherwise 1.
            return result == "SUCCESS" ? 0 : 1;
        }
    }
}
