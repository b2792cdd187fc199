/*
 * Holds one ring message: X carries a node ID or the NOMESSAGE sentinel, and C carries a counter
 * or the NOCOUNT sentinel.
 */
using System;

namespace UniqueKAppLib
{
    [Serializable()]
    public class UniqueKMsg : CommonClassesAppLib.MESSAGE
    {
        private int x, c;

        public int X
        {
            get { return x; }
            set { x = value; }
        }

        public int C
        {
            get { return c; }
            set { c = value; }
        }

        public UniqueKMsg(int ix, int ic)
        {
            x = ix;
            c = ic;
        }
    }
}
