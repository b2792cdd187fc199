/*
 * Validates, sets up, tests for completion and displays a ring of UniqueKNode objects. ErrorChecks
 * checks the node count and IDs and gets k from FindK, which takes k as the largest number of
 * times any ID occurs and rejects rings with no once-only ID or no repeated ID. Initialize gives
 * every node the same k, marks each one active and ready to send, and appends one empty message
 * per node. IsFinished waits for every node's LeaderElected flag. The print and status overrides
 * render the same node fields to the console, to strings or to NodeState items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CommonClassesAppLib;

namespace UniqueKAppLib
{
    public class UniqueKUtility : Utility
    {
        public const int ALG_UNIQUE_K = -999;
        public const int ALG_LHS = -888;
        /// <summary>
        /// Sentinels for an empty message; both are negative, so neither can be taken for a valid
        /// ID or a counter, which start at 0.
        /// </summary>
        public const int NOMESSAGE = -1;
        public const int NOCOUNT = -2;

        /// <summary>
        /// UNDEFINED only seeds k in ErrorChecks; the two ERR_ codes are what FindK returns instead
        /// of k, and both are below 2.
        /// </summary>
        public const int UNDEFINED = -3;
        public const int CONFIRM = -4;
        public const int ERR_NO_UNIQUE = -100;
        public const int ERR_NO_REPEAT = -101;

        /// <summary>
        /// ERR_MSG_SUCCESS is written to errMsg whenever a method completes without error.
        /// </summary>
        public const string ERR_MSG_SUCCESS = "SUCCESS";
        public const string ERR_MSG_TOO_FEW_NODES = "The ring must contain at least 2 nodes. Hit <ENTER> to terminate.";
        public const string ERR_MSG_NO_UNIQUE_ID = "The ring must contain at least one unique ID. Hit <ENTER> to terminate.";
        public const string ERR_MSG_NO_REPEAT_ID = "The ring must contain at least one repeating ID. Hit <ENTER> to terminate.";
        public const string ERR_MSG_NODE_TYPE_ERR = "Incorrect Node Type.";
        public const string ERR_MSG_MSG_TYPE_ERR = "Incorrect Message Type.";
        public const string ERR_MSG_NEGATIVE_ID = "IDs must be non-negative.Hit <ENTER> to terminate.";
        public const string ERR_MSG_NON_NUMERIC_ID = "IDs must be non-negative.Hit <ENTER> to terminate.";

        /// <summary>
        /// Checks run in order and stop at the first failure, leaving its text in errMsg: node
        /// count, then negative IDs, then an exception from FindK, then a k below 2. For example,
        /// IDs [4,4,4] give ERR_NO_UNIQUE, [1,2,3] give ERR_NO_REPEAT, and [1,2,2] give k = 2 and
        /// pass.
        /// </summary>
        public override bool ErrorChecks(int n, List<int> uidList, ref string errMsg)
        {
            int k = UNDEFINED;

            // Failure #1 : Number of nodes in the ring is less than 3.
            if (n < 3)
            {
                errMsg = ERR_MSG_TOO_FEW_NODES;
                return false;
            }

            // Failure #2 : Incorrect IDs(<0).
            foreach (int i in uidList)
            {
                if (i < 0)
                {
                    errMsg = ERR_MSG_NEGATIVE_ID;
                    return false;
                }
            }

            // Failure #3 : Incorrect Node Types.
            try
            {
                k = FindK(uidList);
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }

            // Failure #4 : No Unique ID in the ring.
            // Failure #4 : No Repeat ID in the ring.
            if (k < 2)
            {
                // A successful FindK returns at least 2, so only the two error codes reach this
                // switch.
                switch (k)
                {
                    case ERR_NO_UNIQUE:
                        errMsg = ERR_MSG_NO_UNIQUE_ID;
                        break;
                    case ERR_NO_REPEAT:
                        errMsg = ERR_MSG_NO_REPEAT_ID;
                        break;
                    default:
                        break;
                }
                return false;
            }

            errMsg = ERR_MSG_SUCCESS;
            return true;
        }

        /// <summary>
        /// Every node gets the same k, computed by FindK over the nodes' UIDs. Init makes each
        /// node's next TimeTick send &lt;uid,0&gt;, and Active puts it on the counting branch. One
        /// empty message is appended per node, giving msgList n more slots, which TimeTick indexes
        /// by linkId-1.
        /// </summary>
        public override bool Initialize(int n, ref List<Node> nodeList, ref List<MESSAGE> msgList, ref string errMsg)
        {
            // Find k
            int k = FindK(nodeList);

            for (int i = 0; i < n; i++)
            {
                UniqueKNode node = nodeList[i] as UniqueKNode;
                node.Init = true;
                node.Active = true;
                node.K = k;
                msgList.Add(new UniqueKMsg(NOMESSAGE, NOCOUNT));
            }

            errMsg = ERR_MSG_SUCCESS;
            return true;
        }

        /// <summary>
        /// Returns true only when n is at least 1 and each of the first n nodes has LeaderElected
        /// set. The loop stops at the first node still waiting, and n = 0 returns false.
        /// </summary>
        public override bool IsFinished(int n, List<Node> nodeList)
        {
            bool result = false;

            for (int i = 0; i < n; i++)
            {
                UniqueKNode node = nodeList[i] as UniqueKNode;
                if(!node.LeaderElected)
                {
                    result = false;
                    break;
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Prints N, k and the UIDs in list order. Any exception raised inside is caught, and its
        /// message is returned in errMsg with false.
        /// </summary>
        public override bool PrintList(int n, List<Node> nodeList, ref string errMsg)
        {
            try
            {
                int k = FindK(nodeList);
                Console.WriteLine("N = {0}, K = {1}", n, k);
                Console.WriteLine("[ The ring in clockwise orientation ]");
                Console.WriteLine("-------------------------------------");
                for (int i = 0; i < n; i++)
                {
                    Console.Write("[{0}]  ", nodeList[i].UID);
                }
                Console.WriteLine("");
                errMsg = ERR_MSG_SUCCESS;
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Builds the same listing as a string, but without k; nodeListString is set only when no
        /// exception occurs.
        /// </summary>
        public override bool PrintList(int n, List<Node> nodeList, ref string nodeListString, ref string errMsg)
        {
            string result = String.Empty;
            try
            {
                // Create the string
                result += String.Format("N = {0}", n) + Environment.NewLine;
                result += "[ The ring in clockwise orientation ]" + Environment.NewLine;
                result += "-------------------------------------" + Environment.NewLine;
                for (int i = 0; i < n; i++)
                {
                    result += String.Format("[{0}]  ", nodeList[i].UID);
                }
                result += Environment.NewLine;

                // Returns 
                nodeListString = result;
                errMsg = ERR_MSG_SUCCESS;
                return true;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Step 0 is labelled as the initial configuration. Each later row shows messages as
        /// &lt;X,C&gt;, so an empty message appears as &lt;-1,-2&gt;.
        /// </summary>
        public override void PrintStep(int n, int step, List<Node> nodeList)
        {
            if (step == 0)
            {
                Console.WriteLine("Initial Configuration");
            }
            else
            {
                Console.WriteLine("\nStep : {0}", step);
            }

            Console.WriteLine("ID\tActive\tElected\tI\'m L\tLeader\tCount\tRcvd Msg\tSent Msg");
            Console.WriteLine("-------\t-------\t-------\t-------\t-------\t-------\t-------\t\t-------");
            for (int i = 0; i < n; i++)
            {
                UniqueKNode node = nodeList[i] as UniqueKNode;
                Console.WriteLine("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t<{6},{7}>\t\t<{8},{9}>",
                    node.UID, node.Active, node.LeaderElected, node.IsLeader, node.Leader, node.Count,
                    (node.RcvdMsg as UniqueKMsg).X, (node.RcvdMsg as UniqueKMsg).C,
                    (node.SentMsg as UniqueKMsg).X, (node.SentMsg as UniqueKMsg).C);
            }

            // A round is n steps: with n = 4, step 8 ends round 2, and step 0 never ends one.
            if (step % n == 0 && step != 0)
            {
                Console.WriteLine("\n------------------------------ End of Round {0} ------------------------------", (step / n));
            }
        }

        /// <summary>
        /// String form of PrintStep. On an exception, errMsg gets its message and outputString is
        /// left unchanged.
        /// </summary>
        public override void PrintStep(int n, int step, List<Node> nodeList, ref string outputString, ref string errMsg)
        {
            string result = String.Empty;
            try
            {
                if (step == 0)
                {
                    result += "Initial Configuration" + Environment.NewLine;
                }
                else
                {
                    result += String.Format("Step : {0}", step) + Environment.NewLine;
                }

                result += "ID\tActive\tElected\tisLeader\tLeader\tCount\tRcvd Msg\tSent Msg";
                result += Environment.NewLine;
                result += "-------\t-------\t-------\t-------\t-------\t-------\t-------\t\t-------";
                result += Environment.NewLine;
                for (int i = 0; i < n; i++)
                {
                    UniqueKNode node = nodeList[i] as UniqueKNode;
                    result += String.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t<{6},{7}>\t\t<{8},{9}>",
                        node.UID, node.Active, node.LeaderElected, node.IsLeader, node.Leader, node.Count,
                        (node.RcvdMsg as UniqueKMsg).X, (node.RcvdMsg as UniqueKMsg).C,
                        (node.SentMsg as UniqueKMsg).X, (node.SentMsg as UniqueKMsg).C);
                    result += Environment.NewLine;
                }

                result += Environment.NewLine;

                if (step % n == 0 && step != 0)
                {
                    result += Environment.NewLine;
                    result += String.Format("------------------------------ End of Round {0} ------------------------------", (step / n));
                }

                outputString = result;
                errMsg = ERR_MSG_SUCCESS;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message;
            }
        }

        public override void GetStatus(int n, List<Node> nodeList, ref List<NodeState> stateList)
        {
            
            // stateList is replaced rather than appended to, and gets one NodeState per node in
            // list order.
            stateList = new List<NodeState>(n);
            
            for (int i = 0; i < n; i++)
            {
                UniqueKNode node = nodeList[i] as UniqueKNode;
                NodeState current = new NodeState(node.LinkId, node.CwNeighbor, node.CcwNeighbor);
                // UID
                NodeState.Item item;
                item = new NodeState.Item();
                item.ItemName = "UID";
                item.ItemValue = node.UID;
                current.AddItem(item);

                // Active
                item = new NodeState.Item();
                item.ItemName = "Active";
                item.ItemValue = node.Active;
                current.AddItem(item);

                // Elected
                item = new NodeState.Item();
                item.ItemName = "Elected";
                item.ItemValue = node.LeaderElected;
                current.AddItem(item);

                // IsLeader
                item = new NodeState.Item();
                item.ItemName = "IsLeader";
                item.ItemValue = node.IsLeader;
                current.AddItem(item);

                // Leader
                item = new NodeState.Item();
                item.ItemName = "Leader";
                item.ItemValue = node.Leader;
                current.AddItem(item);

                // Count
                item = new NodeState.Item();
                item.ItemName = "Count";
                item.ItemValue = node.Count;
                current.AddItem(item);
                
                // RcvdMsg
                item = new NodeState.Item();
                item.ItemName = "RcvdMsg";
                List<string> temp1 = new List<string>();
                UniqueKMsg uMsg1 = node.RcvdMsg as UniqueKMsg;
                // Each message becomes a two-string list [X, C], such as ["5","2"] for <5,2>, or
                // an empty list when either field holds its sentinel.
                if (uMsg1.X != NOMESSAGE && uMsg1.C != NOCOUNT)
                {
                    temp1.Add(uMsg1.X.ToString());
                    temp1.Add(uMsg1.C.ToString());
                }
                item.ItemValue = temp1;
                current.AddItem(item);

                // SentMsg
                item = new NodeState.Item();
                item.ItemName = "SentMsg";
                List<string> temp2 = new List<string>();
                UniqueKMsg uMsg2 = node.SentMsg as UniqueKMsg;
                if (uMsg2.X != NOMESSAGE && uMsg2.C != NOCOUNT)
                {
                    temp2.Add(uMsg2.X.ToString());
                    temp2.Add(uMsg2.C.ToString());
                }
                item.ItemValue = temp2;
                current.AddItem(item);

                stateList.Add(current);
            }
        }

        /// <summary>
        /// Returns only names, without values: the five scalar items that GetStatus adds after UID.
        /// </summary>
        public override List<NodeState.Item> GetVariables()
        {
            List<NodeState.Item> variableList = new List<NodeState.Item>();
            // Active
            NodeState.Item item;
            item = new NodeState.Item();
            item.ItemName = "Active";
            variableList.Add(item);

            // Elected
            item = new NodeState.Item();
            item.ItemName = "Elected";
            variableList.Add(item);

            // IsLeader
            item = new NodeState.Item();
            item.ItemName = "IsLeader";
            variableList.Add(item);

            // Leader
            item = new NodeState.Item();
            item.ItemName = "Leader";
            variableList.Add(item);

            // Count
            item = new NodeState.Item();
            item.ItemName = "Count";
            variableList.Add(item);

            return variableList;
        }

        /// <summary>
        /// Collects the UIDs in list order and hands them to the integer overload.
        /// </summary>
        public static int FindK(List<Node> list)
        {
            // Temporary list
            List<int> tempList = new List<int>(list.Count);

            // Copies the items in original list
            for (int i = 0; i < list.Count; i++)
            {
                tempList.Add(list[i].UID);
            }

            // calls another function
            return FindK(tempList);
        }

        /// <summary>
        /// Counts how often each ID occurs and returns the highest count as k. For example,
        /// [3,5,3,7,3] gives counts 3→3, 5→1 and 7→1, so k = 3. An empty list has no count of 1 and
        /// yields ERR_NO_UNIQUE, so Max is only reached when the dictionary has entries.
        /// </summary>
        public static int FindK(List<int> list)
        {
            int result;

            // Dictionary
            Dictionary<int, int> dic = new Dictionary<int, int>();

            // Process Each ID value
            foreach (int id in list)
            {
                if (dic.ContainsKey(id))
                    dic[id]++;
                else
                    dic[id] = 1;
            }

            // Check if some IDs appear once
            if (!dic.Values.Contains(1))
            {
                result = ERR_NO_UNIQUE;
            }
            // Check if some IDs appear more than once
            else if(dic.Values.Max() < 2)
            {
                // Reached when every ID occurs exactly once, which makes the largest count 1.
                result = ERR_NO_REPEAT;
            }
            // Return k
            else
            {
                result = dic.Values.Max();
            }

            return result;
        }
    }
}
