/*
 * Drives the adjustment-line screen through adding lines. Each test rebuilds the database with
 * Screen, adds the master rows, sometimes changes permission or header rows by SQL, opens the
 * screen on ADJ1, and posts requests as a browser would. A DEFAULT post with status ADDNEW brings
 * up an empty line and, given an item, fills in what the item master holds. An ADDNEW post with
 * status VIEW saves the line. Each test checks the messages, the page and, through Screen.Scalar,
 * what reached ADJDTLM, so a refused or failed save has to leave the table as it was.
 */
using Xunit;

namespace Ixlelin.Tests
{
    public class AddTest
    {
        /// <summary>
        /// Posts a whole line as field pairs. A-01, RED, M and CNT are values that Screen.Masters
        /// inserts for WH1, so only the item, the quantity and a different location change the
        /// outcome. The pairs carry no UOM_CODE, so a save relies on the unit already held by the
        /// page.
        /// </summary>
        private static string[] Entered(string ITEM_NO, string TRANS_QTY, string TRANS_UDFX1 = "A-01")
        {
            return new[] { "Txt_ADJDTLM_ITEM_NO", ITEM_NO, "Txt_ADJDTLM_TRANS_QTY", TRANS_QTY, "Txt_ADJDTLM_TRANS_UDFX1", TRANS_UDFX1,
                "Txt_ADJDTLM_TRANS_UDFX3", "RED", "Txt_ADJDTLM_TRANS_UDFX4", "M", "Txt_ADJDTLM_REASN_CODE", "CNT" };
        }

