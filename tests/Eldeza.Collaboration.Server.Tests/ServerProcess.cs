/*
 * Starts the server DLL under dotnet as a child process from the test output folder, passing the
 * given arguments after the DLL path. It closes the server's standard input at once and gathers
 * both stdout and stderr lines into one buffer from the asynchronous read events. Tests read
 * Output while the process runs or after WaitForExit, and Dispose kills the whole process tree if
 * it is still running. GetFreeLoopbackPort lets a test choose a port before starting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Eldeza.Collaboration.Server.Tests
{
    /// <summary>
    /// Runs the built server (Eldeza.Collaboration.Server.dll beside the tests) as its own process,
    /// from its own folder, with standard input closed, and collects what it prints.
    /// </summary>
    internal sealed class ServerProcess : IDisposable
    {
        private readonly Process _process;
        /// <summary>
        /// Written from the output and error event threads and read by Output, so every access
        /// takes a lock on it.
        /// </summary>
        private readonly StringBuilder _output = new();

        private ServerProcess(params string[] arguments)
        {
            var startInfo = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = AppContext.BaseDirectory,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            // ArgumentList quotes each item separately, so paths containing spaces reach the
            // server intact.
            startInfo.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Eldeza.Collaboration.Server.dll"));
            foreach (var argument in arguments)
            {
                startInfo.ArgumentList.Add(argument);
            }

            _process = new Process { StartInfo = startInfo };
            _process.OutputDataReceived += (_, e) => Append(e.Data);
            _process.ErrorDataReceived += (_, e) => Append(e.Data);
            _process.Start();
            // With input closed right after Start, any console read in the server sees end of
            // stream instead of waiting.
            _process.StandardInput.Close();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        public static ServerProcess Start(params string[] arguments) => new(arguments);

        public static int GetFreeLoopbackPort()
        {
            // Binding to port 0 lets the operating system pick a free port, which is read back
            // from the endpoint before the listener stops.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public string Output
        {
            get
            {
                lock (_output)
                {
                    return _output.ToString();
                }
            }
        }

        public bool WaitForExit(TimeSpan timeout)
        {
            // The timed overload can return true before the redirected output has been fully read.
            if (!_process.WaitForExit(timeout))
            {
                return false;
            }

            // Drains the asynchronous readers.
            _process.WaitForExit();
            return true;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                // Killing the tree also ends any child processes dotnet started, and the untimed
                // wait lets the kill finish before Dispose frees the handle.
                _process.Kill(entireProcessTree: true);
                _process.WaitForExit();
            }

            _process.Dispose();
        }

        private void Append(string? line)
        {
            // A null line marks the end of a stream and is not appended.
            if (line is null)
            {
                return;
            }

            lock (_output)
            {
                _output.AppendLine(line);
            }
        }
    }
}
