using System;
using System.Collections.Generic;

namespace CommonClassesAppLib
{
    /// <summary>
    /// One node of the ring. Link ids and neighbours are 1-based; the indices are the same ids
    /// minus one, as used in the message lists.
    /// </summary>
    [Serializable()]
    public abstract class Node
    {
        protected int uid, linkId, cwNeighbor, ccwNeighbor, selfIndex, cwIndex, ccwIndex;
        protected bool hasStarted = false;
        protected MESSAGE rcvdMsg, sentMsg;

        public int UID
        {
            get { return uid; }
            set { uid = value; }
        }

        public int LinkId
        {
            get { return linkId; }
        }

        public int CwNeighbor
        {
            get { return cwNeighbor; }
        }

        public int CcwNeighbor
        {
            get { return ccwNeighbor; }
        }

        public MESSAGE RcvdMsg
        {
            get { return rcvdMsg; }
        }

        public MESSAGE SentMsg
        {
            get { return sentMsg; }
        }

        /// <summary>
        /// One step of the node: originalList holds the previous tick's messages, msgLst the ones
        /// being written in this tick.
        /// </summary>
        public abstract void TimeTick(List<MESSAGE> originalList, ref List<MESSAGE> msgLst);
    }
}
