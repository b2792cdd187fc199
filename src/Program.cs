using System;
using System.Collections.Generic;
using CommonClassesAppLib;

namespace UniqueKAppLib
{
    public class Program
    {
        /// <summary>
        /// Builds the ring in the order the IDs are given: node i (1 to n) has the next node as its
        /// clockwise neighbour and the one before as its counter-clockwise neighbour.
        /// </summary>
        public static List<Node> BuildRing(List<int> uidList)
        {
            int n = uidList.Count;
            List<Node> nodeList = new List<Node>(n);

            for (int i = 1; i <= n; i++)
            {
                UniqueKNode node = new UniqueKNode(i, i % n + 1, (i + n - 2) % n + 1);
                node.UID = uidList[i - 1];
                nodeList.Add(node);
            }

            return nodeList;
        }

        public static void Main(string[] args)
        {
            string errMsg = String.Empty;
            int n, uid;
            List<int> uidList = new List<int>();

            // A number of nodes that is not a number counts as 0, so ErrorChecks refuses it.
            Console.Write("Number of nodes: ");
            int.TryParse(Console.ReadLine(), out n);

            for (int i = 1; i <= n; i++)
            {
                Console.Write("ID of node {0}: ", i);
                if (!int.TryParse(Console.ReadLine(), out uid))
                {
                    Console.WriteLine(UniqueKUtility.ERR_MSG_NON_NUMERIC_ID);
                    Console.ReadLine();
                    return;
                }
                uidList.Add(uid);
            }

            Utility utility = new UniqueKUtility();
            if (!utility.ErrorChecks(n, uidList, ref errMsg))
            {
                Console.WriteLine(errMsg);
                Console.ReadLine();
                return;
            }

            List<Node> nodeList = BuildRing(uidList);
            List<MESSAGE> msgList = new List<MESSAGE>();
            utility.Initialize(n, ref nodeList, ref msgList, ref errMsg);
            utility.PrintList(n, nodeList, ref errMsg);
            utility.PrintStep(n, 0, nodeList);

            // Every node reads the previous tick's messages and writes into msgList.
            int step = 0;
            while (!utility.IsFinished(n, nodeList))
            {
                step++;
                List<MESSAGE> originalList = new List<MESSAGE>(msgList);
                foreach (Node node in nodeList)
                {
                    node.TimeTick(originalList, ref msgList);
                }
                utility.PrintStep(n, step, nodeList);
            }
        }
    }
}
