using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using GlobalParams;
using M_Model;
using Xunit;

// The start's settings core (ConfigInfo, GlobalStatic, GlobalMemory) and the main window, driven
// the way Program.Main joins them. GlobalMemory keeps its folders for the whole run, so every test
// here uses the same startup and AppData folders and they run one after another in this class.
public class SettingsTests
{
    static readonly string Root = Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"));
    static readonly string StartDir = Path.Combine(Root, "app");
    static readonly string AppData = Path.Combine(Root, "appdata");
    static readonly string DataDir = Path.Combine(AppData, "hulu");
    static readonly string ConfigFile = Path.Combine(DataDir, "Config.xml");

    static SettingsTests()
    {
        Directory.CreateDirectory(StartDir);
        GlobalMemory.AppStartFile = Path.Combine(StartDir, "AppLauncher.exe");
        GlobalMemory.AppData = AppData;
    }

    // Program.Main's settings load, then the window's load keeping them (unless the window is
    // shown by the test itself); startupConfig is a Config.xml left beside the program.
    static void Start(string startupConfig = null, bool keep = true)
    {
        File.Delete(Path.Combine(StartDir, "Config.xml"));
        if (startupConfig != null) File.WriteAllText(Path.Combine(StartDir, "Config.xml"), startupConfig);
        ConfigInfo.IsSave = false;
        ConfigInfo.InitalParm();
        ConfigInfo.IsSave = true;
        if (keep) ConfigInfo.Save(ConfigInfo.GetAllSetUpIni);
    }

    static void ClearData()
    {
        if (Directory.Exists(DataDir)) Directory.Delete(DataDir, true);
    }

    [Fact]
    public void First_start_gives_defaults_and_a_later_one_migrates_the_startup_config()
    {
        ClearData();
        Start(null, false);
        Assert.True(GlobalStatic.Instance.IsFirstRun);
        Assert.Equal(10000, GlobalStatic.Instance.ExtendTimeOut);
        Assert.Equal(9600, GlobalStatic.Instance.VirtualPortBaurateIn);
        Assert.Equal("50", ConfigInfo.GetSetUpIni("ScanCodeTimeOut"));
        Assert.False(File.Exists(ConfigFile));

        Start("<Setup><VirtualPortNameIn>COM7</VirtualPortNameIn><ExtendTimeOut>3000</ExtendTimeOut></Setup>");
        Assert.False(GlobalStatic.Instance.IsFirstRun);
        Assert.True(File.Exists(ConfigFile));
        Assert.Equal("COM7", GlobalStatic.Instance.VirtualPortNameIn);
        Assert.Equal(5000, GlobalStatic.Instance.ExtendTimeOut);
    }

    [Fact]
    public void Window_loads_resources_shows_the_recogniser_and_keeps_later_settings()
    {
        ClearData();
        string zip = Path.Combine(StartDir, "res.zip");
        File.Delete(zip);
        using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        using (StreamWriter w = new StreamWriter(archive.CreateEntry("res/font/MSYH.TTC").Open())) w.Write("font");
        Start("<Setup><RecognizeMoneyType>HelperVirtualSerialPort</RecognizeMoneyType></Setup>", false);
        ConfigInfo.IsSave = false;
        using (OCR3_4.Form1 form = new OCR3_4.Form1())
        {
            form.Show();
            Application.DoEvents();
            Assert.Equal("HelperVirtualSerialPort", form.RecognizeMoneyType);
            Assert.Equal("--", form.MoneyText);
            form.Close();
        }
        Assert.True(ConfigInfo.IsSave);
        Assert.True(File.Exists(Path.Combine(StartDir, "res", "font", "MSYH.TTC")));

        ConfigInfo.SetSetUpIni("VirtualPortNameIn", "COM9");
        Assert.Equal("COM9", GlobalStatic.Instance.VirtualPortNameIn);
        Assert.Contains("COM9", File.ReadAllText(ConfigFile));
        Assert.Contains("COM9", File.ReadAllText(ConfigFile + ".bak"));
    }

    [Fact]
    public void A_damaged_settings_file_is_restored_from_its_backup()
    {
        ClearData();
        Start("<Setup><VirtualPortNameIn>COM5</VirtualPortNameIn></Setup>");
        ConfigInfo.SetSetUpIni("FormText", "till");
        File.WriteAllText(ConfigFile, "<Setup><Form");
        Start();
        Assert.Equal("till", ConfigInfo.GetSetUpIni("FormText"));
        Assert.Contains("COM5", File.ReadAllText(ConfigFile));
    }

    [Fact]
    public void Hot_key_text_round_trips_through_the_parsers()
    {
        M_HotKey key = "Ctrl,Q".ConvertHotKey();
        Assert.Equal("Control + Q", key.GetHotKeyChar());
        M_HotKey back = key.GetHotKeyCode().GetHotKeyFromChar();
        Assert.Equal(Keys.Q, back.Key);
        Assert.Equal(Keys.Control, back.RealKeyModifier);
        Assert.Equal(KeyModifiers.Ctrl, back.KeyModifier);
        Assert.Equal(Keys.Q, ConfigInfo.GetHotKeyFromChar(key.GetHotKeyCode()).Key);
        // Every name of a key that has several is read.
        Assert.All(new[] { "Enter", "Return", "PageUp", "Prior" }, n => Assert.NotEqual(Keys.None, ("Ctrl," + n).ConvertHotKey().Key));
    }

    [Fact]
    public void Clear_table_and_pay_way_values_round_trip_across_a_restart()
    {
        ClearData();
        Start("<Setup />");
        M_HotKey enter = new M_HotKey { Key = Keys.Enter, RealKeyModifier = Keys.Control };
        ConfigInfo.SetSetClearTable(new List<M_ClearTable>
        {
            new M_ClearTable { Index = 2, TimeSpan = 300, Way = 1, Step = 3, KeyGroup = enter, Location = new Point(40, 50), EnableHuitian = false },
            new M_ClearTable { Index = 3, KeyGroup = new M_HotKey(), EnableHuitian = true }
        }, "ClearTableWeChat");
        ConfigInfo.SetSetUpPayWay("WeChat", "1", "微信");
        Start();
        Start();
        List<M_ClearTable> table = GlobalStatic.Instance.ClearTableWeChat;
        Assert.Equal(2, table.Count);
        Assert.Equal(new Point(40, 50), table[0].Location);
        Assert.Equal(new[] { 2, 300, 1, 3 }, new[] { table[0].Index, table[0].TimeSpan, table[0].Way, table[0].Step });
        Assert.Equal(Keys.Enter, table[0].KeyGroup.Key);
        Assert.Equal(Keys.Control, table[0].KeyGroup.RealKeyModifier);
        Assert.False(table[0].EnableHuitian);
        Assert.True(table[1].EnableHuitian);
        Assert.Null(table[1].Location);
        Assert.Equal("1", ConfigInfo.GetSetUpPayWay("WeChat").InnerText);
        Assert.Equal("微信", ConfigInfo.GetSetUpPayWay("WeChat").Attributes["PayName"].Value);
    }
}
