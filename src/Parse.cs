/*
 * Splits an HTML file into script paths and the remaining lines. parseFile removes local,
 * non-minified script tags and keeps the other lines in memory. saveTrimmed then writes the kept
 * lines with one combined script tag where the last removed tag stood, so it must run after
 * parseFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace jsConcat
{
    class Parse
    {
        private List<string> smallHtml = new List<string>();
        /// <summary>
        /// Holds how many lines had been kept when the latest tag was removed, which is its index
        /// in smallHtml; -1 means nothing was removed and no tag is written.
        /// </summary>
        private int lastRemoved = -1;
        string scriptLine = "<script src='scripts/min.js'></script>";


        public List<string> parseFile(string fName)
        {
            List<string> jsFiles = new List<string>();
            if (!File.Exists(fName))
            {
                Console.WriteLine("Source file doesn't exist: " + fName);
                return null;
            }
            StreamReader inFile = new StreamReader(fName);
            string line;
            int lineNum = 0;

            // The lookbehind rejects paths ending in min.js, so "a.js" is captured but "a.min.js"
            // is not.
            Regex jsFind = new Regex("<script src=(?:\"|')(.+(?<!min).js)(?:\"|')");

            while ((line = inFile.ReadLine()) != null)
            {

                MatchCollection matches = jsFind.Matches(line);
                // Only the first tag on a line is taken, and lines loading from a "//cdn." host
                // are kept as they are.
                if (matches.Count > 0 && line.IndexOf("//cdn.") == -1)
                {
                    lastRemoved = lineNum;
                    string jsPath = matches[0].Groups[1].Value;
                    Console.WriteLine(jsPath);
                    jsFiles.Add(jsPath);
                }
                else
                {
                    smallHtml.Add(line);
                    lineNum++;
                }
            }
            inFile.Close();
            return jsFiles;
        }

        public void saveTrimmed(string fName)
        {
            StreamWriter output = new StreamWriter(fName);
            for (int i = 0; i < smallHtml.Count; i++)
            {
                // The combined script tag is written just before the kept line that followed the
                // last removed tag. If that tag was on the final line, the index equals
                // smallHtml.Count and the tag is written after the last kept line.
                if (i == lastRemoved)
                {
                    output.WriteLine(scriptLine);
                }
                output.WriteLine(smallHtml[i]);
            }
            if (lastRemoved == smallHtml.Count)
            {
                output.WriteLine(scriptLine);
            }
            output.Close();
        }

    }
}
