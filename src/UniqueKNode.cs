/*
 * Runs one ring node's part of a leader election in which IDs may repeat, using a bound K that the
 * utility sets to the highest number of times any ID occurs. On each tick the node reads its own
 * slot of originalList (slot linkId-1) and may write one message into its clockwise neighbour's
 * slot of msgLst. Once Init is set, the first tick sends <uid,0>. After that, an active node
 * raises count each time its own message comes back unchallenged, and passive nodes relay
 * messages. A node whose counter reaches K sends <uid,K+1>, which passive nodes that receive it
 * record as the leader.
 */
using System;
using System.Collections.Generic;
using CommonClassesAppLib;

namespace UniqueKAppLib
{
    [Serializable()]
    public class UniqueKNode : Node
    {
        /// <summary>
        /// init makes the next tick send the first message, and only once; the inherited hasStarted
        /// then switches the node to reading its slot.
        /// </summary>
        private bool init = false, active = false, leaderElected = false, isLeader = false;
        /// <summary>
        /// leader stays -1 until a result is seen; count is how many times this node's own message
        /// has come back and been re-sent, 0 before any.
        /// </summary>
        private int k = 0, leader = -1, count = 0;

        public bool Init
        {
            get { return init; }
            set { init = value; }
        }

        public bool Active
        {
            get { return active; }
            set { active = value; }
        }

        public int K
        {
            get { return k; }
            set { k = value; }
        }

        public bool LeaderElected
        {
            get { return leaderElected; }
            set { leaderElected = value; }
        }

        public bool IsLeader
        {
            get { return isLeader; }
            set { isLeader = value; }
        }

        public int Leader
        {
            get { return leader; }
            set { leader = value; }
        }

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        // constructor
        public UniqueKNode(int lid, int cw, int ccw)
        {
            linkId = lid;
            cwNeighbor = cw;
            ccwNeighbor = ccw;
            // Both message fields start as empty placeholders, so the status printers can cast and
            // read them before the first tick.
            rcvdMsg = new UniqueKMsg(UniqueKUtility.NOMESSAGE, UniqueKUtility.NOCOUNT);
            sentMsg = new UniqueKMsg(UniqueKUtility.NOMESSAGE, UniqueKUtility.NOCOUNT);
        }

