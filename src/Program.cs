/*
 * Prompts for a PDF path and a keyword, then opens the file read-only and builds each page's text
 * from the strings shown by its Tj and TJ text operators. Each page's text is appended to a log
 * file, and the 1-based number of every page whose text contains the trimmed keyword is printed
 * once all pages are read. The ExtractText overloads walk the parsed content tree by runtime type:
 * containers recurse, text-show operators pass their operands down, strings are appended, other
 * values add nothing, and unknown types throw.
 */
using PdfSharp.Pdf.Content;
using PdfSharp.Pdf.Content.Objects;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ConsoleApp1
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Enter file Path:");
            string filePath =Console.ReadLine();
            Console.WriteLine("Enter Keyword to search:");
            string key = Console.ReadLine();
            List<String> pagelist = new List<string>();

            using (PdfSharp.Pdf.PdfDocument pdf = PdfReader.Open(filePath, PdfDocumentOpenMode.ReadOnly))
            {
                StringBuilder text = new StringBuilder();
                if (pdf.PageCount > 0)
                {
                    // Page number starts at 1 and is incremented for every page, match or not, so
                    // it always equals the page's position in pdf.Pages.
                    int i = 1;
                    // The log lies in the user's local app data folder, which a non-elevated user can write to.
                    string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                        Environment.SpecialFolderOption.Create), "csc.txt");
                    
                    foreach (var page in pdf.Pages)
                    {
                        // The builder is shared across pages, so clearing it keeps each match and
                        // log entry limited to one page.
                        text.Clear();
                        ExtractText(ContentReader.ReadContent(page), text);
                        // Text is appended with no separator between pages or runs, so the log
                        // keeps growing across runs.
                        File.AppendAllText(log, text.ToString());

                        // The match is case-sensitive and ordinal. An empty or whitespace-only key
                        // trims to empty, which Contains always matches, so every page is listed.
                        if (text.ToString().Contains(key.Trim()))
                        {
                            
                            pagelist.Add(i.ToString());
                            
                        }
                        i++;
                    }
                }
            }


            Console.WriteLine("Search completed. finding result");

            foreach (var item in pagelist)
            {
                Console.WriteLine(item);
            }
            Console.ReadLine();
        }
        /// <summary>
        /// Picks the overload by the object's runtime type. An unlisted type throws and ends the
        /// whole search.
        /// </summary>
        static void ExtractText(CObject obj, StringBuilder target)
        {
            if (obj is CArray)
                ExtractText((CArray)obj, target);
            else if (obj is CComment)
                ExtractText((CComment)obj, target);
            else if (obj is CInteger)
                ExtractText((CInteger)obj, target);
            else if (obj is CName)
                ExtractText((CName)obj, target);
            else if (obj is CNumber)
                ExtractText((CNumber)obj, target);
            else if (obj is COperator)
                ExtractText((COperator)obj, target);
            else if (obj is CReal)
                ExtractText((CReal)obj, target);
            else if (obj is CSequence)
                ExtractText((CSequence)obj, target);
            else if (obj is CString)
                ExtractText((CString)obj, target);
            else
                throw new NotImplementedException(obj.GetType().AssemblyQualifiedName);
        }
        static void ExtractText(CArray obj, StringBuilder target)
        {
            foreach (CObject cobj in obj)
            {
                ExtractText(cobj, target);
            }
        }

        static void ExtractText(CComment obj, StringBuilder target )
        {
        }
        static void ExtractText(CInteger obj, StringBuilder target)
        {
        }
        static void ExtractText(CName obj, StringBuilder target)
        {
        }
        static void ExtractText(CNumber obj, StringBuilder target)
        {
        }
        static void ExtractText(COperator obj, StringBuilder target)
        {
            // A TJ operand is an array mixing strings with kerning numbers; the numbers reach
            // empty overloads, so only strings are kept. The trailing space means a word split
            // across two show operators gains a space and may not match the key.
            if (obj.OpCode.OpCodeName == OpCodeName.Tj || obj.OpCode.OpCodeName == OpCodeName.TJ)
            {
                foreach (CObject operand in obj.Operands)
                    ExtractText(operand, target);
                target.Append(" ");
            }
        }
        static void ExtractText(CReal obj, StringBuilder target)
        {
        }
        static void ExtractText(CSequence obj, StringBuilder target)
        {
            foreach (CObject cobj in obj)
            {
                ExtractText(cobj, target);
            }
        }
        static void ExtractText(CString obj, StringBuilder target)
        {
            target.Append(obj.Value);
        }
    }
}
