/*
 * Copies every line of each listed source file, in list order, into one output file, which
 * StreamWriter creates or overwrites; paths that don't exist get a warning and are skipped. The
 * constructor does all the work.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace jsConcat
{
    class Concat
    {
        private List<string> data = new List<string>();

        public Concat(List<string> files, string outFile)
        {
            string line;
            StreamWriter outData = new StreamWriter(outFile);

            foreach (string fName in files)
            {
                if (!File.Exists(fName))
                {
                    Console.WriteLine("WARNING: Source file doesn't exist: " + fName);
                    continue;
                }
                StreamReader inFile = new StreamReader(fName);

                // Reading by line and writing with WriteLine puts a newline after each file's last
                // line, so the next file starts on a new line.
                while ((line = inFile.ReadLine()) != null)
                {
                     outData.WriteLine(line);
                }

                inFile.Close();
            }
            outData.Close();
        }
    }
}
