/*
 * Checks that FindK gives 3 for the list 4, 7, 7, 9, 7, and the matching error code when no ID
 * repeats or none occurs once.
 */
using System.Collections.Generic;
using UniqueKAppLib;
using Xunit;

namespace UniqueK.Tests
{
    public class FindKTests
    {
        [Theory]
        [InlineData(new int[] { 4, 7, 7, 9, 7 }, 3)]
        [InlineData(new int[] { 7, 4, 7, 4 }, UniqueKUtility.ERR_NO_UNIQUE)]
        [InlineData(new int[] { 4, 7, 9 }, UniqueKUtility.ERR_NO_REPEAT)]
        public void FindK_OnIds_GivesKOrTheErrorCode(int[] ids, int expected)
        {
            Assert.Equal(expected, UniqueKUtility.FindK(new List<int>(ids)));
        }
    }
}
