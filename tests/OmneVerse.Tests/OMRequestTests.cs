/*
 * Checks how OMRequest takes replies: a message counts only when its MNM_RESPONSE names the
 * request and its MNM_USER_MSG carries the request's key. Messages with the continue flag gather
 * into one response, the first without it ends the request, and MNM_RESPONSE_CODE gives the code,
 * then its description.
 */
using com.prideren.omne.om;
using Xunit;

namespace OmneVerse.Tests
{
    public class OMRequestTests
    {
        /// <summary>
        /// Builds the two fields OMconsume matches on: the response name and the key.
        /// </summary>
        static OMNM Reply(string sRq, string sKey)
        {
            OMNM oNm = new OMNM();
            oNm.OMaddData(OMFieldIds.MNM_RESPONSE, sRq);
            oNm.OMaddData(OMFieldIds.MNM_USER_MSG, sKey);
            return oNm;
        }

        [Fact]
        public void A_response_runs_until_a_message_without_the_continue_flag_and_carries_its_code()
        {
            OMNM oRqNm = new OMNM();
            oRqNm.OMaddData(0, "get_book");
            // Giving the key "k1" writes it into the request NM's MNM_USER_MSG field, as checked
            // next.
            OMRequest oRq = new OMRequest(oRqNm, true, true, false, "k1", null);
            Assert.Equal("k1", oRqNm.OMgetDataString(OMFieldIds.MNM_USER_MSG, 0));

            OMNM oFirst = Reply("get_book", "k1");
            // The continue flag keeps the request open for more messages.
            oFirst.OMaddData(OMFieldIds.MNM_CONTINUE_FLAG, "1");
            Assert.True(oRq.OMconsume(oFirst));
            Assert.False(oRq.OMisDone());

            OMNM oLast = Reply("get_book", "k1");
            // The first code value is the number, the second its description.
            oLast.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "13");
            oLast.OMaddData(OMFieldIds.MNM_RESPONSE_CODE, "refused");
            Assert.True(oRq.OMconsume(oLast));

            Assert.True(oRq.OMisDone());
            Assert.Equal(1, oRq.OMgetRpCount());
            Assert.Equal(13, oRq.OMgetRp(0).OMgetRpCode());
            Assert.Equal("refused", oRq.OMgetRp(0).OMgetRpCodeDesc());
            // Both messages, flagged and final, belong to the single response.
            Assert.Equal(2, oRq.OMgetRp(0).OMgetRpMsgCount());
            // a done request takes nothing more
            Assert.False(oRq.OMconsume(Reply("get_book", "k1")));
        }

        [Fact]
        public void Messages_that_are_no_reply_or_carry_another_key_are_refused()
        {
            OMNM oRqNm = new OMNM();
            oRqNm.OMaddData(0, "get_book");
            OMRequest oRq = new OMRequest(oRqNm, true, true, false, "k1", null);

            OMNM oRequest = new OMNM();
            oRequest.OMaddData(0, "get_book");
            // Lacks MNM_RESPONSE, so it is not a reply; the next one has the wrong key.
            Assert.False(oRq.OMconsume(oRequest));
            Assert.False(oRq.OMconsume(Reply("get_book", "k2")));
            Assert.False(oRq.OMisDone());

            // an empty response code is success
            OMNM oReply = Reply("get_book", "k1");
            // A code field with no value reads as code 0.
            oReply.OMaddField(OMFieldIds.MNM_RESPONSE_CODE);
            Assert.True(oRq.OMconsume(oReply));
            Assert.True(oRq.OMisDone());
            Assert.Equal(0, oRq.OMgetRp(0).OMgetRpCode());
        }
    }
}
