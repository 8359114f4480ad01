/*
 * Takes an HTML file and an output path. It gathers the scripts the HTML references, plus any
 * extra paths given after the output path, and joins them into the output file. It then writes the
 * HTML without those tags to min.html in the working directory.
 */
using System;
using System.Collections.Generic;

namespace jsConcat
{
    class Program
    {
        static Version ver = new Version("1.0.0.2");
        static string usage = "jsConcat htmlFile outFile [jsFile] [jsFile] [...]";
        static string title = "jsConcat v" + ver + "\r\n";

        
        static void Main(string[] args)
        {
            Console.WriteLine(title);
            if (args.Length < 2)
            {
                Console.WriteLine(usage);
                return;
            }

            Parse p = new Parse();
            List<string> files = p.parseFile(args[0]);
            // Null means the HTML file was missing and a message was already printed.
            if (files == null)
            {
                return;
            }
            
            //Add additional JS files listed beyond htmlFile and outFile
            for(int i = 2; i < args.Length; i++) {
                files.Add(args[i]);
            }

            Concat c = new Concat(files, args[1]);
            p.saveTrimmed("min.html");

        }
    }
}
