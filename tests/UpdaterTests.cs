using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>The updater as it runs: mono update.exe &lt;watched program&gt; [url].</summary>
public class UpdaterTests
{
    static readonly string UpdateExe = typeof(update.GlobalParam).Assembly.Location;

    static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "upd-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    static Process StartUpdater(params string[] args)
    {
        var info = new ProcessStartInfo("mono", "\"" + UpdateExe + "\" " + string.Join(" ", args))
        {
            UseShellExecute = false,
            // The watched copy of cat inherits this pipe and waits on it while it runs.
            RedirectStandardInput = true,
        };
        return Process.Start(info);
    }

    static bool WaitFor(Func<bool> condition, int ms = 10000)
    {
        var watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < ms)
        {
            if (condition()) return true;
            Thread.Sleep(100);
        }
        return condition();
    }

    static Process[] Running(string name) => Process.GetProcessesByName(name);

    [Fact]
    public void Watchdog_restarts_the_watched_program_and_ends_on_the_signal_file()
    {
        string dir = NewFolder();
        string name = "watched" + Guid.NewGuid().ToString("N").Substring(0, 6);
        string watched = Path.Combine(dir, name);
        File.Copy("/bin/cat", watched);
        using (Process updater = StartUpdater(watched))
        {
            try
            {
                Assert.True(WaitFor(() => Running(name).Length == 1), "watched program started");
                Process first = Running(name)[0];
                first.Kill();
                Assert.True(WaitFor(() => Array.Exists(Running(name), p => p.Id != first.Id)), "watched program started again");

                // The watcher's folder, signal file and filter are hidden strings (markers): the
                // signal file must exist when a file matching the filter changes.
                string signalDir = Path.Combine(dir, "#220");
                File.WriteAllText(Path.Combine(signalDir, "#238"), "");
                File.WriteAllText(Path.Combine(signalDir, "#258"), "stop");
                Assert.True(updater.WaitForExit(10000), "updater ends");
                Assert.True(WaitFor(() => Running(name).Length == 0), "watched program stopped");
                Assert.False(File.Exists(Path.Combine(signalDir, "#238")));
            }
            finally
            {
                if (!updater.HasExited) updater.Kill();
                foreach (var p in Running(name)) p.Kill();
            }
        }
    }

    [Fact]
    public void Update_package_is_downloaded_and_unpacked_into_the_watched_folder()
    {
        string dir = NewFolder();
        string target = Path.Combine(dir, "app");
        Directory.CreateDirectory(target);
        File.WriteAllText(Path.Combine(target, "old.txt"), "old");
        string zip = Path.Combine(dir, "package.zip");
        // The package holds a native program stored with mode 0755, which the watchdog starts.
        string name = "updated" + Guid.NewGuid().ToString("N").Substring(0, 6);
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        {
            using (var writer = new StreamWriter(archive.CreateEntry("new.txt").Open())) writer.Write("new version");
            ZipArchiveEntry program = archive.CreateEntry(name);
            program.ExternalAttributes = Convert.ToInt32("100755", 8) << 16;
            byte[] cat = File.ReadAllBytes("/bin/cat");
            using (var stream = program.Open()) stream.Write(cat, 0, cat.Length);
        }

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var server = new Thread(() =>
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream);
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                byte[] body = File.ReadAllBytes(zip);
                byte[] head = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        });
        server.Start();
        using (Process updater = StartUpdater(Path.Combine(target, name), "http://127.0.0.1:" + port + "/package.zip", "2.0"))
        {
            try
            {
                string unpacked = Path.Combine(target, "new.txt");
                Assert.True(WaitFor(() => { try { return File.ReadAllText(unpacked) == "new version"; } catch (IOException) { return false; } }, 20000), "package unpacked");
                Assert.False(File.Exists(Path.Combine(target, "old.txt")));
                Assert.True(WaitFor(() => Running(name).Length == 1), "unpacked program started");
            }
            finally
            {
                if (!updater.HasExited) updater.Kill();
                foreach (var p in Running(name)) p.Kill();
                listener.Stop();
            }
        }
    }

    [Fact]
    public void Unzip_refuses_a_missing_or_damaged_archive()
    {
        string dir = NewFolder();
        update.GlobalParam.ExecutablePath = Path.Combine(dir, "update.exe");
        string target = Path.Combine(dir, "out");
        Assert.False(update.ZipFileHelper.Unzip(target, Path.Combine(dir, "none.zip")));
        Assert.False(Directory.Exists(target));

        string bad = Path.Combine(dir, "bad.zip");
        File.WriteAllText(bad, "not a zip");
        Assert.False(update.ZipFileHelper.Unzip(target, bad));
    }

    [Fact]
    public void File_hash_is_unpadded_hex_sha1_and_blank_for_a_missing_file()
    {
        string dir = NewFolder();
        update.GlobalParam.ExecutablePath = Path.Combine(dir, "update.exe");
        Assert.Equal("", update.FileHelper.GetFileMD5(Path.Combine(dir, "none")));
        string file = Path.Combine(dir, "a.txt");
        File.WriteAllText(file, "abc");
        // SHA-1 of "abc" is a9993e36 4706816a ba3e2571 7850c26c 9cd0d89d; bytes are not zero-padded.
        Assert.Equal("a9993e36476816aba3e25717850c26c9cd0d89d", update.FileHelper.GetFileMD5(file));
    }
}
