/*
 * Runs publishing rounds through the main window's Start (buttonLogin) and Stop (buttonLogout). It
 * checks the status label, each account's stored message, which controls are enabled and the lines
 * the upload server prints. Tests wait with pump until roundEnded holds, which means a countdown
 * has started or Start is usable again. Some tests start the program as a separate process or in a
 * separate AppDomain, and some rely on the registry values that NewFolder clears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

/// <summary>
/// Jobs 6 to 11: publishing rounds, Stop, start arguments, run at startup, exit, no fxcore2.
/// </summary>
[TestFixture]
public class PublishTests : Helpers
{
    Label status { get { return find<Label>(main, "statusLabel"); } }

    bool roundEnded()
    {
        // A round is over once the time-left label shows a countdown to the next round, or once
        // Start is enabled again.
        return find<Label>(main, "timeLeftLabel").Text != "" || button(main, "buttonLogin").Enabled;
    }

    void publishOneRound()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", true);
        openMain();
        publish("me@example.com", "pass123");
        Assert.IsTrue(pump(roundEnded, 20000));
    }

    [Test]
    public void StartPublishesEachEnabledAccountAndCountsDown()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", true);
        // The second account's URL ends in "/Hosts.jsp" and has no account id. The server log must
        // still show "published 3001" under the base URL, so the id comes from the server's
        // account list.
        addAccount("dbdemo", "Second", "secret3", Definitions.dbfx_URL + "/Hosts.jsp", "", true);
        openMain();
        publish("me@example.com", "pass123");
        Assert.IsTrue(pump(roundEnded, 20000));

        Assert.AreEqual(Definitions.message_publish_ok, status.Text);
        // The countdown is shown as minutes and two-digit seconds, for example "4:59".
        StringAssert.IsMatch(@"^\d+:\d\d$", find<Label>(main, "timeLeftLabel").Text);
        Assert.IsTrue(Main.active);
        Assert.IsFalse(text(main, "textBoxEmail").Enabled);
        Assert.IsFalse(button(main, "buttonNewAccount").Enabled);
        Assert.AreEqual(Definitions.message_publish_ok, message("demo1"));
        Assert.AreEqual(Definitions.message_publish_ok, message("dbdemo"));
        // Column 3 of the row receives a value after a successful publish. The failure test
        // expects null there for an account it skips.
        Assert.IsNotNull(main.dataGridAccounts[3, 1].Value);
        string log = uploaded.ToString();
        StringAssert.Contains("published 1001 (First) for me@example.com: http://www.fxcorporate.com/", log);
        StringAssert.Contains("published 3001 (Second) for me@example.com: http://dbfx.fxcorporate.com/", log);
    }

    [Test]
    public void EachFailingAccountGetsItsOwnMessage()
    {
        // Four accounts cover four outcomes: a wrong password, an unknown server, an id the server
        // does not list (9999) and an account that is not enabled, which keeps an empty message.
        addAccount("demo1", "Bad password", "wrong", Definitions.fxcm_URL, "1001", true);
        addAccount("dbdemo", "Bad url", "secret3", "http://unknown.example", "3001", true);
        HashTableObject.insert("demo2", "Bad id", "FXCM", tripple.Encryption("secret1", Definitions.protectedKey), "", Definitions.fxcm_URL, "DEMO", "9999", "");
        HashTableObject.insert("demo1x", "Disabled", "FXCM", tripple.Encryption("secret1", Definitions.protectedKey), "", Definitions.fxcm_URL, "DEMO", "1001", "");
        // Adding demo2 to the accounts file lets its login succeed, so only the account id lookup
        // fails.
        File.AppendAllText("accounts.txt", "http://www.fxcorporate.com demo2 secret1 DEMO 1001\n");
        HashTableObject.updateEnable("demo2", true);
        openMain();
        publish("me@example.com", "pass123");
        Assert.IsTrue(pump(roundEnded, 20000));

        Assert.AreEqual(Definitions.message_fxcm_inccorect_details, message("demo1"));
        Assert.AreEqual(Definitions.message_wrong_url, message("dbdemo"));
        Assert.AreEqual(Definitions.message_no_accounts_found, message("demo2"));
        Assert.AreEqual("", message("demo1x"));
        Assert.IsNull(main.dataGridAccounts[3, 3].Value);
    }

    [Test]
    public void UploadFailuresShowOnTheAccount()
    {
        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", true);
        openMain();
        // A wrong upload password must leave the upload's own error message on the account.
        publish("me@example.com", "wrong");
        Assert.IsTrue(pump(roundEnded, 20000));
        Assert.AreEqual(Definitions.obrino_inccorect_details, message("demo1"));
        button(main, "buttonLogout").PerformClick();

        // A port that was just released has nothing listening. Pressing Start again must store the
        // cannot-connect message and write an "ERROR: LogicThread" line into this test's log.txt.
        Definitions.upload_url = "http://127.0.0.1:" + freePort() + "/fxcm-upload.html?";
        button(main, "buttonLogin").PerformClick();
        Assert.IsTrue(pump(() => message("demo1") == Definitions.message_cant_connect_to_obrino, 20000));
        StringAssert.Contains("ERROR: LogicThread", File.ReadAllText("log.txt"));
    }

    [Test]
    public void NothingToPublishEndsTheRoundWithAReason()
    {
        openMain();
        // The window checks its own input: an empty email is marked pink with the required
        // message, and no round starts.
        publish("", "pass123");
        Assert.AreEqual(Definitions.message_required_field, text(main, "textBoxEmail").Text);
        Assert.AreEqual(Color.Pink, text(main, "textBoxEmail").BackColor);
        Assert.IsFalse(Main.active);
        // The pink mark is cleared before each new attempt, in the same way the dialog tests do.
        text(main, "textBoxEmail").BackColor = Color.White;
        // An invalid email and an empty password are both reported in one press.
        publish("not an address", "");
        Assert.AreEqual(Definitions.message_invalid_email, text(main, "textBoxEmail").Text);
        Assert.AreEqual(Definitions.message_required_field, text(main, "textBoxPass").Text);
        Assert.IsFalse(Main.active);

        text(main, "textBoxEmail").BackColor = text(main, "textBoxPass").BackColor = Color.White;
        publish("me@example.com", "pass123");
        // With valid input but an empty store the round ends with message_no_accounts. A store
        // holding only disabled accounts ends with message_no_account_enable and leaves Start
        // enabled.
        Assert.IsTrue(pump(() => status.Text == Definitions.message_no_accounts, 10000));

        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", false);
        button(main, "buttonLogin").PerformClick();
        Assert.IsTrue(pump(() => status.Text == Definitions.message_no_account_enable, 10000));
        Assert.IsTrue(button(main, "buttonLogin").Enabled);
    }

    [Test]
    public void StopCancelsAndEnablesTheInputs()
    {
        publishOneRound();
        button(main, "buttonLogout").PerformClick();

        Assert.IsFalse(Main.active);
        Assert.AreEqual(Definitions.message_user_aborted, status.Text);
        // After Stop, every input and Start are enabled again, while Stop itself is disabled.
        foreach (string name in new string[] { "textBoxEmail", "textBoxPass", "numericInterval", "checkBoxRun", "buttonLogin", "buttonNewAccount" })
            Assert.IsTrue(find<Control>(main, name).Enabled, name);
        Assert.IsFalse(button(main, "buttonLogout").Enabled);
    }

    [Test]
    public void AutorunStartsWithTheSavedSettings()
    {
        // Autorun with no saved settings fails the start check at once, writing the required
        // message into the email box.
        Program.autorun = true;
        openMain();
        Assert.AreEqual(Definitions.message_required_field, text(main, "textBoxEmail").Text);
        main.Dispose();

        addAccount("demo1", "First", "secret1", Definitions.fxcm_URL, "1001", true);
        RegistryKey settings = Registry.CurrentUser.CreateSubKey(Main.settingsKey);
        settings.SetValue("email", "me@example.com");
        // Saved settings live under the settings key: the email, the encrypted password in Base64,
        // and the interval as text. The window must start a round on its own and read the interval
        // as 5.
        settings.SetValue("password", Convert.ToBase64String(tripple.Encryption("pass123", Definitions.protectedKey)));
        settings.SetValue("interval", "5");
        openMain();
        Assert.IsTrue(pump(roundEnded, 20000));
        Assert.AreEqual(Definitions.message_publish_ok, message("demo1"));
        Assert.AreEqual(5, Main.mfbPublishInterval);
    }

    /// <summary>
    /// Copies only the named files from the test folder into a new bin folder and returns that
    /// folder.
    /// </summary>
    string copyProgram(params string[] files)
    {
        string exeDir = Path.Combine(dir, "bin");
        Directory.CreateDirectory(exeDir);
        foreach (string file in files)
            File.Copy(Path.Combine(binDir, file), Path.Combine(exeDir, file));
        return exeDir;
    }

    [Test]
    public void RunAndExitPublishesOnceAndEnds()
    {
        // A round runs and is stopped in this process first. upload_url is then overwritten, so
        // only the child process's config.properties can lead to the server.
        addAccount("demo1", "Process", "secret1", Definitions.fxcm_URL, "1002", true);
        openMain();
        publish("me@example.com", "pass123");
        Assert.IsTrue(pump(roundEnded, 20000));
        button(main, "buttonLogout").PerformClick();
        Definitions.upload_url = "unused";

        string exeDir = copyProgram("Publisher.exe", "fxcore2.dll");
        File.WriteAllText(Path.Combine(exeDir, "config.properties"), "# test\nupload_url = " + uploadUrl + "\n");
        // The child inherits this process's current directory and environment, so it finds the
        // same hash.dat and accounts file. It must exit within 30 s and publish account 1002.
        Process publisher = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(exeDir, "Publisher.exe") + "\" /runAndExit x") { UseShellExecute = false });
        Assert.IsTrue(publisher.WaitForExit(30000));
        StringAssert.Contains("published 1002 (Process)", uploaded.ToString());
    }

    [Test]
    public void RunAtStartupWritesAndRemovesTheRunValue()
    {
        openMain();
        CheckBox run = find<CheckBox>(main, "checkBoxRun");
        run.Checked = true;
        // Ticking the box writes a Run value ending in the quoted exe path and the /autorun
        // switch. A new window must show the box ticked, and unticking it deletes the value.
        StringAssert.EndsWith(".exe\" /autorun", (string)Registry.CurrentUser.OpenSubKey(Main.runKey).GetValue(Main.runValue));
        main.Dispose();
        openMain();
        run = find<CheckBox>(main, "checkBoxRun");
        Assert.IsTrue(run.Checked);
        run.Checked = false;
        Assert.IsNull(Registry.CurrentUser.OpenSubKey(Main.runKey).GetValue(Main.runValue));
    }

    [Test]
    public void ClosingAsksAndYesEndsPublishing()
    {
        publishOneRound();
        // Answering "No" cancels the close and leaves the window shown and publishing. "Yes"
        // disposes the window and stops publishing.
        answer("No");
        main.Close();
        Assert.IsTrue(main.Visible);
        Assert.IsTrue(Main.active);

        answer("Yes");
        main.Close();
        Assert.IsTrue(main.IsDisposed);
        Assert.IsFalse(Main.active);
    }

    [Test]
    public void WithoutFxcore2StartShowsTheDownloadLink()
    {
        // fxcore2.dll is left out of the copy. A new AppDomain based on that folder therefore
        // cannot load it when the window starts publishing.
        string exeDir = copyProgram("Publisher.exe", "Publisher.Tests.dll", "nunit.framework.dll", "config.properties");
        AppDomain domain = AppDomain.CreateDomain("without fxcore2", null, new AppDomainSetup { ApplicationBase = exeDir });
        domain.DoCallBack(startWithoutFxcore2);
        // The other domain returns plain text through SetData and GetData: the status, a space and
        // the link's Visible value, as in "<message> True".
        Assert.AreEqual(Definitions.message_no_order_to_go + " " + true, domain.GetData("result"));
        AppDomain.Unload(domain);
    }

    /// <summary>
    /// DoCallBack receives a static method, so no test instance has to cross into the other domain.
    /// The window, the clicks and the pump all run inside that domain.
    /// </summary>
    static void startWithoutFxcore2()
    {
        Main main = new Main();
        main.Show();
        find<TextBox>(main, "textBoxEmail").Text = "me@example.com";
        find<TextBox>(main, "textBoxPass").Text = "pass123";
        find<Button>(main, "buttonLogin").PerformClick();
        pump(() => false, 300);
        AppDomain.CurrentDomain.SetData("result", find<Label>(main, "statusLabel").Text + " " + find<LinkLabel>(main, "linkDownload").Visible);
        main.Dispose();
    }
}
