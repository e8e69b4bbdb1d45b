/*
 * Test host for the planner window. Planner sets up a temporary working folder with the run-time
 * files and fresh sqlite databases and can start the local web and FTP host; on Dispose it undoes
 * the changes to the working directory, the registry and the folder. Ui runs each test body on its
 * own STA thread and reaches into the forms by reflection. A modal dialog blocks the thread that
 * opens it, so Ui.Answer installs a Windows Forms timer that finds the dialog and acts on it, and
 * any error that handler hits is handed back to Ui.Run. Tests run one at a time because the
 * current directory, the registry key and answer_error are shared.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using dravalio.schoolmaster.month_gongmun;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace month_gongmun.Tests
{
    /// <summary>
    /// A working folder with the program's run-time files and fresh databases, and the school web
    /// host (serve.sh: php-cli and pyftpdlib) on free ports, written into inis.ini. The user's saved
    /// window place (Mono's registry) is put back as it was when the planner is disposed.
    /// </summary>
    public sealed class Planner : IDisposable
    {
        /// <summary>
        /// Repo is the folder holding serve.sh, Work is the temporary working folder, and Root is
        /// the web server's document root inside it.
        /// </summary>
        public readonly string Repo, Work, Root;
        readonly string old_dir = Environment.CurrentDirectory;
        /// <summary>
        /// Values under this key are copied before a test and written back on Dispose, so window
        /// places saved by tests do not persist.
        /// </summary>
        const string RegSetting = @"Software\BelbeVel\SchoolMaster\2012\month_plan";
        readonly Dictionary<string, object> old_place;
        /// <summary>
        /// Output of serve.sh, passed to kill by Stop; an empty string means there is nothing to
        /// stop.
        /// </summary>
        string pids = "";

        public Planner(bool server = true)
        {
            // Starts at the test binaries and walks up one folder at a time until a folder holds
            // serve.sh.
            Repo = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Repo, "serve.sh"))) Repo = Path.GetDirectoryName(Repo.TrimEnd('/'));
            // old_place stays null when the key does not exist, and Dispose then only deletes what
            // the test created.
            using (RegistryKey k = Registry.CurrentUser.OpenSubKey(RegSetting))
                if (k != null) old_place = k.GetValueNames().ToDictionary(n => n, n => k.GetValue(n));
            Work = Path.Combine(Path.GetTempPath(), "mg_" + Guid.NewGuid().ToString("N"));
            Root = Path.Combine(Work, "webroot");
            string rt = Path.Combine(Repo, "src/runtime");
            foreach (string f in Directory.GetFiles(rt, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(Work, f.Substring(rt.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                // Each .sql script is run through sqlite3 into a .mdb with the same name, so every
                // test starts from fresh databases; all other files are copied as they are.
                if (f.EndsWith(".sql")) Sh("sqlite3 '" + to.Replace(".sql", ".mdb") + "' < '" + f + "'");
                else File.Copy(f, to);
            }
            Directory.CreateDirectory(Root);
            // Both URLs go into the working folder's inis.ini before any window reads it.
            int web = free_port(), ftp = free_port();
            inicls.IniControl.setIni(Path.Combine(Work, "inis.ini"), "server", "web", "http://127.0.0.1:" + web + "/");
            inicls.IniControl.setIni(Path.Combine(Work, "inis.ini"), "server", "ftp", "ftp://127.0.0.1:" + ftp + "/");
            // Relative paths now resolve inside the working folder.
            Environment.CurrentDirectory = Work;
            // With server false nothing listens on the written ports; otherwise the trimmed output
            // is kept for kill in Stop.
            if (server) pids = Sh("bash '" + Path.Combine(Repo, "serve.sh") + "' '" + Root + "' " + web + " " + ftp).Trim();
        }

        static int free_port()
        {
            // Binding to port 0 and reading the endpoint gives the port the system chose; the
            // listener is then stopped so the host can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        public static string Sh(string cmd)
        {
            // The command runs under bash -c, and inner double quotes are escaped so the command
            // can hold quoted arguments, as the sqlite3 update in PlannerTests does.
            ProcessStartInfo si = new ProcessStartInfo("bash", "-c \"" + cmd.Replace("\"", "\\\"") + "\"");
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            using (Process p = Process.Start(si))
            {
                // Standard output is read to the end before waiting, so a full pipe cannot stall
                // the child process.
                string o = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // A nonzero exit code fails the calling test, with the command in the message.
                Assert.True(p.ExitCode == 0, cmd + " failed");
                return o;
            }
        }

        public void Stop()
        {
            // The sleep gives the killed processes a moment to end; pids is then cleared, so a
            // Dispose that follows a test's own Stop does nothing more.
            if (pids != "") Sh("kill " + pids + "; sleep 0.3");
            pids = "";
        }

        /// <summary>A file on the school web server.</summary>
        public string this[string path]
        {
            // Missing files read as null, so tests can tell an absent file from an empty one.
            get { string p = Path.Combine(Root, path); return File.Exists(p) ? File.ReadAllText(p, Encoding.UTF8) : null; }
            // Parent folders are created as needed, and the text is written as UTF-8 without a
            // byte order mark.
            set { string p = Path.Combine(Root, path); Directory.CreateDirectory(Path.GetDirectoryName(p)); File.WriteAllText(p, value, new UTF8Encoding(false)); }
        }

        public string Ini(string file, string section, string key)
        {
            return inicls.IniControl.getIni(Path.Combine(Work, file), section, key);
        }

        public void Dispose()
        {
            Stop();
            Environment.CurrentDirectory = old_dir;
            // The key is removed even if no test wrote to it (false suppresses the missing-key
            // error), then refilled from old_place.
            Registry.CurrentUser.DeleteSubKeyTree(RegSetting, false);
            if (old_place != null)
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(RegSetting))
                    foreach (var v in old_place) k.SetValue(v.Key, v.Value);
            // Errors while removing the folder are swallowed, so a file still in use does not fail
            // the test at teardown.
            try { Directory.Delete(Work, true); } catch { }
        }
    }

    /// <summary>Drives the planner window as a user would, on a UI thread of its own.</summary>
    public static class Ui
    {
        /// <summary>
        /// Holds the first exception from an Answer handler; Run clears it at the start and reports
        /// it in place of the test's own error.
        /// </summary>
        static Exception answer_error;

        /// <summary>Runs a test's steps on a UI thread; a test that hangs (an open dialog) fails.</summary>
        public static void Run(Action a)
        {
            Exception ex = null;
            answer_error = null;
            // Windows Forms needs a single-threaded apartment thread; the body's exception is
            // caught so it can be rethrown on the test thread.
            Thread t = new Thread(() => { try { a(); } catch (Exception e) { ex = e; } });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Two minutes without finishing means a dialog was left open; the thread is aborted
            // and the test fails.
            if (!t.Join(120000)) { t.Abort(); throw new TimeoutException("the window did not finish"); }
            // An Answer handler's error wins, because its dialog was cancelled and any later
            // failure is only a result of that.
            ex = answer_error ?? ex;
            if (ex != null) throw new Exception(ex.Message, ex);
        }

        public static Form1 Open(string kind)
        {
            // A null kind uses the parameterless constructor.
            Form1 f = kind == null ? new Form1() : new Form1(kind);
            f.Show();
            Wait(f);
            return f;
        }

        /// <summary>Pumps messages until the month has loaded (the title no longer says 로딩).</summary>
        public static void Wait(Form f)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Pumps in 100 ms steps for up to 20 seconds, and the assert then fails a load that
            // never ended.
            do { Pump(100); } while (f.Text.Contains("로딩") && sw.ElapsedMilliseconds < 20000);
            Assert.DoesNotContain("로딩", f.Text);
        }

        public static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // DoEvents runs pending messages, including timer ticks and Answer handlers, with
            // short sleeps in between.
            while (sw.ElapsedMilliseconds < ms) { Application.DoEvents(); Thread.Sleep(10); }
        }

        public static void Month(Form1 f, string month)
        {
            // Selects the item the way a pick from the list would, and Wait then covers the
            // reload.
            Get<ComboBox>(f, "comboBox1").SelectedItem = month;
            Wait(f);
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            FieldInfo fi = null;
            // Climbs the base types, so fields declared on a parent class are found too; a name
            // found nowhere leaves fi null, and GetValue then throws.
            for (; fi == null && t != null; t = t.BaseType) fi = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)fi.GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            // Unlike Get, this looks only at the object's own type.
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // Picks the first method with the given name and argument count, so overloads with the
            // same count are not told apart.
            return o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        /// <summary>Raises a control's event the way Windows Forms does, through its OnXxx method.</summary>
        public static void Raise(object c, string on, EventArgs e)
        {
            Type t = c.GetType();
            MethodInfo m = null;
            // Prefers the overload that takes the exact event args type, otherwise any method of
            // that name, climbing base types until one is found.
            for (; m == null; t = t.BaseType) m = t.GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                ?? t.GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic);
            m.Invoke(c, new object[] { e });
        }

        public static void RightClick(Control c, int x = 5, int y = 5)
        {
            // Raises a right-button mouse-up, at (5,5) by default, as a right click ends.
            Raise(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, x, y, 0));
        }

        /// <summary>When a window of type T opens (a dialog), runs act on it from a timer.</summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            // A Windows Forms timer ticks on this thread's message loop, which a modal dialog
            // keeps running, so the handler fires while ShowDialog blocks the caller.
            System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer();
            tm.Interval = 200;
            tm.Tick += (s, e) =>
            {
                // Only a visible form of type T counts; until one appears, each tick does nothing.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                // The timer is stopped before act runs, so each Answer acts on one dialog, once.
                tm.Stop();
                // A failure is kept for Run, and the dialog is cancelled so ShowDialog returns
                // instead of hanging the test.
                try { act(f); }
                catch (Exception ex) { answer_error = answer_error ?? ex; f.DialogResult = DialogResult.Cancel; }
            };
            tm.Start();
        }

        public static void Click(Form f, string button)
        {
            Get<Button>(f, button).PerformClick();
        }

        /// <summary>The texts shown in a day cell, found by its month.day key.</summary>
        public static List<string> Day(Form1 f, string amd)
        {
            // Reads column 0 of every row in the day's grid.
            return Cell(f, amd).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();
        }

        public static DataGridView Cell(Form1 f, string amd)
        {
            // Each tag is split on '_', and part 3 carries the month.day key, such as 12.25; only
            // visible grids count.
            return Get<DataGridView[]>(f, "labelarr_nae").First(g => g.Visible && g.Tag.ToString().Split('_')[3] == amd);
        }

        public static Label DayLabel(Form1 f, string amd)
        {
            // Labels whose tag has three or fewer parts are skipped before part 3 is read.
            return Get<Label[]>(f, "labelarr_mmdd").First(l => l.Visible && l.Tag.ToString().Split('_').Length > 3 && l.Tag.ToString().Split('_')[3] == amd);
        }

        public static void Close(Form f)
        {
            // The pump lets close handling run, including the saving of the window place and the
            // sign-off setting, which later steps read.
            f.Close();
            Pump(200);
        }
    }
}
