using System;
using System.Collections;
using System.Text;
using System.Threading;
using Xunit;
using com.prideren.omne.om;
using com.prideren.omne.callbacks;

namespace OmneVerse.Tests
{
    /// <summary>
    /// Keeps the reply text (field 20008) of every message its device reads.
    /// </summary>
    public class TextCollectingCB : OMStdStreamCB
    {
        internal static readonly StringBuilder s_oText = new StringBuilder();

        public override void OMcall(String sDeviceName, OMMessage oReadMsg, object oContext)
        {
            OMNM oNm = new OMNM(oReadMsg);
            for (bool bMore = oNm.OMfirst(); bMore; bMore = oNm.OMnext())
            {
                for (int i = 0; i < oNm.OMgetFieldCount(OMFieldIds.MNM_TEXT); i++)
                {
                    lock (s_oText)
                    {
                        s_oText.Append(oNm.OMgetDataString(OMFieldIds.MNM_TEXT, i));
                    }
                }
            }
        }

        internal static bool WaitFor(string sText, int iMillis)
        {
            DateTime oEnd = DateTime.Now.AddMilliseconds(iMillis);
            while (DateTime.Now < oEnd)
            {
                lock (s_oText)
                {
                    if (s_oText.ToString().Contains(sText))
                    {
                        return true;
                    }
                }
                Thread.Sleep(20);
            }
            return false;
        }
    }

    /// <summary>
    /// The admin pages and callbacks the verse registers, run in-process (OMNEVerse.OMrunPage, as
    /// gallero's console does) and over the verse's admin connector on this machine.
    /// </summary>
    [Collection("verse")]
    public class PageTests : IDisposable
    {
        private readonly OMNEVerse PRI_oVerse;

        public PageTests()
        {
            TestLicence.Grant();
            // admin connector on a free port of this machine, page checking on: every registered
            // page is created while the verse starts
            PRI_oVerse = new OMNEVerse("127.0.0.1:0", "", "", "127.0.0.1:9", "test", "log_net", null, null,
                                       null, null, null, null, true, true, false, false, true);
        }

        public void Dispose()
        {
            PRI_oVerse.OMshutdown();
        }

        private string run(string sRq)
        {
            StringBuilder oBuf = new StringBuilder();
            PRI_oVerse.OMrunPage(sRq, oBuf);
            return oBuf.ToString();
        }

        [Fact]
        public void Every_registered_page_and_callback_resolves_and_no_page_fails_internally()
        {
            OMPageEnc oPages = PRI_oVerse.OMgetPageEnc(OMNEVerse.PAGES_ENC_NAME);
            Assert.Equal(109, oPages.OMgetPageList().Count);
            foreach (string sPage in oPages.OMgetPageList())
            {
                Assert.IsAssignableFrom<OMPage>(oPages.OMgetObject(sPage));
                if (sPage == "shutdown")
                {
                    continue;
                }
                // without arguments a page answers or refuses; a fault of its own would be 1009
                try
                {
                    run("0 1 " + sPage);
                }
                catch (OMException oE)
                {
                    Assert.True(oE.OMgetLastError() != 1009, sPage + ": " + oE.OMgetErrorText());
                }
            }

            OMEnc oCallbacks = PRI_oVerse.OMgetCallbackEnc(OMNEVerse.CALLBACKS_ENC_NAME);
            Assert.Equal(31, oCallbacks.OMgetPageList().Count);
            foreach (string sCallback in oCallbacks.OMgetPageList())
            {
                Assert.IsAssignableFrom<OMStdCB>(oCallbacks.OMgetObject(sCallback));
            }
        }

        [Fact]
        public void Device_pages_add_list_open_close_and_remove_a_device()
        {
            Assert.Contains("has been added",
                            run("0 1 add_device 10000 1 pt_timer 10001 1 timer 10006 1 print_timer_callback 10012 1 60000"));
            Assert.Contains("pt_timer", run("0 1 list_devices"));

            run("0 1 open_device 10000 1 pt_timer");
            Assert.Equal(OMStatus.DEVICE_OPEN, PRI_oVerse.OMgetDeviceInState("pt_timer", 8, 6, false).OMgetState());

            run("0 1 close_device 10000 1 pt_timer");
            run("0 1 remove_device 10000 1 pt_timer");
            Assert.Null(PRI_oVerse.OMgetDeviceInState("pt_timer", 8, 6, false));
            Assert.DoesNotContain("pt_timer", run("0 1 list_devices"));
        }

