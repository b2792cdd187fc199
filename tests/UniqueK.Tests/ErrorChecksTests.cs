/*
 * Runs ErrorChecks on five rings, one per outcome; both the returned flag and the message written
 * to errMsg must equal the UniqueKUtility constants.
 */
using System.Collections.Generic;
using UniqueKAppLib;
using Xunit;

namespace UniqueK.Tests
{
    public class ErrorChecksTests
    {
        /// <summary>
        /// The rows hit each refusal in turn: two nodes, a negative ID, no repeated ID, no ID seen
        /// once, then a valid ring.
        /// </summary>
        [Theory]
        [InlineData(new int[] { 3, 3 }, false, UniqueKUtility.ERR_MSG_TOO_FEW_NODES)]
        [InlineData(new int[] { 4, -7, -7, 9, 7 }, false, UniqueKUtility.ERR_MSG_NEGATIVE_ID)]
        [InlineData(new int[] { 4, 7, 9 }, false, UniqueKUtility.ERR_MSG_NO_REPEAT_ID)]
        [InlineData(new int[] { 7, 4, 7, 4 }, false, UniqueKUtility.ERR_MSG_NO_UNIQUE_ID)]
        [InlineData(new int[] { 4, 7, 7, 9, 7 }, true, UniqueKUtility.ERR_MSG_SUCCESS)]
        public void ErrorChecks_GivesTheCodesResultAndMessage(int[] ids, bool expected, string expectedMsg)
        {
            string errMsg = string.Empty;

            // n is taken from ids.Length, so it always matches the list count here.
            bool result = new UniqueKUtility().ErrorChecks(ids.Length, new List<int>(ids), ref errMsg);

            Assert.Equal(expected, result);
            Assert.Equal(expectedMsg, errMsg);
        }
    }
}
