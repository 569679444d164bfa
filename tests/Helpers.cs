/*
 * Base class shared by the fixtures. It starts one upload server process for the whole run, gives
 * every test a fresh working folder with the static state reset, and provides control lookups,
 * event raising and message pumping for tests that run the WinForms UI on the test thread.
 * uploadServer and uploaded are static, so the server and its collected output last across tests
 * and fixtures, while main belongs to each test. openMain, dialog, answer and pump work together:
 * pump runs the messages that a real Application.Run loop would.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

/// <summary>
/// Each test runs in a new folder (hash.dat and log.txt go to the current directory) with the
/// fxcore2 stand-in's accounts file, and the upload stand-in running on this machine.
/// </summary>
public class Helpers
{
    /// <summary>
    /// The folder holding the test assembly. UploadServer.exe and the program files are started or
    /// copied from there.
    /// </summary>
    protected static string binDir = Path.GetDirectoryName(new Uri(typeof(Helpers).Assembly.CodeBase).LocalPath);
    protected static string uploadUrl;
    /// <summary>
    /// Collects every line the upload server prints. Writes are locked because output events arrive
    /// on another thread, and tests search the text for "published" lines.
    /// </summary>
    protected static StringWriter uploaded = new StringWriter();
    static Process uploadServer;

    protected string dir;
    protected Main main;

    /// <summary>
    /// Each line gives a server URL, a login, a password, an account type and one or more account
    /// ids. NewFolder writes this into accounts.txt for every test.
    /// </summary>
    protected const string accounts =
        "http://www.fxcorporate.com demo1 secret1 DEMO 1001 1002\n" +
        "http://dbfx.fxcorporate.com dbdemo secret3 DEMO 3001\n";

    [TestFixtureSetUp]
    public void StartUploadServer()
    {
        // TestFixtureSetUp runs once per derived fixture. The static field means only the first
        // fixture starts the server.
        if (uploadServer != null)
            return;
        // A temporary credentials file holding the one email and password pair the tests publish
        // with.
        string users = Path.GetTempFileName();
        File.WriteAllText(users, "me@example.com pass123\n");
        uploadUrl = "http://127.0.0.1:" + freePort() + "/";
        uploadServer = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(binDir, "UploadServer.exe") + "\" " + uploadUrl + " " + users)
            { UseShellExecute = false, RedirectStandardOutput = true });
        uploadServer.OutputDataReceived += delegate (object s, DataReceivedEventArgs e) { lock (uploaded) uploaded.WriteLine(e.Data); };
        uploadServer.BeginOutputReadLine();
        // Kills the server process when the test domain unloads, so it does not outlive the run.
        AppDomain.CurrentDomain.DomainUnload += delegate { uploadServer.Kill(); };
        // Waits up to 10 s for the server to print "listening". The result is not checked.
        pump(() => uploaded.ToString().Contains("listening"), 10000);
        // The page and query start are appended only after start-up. NewFolder copies the full
        // value into Definitions.upload_url.
        uploadUrl += "fxcm-upload.html?";
    }

    protected static int freePort()
    {
        // Port 0 lets the system choose any free loopback port, and LocalEndpoint reports which
        // one it chose after Start. The port is released again before it is returned.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    [SetUp]
    public void NewFolder()
    {
        // A new GUID-named folder becomes the current directory, so hash.dat and log.txt from one
        // test never reach another.
        dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        Environment.CurrentDirectory = dir;
        File.WriteAllText("accounts.txt", accounts);
        // The FXCORE2_ACCOUNTS variable points at this test's accounts file.
        Environment.SetEnvironmentVariable("FXCORE2_ACCOUNTS", Path.Combine(dir, "accounts.txt"));
        // The store, the active flag and the start switches are static and outlive any window, so
        // each test resets them.
        HashTableObject.removeAll();
        Definitions.upload_url = uploadUrl;
        Main.active = false;
        Program.autorun = Program.runAndExit = false;
        // Passing false means neither call throws when the key or value is already absent.
        Registry.CurrentUser.DeleteSubKeyTree(Main.settingsKey, false);
        Registry.CurrentUser.CreateSubKey(Main.runKey).DeleteValue(Main.runValue, false);
    }

    [TearDown]
    public void CloseMain()
    {
        if (main != null && !main.IsDisposed)
        {
            // If a round is still running, Stop is pressed before the forms are disposed.
            if (Main.active)
                button(main, "buttonLogout").PerformClick();
        }
        // The open forms are copied first, because disposing a form changes Application.OpenForms
        // while it is being enumerated.
        foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
            form.Dispose();
        main = null;
    }

    /// <summary>
    /// Runs the UI thread's messages until the condition holds, as Application.Run would.
    /// </summary>
    protected static bool pump(Func<bool> condition, int milliseconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.ElapsedMilliseconds > milliseconds)
                return false;
            // DoEvents handles queued messages, timer ticks and Invoke calls, and the 20 ms sleep
            // keeps the loop from spinning. pump(() => false, 300) therefore always runs about 300
            // ms and returns false.
            Application.DoEvents();
            Thread.Sleep(20);
        }
        return true;
    }

    protected Main openMain()
    {
        main = new Main();
        main.Show();
        // Gives the new window 300 ms of message handling to finish starting up.
        pump(() => false, 300);
        return main;
    }

    protected static void addAccount(string login, string name, string password, string url, string accountId, bool enable)
    {
        // Stores the account the way the dialog does: the password is encrypted with
        // Definitions.protectedKey, the type is "DEMO" and the message is empty.
        HashTableObject.insert(login, name, "FXCM", tripple.Encryption(password, Definitions.protectedKey), "", url, "DEMO", accountId, "");
        HashTableObject.updateEnable(login, enable);
    }

    protected static T find<T>(Control root, string name) where T : Control
    {
        // Searches all nested controls. If no control has that name, indexing [0] throws and the
        // test fails.
        return (T)root.Controls.Find(name, true)[0];
    }

    protected static Button button(Control root, string name) { return find<Button>(root, name); }
    protected static TextBox text(Control root, string name) { return find<TextBox>(root, name); }

    /// <summary>
    /// Only a visible editForm counts, so a hidden or closed dialog gives null.
    /// </summary>
    protected static editForm dialog()
    {
        foreach (Form form in Application.OpenForms)
            if (form is editForm && form.Visible)
                return (editForm)form;
        return null;
    }

    /// <summary>
    /// Raises a grid event the way a mouse action on the grid does.
    /// </summary>
    protected static void raise(DataGridView grid, string method, EventArgs e)
    {
        // Calls the grid's protected On... method by reflection. This raises the event and also
        // runs the grid's own handling of it.
        typeof(DataGridView).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { e });
    }

    /// <summary>
    /// Presses the button of the next message box shown.
    /// </summary>
    protected static void answer(string buttonText)
    {
        // A Forms timer ticks on the UI thread, including inside the message loop a modal box
        // runs. Every 200 ms it looks for a modal form with a button whose text, with '&' removed,
        // matches; it stops after the first press.
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        timer.Interval = 200;
        timer.Tick += delegate {
            foreach (Form form in Application.OpenForms)
                foreach (Control control in form.Controls)
                    if (control is Button && control.Text.Replace("&", "") == buttonText && form.Modal)
                    {
                        timer.Stop();
                        ((Button)control).PerformClick();
                        return;
                    }
        };
        timer.Start();
    }

    protected void publish(string email, string password)
    {
        // Fills in the email and password and presses Start, which is buttonLogin.
        text(main, "textBoxEmail").Text = email;
        text(main, "textBoxPass").Text = password;
        button(main, "buttonLogin").PerformClick();
    }

    protected static string message(string login)
    {
        // The login must be stored; otherwise the cast gives null and the call throws.
        return ((AccountObject)HashTableObject.getObject(login)).getMessage();
    }
}
