/*
 * Runs Main end to end by swapping the console's input and output for in-memory text, then checks
 * what it printed. One test feeds valid rings and checks the block of the last printed step. The
 * other feeds bad input and checks that Main stops with the matching message before printing the
 * ring.
 */
using System;
using System.IO;
using System.Linq;
using UniqueKAppLib;
using Xunit;

namespace UniqueK.Tests
{
    public class ProgramTests
    {
        private static string RunMain(string input)
        {
            // These are saved and put back in finally, so a throwing Main does not leave the
            // console redirected for later tests.
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            StringWriter output = new StringWriter();
            try
            {
                Console.SetIn(new StringReader(input));
                Console.SetOut(output);
                Program.Main(new string[0]);
            }
            finally
            {
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        [Theory]
        [InlineData("5\n4\n7\n7\n9\n7\n", "N = 5, K = 3", 26, 5, "9")]
        [InlineData("3\n1\n2\n2\n", "N = 3, K = 2", 13, 3, "1")]
        public void Main_RunsTheRingUntilEveryNodeKnowsTheLeader(string input, string header, int lastStep, int n, string leader)
        {
            string output = RunMain(input);

            Assert.Contains(header, output);
            // Only the last step's block is read: its first line is the step header, and the node
            // rows begin three lines later.
            int last = output.LastIndexOf("Step : ");
            string[] lines = output.Substring(last).Split('\n');
            Assert.Equal("Step : " + lastStep, lines[0].Trim());
            string[] rows = lines.Skip(3).Take(n).ToArray();
            // Column 4 of every row must hold the expected leader ID, and column 2 must read True.
            Assert.All(rows, row => Assert.Equal(leader, row.Split('\t')[4]));
            Assert.All(rows, row => Assert.Equal("True", row.Split('\t')[2]));
        }

        /// <summary>
        /// A non-numeric ID ends input at once, while a non-numeric node count parses as 0, which
        /// ErrorChecks refuses as too few nodes.
        /// </summary>
        [Theory]
        [InlineData("5\n4\nseven\n", UniqueKUtility.ERR_MSG_NON_NUMERIC_ID)]
        [InlineData("five\n", UniqueKUtility.ERR_MSG_TOO_FEW_NODES)]
        public void Main_RefusesBadInputWithTheCodesMessage(string input, string message)
        {
            string output = RunMain(input);

            Assert.Contains(message, output);
            // No ring header may appear, so Main must have returned before PrintList.
            Assert.DoesNotContain("N = ", output);
        }
    }
}
