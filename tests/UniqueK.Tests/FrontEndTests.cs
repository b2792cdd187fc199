/*
 * Drives the five-node ring 4, 7, 7, 9, 7 for a set number of ticks with the same copy-then-tick
 * loop as Main. It then checks the string overloads of PrintList and PrintStep, the snapshot that
 * GetStatus builds, and FindK on the node list. xUnit makes a new instance for each test, so the
 * ring and message list start fresh every time.
 */
using System.Collections.Generic;
using System.Linq;
using CommonClassesAppLib;
using UniqueKAppLib;
using Xunit;

namespace UniqueK.Tests
{
    public class FrontEndTests
    {
        private readonly Utility utility = new UniqueKUtility();
        /// <summary>
        /// Initialize receives this list by ref and may replace it.
        /// </summary>
        private List<Node> nodeList = Program.BuildRing(new List<int> { 4, 7, 7, 9, 7 });
        private List<MESSAGE> msgList = new List<MESSAGE>();

        private void Run(int ticks)
        {
            string errMsg = string.Empty;
            // Initialize runs before the first tick, as in Main, and n is fixed at 5 to match the
            // ring above.
            utility.Initialize(5, ref nodeList, ref msgList, ref errMsg);
            for (int step = 1; step <= ticks; step++)
            {
                // Every node reads the previous tick's messages from this copy while writing into
                // msgList.
                List<MESSAGE> originalList = new List<MESSAGE>(msgList);
                foreach (Node node in nodeList)
                {
                    node.TimeTick(originalList, ref msgList);
                }
            }
        }

        [Fact]
        public void StringOverloads_GiveTheRingAndTheStep()
        {
            string listText = string.Empty, stepText = string.Empty, errMsg = string.Empty;
            // After five ticks, the step text should report the end of round 1.
            Run(5);

            Assert.True(utility.PrintList(5, nodeList, ref listText, ref errMsg));
            utility.PrintStep(5, 5, nodeList, ref stepText, ref errMsg);

            Assert.Contains("N = 5", listText);
            Assert.Contains("[4]  [7]  [7]  [9]  [7]", listText);
            Assert.StartsWith("Step : 5", stepText);
            Assert.Contains("End of Round 1", stepText);
            Assert.Equal(UniqueKUtility.ERR_MSG_SUCCESS, errMsg);
        }

        [Fact]
        public void GetStatus_GivesEveryNodesPlaceAndValues()
        {
            List<NodeState> stateList = null;
            Run(1);

            utility.GetStatus(5, nodeList, ref stateList);

            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, stateList.Select(s => s.LinkId));
            Assert.Equal(new[] { 2, 3, 4, 5, 1 }, stateList.Select(s => s.CwNeighbor));
            Assert.Equal(new[] { 5, 1, 2, 3, 4 }, stateList.Select(s => s.CcwNeighbor));
            List<NodeState.Item> items = stateList[0].Items;
            Assert.Equal(new[] { "UID", "Active", "Elected", "IsLeader", "Leader", "Count", "RcvdMsg", "SentMsg" },
                items.Select(i => i.ItemName));
            // After one tick, node 1 holds no received message, and its sent message shows as a
            // list of strings.
            Assert.Empty((List<string>)items[6].ItemValue);
            Assert.Equal(new List<string> { "4", "0" }, items[7].ItemValue);
            // GetVariables gives the same names without UID and the two message entries.
            Assert.Equal(new[] { "Active", "Elected", "IsLeader", "Leader", "Count" },
                utility.GetVariables().Select(i => i.ItemName));
        }

        [Fact]
        public void FindK_OnTheNodesOfTheRing_GivesK()
        {
            // Runs on the ring as built, before Initialize or any tick, and must give the same 3
            // as the plain ID list.
            Assert.Equal(3, UniqueKUtility.FindK(nodeList));
        }
    }
}
