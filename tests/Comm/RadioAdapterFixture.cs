using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Tests.Comm
{
    /// <summary>
    /// Starts the radio adapter stand-in (stubs/RadioAdapter/start.sh) on a pseudo-terminal with a
    /// node list of two gateways and four devices, and creates the CommManager the way the
    /// program does (new CommManager, Initialize with a default ComCustomParam).
    /// </summary>
    public class RadioAdapterFixture : IDisposable
    {
        public readonly int PortNumber;
        public const string NodeList =
            "Gateway 100001 4321\n" +
            "FNM225A 200001 1111 100001\n" +
            "Detector 200002 2222 100001\n" +
            // 197245 is 7D 02 03 00 on the line: a '}' inside the frame.
            "MCP 197245 3333 100001\n" +
            "Gateway 100002 8765\n" +
            "Sounder 200004 4444 100002\n";

        private readonly Process m_process;
        private readonly string m_nodeList;
        public readonly CommManager Comm;

        public RadioAdapterFixture() : this(NodeList)
        {
        }

        /// <summary>The stand-in with the given node list.</summary>
        protected RadioAdapterFixture(string strNodeList)
        {
            PortLock.Acquire();
            PortNumber = FreePortNumber();
            Comm = new CommManager();
            Comm.Initialize(new ComCustomParam());
            m_nodeList = WriteNodeList(strNodeList);
            m_process = StartPseudoTerminal("\"" + Path.Combine(RepoRoot, "stubs/RadioAdapter/start.sh") + "\" " + PortNumber + " \"" + m_nodeList + "\"",
                "/dev/ttyUSB" + PortNumber);
        }

        public static string RepoRoot
        {
            get { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(RadioAdapterFixture).Assembly.Location), "..")); }
        }

        private static string WriteNodeList(string strNodeList)
        {
            string path = Path.Combine(Path.GetTempPath(), "comm-tests-nodes-" + Process.GetCurrentProcess().Id + ".txt");
            File.WriteAllText(path, strNodeList);
            return path;
        }

        /// <summary>
        /// Runs a bash command line that links a pseudo-terminal at the given path and waits for it.
        /// </summary>
        public static Process StartPseudoTerminal(string arguments, string link)
        {
            if ((Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "").IndexOf("libptymodem", StringComparison.Ordinal) < 0)
                throw new InvalidOperationException("Run the tests through tests/run: the pseudo-terminal needs LD_PRELOAD=$(stubs/RadioAdapter/start.sh --lib).");
            ProcessStartInfo psi = new ProcessStartInfo("bash", arguments);
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            Process process = Process.Start(psi);
            System.Text.StringBuilder errors = new System.Text.StringBuilder();
            process.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
            process.BeginErrorReadLine();
            for (int i = 0; i < 300 && !Linked(link); i++)
                Thread.Sleep(100);
            if (!Linked(link))
                throw new InvalidOperationException(link + " did not appear: " + errors);
            Thread.Sleep(500);
            return process;
        }

        public static bool Linked(string link)
        {
            return Array.IndexOf(Directory.GetFileSystemEntries(Path.GetDirectoryName(link)), link) >= 0;
        }

        public static void Stop(Process process)
        {
            try
            {
                // SIGTERM lets socat remove its link and end the stand-in.
                Process.Start("kill", "-TERM " + process.Id).WaitForExit();
                process.WaitForExit(5000);
            }
            catch
            {
            }
        }

        /// <summary>
        /// A /dev/ttyUSB number that nothing links yet.
        /// </summary>
        public static int FreePortNumber()
        {
            int n = 10;
            while (Linked("/dev/ttyUSB" + n))
                n++;
            return n;
        }

        /// <summary>Stops (false) or resumes (true) the stand-in's answers; its port stays listed.</summary>
        public void Answering(bool bOn)
        {
            Process.Start("pkill", (bOn ? "-CONT" : "-STOP") + " -f " + m_nodeList).WaitForExit();
        }

        public void Dispose()
        {
            Comm.Uninitialize();
            Stop(m_process);
            File.Delete(m_nodeList);
            PortLock.Release();
        }
    }

    /// <summary>
    /// OpenPort probes every serial port, so test runs on one machine take turns: the first to
    /// create the lock file holds it until it is done (a lock left by a process that has ended is
    /// taken over).
    /// </summary>
    public static class PortLock
    {
        private const string LockFile = "/tmp/comm-tests.port";
        private static readonly string Me = Process.GetCurrentProcess().Id.ToString();

        public static void Acquire()
        {
            for (int i = 0; i < 1800; i++)
            {
                try
                {
                    using (FileStream fs = new FileStream(LockFile, FileMode.CreateNew, FileAccess.Write))
                    {
                        byte[] pid = System.Text.Encoding.ASCII.GetBytes(Me);
                        fs.Write(pid, 0, pid.Length);
                    }
                    return;
                }
                catch (IOException)
                {
                    try
                    {
                        string holder = File.ReadAllText(LockFile).Trim();
                        if (holder.Length > 0 && !Directory.Exists("/proc/" + holder))
                            File.Delete(LockFile);
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
            }
            throw new TimeoutException(LockFile + " stayed taken");
        }

        public static void Release()
        {
            try
            {
                if (File.ReadAllText(LockFile).Trim() == Me)
                    File.Delete(LockFile);
            }
            catch
            {
            }
        }
    }
}