        /// <summary>
        /// The if blocks below are not exclusive. When several match, the last assignment to
        /// msgLst[cwIndex] wins, and when none match the slot is not written this tick.
        /// </summary>
        public override void TimeTick(List<MESSAGE> originalList, ref List<MESSAGE> msgLst)
        {
            // Link IDs are 1-based and list slots 0-based, so linkId 3 reads slot 2.
            selfIndex = linkId - 1;
            cwIndex = cwNeighbor - 1;
            ccwIndex = ccwNeighbor - 1;

            // Initialize
            if (init)
            {
                // On the first tick nothing is read; the node only sends its own ID with counter 0
                // to the clockwise neighbour.
                msgLst[cwIndex] = sentMsg = new UniqueKMsg(uid, 0);
                init = false;
                hasStarted = true;
            }
            else if (hasStarted)
            {
                rcvdMsg = originalList[selfIndex];
                // NOMESSAGE is -1 and IDs are checked to be non-negative, so any real message
                // passes this test.
                if ((rcvdMsg as UniqueKMsg).X > UniqueKUtility.NOMESSAGE) // not empty
                {
                    if (!active) // passive
                    {
                        // Row #2: Forward received message
                        if ((rcvdMsg as UniqueKMsg).X != uid && (rcvdMsg as UniqueKMsg).C <= k)
                        {
                            // C <= k leaves the k+1 announcement to row 4.
                            msgLst[cwIndex] = sentMsg = rcvdMsg;
                        }

                        // Row #3: Strip self generated message
                        if ((rcvdMsg as UniqueKMsg).X == uid)
                        {
                            // A passive node drops its own returning message by sending an empty
                            // one; if that message carries k+1, row 4 below overwrites this.
                            msgLst[cwIndex] = sentMsg = new UniqueKMsg(UniqueKUtility.NOMESSAGE, UniqueKUtility.NOCOUNT);
                        }

                        // Row #4: Finish message
                        if ((rcvdMsg as UniqueKMsg).C == k + 1)
                        {
                            // k+1 marks the final announcement: it is forwarded so it keeps
                            // circling, and its ID is taken as the leader.
                            msgLst[cwIndex] = sentMsg = rcvdMsg;
                            leader = (rcvdMsg as UniqueKMsg).X;
                            leaderElected = true;
                        }
                    }
                    else // Active node
                    {
                        // Row #5: Forward larger counters
                        if ((rcvdMsg as UniqueKMsg).X != uid &&
                            (count == 0 || (rcvdMsg as UniqueKMsg).C > count))
                        {
                            // count 0 means this node's own message has not come back yet, so any
                            // foreign message is relayed.
                            msgLst[cwIndex] = sentMsg = rcvdMsg;
                        }

                        // Row #6: Return smaller counters
                        if ((rcvdMsg as UniqueKMsg).X != uid && (rcvdMsg as UniqueKMsg).C < count)
                        {
                            // A foreign counter behind this node's count is still relayed, and the
                            // node drops to passive.
                            msgLst[cwIndex] = sentMsg = rcvdMsg;
                            active = false;
                        }

                        // Row #7: Conflict resolution
                        // 7-a.1 :  X   <  uid
                        // b.1   :  c  >=  1
                        // c.1   : count  >=  1
                        // d.1   : c  =  count
                        if ((rcvdMsg as UniqueKMsg).X < uid && (rcvdMsg as UniqueKMsg).C >= 1 &&
                            count >= 1 && (rcvdMsg as UniqueKMsg).C == count)
                        {
                            // With equal counters and a smaller foreign ID, the message is relayed
                            // and this node stays active.
                            msgLst[cwIndex] = sentMsg = rcvdMsg;
                        }

                        // 7-a.2 :X   >  uid
                        // b.2   :c   >=  1
                        // c.2   :count  >=  1
                        // d.2   :c  =  count
                        if ((rcvdMsg as UniqueKMsg).X > uid && (rcvdMsg as UniqueKMsg).C >= 1 &&
                            count >= 1 && (rcvdMsg as UniqueKMsg).C == count)
                        {
                            // With equal counters and a larger foreign ID, the message is relayed
                            // and this node becomes passive, so ties go to the larger ID.
                            msgLst[cwIndex] = sentMsg = rcvdMsg;
                            active = false;
                        }

                        // Row #8: Generate message
                        // a.1   :X   =  uid
                        // b.1   :c   <=  k-1
                        // c.1   :count  <=  k-1
                        // d.1   :c  =  count
                        if ((rcvdMsg as UniqueKMsg).X == uid && (rcvdMsg as UniqueKMsg).C <= k - 1 &&
                            count <= k - 1 && (rcvdMsg as UniqueKMsg).C == count)
                        {
                            // The own message came back with C equal to count and below k, so it
                            // is re-sent with C+1. With k = 3 this gives <uid,0> → <uid,1>, then
                            // <uid,1> → <uid,2>, then <uid,2> → <uid,3>.
                            msgLst[cwIndex] = sentMsg = new UniqueKMsg((rcvdMsg as
                                UniqueKMsg).X, (rcvdMsg as UniqueKMsg).C + 1);
                            // count is raised only after sending; row 9 tests the received C,
                            // which here is at most k-1, so row 9 cannot also fire in this tick.
                            count = (rcvdMsg as UniqueKMsg).C + 1;
                        }

                        // Row #9: Self-Declared LEADER
                        // a.1   :X   =  uid
                        // b.1   :c  =  k
                        // c.1   :count  =  k
                        if ((rcvdMsg as UniqueKMsg).C == k && (rcvdMsg as UniqueKMsg).X == uid &&
                            count == k)
                        {
                            // The counter has reached k, so the node sends the k+1 announcement
                            // and marks itself leader; it is only marked elected when this message
                            // comes back.
                            msgLst[cwIndex] = sentMsg = new UniqueKMsg((rcvdMsg as
                                UniqueKMsg).X, k + 1);
                            isLeader = true;
                            count = k + 1;
                        }

                        // a.2   :X   =  uid
                        // b.2   :c  =  k+1
                        // c.2   :count  =  k+1
                        if ((rcvdMsg as UniqueKMsg).X == uid && (rcvdMsg as UniqueKMsg).C == k + 1 &&
                            count == k + 1)
                        {
                            // The announcement has gone all the way round; sending an empty
                            // message stops it circling.
                            leaderElected = true;
                            leader = uid;
                            msgLst[cwIndex] = sentMsg = new UniqueKMsg(UniqueKUtility.NOMESSAGE, UniqueKUtility.NOCOUNT);
                        }
                    }
                }
                else
                {
                    // An empty slot is passed on as empty.
                    msgLst[cwIndex] = sentMsg = new UniqueKMsg(UniqueKUtility.NOMESSAGE, UniqueKUtility.NOCOUNT);
                }
            }
        }
    }
}
