// Stand-in for the HHD serial monitor component (hhdspmcLib), which can't be had here. Devices
// are the serial ports this machine reports; a Monitoring connected to a Device raises OnWrite
// with each block written to that port, read from the path that the port's name gives on this
// machine (stubs/PortSource.cs). The component is licensed: the stand-in can't check the maker's
// keys, so it refuses every key, and Connect refuses while no licence is in force. Only a test's
// own call sets Licensed, so that tests begin behind the licence.
using System;
using System.IO.Ports;
using StandIns;

namespace hhdspmcLib
{
    public delegate void MonitoringWriteHandler(DateTime time, Array data);

    public interface SerialMonitor
    {
        void InstallLicenseInMemory(byte[] license);

        Device[] Devices { get; }
    }

    public class SerialMonitorClass : SerialMonitor
    {
        internal static bool Licensed;

        public void InstallLicenseInMemory(byte[] license)
        {
            throw new UnauthorizedAccessException("licence refused");
        }

        public Device[] Devices
        {
            get { return Array.ConvertAll(SerialPort.GetPortNames(), p => new Device(p)); }
        }
    }

    public class Device
    {
        public Device(string port)
        {
            Port = port;
        }

        public string Port { get; private set; }
    }

    public class Monitoring
    {
        private PortSource source;

        public event MonitoringWriteHandler OnWrite;

        public void Connect(Device device)
        {
            if (!SerialMonitorClass.Licensed)
            {
                throw new UnauthorizedAccessException("no licence installed");
            }
            Disconnect();
            source = new PortSource(device.Port, data =>
            {
                if (OnWrite != null)
                {
                    OnWrite(DateTime.Now, data);
                }
            });
        }

        public void Disconnect()
        {
            if (source != null)
            {
                source.Stop();
                source = null;
            }
        }
    }
}
