/*
 * Reads the process definition named by the single argument into a Process, initialises it, prints
 * the unit and flow counts and the validation results, then writes the model back to standard
 * output as indented XML. Parsing must succeed before Init runs, and Init runs before the counts
 * and validation are taken.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using VALRELIO.Workflow.Process.Validators;
using XmlUtils = VALRELIO.Workflow.Process.Parsers.XML.Utils;

namespace VALRELIO.Workflow.Process.Example
{
    /// <summary>
    /// Loads a process definition, validates it and writes it back as XML:
    /// dotnet run --project example -- example/process.xml
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly one argument is required. Any other count prints usage and exits with 2,
            // which is kept apart from the read failure code 1.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: dotnet run --project example -- <definition.xml>");
                return 2;
            }

            Process process = new Process();
            try
            {
                // File errors and parse errors both land in the catch below, and either one ends
                // the run before Init.
                XmlUtils.XMLToProcess(File.ReadAllText(args[0]), process);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot read " + args[0] + ": " + e.Message);
                return 1;
            }
            process.Init();

            List<Unit> units = new List<Unit>();
            process.GetUnits(units, true);
            List<Transition> flows = new List<Transition>();
            process.GetTransitions(flows, true);
            Console.WriteLine("units: " + units.Count + ", flows: " + flows.Count);

            ProcessValidationResults results = Utils.Validate(process);
            Console.WriteLine("validation: " + results.Count + " result(s)" + results.ToFullString());

            XmlDocument document = XmlUtils.InitXml();
            XmlUtils.ProcessToXML(document, process);
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            using (XmlWriter writer = XmlWriter.Create(Console.Out, settings))
            {
                document.Save(writer);
            }
            // XmlWriter does not end its output with a newline, so one is added after the writer
            // has been disposed and flushed.
            Console.WriteLine();
            // Validation results are printed but never change the exit code, so any successful
            // read returns 0.
            return 0;
        }
    }
}
