namespace AxCommMonitorX11
{
    using System;

    /// <summary>
    /// The host's view of one OnMonitor call: the port, the I/O code (3 read, 4 write), the
    /// process that did it and the bytes (vtData, a byte[] of dwSize bytes).
    /// </summary>
    public class ICommMonitorXEvents_OnMonitorEvent {
        public uint dwIndex;
        public DateTime dTime;
        public string sPortName;
        public uint dwCtrlCode;
        public uint dwPID;
        public string sProcessName;
        public object vtData;
        public int dwSize;

        public ICommMonitorXEvents_OnMonitorEvent(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, object vtData, int dwSize) {
            this.dwIndex = dwIndex;
            this.dTime = dTime;
            this.sPortName = sPortName;
            this.dwCtrlCode = dwCtrlCode;
            this.dwPID = dwPID;
            this.sProcessName = sProcessName;
            this.vtData = vtData;
            this.dwSize = dwSize;
        }
    }

    /// <summary>
    /// The same call with the bytes as hex text (sData).
    /// </summary>
    public class ICommMonitorXEvents_OnHexEvent {
        public uint dwIndex;
        public DateTime dTime;
        public string sPortName;
        public uint dwCtrlCode;
        public uint dwPID;
        public string sProcessName;
        public string sData;
        public int dwSize;

        public ICommMonitorXEvents_OnHexEvent(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, string sData, int dwSize) {
            this.dwIndex = dwIndex;
            this.dTime = dTime;
            this.sPortName = sPortName;
            this.dwCtrlCode = dwCtrlCode;
            this.dwPID = dwPID;
            this.sProcessName = sProcessName;
            this.sData = sData;
            this.dwSize = dwSize;
        }
    }

    public delegate void ICommMonitorXEvents_OnMonitorEventHandler(object sender, ICommMonitorXEvents_OnMonitorEvent e);

    public delegate void ICommMonitorXEvents_OnHexEventHandler(object sender, ICommMonitorXEvents_OnHexEvent e);
}
