using System;
using com.prideren.omne.om;

namespace com.prideren.omne.pages
{
    /// <summary>
    /// Adds a device of the named kind (timer, queue, client, connector, input_file or
    /// output_file) with callbacks from the callbacks encyclopaedia. The device is added closed.
    /// </summary>
    public class add_device : OMPage
    {
        public add_device()
        {
            OMsetHelp("MNM_DEVICE_NAME 1 data\n" +
                      "MNM_DEVICE_TYPE 1 timer|queue|client|connector|input_file|output_file\n" +
                      "[MNM_DEVICE_SERVICE_ROUTINE_NAME 1 data] (all but output_file)\n" +
                      "[MNM_PHYSICAL_DEVICE_NAME 1 data] [MNM_DEVICE_RELATED_NAME 1 data]\n" +
                      "[MNM_ENC_NAME 1 data] [MNM_FINISH_OPEN_ROUTINE_NAME 1 data]\n" +
                      "[MNM_START_CLOSE_ROUTINE_NAME 1 data]\n" +
                      "[MNM_TM_EXEC_FREQUENCY 1 msecs] (timer) [MNM_DEVICE_RECOVER_FREQUENCY 1 msecs] (client)\n");
        }

        public override void OMrunPage(OMNEVerse oVerse, string sCurDevice, OMNM oReadNM,
                                       OMMessage oWriteMsg, string sLang)
        {
            string sDevice = getParam(oReadNM, OMFieldIds.MNM_DEVICE_NAME);
            string sType = getParam(oReadNM, OMFieldIds.MNM_DEVICE_TYPE);
            string sPhysical = getOptParam(oReadNM, OMFieldIds.MNM_PHYSICAL_DEVICE_NAME);
            string sRelated = getOptParam(oReadNM, OMFieldIds.MNM_DEVICE_RELATED_NAME);
            string sPageEnc = getOptParam(oReadNM, OMFieldIds.MNM_ENC_NAME);
            string sFinishOpen = getOptParam(oReadNM, OMFieldIds.MNM_FINISH_OPEN_ROUTINE_NAME);
            string sStartClose = getOptParam(oReadNM, OMFieldIds.MNM_START_CLOSE_ROUTINE_NAME);
            string sCallback = null;

            if (sPhysical.Length == 0)
            {
                sPhysical = sDevice;
            }
            if (sRelated.Length == 0)
            {
                sRelated = null;
            }
            if (sPageEnc.Length == 0)
            {
                sPageEnc = OMNEVerse.PAGES_ENC_NAME;
            }
            if (sType.CompareTo("output_file") != 0)
            {
                sCallback = getParam(oReadNM, OMFieldIds.MNM_DEVICE_SERVICE_ROUTINE_NAME);
            }

            switch (sType)
            {
                case "timer":
                    oVerse.OMaddTimer(sDevice, sRelated,
                                      getParamLong(oReadNM, OMFieldIds.MNM_TM_EXEC_FREQUENCY),
                                      OMNEVerse.CALLBACKS_ENC_NAME, sCallback,
                                      sFinishOpen, sStartClose, null);
                    break;
                case "queue":
                    oVerse.OMaddQueue(sDevice, sRelated, OMNEVerse.CALLBACKS_ENC_NAME, sCallback,
                                      sFinishOpen, sStartClose, null);
                    break;
                case "client":
                    long lFrequency = OMNEVerse.RECOVER_FREQUENCY;
                    if (oReadNM.OMgetFieldCount(OMFieldIds.MNM_DEVICE_RECOVER_FREQUENCY) > 0)
                    {
                        lFrequency = getParamLong(oReadNM, OMFieldIds.MNM_DEVICE_RECOVER_FREQUENCY);
                    }
                    oVerse.OMaddClient(sDevice, sPhysical, sRelated, sPageEnc,
                                       OMNEVerse.CALLBACKS_ENC_NAME, sCallback,
                                       sFinishOpen, sStartClose, OMNEVerse.SALVAGER_CALLBACK,
                                       lFrequency, null, 1);
                    break;
                case "connector":
                    oVerse.OMaddConnector(sDevice, sPhysical, sRelated,
                                          OMNEVerse.CALLBACKS_ENC_NAME, sPageEnc,
                                          OMNEVerse.CONNECTOR_CALLBACK, sCallback,
                                          sFinishOpen, sStartClose, 1, null);
                    break;
                case "input_file":
                    oVerse.OMaddInputFile(sDevice, sPhysical, sRelated, sPageEnc,
                                          OMNEVerse.CALLBACKS_ENC_NAME, sCallback,
                                          sFinishOpen, sStartClose, null, null);
                    break;
                case "output_file":
                    oVerse.OMaddOutputFile(sDevice, sPhysical, sRelated,
                                           OMNEVerse.CALLBACKS_ENC_NAME, sFinishOpen, sStartClose);
                    break;
                default:
                    throw OMErrors.OMcreate(6, this, "add_device");
            }

            if (sLang.CompareTo("english") == 0)
            {
                appendText(oWriteMsg, new OMNM(), "The " + sType + " " + sDevice +
                           " has been added.\n");
            }
        }
    }
}
