// Test helpers: one STA thread with a message loop runs every test, as the host program runs the
// panes; message boxes are answered with their first button and their text recorded; other new
// windows are handed to the test. SrsData makes the reporting server's data in a temporary folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanteNo.Tests
{
    internal static class Ui
    {
        static Form main;
        static readonly HashSet<Form> seen = new HashSet<Form>();
        static Func<Form, bool> onForm;

        /// <summary>"caption: text" of every message box shown during the test.</summary>
        public static readonly List<string> Messages = new List<string>();

        /// <summary>Starts the UI thread once (not from a static constructor, which it would wait for).</summary>
        static void Start()
        {
            if (main != null) return;
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                main = new Form();
                IntPtr handle = main.Handle;
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += Watch;
                timer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        /// <summary>Runs the test body on the UI thread, bounded to 60 seconds.</summary>
        public static void Run(Action body)
        {
            Start();
            Exception error = null;
            ManualResetEvent done = new ManualResetEvent(false);
            main.BeginInvoke((Action)(() =>
            {
                try { Messages.Clear(); onForm = null; body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    onForm = null;
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != main).ToList()) f.Dispose();
                    done.Set();
                }
            }));
            if (!done.WaitOne(60000)) throw new TimeoutException("The test did not finish within 60 s.");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>The next new window is handed to act (run from its own message loop) once.</summary>
        public static void OnWindow<T>(Action<T> act) where T : Form
        {
            onForm = f =>
            {
                if (!(f is T)) return false;
                onForm = null;
                f.BeginInvoke((Action)(() => act((T)f)));
                return true;
            };
        }

        static void Watch(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f == main || !f.Visible || seen.Contains(f)) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    seen.Add(f);
                    Messages.Add(f.Text + ": " + Field(f, "msgbox_text"));
                    Button first = ((Button[])Field(f, "buttons")).First(b => b != null);
                    f.BeginInvoke((Action)first.PerformClick);
                }
                else if (onForm != null && onForm(f)) seen.Add(f);
            }
        }

        /// <summary>Lets the message loop run for the given time.</summary>
        public static void Pump(int milliseconds = 300)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
        }

        /// <summary>Pumps until the condition holds or 10 seconds pass.</summary>
        public static bool Until(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(10); }
            return condition();
        }

        /// <summary>Does the host's part: the pane in a shown window.</summary>
        public static Form Host(Control pane)
        {
            Form window = new Form { Width = 1000, Height = 600 };
            pane.Dock = DockStyle.Fill;
            window.Controls.Add(pane);
            window.Show();
            Pump();
            return window;
        }

        /// <summary>
        /// A header click on the pane's column showing item, then that item of its column menu.
        /// Mono's ContextMenu.Show blocks until the menu closes, so a timer closes it.
        /// </summary>
        public static void ColumnMenu(Control pane, int item, string menuItem)
        {
            AxXtremeReportControl.AxReportControl grid = Get<AxXtremeReportControl.AxReportControl>(pane, "ReportControlMain");
            System.Windows.Forms.Timer close = new System.Windows.Forms.Timer { Interval = 100 };
            close.Tick += delegate { close.Dispose(); (Field(Field(pane, "ColumnPopup"), "Wnd") as Control)?.Hide(); };
            close.Start();
            System.Drawing.Rectangle header = grid.HeaderBounds(grid.Columns.Find(item));
            grid.MouseAt(MouseButtons.Left, header.X + 5, header.Y + 5);
            Get<MenuItem>(pane, menuItem).PerformClick();
        }

        /// <summary>A private field of the first-commit code, such as a designer control.</summary>
        public static T Get<T>(object owner, string name) { return (T)Field(owner, name); }

        public static object Field(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }
    }

    /// <summary>The reporting server's data for service TEST, company 0, in a temporary folder.</summary>
    internal sealed class SrsData : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "srs-" + Guid.NewGuid().ToString("N"));
        public string Company { get { return Path.Combine(Root, "TEST", "0"); } }

        public SrsData(string operators = "<Operator Code='ADMIN'><Activity Code='651'>Y</Activity><Activity Code='652'>Y</Activity><Activity Code='655'>Y</Activity><Activity Code='668'>Y</Activity></Operator>")
        {
            Directory.CreateDirectory(Company);
            Environment.SetEnvironmentVariable("SRS_DATA", Root);
            Write("Operators.xml", "<Operators>" + operators + "</Operators>");
        }

        public void Write(string file, string text)
        {
            string path = Path.Combine(Company, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        public string Read(string file) { return File.ReadAllText(Path.Combine(Company, file)); }

        /// <summary>Serves an executable script under that name; it records its run in the returned file.</summary>
        public string Served(string file)
        {
            string marker = Path.Combine(Root, Path.GetFileName(file) + ".opened");
            Write(file, "#!/bin/sh\necho opened > '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + Path.Combine(Company, file) + "'").WaitForExit();
            return marker;
        }

        public void Dispose() { try { Directory.Delete(Root, true); } catch (IOException) { } }
    }
}
