/*
 * Starts a stub web server from the test output folder as a child `dotnet` process on a free
 * loopback port. The server gets its own temporary feedback file and, optionally, a secret through
 * environment variables. The constructor blocks until the port accepts TCP connections. Dispose
 * kills the process tree, waits for it to exit, then deletes the feedback file.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace TeldaNo.Tests
{
    /// <summary>Runs a stand-in server of stubs/ (built beside the tests) on a free port of 127.0.0.1.</summary>
    sealed class Server : IDisposable
    {
        readonly Process process;

        public Server(string name, string argument = null, string secret = null)
        {
            // Binding to port 0 makes the OS choose a free port. The listener is stopped at once
            // so the child process can bind that port itself.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Address = "http://127.0.0.1:" + port;
            // A fresh Guid gives each server its own store file, so servers running side by side
            // never share accepted messages.
            Store = Path.Combine(Path.GetTempPath(), "teldano-feedback-" + Guid.NewGuid() + ".txt");
            var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, name + ".dll"));
            start.ArgumentList.Add("--urls=" + Address);
            if (argument != null)
            {
                start.ArgumentList.Add(argument);
            }
            start.Environment["FEEDBACK_STORE"] = Store;
            if (secret != null)
            {
                start.Environment["FEEDBACK_SECRET"] = secret;
            }
            process = Process.Start(start);
            // Reads the redirected standard output asynchronously so the child is not stalled by a
            // full output pipe.
            process.BeginOutputReadLine();
            // Keeps checking until a TCP connect to the port succeeds, meaning the server is
            // listening; a SocketException counts as not ready yet.
            Phone.WaitFor(() =>
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return true;
                    }
                }
                catch (SocketException)
                {
                    return false;
                }
            });
        }

        public string Address { get; }

        /// <summary>The file where the feedback server keeps the messages it accepts.</summary>
        public string Store { get; }

        public void Dispose()
        {
            // Kills the whole process tree and waits for it to exit, so the server has stopped
            // before its store file is deleted.
            process.Kill(true);
            process.WaitForExit();
            File.Delete(Store);
        }
    }
}
