/*
 * These tests drive the jsConcat program through its entry point and check what it prints and the
 * files it writes. The constructor moves into a new temp directory holding empty js and scripts
 * folders, run captures console output while invoking the entry point, and Dispose returns to the
 * old directory and deletes the temp tree. Each test lays out input files, calls run, then asserts
 * on the text and files.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace jsConcat.Tests
{
    // Runs the program through its own entry point in a fresh working directory per test.
    public class ProgramTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this records the directory before
        /// it is changed.
        /// </summary>
        private readonly string oldDir = Directory.GetCurrentDirectory();
        private readonly string dir = Directory.CreateTempSubdirectory().FullName;

        public ProgramTests()
        {
            Directory.SetCurrentDirectory(dir);
            Directory.CreateDirectory("js");
            Directory.CreateDirectory("scripts");
        }

        public void Dispose()
        {
            // Switching back first means the tree being deleted is no longer the working
            // directory.
            Directory.SetCurrentDirectory(oldDir);
            Directory.Delete(dir, true);
        }

        private static string run(params string[] args)
        {
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // The args array is wrapped in an object array so the entry point receives it as
                // its single parameter.
                Assembly.Load("jsConcat").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                // Restoring in finally keeps a throwing program from leaving Console redirected
                // for later tests.
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        [Fact]
        public void fewerThanTwoArgumentsPrintsUsageAndWritesNothing()
        {
            string output = run("index.html");
            Assert.Contains("jsConcat htmlFile outFile [jsFile] [jsFile] [...]", output);
            // The js and scripts folders are directories, which GetFiles skips, so an empty result
            // means no file was written.
            Assert.Empty(Directory.GetFiles(dir, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void localScriptsAreConcatenatedAndReplacedByOneTag()
        {
            File.WriteAllLines("index.html", new[]
            {
                "<head>",
                "<script src=\"https://cdn.example.com/lib.js\"></script>",
                "<script src=\"js/a.js\"></script>",
                "<script src=\"js/lib.min.js\"></script>",
                "<p>x</p>",
                "<script src='js/b.js'></script>",
                "</body>"
            });
            File.WriteAllText("js/a.js", "var a;\n");
            File.WriteAllText("js/b.js", "var b;\n");
            File.WriteAllText("extra.js", "var extra;\n");

            // Expected result: the a.js tag is dropped, the CDN and lib.min.js tags are kept, the
            // b.js tag becomes the combined tag, and extra.js follows the page scripts.
            string output = run("index.html", "scripts/min.js", "extra.js", "gone.js");

            Assert.Equal(new[] { "var a;", "var b;", "var extra;" }, File.ReadAllLines("scripts/min.js"));
            Assert.Contains("WARNING: Source file doesn't exist: gone.js", output);
            Assert.Equal(new[]
            {
                "<head>",
                "<script src=\"https://cdn.example.com/lib.js\"></script>",
                "<script src=\"js/lib.min.js\"></script>",
                "<p>x</p>",
                "<script src='scripts/min.js'></script>",
                "</body>"
            }, File.ReadAllLines("min.html"));
        }

        [Fact]
        public void pageEndingInLocalTagEndsWithCombinedTag()
        {
            File.WriteAllLines("last.html", new[] { "<p>x</p>", "<script src=\"js/a.js\"></script>" });
            File.WriteAllText("js/a.js", "var a;\n");

            run("last.html", "scripts/min.js");

            Assert.Equal(new[] { "<p>x</p>", "<script src='scripts/min.js'></script>" }, File.ReadAllLines("min.html"));
        }

        [Fact]
        public void missingPageWritesNeitherFile()
        {
            string output = run("missing.html", "scripts/min.js");

            Assert.Contains("Source file doesn't exist: missing.html", output);
            Assert.False(File.Exists("scripts/min.js"));
            Assert.False(File.Exists("min.html"));
        }
    }
}
