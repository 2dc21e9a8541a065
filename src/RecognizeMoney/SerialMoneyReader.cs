using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using hhdspmcLib;
using CommonHelper;

using M_Model;

namespace RecognizeMoney
{
    public class SerialMoneyReader
    {
        private Device device;
        private SerialMonitor serialMonitor;
        private Monitoring monitoring;

        private event OnWriteSerialPortHandle onWriteSerialPortEvent;

        /// <summary>
        /// Connects a Monitoring to the device and decodes each block written to it.
        /// </summary>
        public SerialMoneyReader(SerialMonitor serialMonitor, Device device)
        {
            this.serialMonitor = serialMonitor;
            this.device = device;
            this.monitoring = new Monitoring();
            this.monitoring.OnWrite += ProcessWriteData;
            this.monitoring.Connect(device);
        }

        public event OnWriteSerialPortHandle OnWriteSerialPortEvent
        {
            add
            {
                OnWriteSerialPortHandle handle2;
                OnWriteSerialPortHandle onWriteSerialPortEvent = this.onWriteSerialPortEvent;
                // Lock-free add: build a combined delegate from the value just read, and swap it
                // in only if the field still holds that value; otherwise retry with the newer
                // value, so concurrent subscribers are not lost.
                do
                {
                    handle2 = onWriteSerialPortEvent;
                    OnWriteSerialPortHandle handle3 = (OnWriteSerialPortHandle)Delegate.Combine(handle2, value);
                    onWriteSerialPortEvent = Interlocked.CompareExchange<OnWriteSerialPortHandle>(ref this.onWriteSerialPortEvent, handle3, handle2);
                }
                while (onWriteSerialPortEvent != handle2);
            }
            remove
            {
                OnWriteSerialPortHandle handle2;
                OnWriteSerialPortHandle onWriteSerialPortEvent = this.onWriteSerialPortEvent;
                do
                {
                    handle2 = onWriteSerialPortEvent;
                    // Same compare-and-swap retry as add; removing a handler that was never added
                    // leaves the list unchanged.
                    var handle3 = (OnWriteSerialPortHandle)Delegate.Remove(handle2, value);
                    onWriteSerialPortEvent = Interlocked.CompareExchange<OnWriteSerialPortHandle>(ref this.onWriteSerialPortEvent, handle3, handle2);
                }
                while (onWriteSerialPortEvent != handle2);
            }
        }

        void ProcessWriteData(DateTime date, Array byteData)
        {
            List<byte> list = new List<byte>();
            foreach (byte num in byteData)
            {
                list.Add(num);
            }
            string str = Encoding.ASCII.GetString(list.ToArray());
            // Only the first match is used. For example, "xxA12345678901234" matches
            // "A1234567890123", and Substring(1) passes "1234567890123" on. A block with fewer
            // than 13 characters after the "A" raises no event.
            Match match = Regex.Match(str, "A[0-9a-zA-Z]{13}");
            if (match.Length > 0)
            {
                if (this.onWriteSerialPortEvent != null)
                {
                    this.onWriteSerialPortEvent(this.device.Port, match.Groups["0"].Value.Substring(1).ToDouble(0.0));
                }
            }
        }

        public void stop()
        {
            this.monitoring.Disconnect();
        }
    }
}
