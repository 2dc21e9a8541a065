/*
 * Turns each ICommMonitorXEvents callback into a raise call on the owning AxCCommMonitorX, packing
 * the arguments into an event object and passing that parent as sender.
 */
namespace AxCommMonitorX11
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM reaches this object
    /// only through the event interface it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxCCommMonitorXEventMulticaster : CommMonitorX11.ICommMonitorXEvents {
        
        private AxCCommMonitorX parent;
        
        public AxCCommMonitorXEventMulticaster(AxCCommMonitorX parent) {
            this.parent = parent;
        }
        
        public virtual void OnMonitor(uint dwIndex, System.DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, object vtData, int dwSize) {
            ICommMonitorXEvents_OnMonitorEvent e = new ICommMonitorXEvents_OnMonitorEvent(dwIndex, dTime, sPortName, dwCtrlCode, dwPID, sProcessName, vtData, dwSize);
            parent.RaiseOnOnMonitor(parent, e);
        }
        
        /// <summary>
        /// Same path as OnMonitor, except the payload arrives as a string rather than an object.
        /// </summary>
        public virtual void OnHex(uint dwIndex, System.DateTime dTime, string sPortName, uint dwCtrlCode, uint dwPID, string sProcessName, string sData, int dwSize) {
            ICommMonitorXEvents_OnHexEvent e = new ICommMonitorXEvents_OnHexEvent(dwIndex, dTime, sPortName, dwCtrlCode, dwPID, sProcessName, sData, dwSize);
            parent.RaiseOnOnHex(parent, e);
        }
    }
}
