using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GlobalParams;
using hhdspmcLib;
using RecognizeMoney;
using Xunit;

// The settings are one store for the whole run, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each recogniser from the bytes written to its port to the amount it raises, the main window's
/// choice of recogniser, and the parsing rules they rest on. Ports are socat pty pairs (opened by
/// Mono's SerialPort through tests/ptyshim.c) or files that the monitor stand-ins follow.
/// </summary>
public class RecognizeTests
{
    const string Pattern = @"(?<money>\d+\.\d{2})";
    static readonly string Dir = Path.Combine(Path.GetTempPath(), "rec-" + Guid.NewGuid().ToString("N"));

    static RecognizeTests()
    {
        Directory.CreateDirectory(Dir);
        // The HHD monitor is licensed and its stand-in refuses every key: its tests begin behind
        // the licence.
        SerialMonitorClass.Licensed = true;
    }

    static string NewPortFile()
    {
        string path = Path.Combine(Dir, Guid.NewGuid().ToString("N"));
        File.WriteAllText(path, "");
        return path;
    }

    static Process PtyPair(string a, string b)
    {
        Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b) { UseShellExecute = false });
        Assert.True(WaitFor(() => File.Exists(a) && File.Exists(b)));
        return socat;
    }

    static bool WaitFor(Func<bool> condition)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < 5000)
        {
            Application.DoEvents();
            if (condition()) return true;
            Thread.Sleep(50);
        }
        return false;
    }

    // Starts the recogniser, writes, and returns the first amount it raises.
    static decimal Recognize(IMoney money, Action write)
    {
        BlockingCollection<decimal> amounts = new BlockingCollection<decimal>();
        money.RecognizeEvent += (m, sender) => amounts.Add(m);
        money.StartService();
        try
        {
            write();
            decimal amount;
            Assert.True(amounts.TryTake(out amount, 5000));
            return amount;
        }
        finally
        {
            money.StopService();
        }
    }

    [Fact]
    public void Virtual_serial_port_takes_the_last_amount_and_echoes_the_bytes()
    {
        string inA = Path.Combine(Dir, "inA"), inB = Path.Combine(Dir, "inB"), outA = Path.Combine(Dir, "outA"), outB = Path.Combine(Dir, "outB");
        using (Process input = PtyPair(inA, inB))
        using (Process output = PtyPair(outA, outB))
        using (SerialPort display = new SerialPort(outB))
        {
            GlobalStatic.Instance.SerailMoitorSRegex = Pattern;
            GlobalStatic.Instance.VirtualPortNameIn = inA;
            GlobalStatic.Instance.VirtualPortNameOut = outA;
            display.Open();
            byte[] line = Encoding.ASCII.GetBytes("TOTAL 3.00\r\nTOTAL 12.50\r\n");
            Assert.Equal(12.50m, Recognize(new HelperVirtualSerialPort(), () =>
            {
                using (FileStream till = new FileStream(inB, FileMode.Open, FileAccess.Write)) till.Write(line, 0, line.Length);
            }));
            string echoed = "";
            Assert.True(WaitFor(() => (echoed += display.ReadExisting()).Contains("TOTAL 12.50\r\n")));
            input.Kill();
            output.Kill();
        }
    }

    [Fact]
    public void Port_monitor_control_reads_the_amount_from_its_pattern_groups()
    {
        string port = NewPortFile();
        GlobalStatic.Instance.LedSerialPortMoney = port;
        Assert.Equal(12.50m, Recognize(new HelperSerialPortAxCommMonitorX11(), () => File.AppendAllText(port, "USD$3.00 USD$12.50")));
    }

    [Fact]
    public void Serial_monitor_takes_a_burst_and_its_money_pattern()
    {
        string port = NewPortFile();
        GlobalStatic.Instance.LedSerialPortMoney = port;
        GlobalStatic.Instance.SerailMoitorSRegex = Pattern;
        Assert.Equal(7.25m, Recognize(new HelperSerialPortMoitor(), () => File.AppendAllText(port, "PAY 7.25\r\n")));
    }

    [Fact]
    public void Serial_money_reader_parses_the_first_full_money_code()
    {
        string port = NewPortFile();
        BlockingCollection<Tuple<string, double>> codes = new BlockingCollection<Tuple<string, double>>();
        SerialMoneyReader reader = new SerialMoneyReader(new SerialMonitorClass(), new Device(port));
        reader.OnWriteSerialPortEvent += (name, money) => codes.Add(Tuple.Create(name, money));
        File.AppendAllText(port, "\u001bQA12 A0000000001250 A0000000000900\r");
        Tuple<string, double> code;
        Assert.True(codes.TryTake(out code, 5000));
        reader.stop();
        Assert.Equal(Tuple.Create(port, 1250.0), code);
    }

    [Fact]
    public void Window_starts_the_recogniser_its_setting_names_and_shows_new_amounts_only()
    {
        // GlobalMemory keeps one startup folder for the whole run: the settings tests' one.
        RuntimeHelpers.RunClassConstructor(typeof(SettingsTests).TypeHandle);
        string port = NewPortFile();
        GlobalStatic.Instance.LedSerialPortMoney = port;
        GlobalStatic.Instance.SerailMoitorSRegex = Pattern;
        ConfigInfo.SetSetUpIni("RecognizeMoneyType", "HelperSerialPortMoitor");
        using (OCR3_4.Form1 form = new OCR3_4.Form1())
        {
            form.Show();
            Application.DoEvents();
            File.AppendAllText(port, "PAY 7.25\r\n");
            Assert.True(WaitFor(() => form.MoneyText == "7.25"));
            form.ShowMoney(decimal.MinValue);
            Assert.Equal("7.25", form.MoneyText);
            form.Close();
        }
        ConfigInfo.SetSetUpIni("RecognizeMoneyType", "Form1");
        using (OCR3_4.Form1 form = new OCR3_4.Form1())
        {
            form.Show();
            Application.DoEvents();
            Assert.Contains("未启动", form.RecognizeMoneyType);
            form.Close();
        }
    }
}
