/*
 * Builds one HTML status report for a server reached through an IHost and saves it to a file.
 * Create reads values and alert states from the IXServer handle and writes them into a CHtmlReport
 * held in a field. The report opens with a title, then two-cell property tables, then wider tables
 * for controllers, network interfaces, channels, storage enclosures, RAIDs, disks, boards, codes
 * and temperatures. Each table takes the same order of calls, OpenTable, one AddContent per row,
 * then CloseTable, all between InitializeHtmlDoc at the start and EndHtmlDoc and SaveHtmlFile at
 * the end. Every row that passes alerts gives one AlertState per cell, and GetAlertList builds
 * that list for the two-cell rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenroLin.Host;
using ZenroLin.TorbetorCommon;
using ZenroLin.TorbetorXserver;
using XNetReporting.Utility;

namespace XNetReporting.TorbetorXServer
{
    /// <summary>
    /// Holds the single CHtmlReport that Create fills and saves, so each call to Create on one
    /// instance writes through the same report object.
    /// </summary>
    public class CStatusReport
    {
        
        // Data members
        private CHtmlReport mReport_O;

        private static int S_MaxEncl_i = 5;

        // Methods
        public CStatusReport()
        {
            // The report object is made once here, and Create must start a document with
            // InitializeHtmlDoc before adding content. It does that only after the server handle
            // has been found.
            mReport_O = new CHtmlReport();
        }


        //**************************************  Create Fct **************************************//
        //                                                                                          //
        //******************************************************************************************//
        public void Create(IHost _XServer_O, string _FilePath_s, bool _ConvertToFarhenheit_b)
        {
            // XServer information
            StateVariable lStateVar_O;
            // lStateVarB_O and lStateVarC_O are scratch holders reused throughout: first for the
            // parts of the title, then as the second value in combined rows such as codec plus bit
            // rate.
            StateVariable lStateVarB_O;
            StateVariable lStateVarC_O;

            // Handle on X-Server
            IXServer lXServer_O = _XServer_O.TorbetorXServer_O;

            // Without a server handle the method returns at once, so no HTML is started and no
            // file is written at _FilePath_s.
            if (lXServer_O == null)
            {
                return;
            }

            //---- Initializations HTML report ----//
            mReport_O.InitializeHtmlDoc();


            //---- General State Info ----//
            lStateVarB_O = lXServer_O.GetStateVar(CTorbetorPrdtProperty.S_Type_s);
            lStateVarC_O = lXServer_O.GetStateVar(CTorbetorPrdtProperty.S_SerialNumber_s);
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTINetName_s);
            // The title joins three server values after "Status Report: ", separated by single
            // spaces, in this order: type, serial number, then network name.
            mReport_O.InsertH1Title("Status Report: " + lStateVarB_O.GetValue() + " " + lStateVarC_O.GetValue() + " " + lStateVar_O.GetValue());
            // The "F" format is the full date and time pattern of the current culture, applied to
            // the local time at the moment the report is built.
            mReport_O.InsertParagraph(string.Format("{0:F}", DateTime.Now));
            mReport_O.NewLine();
            
            //---- General ---- //
            mReport_O.OpenTable(new string[] { "General", "" });
            // Type
            lStateVarC_O = lXServer_O.GetStateVar(CTorbetorPrdtProperty.S_Type_s);
            // GetAlertList gives the two-cell row a Property state for the label and the given state
            // for the value. Property means the value cell carries no alert.
            mReport_O.AddContent(new string[] { "Type", lStateVarC_O.GetValue() }, GetAlertList(AlertState.Property));
            // Custom Name
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorPrdtProperty.S_MgPrdtDescrption_s);
            mReport_O.AddContent(new string[] { "Custom Name", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Base Cfg
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_CfgMode);
            mReport_O.AddContent(new string[] { "Base Config", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Serial Number
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorPrdtProperty.S_SerialNumber_s);
            mReport_O.AddContent(new string[] { "Serial Number", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Version
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorPrdtProperty.S_SoftRev_s);
            mReport_O.AddContent(new string[] { "Version", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // State
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorPrdtProperty.S_State_s);
            // From here on, rows that pass GetState() colour the value cell from the server's own
            // alert state. Rows with Property are informational only.
            mReport_O.AddContent(new string[] { "State", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // PSU
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_PSU_s);
            mReport_O.AddContent(new string[] { "PSU", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Genlock
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_Genlock_s);
            mReport_O.AddContent(new string[] { "Genlock", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Ltc
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_AnalogLTC_s);
            mReport_O.AddContent(new string[] { "LTC", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Local Clips
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_LocalClips_s);
            mReport_O.AddContent(new string[] { "Local Clips", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Network Clips
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTINbNetClips_s);
            // Net Clips is passed Property, so unlike Local Clips just above, its server state is
            // never shown as a colour, even though the value comes from the server.
            mReport_O.AddContent(new string[] { "Net Clips", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Rem. Capacity
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_RemCapacity_s);
            mReport_O.AddContent(new string[] { "Rem. Capacity", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Clip Capacity (a.k.a Rec Mode)
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_StrRecMode_s);
            mReport_O.AddContent(new string[] { "Clip capacity", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Loop Recording
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_StrLoopRec_s);
            mReport_O.AddContent(new string[] { "Loop Recording", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Up Time
            lStateVar_O = lXServer_O.GetStateVar(CHostProperty.S_SystemUpTime_s);
            mReport_O.AddContent(new string[] { "Up Time", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Date Time
            lStateVar_O = lXServer_O.GetStateVar(CHostProperty.S_SystemDate_s);
            mReport_O.AddContent(new string[] { "Date Time", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Time Sync Cfg
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_TimeSyncCfg);
            mReport_O.AddContent(new string[] { "Sync PC to TC", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Time Sync Period
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_TimeSyncPeriod);
            mReport_O.AddContent(new string[] { "Period", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Free Disk Space
            lStateVar_O = lXServer_O.GetStateVar(CHostProperty.S_PCFreeDiskSpace);
            mReport_O.AddContent(new string[] { "PC free disk space", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // DB State
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTIDBStatus_s);
            mReport_O.AddContent(new string[] { "DB Status", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Rec Train Expiration
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_FieldCounterStatus_s);
            mReport_O.AddContent(new string[] { "Rec Train Expiration", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Close table
            mReport_O.CloseTable();
           

            //---- Audio / Video ----//
            mReport_O.OpenTable(new string[] { "Audio-Video", "" });
            // AV Channels
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_AVChannels_s);
            // Every row in the Audio-Video table passes Property, so no cell in this table carries
            // an alert colour.
            mReport_O.AddContent(new string[] { "AV Channels", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Video Std
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_VideoStandard_s);
            mReport_O.AddContent(new string[] { "Video Std", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Codec Config
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_CodecConfig_s);
            mReport_O.AddContent(new string[] { "Codec Config", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // On Air Codec
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_OnAirCodec_s);
            mReport_O.AddContent(new string[] { "On Air Codec", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Intra Codec
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IntraCodec_s);
            lStateVarB_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IntraBitRate_s);
            // Each codec row puts two state variables into one value cell, the codec and then its
            // bit rate, joined by one space. lStateVarB_O is reused here for the bit rate.
            mReport_O.AddContent(new string[] { "Intra Codec", lStateVar_O.GetValue() + " " + lStateVarB_O.GetValue() }, GetAlertList(AlertState.Property));
            // Long Gop Codec
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_LongGopCodec_s);
            lStateVarB_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_LongGopBitRate_s);
            mReport_O.AddContent(new string[] { "LongGOP Codec", lStateVar_O.GetValue() + " " + lStateVarB_O.GetValue() }, GetAlertList(AlertState.Property));
            // Lo-Res Codec
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_LowResCodec_s);
            lStateVarB_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_LowResBitRate_s);
            mReport_O.AddContent(new string[] { "Lo-Res Codec", lStateVar_O.GetValue() + " " + lStateVarB_O.GetValue() }, GetAlertList(AlertState.Property));
            // Close table
            mReport_O.CloseTable();


            //---- Network ----//
            mReport_O.OpenTable(new string[] { "Network", "" });
            // SDTI
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTISpeed_s);
            mReport_O.AddContent(new string[] { "SDTI", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // NetName
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTINetName_s);
            mReport_O.AddContent(new string[] { "Net Name", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // NetNumber
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTINetNumber_s);
            mReport_O.AddContent(new string[] { "Net Number", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Def / Curr Type
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTITypeCfg_s);
            lStateVarB_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTIType_s);
            // The row is left out only when both values are exactly "Unknown", which is a
            // case-sensitive match. If either one is known, both are shown, joined by a backslash,
            // for example "Unknown\X".
            if (!lStateVar_O.GetValue().Equals("Unknown") || !lStateVarB_O.GetValue().Equals("Unknown"))
            {
                mReport_O.AddContent(new string[] { "Def\\Current Type", lStateVar_O.GetValue() + "\\" + lStateVarB_O.GetValue() }, GetAlertList(AlertState.Property));
            }
            // Visib / Server
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_XNetVisibility_s);
            lStateVarB_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_XNetServer_s);
            // The same rule as the type row applies: the row is skipped only when both visibility
            // and server read "Unknown".
            if (!lStateVar_O.GetValue().Equals("Unknown") || !lStateVarB_O.GetValue().Equals("Unknown"))
            {
                mReport_O.AddContent(new string[] { "Visib.\\Server", lStateVar_O.GetValue() + "\\" + lStateVarB_O.GetValue() }, GetAlertList(AlertState.Property));
            }
            // Clip Edit
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTIClipEditByNetwork_s);
            mReport_O.AddContent(new string[] { "Clip Edit By Network", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Conx
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTIConnexionStatus_s);
            mReport_O.AddContent(new string[] { "Connection", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Traffic
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_SDTITraffic_s);
            mReport_O.AddContent(new string[] { "Traffic", lStateVar_O.GetValue() }, GetAlertList(lStateVar_O.GetState()));
            // Clip copy mode
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_ClipDefCopyMode);
            // Here the property-name constant itself is used as the row label rather than a
            // literal text, so the label changes if that constant changes.
            mReport_O.AddContent(new string[] { CTorbetorXsrvProperty.S_ClipDefCopyMode, lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // GigE Open Conn.
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GigEOpenConn_s);
            mReport_O.AddContent(new string[] { CTorbetorXsrvProperty.S_GigEOpenConn_s, lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Close table
            mReport_O.CloseTable();


            //---- Controller ----//
            mReport_O.InsertH2Title("Controller\\Protocol");
            // A three-column table: port, controller or protocol name, and connection state. Only
            // the last column takes the controller's alert state.
            mReport_O.OpenTable(new string[] { "Port", "Controller\\Protocol", "Connection State" });

            // CTRLERS
            System.Collections.Hashtable lList_O = lXServer_O.Ctrlers_O;
            // Only keys 0 to 5 are looked up, in that order. Missing keys are skipped without a
            // row, and any controller stored under another key never appears.
            for (int i = 0; i < 6; i++)
            {
                if (lList_O.Contains(i))
                {
                    // The Hashtable entry is cast to CONTROLLER, so a value of any other type
                    // stored under one of these keys throws InvalidCastException.
                    CONTROLLER lCtrl_O = (CONTROLLER)lList_O[i];
                    List<AlertState> lCtrlsState = new List<AlertState>();
                    lCtrlsState.Add(AlertState.Property);
                    lCtrlsState.Add(AlertState.Property);
                    lCtrlsState.Add(lCtrl_O.ControllerAlertState_e);
                    mReport_O.AddContent(new string[] { lCtrl_O.Connection_s, lCtrl_O.pName_c, lCtrl_O.pState_c }, lCtrlsState);
                }
            }

           
            mReport_O.CloseTable();

            //---- Network ----//
            bool lIsMtpc2Plugged = false;
            // EthCfg may be null or have fewer than four entries. In either case the flag stays
            // false and the five-column layout is used.
            List<ETHCFG_ENTRY> lLIst_O = lXServer_O.EthCfg;
            // The second LAN PC column appears only when at least four interfaces are configured
            // and the fourth one (index 3) is PcLan2. Otherwise the table has five columns
            // instead of six.
            if (lLIst_O != null && lLIst_O.Count >= 4)
            {
                if (lLIst_O[3].IfIdentifier_e == IfIdentifier.PcLan2)
                {
                    lIsMtpc2Plugged = true;

                }
            }
            
            mReport_O.InsertH2Title("Network Connectin Settings");

            // Every row below has its own if/else pair that matches this column count. A new row
            // must follow the same pattern, or its cells will not line up under the headers.
            if(lIsMtpc2Plugged)
            mReport_O.OpenTable(new string[] { "", "LAN PC1", "LAN PC2", "Gbe Port1", "Gbe Port2", "XNet" });
            else
                mReport_O.OpenTable(new string[] { "", "LAN PC1", "Gbe Port1", "Gbe Port2", "XNet" });

            // Status
            var lFirstVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_OperStatusMtpc1_s);
            // The LAN PC2 status is read even when that interface is absent, but its value and
            // state are only used in the six-column layout.
            var lSecondVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_OperStatusMtpc2_s);
            var lThirdVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_OperStatusGbe1_s);
            var lFourthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_OperStatusGbe2_s);
            var lFifthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_OperStatusXnet_s);
            // The alert list is built in column order: Property for the label, then LAN PC1, the
            // optional LAN PC2, Gbe1 and Gbe2. The final XNet cell gets Property, not its own state.
            List<AlertState> lAlertList1 = new List<AlertState>();
            lAlertList1.Add(AlertState.Property);
            lAlertList1.Add(lFirstVar_O.GetState());

            if(lIsMtpc2Plugged)
            lAlertList1.Add(lSecondVar_O.GetState());
            lAlertList1.Add(lThirdVar_O.GetState());
            lAlertList1.Add(lFourthVar_O.GetState());
            lAlertList1.Add(AlertState.Property);


            // Cells go in the same order as the alert list built above. For example, without LAN
            // PC2 the five cells are label, LAN PC1, Gbe1, Gbe2 and XNet, matching the five
            // alerts.
            if(lIsMtpc2Plugged)
            mReport_O.AddContent(new string[] { "Status", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() }, lAlertList1);
            else
                mReport_O.AddContent(new string[] { "Status", lFirstVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() }, lAlertList1);
            // IP Address
            lFirstVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IPAddressMtpc1_s);
            // The IP address row reuses the five variables and builds its alert list in the same
            // column order as the status row.
            lSecondVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IPAddressMtpc2_s);
            lThirdVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbPort1_s);
            lFourthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbPort2_s);
            lFifthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IPAddressMtpcXNet_s);
            List<AlertState> lAlertList2 = new List<AlertState>();
            lAlertList2.Add(AlertState.Property);
            lAlertList2.Add(lFirstVar_O.GetState());
            if (lIsMtpc2Plugged)
            lAlertList2.Add(lSecondVar_O.GetState());
            lAlertList2.Add(lThirdVar_O.GetState());
            lAlertList2.Add(lFourthVar_O.GetState());
            lAlertList2.Add(AlertState.Property);


            if (lIsMtpc2Plugged)
                mReport_O.AddContent(new string[] { "IP Address", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() }, lAlertList2);
            else
                mReport_O.AddContent(new string[] { "IP Address", lFirstVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() }, lAlertList2);

            // Subnet mask
            lFirstVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IPMaskMtpc1_s);
            lSecondVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IPMaskMtpc2_s);
            lThirdVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbIpMask1_s);
            lFourthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbIpMask2_s);
            lFifthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IPMaskMtpcXNet_s);

            // The subnet mask, gateway and MAC rows pass no alert list and use the AddContent
            // overload that takes only the cell texts.
            if (lIsMtpc2Plugged)
                mReport_O.AddContent(new string[] { "Subnet Mask", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() });
            else
                mReport_O.AddContent(new string[] { "Subnet Mask", lFirstVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() });

            // Def Gateway
            lFirstVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_DefaultGatewayMtpc1_s);
            lSecondVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_DefaultGatewayMtpc2_s);
            lThirdVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbDefaultGateway1_s);
            lFourthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbDefaultGateway2_s);
            lFifthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_DefaultGatewayMtpcXNet_s);
           
            if (lIsMtpc2Plugged)
                mReport_O.AddContent(new string[] { "Def. Gateway", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() });
            else
                mReport_O.AddContent(new string[] { "Def. Gateway", lFirstVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() });

            // Mac Address
            lFirstVar_O = lXServer_O.GetStateVar(CHostProperty.S_PhysAddress_s);
            // The LAN PC1 MAC comes from the host property S_PhysAddress_s, while the other four
            // columns come from server properties.
            lSecondVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_PhysAddressMtpc2_s);
            lThirdVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_PhysAddressGigE1_s);
            lFourthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_PhysAddressGigE2_s);
            lFifthVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_XNetPhys_s);

            if (lIsMtpc2Plugged)
                mReport_O.AddContent(new string[] { "MAC address", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() });
            else
                mReport_O.AddContent(new string[] { "MAC address", lFirstVar_O.GetValue(), lThirdVar_O.GetValue(), lFourthVar_O.GetValue(), lFifthVar_O.GetValue() });

            // Physical Interface
            lFirstVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbPhysIf1_s);
            lSecondVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_GgbPhysIf2_s);

            // Only the two Gbe columns are read from the server. Both LAN PC columns show "Not
            // Applicable", and the XNet column shows a fixed text.
            if (lIsMtpc2Plugged)
                mReport_O.AddContent(new string[] { "Phys. Interface", "Not Applicable", "Not Applicable", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), "10Gbe on TGE" });
            else
                mReport_O.AddContent(new string[] { "Phys. Interface", "Not Applicable", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), "10Gbe on TGE" });
            // Mode
            lFirstVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IpModeMtpc1_s);
            // The LAN PC2 mode is read in both layouts but placed in a cell only when that
            // interface is present.
            lSecondVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_IpModeMtpc2_s);

            // Both Gbe ports are always shown as "Auto", and XNet as "-". Only the LAN PC
            // modes are read from the server.
            if (lIsMtpc2Plugged)
                mReport_O.AddContent(new string[] { "Mode", lFirstVar_O.GetValue(), lSecondVar_O.GetValue(), "Auto", "Auto", "-" });
            else
                mReport_O.AddContent(new string[] { "Mode", lFirstVar_O.GetValue(), "Auto", "Auto", "-" });
            
            // Close table
            mReport_O.CloseTable();


            //---- Channels Config ---- //
            mReport_O.InsertH2Title("Channels");
            // Ten headers; each channel row below must fill exactly ten cells in this order.
            mReport_O.OpenTable(new string[] { "Name", "Status", "Config", "Rem.Capacity", "LTC", "User TC","1st Ctrl", "2nd Ctrl","Parallel Ctrl", "OSD"});
            // Entries

            ArrayList lList1_O = lXServer_O.Channels_O;
            // The array size must equal the number of headers and the number of assignments in the
            // loop. With ten of each, lColumnIndex_i ends at 10 for every channel.
            int lNbColumns_i = 10;
            for (int i = 0; i < lList1_O.Count; i++)
            {
                    // Each element of Channels_O is cast to CHANNEL. Channels appear in list
                    // order, and an empty list gives a table with headers only.
                    CHANNEL lChann_O = (CHANNEL)lList1_O[i];
                    int lColumnIndex_i = 0;
                    string[] lEntry = new string[lNbColumns_i];
                    List<AlertState> lChannelsAlert = new List<AlertState>();
                    lEntry[lColumnIndex_i++] = lChann_O.Descr_s;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.State_s;
                    // Only the Status column takes the channel's own alert state. The other nine
                    // cells pass Property.
                    lChannelsAlert.Add(lChann_O.AlertState_e);
                    lEntry[lColumnIndex_i++] = lChann_O.Cfg_s;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.RemCapacity_s;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.LtcTimeCode_s; ;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.UserTimeCode_s;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.PrimaryCtrl_s; ;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.SecondaryCtrl_s;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.CtrlMode_s; ;
                    lChannelsAlert.Add(AlertState.Property);
                    lEntry[lColumnIndex_i++] = lChann_O.OsdCtrl_s;
                    lChannelsAlert.Add(AlertState.Property);
                    mReport_O.AddContent(lEntry, lChannelsAlert);
            }

            // Close table
            mReport_O.CloseTable();


            //---- Storage ----//
            STORAGE_INFO lStorageInfo_X = lXServer_O.StorageInfo_X;
            // The enclosure, RAID and disk collections are taken once from StorageInfo_X and used
            // by the three storage tables that follow.
            ArrayList lEnclosures_O = lStorageInfo_X.Enclosures_O;
            System.Collections.Hashtable lRaids_O = lStorageInfo_X.Raids_O;
            System.Collections.Hashtable lDisks_O = lStorageInfo_X.Disks_O;

            // General
            mReport_O.OpenTable(new string[] { "Storage General", "" });
            // Rem Capacity
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_RemCapacity_s);
            // In the Storage General table the remaining capacity passes Property, while the
            // General table above colours the same value from its server state.
            mReport_O.AddContent(new string[] { "Remaining Capacity", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Nom Capacity
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_NomCapacity_s);
            mReport_O.AddContent(new string[] { "Nominal Capacity", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Type
            mReport_O.AddContent(new string[] { "Storage Type", lStorageInfo_X.StrType_e.ToString() }, GetAlertList(AlertState.Property));
            // HW Raid Type
            lStateVar_O = lXServer_O.GetStateVar(CTorbetorXsrvProperty.S_RaidType_s);
            mReport_O.AddContent(new string[] { "Raid Type", lStateVar_O.GetValue() }, GetAlertList(AlertState.Property));
            // Close table
            mReport_O.CloseTable();


            //---- Storage Arrays ----//
            mReport_O.InsertH2Title("Storage Arrays");
            // Four columns: the unit label followed by PSU, fans and thermal. The first alert is
            // Property, for the label.
            mReport_O.OpenTable(new string[] { " ", "PSU", "Fans", "Thermal" });

            for (int i = 0; i < lEnclosures_O.Count; i++)
            {
                int lColumnIndex_i = 0;
                // Each enclosure row holds four cells: the unit label, PSU, fans and thermal. Each
                // cell is paired with one alert added in the same step.
                string[] lEntry = new string[4];
                List<AlertState> lEnclosuresAlert = new List<AlertState>();
                lEnclosuresAlert.Add(AlertState.Property);
                ENCLOSURE lEncl_O = (ENCLOSURE)lEnclosures_O[i];

                // The unit label stays empty for any enclosure type other than Internal,
                // InternalBay or External.
                string lUnit_s = String.Empty;
                // Only external enclosures with an index above 1 are shifted down by one. For
                // example, external index 3 becomes "EXT2", while external index 1 and every
                // internal index are kept as they are.
                uint lEnclIndex_u32 = lEncl_O.Type_e == XsrvStrEnclType.External && lEncl_O.Index_U32 > 1 ? lEncl_O.Index_U32 - 1 : lEncl_O.Index_U32;

                switch (lEncl_O.Type_e)
                {
                    case XsrvStrEnclType.Internal:
                    case XsrvStrEnclType.InternalBay:
                        lUnit_s = "INT" + lEnclIndex_u32;
                        break;
                    case XsrvStrEnclType.External:
                        lUnit_s = "EXT" + lEnclIndex_u32;
                        break;
                    default:
                        break;
                }
                lEntry[lColumnIndex_i++] = lUnit_s;

                // PSU
                AlertState lPsu_e = AlertState.Unknown;
                string lTxt_s = string.Empty;

                // The Unknown case and any unlisted value leave the PSU text empty.
                switch (lEncl_O.RedundantPsu_e)
                {
                    case PsuRedundancy.NoRedundancy:
                        lTxt_s = "/";
                        break;
                    case PsuRedundancy.Ok:
                        lTxt_s = "OK";
                        break;
                    case PsuRedundancy.Psu1Fault:
                        lTxt_s = "!PSU1";
                        lPsu_e = AlertState.NotOK;
                        break;
                    case PsuRedundancy.Psu2Fault:
                        lTxt_s = "!PSU2";
                        lPsu_e = AlertState.NotOK;
                        break;
                    case PsuRedundancy.Unknown:
                    default:
                        break;
                }
                // Text and alert are added together, so the alert list stays aligned with the cell
                // index.
                lEntry[lColumnIndex_i++] = lTxt_s;
                lEnclosuresAlert.Add(lPsu_e);


                // Fans
                AlertState lFans_O = AlertState.Unknown;;
                // The fan alert comes from the enum, but the cell text is the enclosure's own
                // FansState_s. An OK state keeps Unknown, so no colour is set.
                switch (lEncl_O.FansState_e)
                {
                    case XsrvFansState.FansFault:
                        lFans_O = AlertState.NotOK;
                        break;
                    case XsrvFansState.FansOk:
                        break;
                    case XsrvFansState.Unknown:
                    default:
                        break;
                }
                // This cell shows the enclosure's own fan text, whatever value FansState_e holds.
                lEntry[lColumnIndex_i++] = lEncl_O.FansState_s;
                lEnclosuresAlert.Add(lFans_O);

                // Thermal
                AlertState lThermal_O = AlertState.Unknown;;
                string lLThermalTxt_s = string.Empty;

                // Rising temperature is a warning and overheating is an error. The OK and unknown
                // states stay Unknown, and unknown shows as empty text.
                switch (lEncl_O.Thermal_e)
                {
                    case Thermal.Rising:
                        lLThermalTxt_s = "Rising";
                        lThermal_O = AlertState.Warning;
                        break;
                    case Thermal.Overheating:
                        lLThermalTxt_s = "Overheating";
                        lThermal_O = AlertState.NotOK;
                        break;
                    case Thermal.TemperatureOk:
                        lLThermalTxt_s = "OK";
                        break;
                    case Thermal.Unknown:
                    default:
                        break;
                }
                // An unknown or unlisted thermal state gives an empty cell with the Unknown alert.
                lEntry[lColumnIndex_i++] = lLThermalTxt_s;
                lEnclosuresAlert.Add(lThermal_O);

                // Each enclosure adds one row; with no enclosures the table has only its headers.
                mReport_O.AddContent(lEntry, lEnclosuresAlert);
            }

            // Close table
            mReport_O.CloseTable();

            //---- Raid Information ----//
            mReport_O.InsertH2Title("RAID Information");
            // Six columns: the RAID name, rebuild state, then the read and write retry and failure
            // counters.
            mReport_O.OpenTable(new string[] { "Raid ID", "Rebuild", "Read Retry", "Read Failed", "Write Retry", "Write Failed" });

            // RAIDs are listed in key order; an absent RAID leaves a gap in the keys.
            foreach (RAID lRaid_O in new SortedList(lRaids_O).Values)
            {

                int lColumnIndex_i = 0;
                string[] lEntry = new string[6];

                lEntry[lColumnIndex_i++] = lRaid_O.pName_c;

                // "/" is shown unless the RAID's status is RebuildInProgress.
                string lType_s = "/";

                if (lRaid_O.Status_e == RaidStatus.RebuildInProgress)
                {
                    // The progress is shown with a percent sign, for example a RebuildProgress_U32
                    // of 42 gives "Rebuild 42%".
                    lType_s = "Rebuild " + lRaid_O.RebuildProgress_U32.ToString() + "%";
                }

                lEntry[lColumnIndex_i++] = lType_s;
                // The four counters are printed as plain unsigned numbers in the order read retry,
                // read failed, write retry, write failed, matching the headers.
                lEntry[lColumnIndex_i++] = lRaid_O.ReadRetry_U32.ToString();
                lEntry[lColumnIndex_i++] = lRaid_O.ReadFailed_U32.ToString();
                lEntry[lColumnIndex_i++] = lRaid_O.WriteRetry_U32.ToString();
                lEntry[lColumnIndex_i++] = lRaid_O.WriteFailed_U32.ToString();


                // Only the failure counters can raise an alert: any value above zero is NotOK.
                // Retry counts are informational only.
                List<AlertState> lRaidsParams = new List<AlertState>();
                lRaidsParams.Add(AlertState.Property); 
                lRaidsParams.Add(AlertState.Property);
                lRaidsParams.Add(AlertState.Property);
                // A zero failure count maps to Unknown rather than Property. For example,
                // ReadFailed_U32 = 3 gives NotOK on the Read Failed cell and 0 gives Unknown.
                lRaidsParams.Add(lRaid_O.ReadFailed_U32 > 0 ? AlertState.NotOK : AlertState.Unknown);
                lRaidsParams.Add(AlertState.Property);
                lRaidsParams.Add(lRaid_O.WriteFailed_U32 > 0 ? AlertState.NotOK : AlertState.Unknown); 
                mReport_O.AddContent(lEntry, lRaidsParams);


            }

            // Close table
            mReport_O.CloseTable();


            //---- SAN Information ----//
            mReport_O.InsertH2Title("Disk Information");
            // The temperature header follows the same flag that converts the values below, so the
            // unit label and the numbers stay consistent.
            mReport_O.OpenTable(new string[] { "ID", "State", "Cap(GB)", _ConvertToFarhenheit_b ? "Temp(F°)" : "Temp(C°)", "Sector size(byte)", "Model", "Rev. Level", "SN" });
            // Disks are looked up by int keys 0, 1, 2 and so on, up to the table's count, so the
            // rows come out in key order.
            for (int i = 0; i < lDisks_O.Count; i++)
            {
                // The walk stops at the first missing key. For example, with keys 0, 1 and 3 and a
                // count of 3, disks 0 and 1 are listed and the loop ends at key 2.
                if (!lDisks_O.Contains(i))
                {
                    break;
                }

                DISK lDisk_O = (DISK)lDisks_O[i];

                int lColumnIndex_i = 0;
                string[] lEntry = new string[8];

                lEntry[lColumnIndex_i++] = lDisk_O.pName_c;
                lEntry[lColumnIndex_i++] = lDisk_O.Status_e.ToString();
                // A capacity of zero or below gives an empty cell.
                lEntry[lColumnIndex_i++] = lDisk_O.Capacity_i > 0 ?  lDisk_O.Capacity_i.ToString() : "" ;

                {
                    string lCapacity_s = "";
                    // A temperature of zero or below gives an empty cell, with or without
                    // conversion.
                    if (lDisk_O.Temperature_i > 0)
                    {
                        int lTemperature_i = lDisk_O.Temperature_i;
                        // The conversion uses integer arithmetic, so fractions are dropped. For
                        // example, 25 °C gives 225/5 + 32 = 77 and 37 °C gives 333/5 = 66, plus 32
                        // = 98.
                        if (_ConvertToFarhenheit_b)
                        {
                            //Converting into Farhenheit degree 
                            lTemperature_i = (32 + ((9 * lTemperature_i) / 5));
                        }
                        lCapacity_s = lTemperature_i.ToString();
                    }
                    else
                    {
                        lCapacity_s = "";
                    }
                    lEntry[lColumnIndex_i++] = lCapacity_s;
                }

                // A sector size of 4096 shows as "4K", any other positive size as its number (for
                // example "512"), and zero or below as "/".
                lEntry[lColumnIndex_i++] =  lDisk_O.SectorSize_i > 0 ?    lDisk_O.SectorSize_i == 4096 ? "4K" : lDisk_O.SectorSize_i.ToString() : "/" ;
                lEntry[lColumnIndex_i++] = lDisk_O.pModel_c;
                lEntry[lColumnIndex_i++] = lDisk_O.pRevLevel_c;
                lEntry[lColumnIndex_i++] = lDisk_O.pSN_c;

                List<AlertState> lDiskState = new List<AlertState>();
                lDiskState.Add(AlertState.Property);
                // Only State and Temp take the disk's own alert states. The other six cells pass
                // Property.
                lDiskState.Add(lDisk_O.DskAlertState_e);
                lDiskState.Add(AlertState.Property);
                lDiskState.Add(lDisk_O.DskTempAlertState_e);
                lDiskState.Add(AlertState.Property);
                lDiskState.Add(AlertState.Property);
                lDiskState.Add(AlertState.Property);
                lDiskState.Add(AlertState.Property);
                mReport_O.AddContent(lEntry, lDiskState);

            }

            // Close table
            mReport_O.CloseTable();

            //---- HARDWARE ----//
            mReport_O.InsertH2Title("Hardware");
            mReport_O.OpenTable(new string[] { "Name", "Version" });
            // Each board adds a two-cell row of name and version with no alert list.
            Hashtable lBoards_O = lXServer_O.Boards_O;
            // Boards are also listed in key order; an empty slot leaves a gap in the keys.
            foreach (BOARD lBoard_O in new SortedList(lBoards_O).Values)
            {
                mReport_O.AddContent(new string[] { lBoard_O.pName_c, lBoard_O.pVersion_c });
            }
            mReport_O.CloseTable();


            //---- HARDWARE ----//
            mReport_O.OpenTable(new string[] { "Name", "Value" });
            // The row labels are the host property names. The RAM value is formatted by
            // S_RamCapacityToString from the OS RAM capacity.
            mReport_O.AddContent(new string[] { CHostProperty.S_SystemPhysicalMemory_s, CTorbetorXsrvProperty.S_RamCapacityToString(lXServer_O.SrvSystemInfo_X.OsRamCapacity_U32) });
            mReport_O.AddContent(new string[] { CHostProperty.S_SystemHardEdition, lXServer_O.SrvSystemInfo_X.HardwareEdition_s });
            mReport_O.CloseTable();


            //---- CODES ----//
            mReport_O.InsertH2Title("Codes");

            mReport_O.OpenTable(new string[] { "Number", "Description" });

            // Codes are listed in the enumeration order of Codes_O, each as its number and name,
            // with no alerts.
            foreach (CODE lCode_O in lXServer_O.Codes_O)
            {
                mReport_O.AddContent(new string[] { lCode_O.Number_i.ToString(), lCode_O.pName_c });
            }

            mReport_O.CloseTable();


            //---- TEMPERATURE ----//
            mReport_O.InsertH2Title("Temperature");
            mReport_O.OpenTable(new string[] { "Name", "Value °C" });
            // These values are printed as they are, with no conversion, whatever
            // _ConvertToFarhenheit_b says, which matches the fixed "°C" header.
            mReport_O.AddContent(new string[] { CHostProperty.S_HardBoardTemp, lXServer_O.SrvHardTemperature.Board.ToString() });
            mReport_O.AddContent(new string[] { CHostProperty.S_HardCPUTemp, lXServer_O.SrvHardTemperature.CPU.ToString() });
            mReport_O.AddContent(new string[] { CHostProperty.S_HardMemoryTemp, lXServer_O.SrvHardTemperature.Memory.ToString() });
            mReport_O.AddContent(new string[] { CHostProperty.S_HardStorageTemp, lXServer_O.SrvHardTemperature.Storage.ToString() });

            // Video codec rows are numbered from 1, so the first one is labelled S_HardVCodecTemp
            // followed by "1". One row is added per entry in VCodec.
            int lVcodecHardware_i = 1;
            for (int i = 0; i < lXServer_O.SrvHardTemperature.VCodec.Count; i++)
            {
                mReport_O.AddContent(new string[] { (CHostProperty.S_HardVCodecTemp + lVcodecHardware_i), lXServer_O.SrvHardTemperature.VCodec[i].ToString() });
                lVcodecHardware_i++;
            }
            mReport_O.CloseTable();


            // End of report
            mReport_O.EndHtmlDoc();
            // EndHtmlDoc must run before the save so the file holds a complete document. The HTML
            // is written to _FilePath_s.
            mReport_O.SaveHtmlFile(_FilePath_s);
        }

        /// <summary>
        /// Builds the alert list for a two-column row: Property for the label cell, then the given
        /// state for the value cell.
        /// </summary>
        private List<AlertState> GetAlertList(AlertState _State_e) 
        {
            // A new list is made on every call, so no two rows share the same alert list.
            List<AlertState> lStatesList_o = new List<AlertState>();
            lStatesList_o.Add(AlertState.Property);
            lStatesList_o.Add(_State_e);
            return lStatesList_o;
        }
    }
}
