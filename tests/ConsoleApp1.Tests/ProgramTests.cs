/*
 * Builds temporary PDFs from raw page content streams, runs the console program's entry point with
 * scripted stdin and captured stdout, and checks the pages it reports and the text it appends to a
 * log file.
 */
using PdfSharp.Pdf;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Xunit;

namespace ConsoleApp1.Tests
{
    // One class: both tests share the console and the log file, so they must not run in parallel.
    public class ProgramTests
    {
        static readonly string Log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.Create), "csc.txt");

        static string WritePdf(params string[] pageContents)
        {
            // A GUID name gives each call its own file, so repeated runs never overwrite one
            // another.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
            using (var doc = new PdfDocument())
            {
                foreach (string content in pageContents)
                    doc.AddPage().Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes(content));
                doc.Save(path);
            }
            return path;
        }

        static string Run(string pdf, string keyword)
        {
            var output = new StringWriter();
            // Stdin supplies the PDF path, the keyword and then an empty line.
            Console.SetIn(new StringReader(pdf + "\n" + keyword + "\n\n"));
            Console.SetOut(output);
            Assembly.Load("ConsoleApp1").EntryPoint.Invoke(null, new object[] { new string[0] });
            return output.ToString();
        }

        [Fact]
        public void Search_ListsPagesWhoseTjAndTJTextHoldsTheTrimmedKeyword()
        {
            string pdf = WritePdf(
                "BT (a WORLD map) Tj ET",
                "BT (hello world) Tj ET",
                "BT (world) ' ET",
                "BT [(wo) -120 (rld) 5.5 (!)] TJ ET");

            // The padded keyword checks trimming; the expected pages 2 and 4 show that uppercase
            // WORLD and the quote operator do not match.
            string output = Run(pdf, "  world  ");

            string result = output.Substring(output.IndexOf("Search completed. finding result"));
            Assert.Equal("Search completed. finding result\n2\n4\n", result.Replace("\r", ""));
        }

        [Fact]
        public void Log_AppendsEachPagesTextOnEveryRun()
        {
            string pdf = WritePdf("BT (one) Tj [(t) 10 (wo)] TJ ET", "BT (three) Tj ET");
            // Recording the prior length compares only this test's additions, whether or not the
            // log already existed.
            long before = File.Exists(Log) ? new FileInfo(Log).Length : 0;

            Run(pdf, "x");
            Run(pdf, "x");

            // Each Tj or TJ operator contributes its joined text plus one space.
            Assert.Equal("one two three one two three ", File.ReadAllText(Log).Substring((int)before));
        }
    }
}
