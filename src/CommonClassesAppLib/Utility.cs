using System;
using System.Collections.Generic;

namespace CommonClassesAppLib
{
    /// <summary>
    /// What an algorithm gives the program that runs it: input checks, set-up, the end test,
    /// console and text output, and node status for a front end.
    /// </summary>
    public abstract class Utility
    {
        public abstract bool ErrorChecks(int n, List<int> uidList, ref string errMsg);

        public abstract bool Initialize(int n, ref List<Node> nodeList, ref List<MESSAGE> msgList, ref string errMsg);

        public abstract bool IsFinished(int n, List<Node> nodeList);

        public abstract bool PrintList(int n, List<Node> nodeList, ref string errMsg);

        public abstract bool PrintList(int n, List<Node> nodeList, ref string nodeListString, ref string errMsg);

        public abstract void PrintStep(int n, int step, List<Node> nodeList);

        public abstract void PrintStep(int n, int step, List<Node> nodeList, ref string outputString, ref string errMsg);

        public abstract void GetStatus(int n, List<Node> nodeList, ref List<NodeState> stateList);

        public abstract List<NodeState.Item> GetVariables();
    }
}
