/*
 * Checks the quick lookup on the line grid. Text is matched in any column by default, or in one
 * chosen column when the ZZLOOKUP_ANY_COLUMN setting is NO. A lookup that matches nothing, or
 * names a column outside ADJDTLM, is expected to keep the line shown and raise no message.
 */
using Xunit;

namespace Ixlelin.Tests
{
    public class LookupTest
    {
        private static Screen Lines()
        {
            Screen oScreen = new Screen();
            Screen.Line("000001", 1, "WASHER-8");
            Screen.Line("000002", 2, "BOLT-10");
            Screen.Line("000003", 3, "BOLT-12");
            Screen.Line("000004", 4, "NUT-5");
            // A line of ADJ2 with the same ADJ_DT and serial as the first line. It holds BOLT-99,
            // so a lookup for "bolt" must not reach other adjustments.
            Screen.Line("000001", 1, "BOLT-99", "ADJ2");
            return oScreen;
        }

        [Fact]
        public void LooksUpTheLinesHoldingTheTextInAnyColumn()
        {
            Screen oScreen = Lines();
            oScreen.Open();
            // Lower-case "bolt" is expected to match BOLT-10 and BOLT-12, so the lookup ignores
            // case.
            oScreen.Post("LOOKUP", "VIEW", "", "Txt_Quick_Lookup", "bolt");
            Assert.Equal("BOLT-10", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal(new[] { "BOLT-10", "BOLT-12" }, oScreen.GridItems());
            Assert.Empty(oScreen.Messages());
        }

        [Fact]
        public void LooksUpOneChosenColumn()
        {
            Screen oScreen = Lines();
            Screen.Exec("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_CODE = 'ZZLOOKUP_ANY_COLUMN'");
            oScreen.Open();
            // With the setting off, the page is expected to hide nothing and to offer no option
            // for ZZLOOKUP_ANY_COLUMN.
            Assert.DoesNotContain("style=\"display:none\"", oScreen.Html);
            Assert.DoesNotContain("value=\"ZZLOOKUP_ANY_COLUMN\"", oScreen.Html);
            oScreen.Post("LAST", "VIEW");
            // Only NUT-5 holds a 5 in ITEM_NO, so only it is expected in the grid.
            oScreen.Post("LOOKUP", "VIEW", "", "Txt_Quick_Lookup", "5", "Txt_Quick_Field", "ADJDTLM.ITEM_NO");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal(new[] { "NUT-5" }, oScreen.GridItems());

            // The R-77 that Line stores is in REFX_NO, not ADJ_NO, so nothing matches. The shown
            // line is expected to stay.
            oScreen.Post("LOOKUP", "VIEW", "", "Txt_Quick_Lookup", "R-77", "Txt_Quick_Field", "ADJDTLM.ADJ_NO");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Empty(oScreen.GridItems());
        }

        [Fact]
        public void ALookupThatMatchesNothingKeepsTheLine()
        {
            Screen oScreen = Lines();
            oScreen.Open();
            oScreen.Post("LAST", "VIEW");
            // SCREW matches no line, so the grid is expected to be empty while NUT-5 stays shown.
            oScreen.Post("LOOKUP", "VIEW", "", "Txt_Quick_Lookup", "SCREW");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Empty(oScreen.GridItems());
        }

        [Fact]
        public void AColumnOutsideTheLinesFiltersNothing()
        {
            Screen oScreen = Lines();
            oScreen.Open();
            oScreen.Post("LAST", "VIEW");
            // The chosen column starts with a PARTBLM column, outside the lines' table; the post
            // is expected to raise no message and keep the line.
            oScreen.Post("LOOKUP", "VIEW", "", "Txt_Quick_Lookup", "NUT", "Txt_Quick_Field", "PARTBLM.ITEM_NO;;ADJDTLM.ITEM_NO");
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Empty(oScreen.Messages());
        }
    }
}
