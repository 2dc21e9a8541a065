using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using GlobalParams;
using RenteRa;
using Xunit;

/// <summary>Receipt relays, printing, barcode markup and voice (folders 008, 009).</summary>
public class PrintVoiceTests
{
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A loopback printer: keeps what it receives and answers each chunk with "OK".</summary>
    static TcpListener StartPrinter(MemoryStream received)
    {
        var printer = new TcpListener(IPAddress.Loopback, 0);
        printer.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    var c = printer.AcceptTcpClient();
                    new Thread(() =>
                    {
                        var s = c.GetStream();
                        var buf = new byte[1024];
                        int n;
                        while ((n = s.Read(buf, 0, buf.Length)) > 0)
                        {
                            lock (received) received.Write(buf, 0, n);
                            s.Write(Encoding.ASCII.GetBytes("OK"), 0, 2);
                        }
                    }) { IsBackground = true }.Start();
                }
            }
            catch { }
        }) { IsBackground = true }.Start();
        return printer;
    }

    static string Text(MemoryStream m) { lock (m) return Encoding.ASCII.GetString(m.ToArray()); }

    static bool WaitFor(Func<bool> condition, int ms = 10000)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < ms && !condition()) Thread.Sleep(50);
        return condition();
    }

    [Fact]
    public void Tcp_relay_passes_the_receipt_to_the_printer_and_its_reply_back()
    {
        var received = new MemoryStream();
        var printer = StartPrinter(received);
        int relayPort = FreePort();
        GlobalStatic.Instance.PrinterIP = "127.0.0.1";
        GlobalStatic.Instance.PrinterPort = ((IPEndPoint)printer.LocalEndpoint).Port;
        GlobalStatic.Instance.TransBaurateOrPort = relayPort;
        var relay = new SocketTransferData();
        try
        {
            Assert.True(relay.Start());
            using (var till = new TcpClient("127.0.0.1", relayPort))
            {
                var s = till.GetStream();
                s.Write(Encoding.ASCII.GetBytes("RECEIPT 12.50\n"), 0, 14);
                s.ReadTimeout = 5000;
                var reply = new byte[2];
                Assert.Equal(2, s.Read(reply, 0, 2));
                Assert.Equal("OK", Encoding.ASCII.GetString(reply));
            }
            Assert.Equal("RECEIPT 12.50\n", Text(received));
        }
        finally
        {
            relay.Stop();
            printer.Stop();
        }
    }

    [Fact]
    public void Tcp_relay_does_not_start_without_a_printer_address()
    {
        GlobalStatic.Instance.PrinterIP = "";
        GlobalStatic.Instance.TransBaurateOrPort = FreePort();
        Assert.False(new SocketTransferData().Start());
    }

    [Fact]
    public void Serial_relay_passes_the_receipt_from_the_till_port_to_the_printer_port()
    {
        // Two socat pty pairs: the till writes to till0, the relay reads till1 and writes printer1.
        string dir = Path.Combine(Path.GetTempPath(), "pty-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        var pairs = new[] { "till", "printer" }.Select(n => Process.Start(new ProcessStartInfo("socat",
            "pty,raw,echo=0,link=" + dir + "/" + n + "0 pty,raw,echo=0,link=" + dir + "/" + n + "1") { UseShellExecute = false })).ToArray();
        var relay = new SerialPortTransferData();
        try
        {
            Assert.True(WaitFor(() => File.Exists(dir + "/till1") && File.Exists(dir + "/printer1")));
            GlobalStatic.Instance.TransPrinterIPOrCom = dir + "/till1";
            GlobalStatic.Instance.LPTNumber = dir + "/printer1";
            GlobalStatic.Instance.TransBaurateOrPort = 9600;
            GlobalStatic.Instance.PrinterPort = 9600;
            Assert.True(relay.Start());
            using (var till = new SerialPort(dir + "/till0", 9600))
            using (var printer = new SerialPort(dir + "/printer0", 9600))
            {
                till.Open();
                printer.Open();
                till.Write("RECEIPT 8.00\n");
                string got = "";
                Assert.True(WaitFor(() => (got += printer.BytesToRead > 0 ? printer.ReadExisting() : "") == "RECEIPT 8.00\n"), got);
            }
        }
        finally
        {
            relay.Stop();
            foreach (var p in pairs) { try { p.Kill(); } catch { } }
        }
    }

    [Fact]
    public void Network_printer_prints_the_markup_and_fails_when_unreachable()
    {
        var received = new MemoryStream();
        var listener = StartPrinter(received);
        var printer = new NetPrinterHelper();
        printer.Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = ((IPEndPoint)listener.LocalEndpoint).Port };
        Assert.True(printer.Print("Total 12.50\\n", Encoding.ASCII));
        Assert.True(WaitFor(() => Text(received) == "Total 12.50\n"));
        printer.Close();
        listener.Stop();

        var unreachable = new NetPrinterHelper();
        unreachable.Model = new M_NetPrinter { IP = "127.0.0.1", RemotePort = FreePort() };
        Assert.False(unreachable.Print(Encoding.ASCII.GetBytes("x")));
        Assert.False(new NetPrinterHelper().Open());
    }

    [Fact]
    public void Qr_and_barcode_markup_become_printer_commands()
    {
        var enc = Encoding.ASCII;
        byte[] bytes = PrinterContent.GetByte("Shop<QRCODE>pay:42<QRCODE><BARCODE>123456<BARCODE>Thanks", enc);
        byte[] expected = enc.GetBytes("Shop").Concat(CommonHelper.BarCodes.GetQrCode("pay:42", 0))
            .Concat(CommonHelper.BarCodes.GetBarCode(enc, "123456")).Concat(enc.GetBytes("Thanks")).ToArray();
        Assert.Equal(expected, bytes);
        // GS ( k stores "pay:42" (length + 3 = 9) for printing; GS k prints "{B123456" as CODE128.
        Assert.Contains("1D-28-6B-09-00-31-50-30-" + BitConverter.ToString(enc.GetBytes("pay:42")), BitConverter.ToString(bytes));
        Assert.Contains("1D-6B-49-08-" + BitConverter.ToString(enc.GetBytes("{B123456")), BitConverter.ToString(bytes));
        // Markup at the very start of a receipt is a code too, not raw text.
        Assert.Equal(CommonHelper.BarCodes.GetQrCode("pay:42", 0).Concat(enc.GetBytes("Thanks")).ToArray(),
            PrinterContent.GetByte("<QRCODE>pay:42<QRCODE>Thanks", enc));
        Assert.Equal(CommonHelper.BarCodes.GetBarCode(enc, "123456"), PrinterContent.GetByte("<BARCODE>123456<BARCODE>", enc));
        Assert.Empty(PrinterContent.GetByte("", enc));
        // Chinese text reaches the printer in the printer's code page, whatever the system's is.
        var gbk = Encoding.GetEncoding(936);
        Assert.Equal(gbk.GetBytes("合计 12.50"), PrinterContent.GetByte("合计 12.50", gbk));
    }

    [Fact]
    public void A_received_amount_is_spoken_through_espeak_ng_or_played_from_wave_files()
    {
        // A wrapper first on PATH lets espeak-ng write what it says to a wave file.
        string dir = Path.Combine(Path.GetTempPath(), "voice-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string wav = Path.Combine(dir, "out.wav"), args = Path.Combine(dir, "args");
        File.WriteAllText(Path.Combine(dir, "espeak-ng"), "#!/bin/sh\necho \"$@\" > " + args + "\nexec /usr/bin/espeak-ng -w " + wav + " \"$@\"\n");
        Process.Start("chmod", "+x " + dir + "/espeak-ng").WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
        // SoundHelper finds its sound files beside the program; the start folder is left as found.
        bool setStart = GlobalMemory.AppStartFile == null;
        if (setStart) GlobalMemory.AppStartFile = typeof(GlobalStatic).Assembly.Location;
        try
        {
            GlobalStatic.Instance.SoundType = 1;
            GlobalStatic.Instance.SoundSpeed = 0;
            new TeltaBex.SoundHelper().PlayReceiveMoney(12.5m);
            Assert.True(WaitFor(() => File.Exists(wav) && new FileInfo(wav).Length > 10000));
            Assert.Contains("12.5", File.ReadAllText(args));
            // File mode plays the wave files beside the program, the one format its player reads.
            GlobalStatic.Instance.SoundType = 0;
            string sounds = Path.Combine(GlobalMemory.AppStartPath, "files", "soundfile");
            Directory.CreateDirectory(sounds);
            File.Copy(wav, Path.Combine(sounds, "voice-test.wav"), true);
            Assert.True(new TeltaBex.SoundHelper().PlaySound("voice-test"));
            File.Delete(Path.Combine(sounds, "voice-test.wav"));
        }
        finally
        {
            Environment.SetEnvironmentVariable("PATH", path);
            if (setStart)
            {
                GlobalMemory.AppStartFile = null;
                typeof(GlobalMemory).GetField("_AppStartPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }
    }

    [Fact]
    public void Money_words_cap_the_amount_and_join_the_four_digit_groups()
    {
        var convert = new TeltaBex.ConvertMoney();
        // Words are hidden strings, so the result is made of markers.
        Assert.Equal("#218", convert.ConvertSum(1000000000000m));
        string words = convert.ConvertSum(123456789m);
        Assert.True(words.IndexOf("#286") >= 0 && words.IndexOf("#286") < words.IndexOf("#266"), words);
        Assert.DoesNotContain("#286", convert.ConvertSum(1234.56m));
    }
}
