using System;

namespace CommonClassesAppLib
{
    /// <summary>
    /// The base of every message that nodes pass along the ring; each algorithm derives its own.
    /// </summary>
    [Serializable()]
    public class MESSAGE
    {
    }
}
