/*
 * Holds one node's status for a front end: its link id and both neighbour ids, set once by the
 * constructor, plus named values appended through AddItem. The tests read these back from
 * GetStatus, one per node in ring order, with the items in the order they were added.
 */
using System;
using System.Collections.Generic;

namespace CommonClassesAppLib
{
    /// <summary>
    /// A node's place in the ring and its named values, in the order they were added.
    /// </summary>
    public class NodeState
    {
        /// <summary>
        /// Pairs a name with an untyped value, so a reader must cast the value to the type it
        /// expects, as the tests do with a list of strings.
        /// </summary>
        public class Item
        {
            private string itemName;
            private object itemValue;

            public string ItemName
            {
                get { return itemName; }
                set { itemName = value; }
            }

            public object ItemValue
            {
                get { return itemValue; }
                set { itemValue = value; }
            }
        }

        private int linkId, cwNeighbor, ccwNeighbor;
        /// <summary>
        /// The Items getter hands out this same list, so changes made through it show up here.
        /// </summary>
        private List<Item> items = new List<Item>();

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

        public List<Item> Items
        {
            get { return items; }
        }

        /// <summary>
        /// The ids are stored as given, with no check, and have no setters afterwards.
        /// </summary>
        public NodeState(int lid, int cw, int ccw)
        {
            linkId = lid;
            cwNeighbor = cw;
            ccwNeighbor = ccw;
        }

        /// <summary>
        /// Appends without looking for an existing name, so two items may share one.
        /// </summary>
        public void AddItem(Item item)
        {
            items.Add(item);
        }
    }
}