        [Fact]
        public void Display_pages_answer_from_the_verses_state()
        {
            string sInfo = run("0 1 display_device_info 10000 1 log_timer");
            Assert.Contains("Device Name : log_timer", sInfo);
            Assert.Contains("State : open", sInfo);

            string sCounts = run("0 1 display_device_counts");
            Assert.Contains("timer : 2", sCounts);
            Assert.Contains("connector : 1", sCounts);
        }

        [Fact]
        public void Unset_env_unsets_the_variable_whatever_the_requests_language()
        {
            OMMisc.OMsetEnv("PT_UNSET_VAR", "x");
            OMNM oRq = new OMNM();
            oRq.OMaddData(OMFieldIds.MNM_ENVIRONMENT_VARIABLE, "PT_UNSET_VAR");
            PRI_oVerse.OMgetPageEnc(OMNEVerse.PAGES_ENC_NAME).OMrunPage("no_device", "unset_env", oRq, new OMMessage(), "german");
            Assert.Null(OMMisc.OMgetEnv("PT_UNSET_VAR"));
        }

        [Fact]
        public void The_help_field_returns_the_pages_help_instead_of_running_it()
        {
            string sHelp = run("0 1 remove_device 20000 0");
            Assert.Contains("MNM_DEVICE_NAME", sHelp);
            Assert.DoesNotContain("has been removed", sHelp);
        }

        [Fact]
        public void An_unknown_page_or_a_bad_argument_fails_with_the_pages_error()
        {
            Assert.Equal(14, Assert.Throws<OMException>(() => run("0 1 no_such_page")).OMgetLastError());
            Assert.Equal(7, Assert.Throws<OMException>(() => run("0 1 remove_device 10000 1 no_such_device")).OMgetLastError());
            Assert.Equal(7, Assert.Throws<OMException>(() => run("0 1 remove_device")).OMgetLastError());
        }

        [Fact]
        public void The_admin_connector_answers_pages_and_their_errors()
        {
            string sAdmin = PRI_oVerse.OMgetAdminName();
            OMDeviceInfo oCnnctr = PRI_oVerse.OMgetDeviceInState(sAdmin, 8, OMDeviceInfo.CONNECTOR_DEVICE, false);
            int iPort = ((OMConnectorMeters)oCnnctr.OMgetDeviceMeters()).OMgetLocalAddress().OMgetPort();

            PRI_oVerse.OMgetCallbackEnc(OMNEVerse.CALLBACKS_ENC_NAME)
                      .OMaddPageRef("text_collecting_cb", typeof(TextCollectingCB).FullName);
            lock (TextCollectingCB.s_oText)
            {
                TextCollectingCB.s_oText.Length = 0;
            }
            PRI_oVerse.OMaddClient("pt_admin", "127.0.0.1:" + iPort, null, null, null, OMNEVerse.CALLBACKS_ENC_NAME,
                                   "text_collecting_cb", null, null, null, null, "system", 1000, null, 1);
            PRI_oVerse.OMopenClient("pt_admin");
            PRI_oVerse.OMenableInput("pt_admin");
            PRI_oVerse.OMenableOutput("pt_admin");

            PRI_oVerse.OMsendMessage("pt_admin", new OMNM("0 1 display_device_counts").OMwriteMsg());
            Assert.True(TextCollectingCB.WaitFor("connector : 1", 5000));

            PRI_oVerse.OMsendMessage("pt_admin", new OMNM("0 1 no_such_page").OMwriteMsg());
            Assert.True(TextCollectingCB.WaitFor("14 (" + OMErrors.OMgetErrorDesc(14) + ")", 5000));

            PRI_oVerse.OMsendMessage("pt_admin", new OMNM("0 1 remove_device 10000 1 no_such_device").OMwriteMsg());
            Assert.True(TextCollectingCB.WaitFor("7 (" + OMErrors.OMgetErrorDesc(7) + ")", 5000));
        }
    }
}
