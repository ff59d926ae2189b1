/*
 * Test harness. Ui owns one background STA thread that pumps WinForms messages, runs the scripts
 * queued by Run and closes every message box, recording its text. Run blocks the test thread until
 * the script has finished and its forms are closed. Until polls a condition, and Get and Click
 * reach private fields by reflection. Stand starts a python3 script from the nearest stubs folder
 * on a given port and collects its output lines. Parallel runs are turned off because every test
 * shares the one thread, Messages and the process environment.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace strikeKeyboardMain.Tests
{
    /// <summary>
    /// Runs each test's forms on the one STA thread below. Every MessageBox they show is closed
    /// and its text kept in Messages.
    /// </summary>
    static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Queue of scripts; only the UI thread takes from it.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        /// <summary>
        /// Boxes whose text has already been recorded; the set is never cleared.
        /// </summary>
        private static readonly HashSet<Form> read = new HashSet<Form>();

        /// <summary>
        /// Under Mono the forms of every test share one UI thread: a second one does not get its
        /// timer ticks inside a MessageBox.
        /// </summary>
        static Ui()
        {
            var thread = new Thread(() =>
            {
                // Lets awaits inside scripts resume on this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var watcher = new System.Windows.Forms.Timer { Interval = 100 };
                watcher.Tick += (s, e) =>
                {
                    // A form counts as a message box when its type name contains MessageBox; its
                    // text is read from the private field msgbox_text.
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        // A box may stay open through a tick or two after Close: its text is kept once.
                        if (read.Add(box))
                        {
                            Messages.Add(Get<string>(box, "msgbox_text"));
                        }
                        box.Close();
                    }
                };
                watcher.Start();
                while (true)
                {
                    // Each pass runs at most one queued action, then pumps messages and sleeps 10
                    // ms. A script returns here at its first await and continues from DoEvents;
                    // while an action blocks in ShowDialog, the modal loop keeps the watcher
                    // ticking.
                    if (work.TryTake(out var action))
                    {
                        action();
                    }
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            });
            // A background thread does not keep the test process alive.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Func<Task> script)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            // Messages are cleared when the script starts, not when it is queued. A thrown
            // exception is kept, all open forms are closed, and only then is done set.
            work.Add(async () =>
            {
                Messages.Clear();
                try
                {
                    await script();
                }
                catch (Exception e)
                {
                    error = e;
                }
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    form.Close();
                }
                done.Set();
            });
            // Waits up to 60 seconds and names the forms still open if the script never finished.
            Assert.True(done.Wait(60000), "the forms did not finish: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + " " + f.Text)));
            if (error != null)
            {
                // Rethrows on the test thread with the original stack trace.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static async Task Until(Func<bool> condition, string what, int seconds = 10)
        {
            // The condition is checked before the deadline, so one that is already true returns at
            // once. Each 50 ms delay yields, so the UI thread keeps pumping messages between
            // checks.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                await Task.Delay(50);
            }
        }

        public static T Get<T>(object o, string field)
        {
            // Reads instance fields only, public or not; a field name that does not exist gives
            // null from GetField and so a NullReferenceException.
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        /// <summary>Compares the two images on a grid of points.</summary>
        public static bool Same(Image a, Image b)
        {
            // Copies both images, then compares sizes and a 10 by 10 grid of pixels. Point i takes
            // column i % 10 and row i / 10: for i = 37 on a 200 by 100 image, that is (140, 30).
            using (var x = new Bitmap(a))
            using (var y = new Bitmap(b))
            {
                return x.Size == y.Size && Enumerable.Range(0, 100).All(i =>
                    x.GetPixel(i % 10 * x.Width / 10, i / 10 * x.Height / 10) == y.GetPixel(i % 10 * y.Width / 10, i / 10 * y.Height / 10));
            }
        }
    }

    /// <summary>A python3 stand-in from stubs/, fed on its input and read from its output.</summary>
    sealed class Stand : IDisposable
    {
        private readonly Process process;
        public readonly List<string> Lines = new List<string>();

        public Stand(string script, int port)
        {
            var dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the output directory to the first folder that contains stubs; TrimEnd
            // drops a trailing slash so that GetDirectoryName removes a whole segment.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            }
            process = Process.Start(new ProcessStartInfo("python3", $"{Path.Combine(dir, "stubs", script)} {port}")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            // Data is null when the stream ends, which is why Count skips null lines.
            process.OutputDataReceived += (s, e) => { lock (Lines) Lines.Add(e.Data); };
            process.BeginOutputReadLine();
            // Waits up to 10 seconds for a line containing listening, and goes on even if none
            // appears.
            var end = DateTime.Now.AddSeconds(10);
            while (Count("listening") == 0 && DateTime.Now < end)
            {
                Thread.Sleep(50);
            }
            Port = port;
        }

        public int Port { get; }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and released at once.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public int Count(string text)
        {
            lock (Lines) return Lines.Count(l => l != null && l.Contains(text));
        }

        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        public void Dispose()
        {
            // Kills the process if it is still running, then waits for it to exit.
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
        }
    }
}
