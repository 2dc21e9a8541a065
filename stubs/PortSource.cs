// Used by the two serial-port monitor stand-ins (stubs/AxCCommMonitorX.cs, stubs/hhdspmcLib.cs):
// the real monitors see what a program writes to a serial port; here the port's name is a path on
// this machine whose bytes stand for those writes: one end of a socat pty pair (what is written
// into the other end), or a file (what is appended to it after the start).
using System;
using System.IO;
using System.Threading;

namespace StandIns
{
    internal sealed class PortSource
    {
        private readonly FileStream stream;
        private readonly Action<byte[]> onData;
        private volatile bool stopped;

        /// <summary>Opens the path (throws when it can't) and hands on each block read from it.</summary>
        public PortSource(string path, Action<byte[]> onData)
        {
            this.onData = onData;
            stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            if (stream.CanSeek)
            {
                stream.Seek(0, SeekOrigin.End);
            }
            new Thread(Read) { IsBackground = true }.Start();
        }

        private void Read()
        {
            byte[] buffer = new byte[4096];
            while (!stopped)
            {
                int n;
                try
                {
                    n = stream.Read(buffer, 0, buffer.Length);
                }
                catch (Exception)
                {
                    return;
                }
                if (n <= 0)
                {
                    // End of a file: wait for more to be appended.
                    Thread.Sleep(50);
                    continue;
                }
                byte[] data = new byte[n];
                Array.Copy(buffer, data, n);
                if (!stopped)
                {
                    onData(data);
                }
            }
        }

        /// <summary>Stops handing on; a read blocked on a pty ends when its next bytes come.</summary>
        public void Stop()
        {
            stopped = true;
            try
            {
                stream.Dispose();
            }
            catch (Exception)
            {
            }
        }
    }
}
