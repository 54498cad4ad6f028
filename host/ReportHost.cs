using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Host
{
    // --report <results folder> [report class]: the report module's part. It loads the report
    // assembly from its own folder and, for each report class (or the one named), calls by name
    // SetupDLL(resultsFolder, testCaseFolder, testCaseName, first) for every test-case folder
    // ("<number> <name>") under the results folder, then GetRowDataWithFormating once per row until
    // an empty row, and prints the rows.
    static class ReportHost
    {
        public static int Run(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: --report <results folder> [report class]");
                return 1;
            }
            string resultsFolder = Path.GetFullPath(args[1]);
            Assembly reports = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Miroria.Reports.CustomerReportSourceData.dll"));
            Type[] types = reports.GetExportedTypes()
                .Where(t => !t.IsAbstract && t.GetMethod("GetRowDataWithFormating") != null)
                .Where(t => args.Length < 3 || t.Name == args[2] || t.FullName == args[2])
                .OrderBy(t => t.Name).ToArray();
            string[] testCases = Directory.GetDirectories(resultsFolder)
                .Where(d => Path.GetFileName(d).Split(' ')[0].All(char.IsDigit))
                .OrderBy(d => int.Parse(Path.GetFileName(d).Split(' ')[0])).ToArray();
            foreach (Type type in types)
            {
                object report = Activator.CreateInstance(type);
                MethodInfo setup = type.GetMethod("SetupDLL", new[] { typeof(string), typeof(string), typeof(string), typeof(bool) });
                MethodInfo getRow = type.GetMethod("GetRowDataWithFormating", new[] { typeof(Hashtable) });
                for (int i = 0; i < testCases.Length; i++)
                {
                    string folderName = Path.GetFileName(testCases[i]);
                    string testCaseName = folderName.Substring(folderName.IndexOf(' ') + 1);
                    Console.WriteLine("== " + type.Name + ": " + folderName);
                    setup.Invoke(report, new object[] { resultsFolder, testCases[i], testCaseName, i == 0 });
                    Hashtable baseFormat = new Hashtable();
                    ArrayList row;
                    while ((row = (ArrayList)getRow.Invoke(report, new object[] { baseFormat })).Count > 0)
                    {
                        // A row is value, format, value, format...; a cell spanning n columns shows {n}.
                        string[] cells = new string[row.Count / 2];
                        for (int c = 0; c < cells.Length; c++)
                        {
                            object span = ((Hashtable)row[2 * c + 1])["column_count"];
                            cells[c] = row[2 * c] + (span != null && span.ToString() != "1" ? "{" + span + "}" : "");
                        }
                        Console.WriteLine(string.Join(" | ", cells));
                    }
                }
            }
            return 0;
        }
    }
}
