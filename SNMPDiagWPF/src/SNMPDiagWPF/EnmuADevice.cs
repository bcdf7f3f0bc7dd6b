using System.Collections.ObjectModel;

namespace SNMPDiagWPF
{
    /// <summary>
    /// Common PTP data of an ENMU-A and its PTP tables. Values are kept as the replies came (Validater keeps the last one when a request fails).
    /// </summary>
    public class EnmuADevice
    {
        public object enablePTP { get; set; }
        public object secondKSZ8463 { get; set; }
        public object millisecond { get; set; }
        public object internalSecond { get; set; }
        public object millisecondPPS { get; set; }
        public object numOfInterfaces { get; set; }
        public object ptpSynh { get; set; }
        public object ptpSyntonize { get; set; }
        public object ptpSynhronize { get; set; }
        public object ptpHeader { get; set; }
        public object ptpAnnounce { get; set; }
        public object ptpSync { get; set; }
        public object ptpDelay { get; set; }
        public object indexEmptyForeignMasterDS { get; set; }
        public object indexMasterDS { get; set; }
        public object indexEmptyNonQualifiedDS { get; set; }
        public object indexNonQualifiedDS { get; set; }
        public object ptpNumClockMaster { get; set; }
        public object ptpNnumEmptyClockMaster { get; set; }
        public object ptpNumClockNotQual { get; set; }
        public object ptpNumEmptyClockNotQual { get; set; }
        public object ptpErrorPTPspisok { get; set; }
        public object ptpCountInitNewMaster { get; set; }
        public object ptpCountPTPinit { get; set; }
        public object ptpStatisticSignDelta { get; set; }
        public object ptpStatisticDeltaNsec { get; set; }
        public object msReadTimePTP { get; set; }
        public object ptpWaitDelayResp { get; set; }
        public object ptpWaitDelayRespOnPort { get; set; }
        public object ptpWaitCorrectMS { get; set; }
        public object signAdjClock { get; set; }
        public object nsAdjClock { get; set; }
        public object ptpStartSyntonize { get; set; }
        public object ptpDelayMeshPath { get; set; }
        public object ptpDelayMeshPathEth0 { get; set; }
        public object ptpDelayMeshPathEth1 { get; set; }
        public object ptpStartSendInterval { get; set; }
        public object ptpStartRxInterval { get; set; }
        public object ptpTriggerTime { get; set; }
        public object signPTPsnsRATEbuffered { get; set; }
        public object ptpPTPsnsRATEbuffered { get; set; }
        public object ptpPTPclkCTLbuffered { get; set; }
        public object ptpSendXDelayReqMsEth0 { get; set; }
        public object ptpSendxDelayReqMsEth1 { get; set; }
        public object ptpDelayRespCount { get; set; }
        public ObservableCollection<PtpStasticTable> ptpStasticTable { get; set; } = new ObservableCollection<PtpStasticTable>();
        public ObservableCollection<PtpProfileTable> ptpProfileTable { get; set; } = new ObservableCollection<PtpProfileTable>();
        public ObservableCollection<PtpMastersTable> ptpMastersTable { get; set; } = new ObservableCollection<PtpMastersTable>();
        public ObservableCollection<PtpNonQualifiedTable> ptpNonQualifiedTable { get; set; } = new ObservableCollection<PtpNonQualifiedTable>();
        public ObservableCollection<PtpPdelReqTable> ptpPdelReqTable { get; set; } = new ObservableCollection<PtpPdelReqTable>();
    }
}
