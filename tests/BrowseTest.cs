/*
 * Checks moving between the lines of one adjustment: the toolbar events FIRST, NEXT, PREV and
 * LAST, picking a grid row, the quick lookup kept across ACTIVETAB, the setting for descending
 * order, and the access and data rights that hide lines. Lines are seeded straight into ADJDTLM
 * with Screen.Line, and no master rows are needed for browsing. Each assertion reads the page the
 * last Post returned, so the order of posts within a test matters.
 */
using Xunit;

namespace Ixlelin.Tests
{
    public class BrowseTest
    {
        /// <summary>
        /// Seeds four lines, of which only the first three belong to ADJ1, the adjustment that Open
        /// uses. The ADJ2 line has to stay out of every step and grid.
        /// </summary>
        private static Screen ThreeLines()
        {
            Screen oScreen = new Screen();
            Screen.Line("000001", 1, "BOLT-10");
            Screen.Line("000002", 2, "BOLT-12");
            Screen.Line("000003", 3, "NUT-5");
            Screen.Line("000004", 4, "OTHER-1", "ADJ2");
            return oScreen;
        }

        [Fact]
        public void BrowsesTheLinesFromTheToolbarAndTheGrid()
        {
            Screen oScreen = ThreeLines();
            oScreen.Open();
            oScreen.Post("FIRST", "VIEW");
            Assert.Equal("1", oScreen.Field("Txt_ADJDTLM_SERIAL_NO"));
            oScreen.Post("NEXT", "VIEW");
            Assert.Equal("BOLT-12", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            oScreen.Post("NEXT", "VIEW");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            // NUT-5 is already the last line, so NEXT is expected to keep it and answer DataEOF.
            oScreen.Post("NEXT", "VIEW");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal(new[] { "ADJ_DT DataEOF" }, oScreen.Messages());
            oScreen.Post("PREV", "VIEW");
            Assert.Equal("BOLT-12", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            // The EOF message is expected to go away with the next successful move.
            Assert.Empty(oScreen.Messages());
            oScreen.Post("PREV", "VIEW");
            // The first PREV reaches BOLT-10; the second has nowhere to go and is expected to
            // answer DataBOF.
            oScreen.Post("PREV", "VIEW");
            Assert.Equal("BOLT-10", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal(new[] { "ADJ_DT DataBOF" }, oScreen.Messages());
            oScreen.Post("LAST", "VIEW");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));

            // GridPK reads the row key from the page, so the pick uses whatever key the screen
            // rendered for BOLT-12.
            oScreen.Post("PICKUP", "VIEW", oScreen.GridPK("BOLT-12"));
            Assert.Equal("BOLT-12", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Contains("<tr class=\"current\" onclick=\"Post('PICKUP','VIEW','" + oScreen.GridPK("BOLT-12"), oScreen.Html);

            oScreen.Post("RETRIEVE", "UPDATE");
            Assert.Equal("UPDATE", oScreen.ViewStatus);
            // Cancelling the update is expected to show BOLT-10 in VIEW, not the picked BOLT-12.
            oScreen.Post("CANCEL", "VIEW");
            Assert.Equal("BOLT-10", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal("VIEW", oScreen.ViewStatus);
        }

        [Fact]
        public void ReturningToTheTabRestoresTheLookupAndTheLine()
        {
            Screen oScreen = ThreeLines();
            oScreen.Open();
            oScreen.Post("LOOKUP", "VIEW", "", "Txt_Quick_Lookup", "NUT");
            // The lookup field is posted empty, yet the screen is expected to bring back NUT and
            // its filtered grid from before.
            oScreen.Post("ACTIVETAB", "VIEW", "", "Txt_Quick_Lookup", "");
            Assert.Equal("NUT", oScreen.Field("Txt_Quick_Lookup"));
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal(new[] { "NUT-5" }, oScreen.GridItems());

            // An empty Txt_Quick_Field posts no chosen column. After the tab returns, the grid is
            // expected to hold all three lines of ADJ1.
            oScreen.Post("LOOKUP", "VIEW", "", "Txt_Quick_Lookup", "2.5", "Txt_Quick_Field", "");
            oScreen.Post("ACTIVETAB", "VIEW", "", "Txt_Quick_Lookup", "");
            Assert.Equal("2.5", oScreen.Field("Txt_Quick_Lookup"));
            Assert.Equal(3, oScreen.GridItems().Count);
        }

        [Fact]
        public void DescendingOrderStartsFromTheLastLine()
        {
            Screen oScreen = ThreeLines();
            // Turns off ascending order in the ZZSETTING row, so FIRST is expected to land on the
            // highest line and NEXT to move downward.
            Screen.Exec("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZOrderByAsc'");
            oScreen.Open();
            oScreen.Post("FIRST", "VIEW");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            oScreen.Post("NEXT", "VIEW");
            Assert.Equal("BOLT-12", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
        }

        [Fact]
        public void AnAdjustmentWithoutLinesAnswersDataBlank()
        {
            Screen oScreen = new Screen();
            // The only line belongs to ADJ2, so ADJ1 has none to show.
            Screen.Line("000001", 1, "OTHER-1", "ADJ2");
            oScreen.Open();
            oScreen.Post("FIRST", "VIEW");
            Assert.Equal(new[] { "ADJ_DT DataBlank" }, oScreen.Messages());
            Assert.Equal("", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
        }

        [Fact]
        public void AUserWithoutTheAccessRightSeesNoLine()
        {
            Screen oScreen = ThreeLines();
            // Removing the ACCESS right is expected to hide every line, both in the fields and in
            // the grid.
            Screen.Exec("DELETE FROM ZZDOCSPERM WHERE RIGHT_CODE = 'ACCESS'");
            oScreen.Open();
            oScreen.Post("FIRST", "VIEW");
            Assert.Equal(new[] { "UID08021B NotAccessRight" }, oScreen.Messages());
            Assert.Equal("", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Empty(oScreen.GridItems());
        }

        [Fact]
        public void DataRightsShowOnlyTheLinesOfTheUsersSecurityCode()
        {
            Screen oScreen = new Screen();
            Screen.Line("000001", 1, "BOLT-10", ZSECURITY_CODE1: "S2");
            Screen.Line("000002", 2, "BOLT-12", ZSECURITY_CODE1: "S1");
            Screen.Line("000003", 3, "NUT-5", ZSECURITY_CODE1: "S2");
            // The user's code is S1, so only BOLT-12, the one line seeded with S1, is expected to
            // be visible.
            Screen.Exec("UPDATE ZZDATAPERM SET SECURITY_CODE1 = 'S1'");
            oScreen.Open();
            oScreen.Post("FIRST", "VIEW");
            Assert.Equal("BOLT-12", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            // BOLT-12 is the only visible line, so NEXT at once answers DataEOF.
            oScreen.Post("NEXT", "VIEW");
            Assert.Equal(new[] { "ADJ_DT DataEOF" }, oScreen.Messages());
            Assert.Equal(new[] { "BOLT-12" }, oScreen.GridItems());
        }
    }
}