        [Fact]
        public void AddsLinesWithDefaultsAndSerialNumbers()
        {
            Screen oScreen = new Screen();
            // Masters has to come after new Screen, because the constructor deletes and rebuilds
            // the database.
            Screen.Masters();
            oScreen.Open();
            // The page is in VIEW, so this DEFAULT post switches status, and Post sends the form's
            // Txt_ fields empty.
            oScreen.Post("DEFAULT", "ADDNEW");
            Assert.Equal("ADDNEW", oScreen.ViewStatus);
            Assert.Equal("R-77", oScreen.Field("Txt_ADJDTLM_REFX_NO"));
            Assert.Equal("ADJ", oScreen.Field("Txt_VARIABLE_TRANS_CODE"));
            // The header is stored with a time of 00:00:00, but only the date is expected on the
            // screen.
            Assert.Equal("2026-12-01", oScreen.Field("Txt_VARIABLE_TRANS_DATE"));
            Assert.Equal("WH1", oScreen.Field("Txt_VARIABLE_WH_CODE"));
            // A new line is expected to start with a quantity of 1, shown with two decimals.
            Assert.Equal("1.00", oScreen.Field("Txt_ADJDTLM_TRANS_QTY"));
            Assert.True(oScreen.Editable("Txt_ADJDTLM_ITEM_NO"));
            Assert.False(oScreen.Editable("Txt_ADJDTLM_ADJ_NO"));
            Assert.Contains("<datalist id=\"Txt_ADJDTLM_ITEM_NO_list\"><option value=\"BOLT-10\"></datalist>", oScreen.Html);

            // The status is already ADDNEW, so Post keeps the page's fields. Only the item and the
            // quantity change, and the screen is expected to fill in the names and unit of
            // BOLT-10.
            oScreen.Post("DEFAULT", "ADDNEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10", "Txt_ADJDTLM_TRANS_QTY", "7");
            Assert.Equal("Bolt 10 mm", oScreen.Field("Txt_VARIABLE_ITEM_NAME01"));
            Assert.Equal("Zinc plated", oScreen.Field("Txt_VARIABLE_ITEM_NAME02"));
            Assert.Equal("PCS", oScreen.Field("Txt_ADJDTLM_UOM_CODE"));
            Assert.Equal("7.00", oScreen.Field("Txt_ADJDTLM_TRANS_QTY"));

            // The unit PCS saved here is the one the previous post filled in; Entered does not
            // send it.
            oScreen.Post("ADDNEW", "VIEW", "", Entered("BOLT-10", "7"));
            Assert.Empty(oScreen.Messages());
            Assert.Equal("VIEW", oScreen.ViewStatus);
            Assert.Equal("1", oScreen.Field("Txt_ADJDTLM_SERIAL_NO"));
            Assert.Contains("<span id=\"Txt_ADJDTLM_UZADD_USER\">DEMO</span>", oScreen.Html);

            // The page is now in VIEW, so this DEFAULT ADDNEW blanks the fields again, and the
            // item is expected to be empty.
            oScreen.Post("DEFAULT", "ADDNEW");
            Assert.Equal("", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            // The item is posted first so the screen fills in its unit before the save, as it did
            // for the first line.
            oScreen.Post("DEFAULT", "ADDNEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10");
            oScreen.Post("ADDNEW", "VIEW", "", Entered("BOLT-10", "2"));
            Assert.Equal("2", oScreen.Field("Txt_ADJDTLM_SERIAL_NO"));
            Assert.Equal(new[] { "BOLT-10", "BOLT-10" }, oScreen.GridItems());
            // The two rows are expected to get ADJ_DT 000001 and 000002 in the order they were
            // saved, with the quantities 7 and 2 and the user DEMO.
            Assert.Equal("1:000001:7:DEMO:50,2:000002:2:DEMO:50", Screen.Scalar(
                "SELECT group_concat(SERIAL_NO || ':' || ADJ_DT || ':' || TRANS_QTY || ':' || ZADD_USER || ':' || ZSECURITY_RIGHT) FROM ADJDTLM"));
        }

        [Fact]
        public void RefusesALineThatFailsItsChecksAndSavesNothing()
        {
            Screen oScreen = new Screen();
            Screen.Masters();
            oScreen.Open();
            oScreen.Post("DEFAULT", "ADDNEW");
            // NOPE-1 is not in PARTBLM, the quantity is empty, and B-01 is the location of WH2
            // while the header's warehouse is WH1.
            oScreen.Post("ADDNEW", "VIEW", "", Entered("NOPE-1", "", "B-01"));
            Assert.Contains("ITEM_NO DataNotFd", oScreen.Messages());
            Assert.Contains("TRANS_QTY DataMiss", oScreen.Messages());
            // No item was found, so nothing filled in the unit, and it is reported as missing.
            Assert.Contains("UOM_CODE DataMiss", oScreen.Messages());
            Assert.Contains("TRANS_UDFX1 DataNotFd", oScreen.Messages());
            Assert.Contains("Item no.: is not found NOPE-1", oScreen.Html);
            Assert.Equal("ADDNEW", oScreen.ViewStatus);
            // After a refusal the screen is expected to stay in ADDNEW and keep what was typed.
            Assert.Equal("NOPE-1", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal("0", Screen.Scalar("SELECT COUNT(*) FROM ADJDTLM"));

            // Every field is posted explicitly, including UOM_CODE, so that only the colour, size
            // and reason are wrong: BLUE, XL and ODD are not in the masters.
            oScreen.Post("ADDNEW", "VIEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10", "Txt_ADJDTLM_UOM_CODE", "PCS", "Txt_ADJDTLM_TRANS_QTY", "3",
                "Txt_ADJDTLM_TRANS_UDFX1", "A-01", "Txt_ADJDTLM_TRANS_UDFX3", "BLUE", "Txt_ADJDTLM_TRANS_UDFX4", "XL", "Txt_ADJDTLM_REASN_CODE", "ODD");
            // Assert.Equal compares the whole list, so the three messages are expected in this
            // order and no others.
            Assert.Equal(new[] { "TRANS_UDFX3 DataNotFd", "TRANS_UDFX4 DataNotFd", "REASN_CODE DataNotFd" }, oScreen.Messages());
            Assert.Equal("0", Screen.Scalar("SELECT COUNT(*) FROM ADJDTLM"));
        }

        [Fact]
        public void AFailedSaveIsShownAndSavesNothing()
        {
            Screen oScreen = new Screen();
            Screen.Masters();
            // The trigger aborts every insert into ADJDTLM, which turns the save into a database
            // error.
            Screen.Exec("CREATE TRIGGER FAIL_ADD BEFORE INSERT ON ADJDTLM BEGIN SELECT RAISE(ABORT, 'disk is full'); END");
            oScreen.Open();
            oScreen.Post("DEFAULT", "ADDNEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10");
            oScreen.Post("ADDNEW", "VIEW", "", Entered("BOLT-10", "7"));
            Assert.Equal(new[] { "UID08021B SystemError" }, oScreen.Messages());
            Assert.Contains("Adjustment lines: failed: ", oScreen.Html);
            Assert.Equal("0", Screen.Scalar("SELECT COUNT(*) FROM ADJDTLM"));
        }

        [Fact]
        public void AnExistingLineKeyAnswersDataExist()
        {
            Screen oScreen = new Screen();
            Screen.Masters();
            // Seeds a line with ADJ_DT 000001, the number the first new line is expected to get,
            // so the save meets an existing key.
            Screen.Line("000001", 0, "BOLT-10");
            oScreen.Open();
            oScreen.Post("DEFAULT", "ADDNEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10");
            oScreen.Post("ADDNEW", "VIEW", "", Entered("BOLT-10", "3"));
            Assert.Equal(new[] { "ADJ_DT DataExist" }, oScreen.Messages());
            Assert.Equal("1", Screen.Scalar("SELECT COUNT(*) FROM ADJDTLM"));
        }

        [Fact]
        public void TheLineGetsTheSecurityCodesOfTheUsersDataRights()
        {
            Screen oScreen = new Screen();
            Screen.Masters();
            // The user's data-permission row now carries codes S1 and S6 and right 7. The saved
            // line is expected to copy them into its ZSECURITY columns.
            Screen.Exec("UPDATE ZZDATAPERM SET SECURITY_CODE1 = 'S1', SECURITY_CODE6 = 'S6', SECURITY_RIGHT = 7");
            oScreen.Open();
            oScreen.Post("DEFAULT", "ADDNEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10");
            oScreen.Post("ADDNEW", "VIEW", "", Entered("BOLT-10", "3"));
            Assert.Equal("S1:S6:7", Screen.Scalar("SELECT ZSECURITY_CODE1 || ':' || ZSECURITY_CODE6 || ':' || ZSECURITY_RIGHT FROM ADJDTLM"));
            Assert.Contains("<span id=\"Txt_ADJDTLM_USECURITY_CODE1\">S1</span>", oScreen.Html);
        }

        [Fact]
        public void APostedHeaderRefusesANewLine()
        {
            Screen oScreen = new Screen();
            Screen.Masters();
            // The constructor creates the header with status 'O'; setting it to 'C' is expected to
            // refuse new lines.
            Screen.Exec("UPDATE ADJHDTM SET ODTP_STATUS = 'C'");
            oScreen.Open();
            oScreen.Post("DEFAULT", "ADDNEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10");
            oScreen.Post("ADDNEW", "VIEW", "", Entered("BOLT-10", "3"));
            Assert.Equal(new[] { "ADJ_NO Posted" }, oScreen.Messages());
            Assert.Equal("0", Screen.Scalar("SELECT COUNT(*) FROM ADJDTLM"));
        }

        [Fact]
        public void AUserWithoutTheAddnewRightIsRefused()
        {
            Screen oScreen = new Screen();
            Screen.Masters();
            // Only the ADDNEW right is removed, so opening the screen and the DEFAULT post still
            // run, and the refusal comes on the save.
            Screen.Exec("DELETE FROM ZZDOCSPERM WHERE RIGHT_CODE = 'ADDNEW'");
            oScreen.Open();
            oScreen.Post("DEFAULT", "ADDNEW", "", "Txt_ADJDTLM_ITEM_NO", "BOLT-10");
            oScreen.Post("ADDNEW", "VIEW", "", Entered("BOLT-10", "3"));
            Assert.Equal(new[] { "UID08021B NotAddnewRight" }, oScreen.Messages());
            Assert.Equal("0", Screen.Scalar("SELECT COUNT(*) FROM ADJDTLM"));
        }
    }
}
