// Stand-in for the serial-port monitor ActiveX control's host wrapper (AxCommMonitorX11.AxCCommMonitorX),
// which can't be had here. StartMonitor watches each port named in "A;B": what is written to a
// port is read from the path that its name gives on this machine (stubs/PortSource.cs), and each
// block is raised, as the control raises a write (I/O code 4), through AxCommMonitorX11's
// AxCCommMonitorXEventMulticaster as OnMonitor (the bytes) and OnHex (the same as hex text).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using StandIns;

namespace AxCommMonitorX11
{
    public class AxCCommMonitorX : Control, ISupportInitialize
    {
        private readonly AxCCommMonitorXEventMulticaster eventMulticaster;
        private readonly List<PortSource> sources = new List<PortSource>();
        private uint index;

        public event ICommMonitorXEvents_OnMonitorEventHandler OnMonitor;
        public event ICommMonitorXEvents_OnHexEventHandler OnHex;

        public AxCCommMonitorX()
        {
            eventMulticaster = new AxCCommMonitorXEventMulticaster(this);
        }

        /// <summary>0, or the code of the last failed start (-252: a port that can't be opened).</summary>
        public int LastError { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool StartMonitor(string options, string ports, bool hex)
        {
            StopMonitor();
            LastError = 0;
            foreach (string port in (ports ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                try
                {
                    string name = port;
                    sources.Add(new PortSource(name, data => Written(name, data)));
                }
                catch (Exception)
                {
                    StopMonitor();
                    break;
                }
            }
            if (sources.Count == 0)
            {
                LastError = -252;
                return false;
            }
            return true;
        }

        private void Written(string port, byte[] data)
        {
            uint i = index++;
            eventMulticaster.OnMonitor(i, DateTime.Now, port, 4, 0, "", data, data.Length);
            eventMulticaster.OnHex(i, DateTime.Now, port, 4, 0, "", BitConverter.ToString(data), data.Length);
        }

        public void StopMonitor()
        {
            foreach (PortSource source in sources)
            {
                source.Stop();
            }
            sources.Clear();
        }

        internal void RaiseOnOnMonitor(object sender, ICommMonitorXEvents_OnMonitorEvent e)
        {
            if (OnMonitor != null)
            {
                OnMonitor(sender, e);
            }
        }

        internal void RaiseOnOnHex(object sender, ICommMonitorXEvents_OnHexEvent e)
        {
            if (OnHex != null)
            {
                OnHex(sender, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopMonitor();
            }
            base.Dispose(disposing);
        }
    }
}
