/*
 * Runs the built launcher as a separate mono process against a Python HTTP stub and checks what it
 * leaves in a client folder. Each test instance builds its own temp tree. The server side holds
 * the files to serve and an appfiles.json program list. The client side holds a ClientConfig.xml
 * that points ServiceRoot at the stub's port and has one OLD program entry. The constructor starts
 * the stub and waits for it to listen, and Dispose stops it and removes the tree. Results are read
 * from the copied files, the rewritten config and the AQAPM.log in the client folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace QuaveNex.Tests
{
    /// <summary>
    /// Runs AQABN.exe with mono from a client folder, against stubs/aqua_server.py on a free
    /// 127.0.0.1 port, with stubs/bin (cmd.exe, AQAPM.EXE) first on PATH.
    /// </summary>
    public class LauncherJobTests : IDisposable
    {
        /// <summary>
        /// Walks up from the test output folder and takes the first ancestor that holds
        /// stubs/aqua_server.py; if none does, it throws.
        /// </summary>
        static readonly string Stubs = FindStubs();
        /// <summary>
        /// A new GUID per instance gives every test its own tree.
        /// </summary>
        readonly string work = Path.Combine(Path.GetTempPath(), "aqabn-job-" + Guid.NewGuid().ToString("N"));
        readonly string serverRoot, client;
        readonly Process server;
        readonly int port;

        public LauncherJobTests()
        {
            serverRoot = Path.Combine(work, "server");
            client = Path.Combine(work, "client");
            Directory.CreateDirectory(Path.Combine(serverRoot, "files", "sub"));
            Directory.CreateDirectory(client);
            File.WriteAllText(Path.Combine(serverRoot, "files", "top.txt"), "top file");
            File.WriteAllBytes(Path.Combine(serverRoot, "files", "sub", "lib.bin"), new byte[] { 0, 1, 2, 255 });
            // AQAPM is enabled and AQRPT is disabled; the first test expects both in the Execute
            // list with these Enable flags.
            File.WriteAllText(Path.Combine(serverRoot, "appfiles.json"),
                "[{\"key\":\"AQAPM\",\"Enable\":\"Y\",\"NodeValue\":\"AQAPM.EXE\"},{\"key\":\"AQRPT\",\"Enable\":\"N\",\"NodeValue\":\"AQRPT.EXE\"}]");

            port = FreePort();
            // The stub takes the port and the server root as arguments; the paths are quoted so
            // that spaces survive.
            server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Stubs, "aqua_server.py") + "\" " + port + " \"" + serverRoot + "\"") { UseShellExecute = false });
            // Polls up to 100 times at 100 ms, about 10 seconds. If the stub never listens, the
            // constructor still returns and the launcher's requests fail later.
            for (int i = 0; i < 100 && !Listening(); i++) Thread.Sleep(100);

            // The OLD entry lets a test show that a run replaces the Execute list instead of
            // appending to it.
            File.WriteAllText(Path.Combine(client, "ClientConfig.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><QuaveNex><Services><ServiceRoot key=\"RUN\">http://127.0.0.1:" + port
                + "</ServiceRoot></Services><Execute><Program key=\"OLD\" Enable=\"Y\">OLD.EXE</Program></Execute></QuaveNex>");
        }

        public void Dispose()
        {
            // Kill is called only while the stub is still running; WaitForExit then waits for it
            // to end before the tree is deleted.
            if (!server.HasExited) server.Kill();
            server.WaitForExit();
            Directory.Delete(work, true);
        }

        static string FindStubs()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "stubs", "aqua_server.py"))) return Path.Combine(dir.FullName, "stubs");
            }
            throw new DirectoryNotFoundException("stubs/aqua_server.py");
        }

        internal static int FreePort()
        {
            // Port 0 lets the OS choose a free loopback port. The port is released by Stop, so
            // another process could take it before the stub binds.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int free = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return free;
        }

        bool Listening()
        {
            // A successful connect means the stub accepts connections; a refused connect throws
            // SocketException and counts as not ready.
            try { using (new TcpClient("127.0.0.1", port)) return true; }
            catch (SocketException) { return false; }
        }

        /// <summary>Runs AQABN.exe and returns its process id once it has ended.</summary>
        int RunLauncher(string argument = "")
        {
            // The exe comes from the test output folder, but the working directory is the client
            // folder, so the launcher reads and writes ClientConfig.xml there.
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AQABN.exe") + "\" " + argument)
            {
                UseShellExecute = false,
                WorkingDirectory = client,
            };
            // Putting stubs/bin first makes cmd.exe and AQAPM.EXE resolve to the stubs.
            start.EnvironmentVariables["PATH"] = Path.Combine(Stubs, "bin") + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH");
            using (Process run = Process.Start(start))
            {
                // Waits up to 90 seconds and kills a launcher that has not ended; Id can still be
                // read after exit because the Process object is not yet disposed.
                if (!run.WaitForExit(90000)) { run.Kill(); Assert.Fail("AQABN.exe did not end"); }
                return run.Id;
            }
        }

        string WaitForAqapmLog(string expected)
        {
            string log = Path.Combine(client, "AQAPM.log");
            // AQAPM can still be writing after the launcher has exited, so this polls for about 10
            // seconds; it returns whatever the log holds, or "" if there is no log.
            for (int i = 0; i < 100 && !(File.Exists(log) && File.ReadAllText(log).Contains(expected)); i++) Thread.Sleep(100);
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        void AssertSameFile(params string[] path)
        {
            string served = Path.Combine(serverRoot, "files", Path.Combine(path)), copied = Path.Combine(client, Path.Combine(path));
            Assert.Equal(File.ReadAllBytes(served), File.ReadAllBytes(copied));
            // The expected time is the served time cut to whole seconds, so 12:00:05.730 becomes
            // 12:00:05; the copy's write time must equal that exactly.
            Assert.Equal(new DateTime(File.GetLastWriteTime(served).Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond), File.GetLastWriteTime(copied));
        }

        [Fact]
        public void Run_DownloadsFiles_RegistersPrograms_StartsAqapm()
        {
            int pid = RunLauncher();

            AssertSameFile("top.txt");
            AssertSameFile("sub", "lib.bin");
            string config = File.ReadAllText(Path.Combine(client, "ClientConfig.xml"));
            Assert.Contains("<Program key=\"AQAPM\" Enable=\"Y\">AQAPM.EXE</Program>", config);
            Assert.Contains("<Program key=\"AQRPT\" Enable=\"N\">AQRPT.EXE</Program>", config);
            // The OLD entry is gone, so the list was rebuilt from appfiles.json alone.
            Assert.DoesNotContain("OLD.EXE", config);
            // The log line must carry KILL with the pid of the launcher run above, so AQAPM was
            // started with that pid.
            Assert.Contains("AQAPM.EXE KILL(" + pid + ")", WaitForAqapmLog("KILL(" + pid + ")"));
        }

        [Fact]
        public void Run_LeavesUnchangedFiles_FetchesFilesWhoseTimeChanged()
        {
            // A setup path with Windows separators, leading and nested.
            Directory.CreateDirectory(Path.Combine(serverRoot, "files", "\\a\\b"));
            File.WriteAllText(Path.Combine(serverRoot, "files", "\\a\\b", "in.txt"), "nested file");
            RunLauncher();
            // On the client the nested file is expected under a\b, with the leading separator
            // dropped.
            string top = Path.Combine(client, "top.txt"), nested = Path.Combine(client, "a\\b", "in.txt");
            DateTime kept = File.GetLastWriteTime(top);
            File.WriteAllText(top, "local change");
            // The content changed but the old time was restored; because the local text survives
            // the second run, the launcher decides by time and not by content.
            File.SetLastWriteTime(top, kept);
            kept = File.GetLastWriteTime(nested);
            File.WriteAllText(nested, "local change");
            File.SetLastWriteTime(nested, kept);
            string served = Path.Combine(serverRoot, "files", "sub", "lib.bin");
            File.WriteAllBytes(served, new byte[] { 9, 9 });
            // The served time is set an hour back, so it differs from the copy's time; even an
            // older server time must trigger a fetch.
            File.SetLastWriteTime(served, DateTime.Now.AddHours(-1));

            RunLauncher();

            Assert.Equal("local change", File.ReadAllText(top));
            Assert.Equal("local change", File.ReadAllText(nested));
            AssertSameFile("sub", "lib.bin");
        }

        [Fact]
        public void KarStart_EndsTheProcess_AndStartsAqapm()
        {
            using (Process sleeper = Process.Start(new ProcessStartInfo("sleep", "300") { UseShellExecute = false }))
            {
                // KAR passes the sleeper's pid; the sleeper must end within 10 seconds and AQAPM
                // must start.
                RunLauncher("KAR(" + sleeper.Id + ")");

                Assert.True(sleeper.WaitForExit(10000));
                Assert.StartsWith("AQAPM.EXE", WaitForAqapmLog("AQAPM.EXE"));
            }
        }
    }
}
