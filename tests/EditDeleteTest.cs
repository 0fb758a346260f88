/*
 * Checks updating and deleting saved lines, and the cases that must leave them untouched: an
 * unknown reason, a posted or missing header, missing document rights, and data rights. Each test
 * seeds three BOLT-10 lines that pass the master checks. It compares Stored, a one-line dump of
 * ADJDTLM, with the exact text it expects afterwards, so any stray change to any line fails the
 * test.
 */
using Xunit;

namespace Ixlelin.Tests
{
    public class EditDeleteTest
    {
        private static Screen ThreeLines()
        {
            Screen oScreen = new Screen();
            Screen.Masters();
            Screen.Line("000001", 1, "BOLT-10");
            Screen.Line("000002", 2, "BOLT-10");
            Screen.Line("000003", 3, "BOLT-10");
            // Line leaves the location empty. Setting A-01, the location Masters gives WH1, lets
            // the lines pass the location check on update.
            Screen.Exec("UPDATE ADJDTLM SET TRANS_UDFX1 = 'A-01'");
            return oScreen;
        }

        private static string Stored()
        {
            // ifnull matters here: in SQLite, || with a NULL gives NULL, so without it a line with
            // no remark would drop out of the dump.
            return Screen.Scalar("SELECT group_concat(ADJ_DT || ':' || TRANS_QTY || ':' || REASN_CODE || ':' || ifnull(TRANS_RMK, '')) FROM ADJDTLM");
        }

        [Fact]
        public void EditsALine()
        {
            Screen oScreen = ThreeLines();
            oScreen.Open();
            // After opening, the screen is on the first line, so the update is expected to change
            // ADJ_DT 000001 only.
            oScreen.Post("RETRIEVE", "UPDATE");
            Assert.True(oScreen.Editable("Txt_ADJDTLM_TRANS_QTY"));
            Assert.Contains("id=\"btn_SAVE_UPDATE\"", oScreen.Html);
            // Only the quantity and the remark are posted. The rest of the line is carried from
            // the page, which is why the reason CNT survives.
            oScreen.Post("UPDATE", "VIEW", "", "Txt_ADJDTLM_TRANS_QTY", "9.5", "Txt_ADJDTLM_TRANS_RMK", "recount");
            Assert.Empty(oScreen.Messages());
            Assert.Equal("VIEW", oScreen.ViewStatus);
            Assert.Equal("000001:9.5:CNT:recount,000002:2:CNT:,000003:3:CNT:", Stored());
            Assert.Contains("<span id=\"Txt_ADJDTLM_UZCHG_USER\">DEMO</span>", oScreen.Html);
            Assert.Matches("<span id=\"Txt_ADJDTLM_UZCHG_DATE\">20[0-9-]{8} [0-9:]{8}</span>", oScreen.Html);
        }

        [Fact]
        public void DeletesALineAndShowsTheNext()
        {
            Screen oScreen = ThreeLines();
            oScreen.Open();
            oScreen.Post("NEXT", "VIEW");
            oScreen.Post("DELETE", "VIEW");
            Assert.Empty(oScreen.Messages());
            // After the delete the screen is expected to show the following line, serial 3.
            Assert.Equal("3", oScreen.Field("Txt_ADJDTLM_SERIAL_NO"));
            Assert.Equal(2, oScreen.GridItems().Count);
            Assert.Equal("000001:1:CNT:,000003:3:CNT:", Stored());
        }

        [Fact]
        public void AnUnknownReasonIsRefusedAndTheLineStaysAsItWas()
        {
            Screen oScreen = ThreeLines();
            oScreen.Open();
            oScreen.Post("RETRIEVE", "UPDATE");
            // ODD is not in REASNTM, so the whole update is refused, and the quantity 8 is not
            // stored either.
            oScreen.Post("UPDATE", "VIEW", "", "Txt_ADJDTLM_TRANS_QTY", "8", "Txt_ADJDTLM_REASN_CODE", "ODD");
            Assert.Equal(new[] { "REASN_CODE DataNotFd" }, oScreen.Messages());
            Assert.Equal("UPDATE", oScreen.ViewStatus);
            Assert.Equal("000001:1:CNT:,000002:2:CNT:,000003:3:CNT:", Stored());
        }

        [Fact]
        public void APostedOrMissingHeaderRefusesUpdateAndDelete()
        {
            Screen oScreen = ThreeLines();
            // Sets the header's status from 'O' to 'C' before opening, which is expected to refuse
            // both updates and deletes.
            Screen.Exec("UPDATE ADJHDTM SET ODTP_STATUS = 'C'");
            oScreen.Open();
            oScreen.Post("RETRIEVE", "UPDATE");
            oScreen.Post("UPDATE", "VIEW", "", "Txt_ADJDTLM_TRANS_QTY", "8");
            Assert.Equal(new[] { "ADJ_NO Posted" }, oScreen.Messages());
            oScreen.Post("DELETE", "VIEW");
            Assert.Equal(new[] { "ADJ_NO Posted" }, oScreen.Messages());

            // Deletes the header while the page still shows the line, so the next delete is
            // expected to find no header.
            Screen.Exec("DELETE FROM ADJHDTM");
            oScreen.Post("DELETE", "VIEW");
            Assert.Equal(new[] { "ADJ_NO DataNotFd" }, oScreen.Messages());
            Assert.Equal("000001:1:CNT:,000002:2:CNT:,000003:3:CNT:", Stored());
        }

        [Fact]
        public void UsersWithoutTheRightsAreRefused()
        {
            Screen oScreen = ThreeLines();
            Screen.Exec("DELETE FROM ZZDOCSPERM WHERE RIGHT_CODE IN ('UPDATE', 'DELETE')");
            oScreen.Open();
            // No RETRIEVE comes first; the missing right is expected to refuse the posted update
            // by itself.
            oScreen.Post("UPDATE", "VIEW", "", "Txt_ADJDTLM_TRANS_QTY", "8");
            Assert.Equal(new[] { "UID08021B NotUpdateRight" }, oScreen.Messages());
            oScreen.Post("DELETE", "VIEW");
            Assert.Equal(new[] { "UID08021B NotDeleteRight" }, oScreen.Messages());
            Assert.Equal("000001:1:CNT:,000002:2:CNT:,000003:3:CNT:", Stored());
        }

        [Fact]
        public void DataRightsKeepOtherUsersLinesFromChange()
        {
            Screen oScreen = ThreeLines();
            oScreen.Open();
            // The permission is changed after Open, so the page still shows a line. Every seeded
            // line has an empty ZSECURITY_CODE1, which is not S1, so that line is now out of the
            // user's reach.
            Screen.Exec("UPDATE ZZDATAPERM SET SECURITY_CODE1 = 'S1'");
            oScreen.Post("UPDATE", "VIEW", "", "Txt_ADJDTLM_TRANS_QTY", "8");
            Assert.Equal(new[] { "ADJ_DT DataNotFd" }, oScreen.Messages());
            oScreen.Post("DELETE", "VIEW");
            Assert.Equal(new[] { "ADJ_DT DataNotFd" }, oScreen.Messages());
            Assert.Equal("000001:1:CNT:,000002:2:CNT:,000003:3:CNT:", Stored());
        }
    }
}
