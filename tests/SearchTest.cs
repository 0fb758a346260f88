/*
 * Tests for a line search and its screen, run through xUnit. Each test constructs a Screen, seeds
 * rows with the static Screen.Line and Screen.Exec helpers, and then either calls the Search
 * helper or opens the screen and posts events. The tests check the filtered rows, a row cap, the
 * result when the access right is removed, and how the screen reacts to posted events.
 */
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;
using Ixlelin.UserPanel;
using Xunit;

namespace Ixlelin.Tests
{
    public class SearchTest
    {
        /// <summary>
        /// Initialize runs only after Trans, ZZLiveBlock and ZZLOGON_ID are set. T1 and V1 go in as
        /// the filter. The entity is also handed back through the out parameter so tests can read
        /// its Exceptions.
        /// </summary>
        private static Wxf Search(string T1, string V1, out UID08021BE objEntity)
        {
            UID08021BM oLogic = new UID08021BM();
            oLogic.Trans = new StreamContext(ZZGeneral.DbName());
            oLogic.ZZLiveBlock = Screen.LIVE_BLOCK;
            oLogic.ZZLOGON_ID = "DEMO";
            oLogic.Initialize();
            XEventArgs oArgs = new XEventArgs();
            oArgs.Data["T1"] = T1;
            oArgs.Data["V1"] = V1;
            objEntity = oLogic.Search(oArgs, new UID08021BE());
            return objEntity.Wxf;
        }

        [Fact]
        public void SearchesTheLinesOfTheQueryAndItsKeysOpenThem()
        {
            Screen oScreen = new Screen();
            Screen.Line("000001", 1, "NUT-5");
            Screen.Line("000002", 2, "BOLT-10");
            Screen.Line("000003", 3, "BOLT-12");
            UID08021BE oEntity;
            Wxf oRows = Search("ADJDTLM.ITEM_NO", "BOLT", out oEntity);

            // Only two of the three seeded items contain BOLT.
            Assert.Equal(2, oRows.Count);
            Assert.Equal(14, oRows.Columns.Count);
            // After Move(1), the current row is BOLT-12, and its ADJ_DT matches the first value
            // passed to Screen.Line.
            oRows.Move(1);
            Assert.Equal("BOLT-12", oRows["ITEM_NO"]);
            Assert.Equal("000003", oRows["ADJ_DT"]);

            oScreen.Open();
            // The current row's PK_DATA is posted with PICKUP, which loads that line into the
            // screen's fields.
            oScreen.Post("PICKUP", "VIEW", oRows.PK_DATA);
            Assert.Equal("BOLT-12", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
        }

        [Fact]
        public void WithoutAFilterReturnsEveryLineUpToTheLimit()
        {
            new Screen();
            for (int i = 1; i <= 12; i++) Screen.Line(i.ToString("000000"), i, "ITEM-" + i, i % 2 == 0 ? "ADJ1" : "ADJ2");
            UID08021BE oEntity;
            // Twelve lines are seeded but ten come back. Deleting down to three lines then returns
            // three, so ten is a cap and not a fixed count.
            Assert.Equal(10, Search("", "", out oEntity).Count);
            Screen.Exec("DELETE FROM ADJDTLM WHERE SERIAL_NO > 3");
            Assert.Equal(3, Search("", "", out oEntity).Count);
        }

        [Fact]
        public void AUserWithoutTheAccessRightGetsNoRows()
        {
            new Screen();
            Screen.Line("000001", 1, "BOLT-10");
            // With the ACCESS rows removed from ZZDOCSPERM, the search yields no rows and records
            // NotAccessRight.
            Screen.Exec("DELETE FROM ZZDOCSPERM WHERE RIGHT_CODE = 'ACCESS'");
            UID08021BE oEntity;
            Assert.Equal(0, Search("", "", out oEntity).Count);
            Assert.Equal("NotAccessRight", oEntity.Exceptions[0].Logistic);
        }

        [Fact]
        public void AUserDefinedEventLeavesTheLineAsItWas()
        {
            Screen oScreen = new Screen();
            Screen.Line("000001", 1, "BOLT-10");
            Screen.Line("000002", 2, "NUT-5");
            oScreen.Open();
            // LAST moves to NUT-5, serial 2. PRINT:LABEL then leaves the fields, the VIEW status
            // and the messages unchanged.
            oScreen.Post("LAST", "VIEW");
            oScreen.Post("PRINT:LABEL", "VIEW");
            Assert.Empty(oScreen.Messages());
            Assert.Equal("NUT-5", oScreen.Field("Txt_ADJDTLM_ITEM_NO"));
            Assert.Equal("2", oScreen.Field("Txt_ADJDTLM_SERIAL_NO"));
            Assert.Equal("VIEW", oScreen.ViewStatus);
        }
    }
}
