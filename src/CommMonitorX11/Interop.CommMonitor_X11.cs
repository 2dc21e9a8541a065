namespace CommMonitorX11
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The control's event interface: one call for each I/O seen on a watched port.
    /// </summary>
    [ComVisible(true)]
    public interface ICommMonitorXEvents
    {
        void OnMonitor(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, object vtData, int dwSize);

        void OnHex(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, string sData, int dwSize);
    }

    public delegate void ICommMonitorXEvents_OnMonitorEventHandler(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, object vtData, int dwSize);

    public delegate void ICommMonitorXEvents_OnHexEventHandler(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, string sData, int dwSize);

    /// <summary>
    /// The events as .NET sees them; the provider implements their add and remove accessors.
    /// </summary>
    public interface ICommMonitorXEvents_Event
    {
        void add_OnMonitor(ICommMonitorXEvents_OnMonitorEventHandler value);

        void remove_OnMonitor(ICommMonitorXEvents_OnMonitorEventHandler value);

        void add_OnHex(ICommMonitorXEvents_OnHexEventHandler value);

        void remove_OnHex(ICommMonitorXEvents_OnHexEventHandler value);
    }

    /// <summary>
    /// The sink advised on the connection point for one delegate: it hands each call on to it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal sealed class ICommMonitorXEvents_SinkHelper : ICommMonitorXEvents
    {
        public int m_dwCookie;

        public ICommMonitorXEvents_OnMonitorEventHandler m_OnMonitorDelegate;

        public ICommMonitorXEvents_OnHexEventHandler m_OnHexDelegate;

        public void OnMonitor(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, object vtData, int dwSize)
        {
            if (this.m_OnMonitorDelegate != null)
            {
                this.m_OnMonitorDelegate(dwIndex, dTime, sPortName, dwCtrlCode, dwPID, sProcessName, vtData, dwSize);
            }
        }

        public void OnHex(uint dwIndex, DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, string sData, int dwSize)
        {
            if (this.m_OnHexDelegate != null)
            {
                this.m_OnHexDelegate(dwIndex, dTime, sPortName, dwCtrlCode, dwPID, sProcessName, sData, dwSize);
            }
        }
    }

    internal sealed partial class ICommMonitorXEvents_EventProvider
    {
        /// <summary>
        /// Dispose's clean-up: every sink still advised is unadvised and the connection point
        /// released.
        /// </summary>
        public new void Finalize()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    return;
                }
                foreach (ICommMonitorXEvents_SinkHelper helper in this.m_aEventSinkHelpers)
                {
                    this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                }
                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                this.m_ConnectionPoint = null;
                this.m_aEventSinkHelpers = null;
            }
        }
    }
}
