/*
 * Runs a background loop that takes each enabled account from the shared ordered dictionary, logs
 * it in through the FXCoreWrapper, fetches its account reports and sends each report's URL to an
 * upload endpoint with an HTTP GET. Each result is written to that account's grid row on the Main
 * form. The constructor sets the process-wide TLS protocols and builds the thread, and start
 * launches it. Each pass of run ends either in sleep, which counts down the publish interval and
 * lets the loop start the next pass, or in abort, which re-enables the form's controls, logs out
 * and ends the thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Threading;
using System.Web;
using fxcore2;
using System.Windows.Forms;
using System.Security.Cryptography;

class LogicThread
{


   
    /// <summary>
    /// Matches the signature of Main.Process, so that method can be started on a pool thread with
    /// BeginInvoke and joined later with EndInvoke.
    /// </summary>
    delegate void ProcessDelegate();
    public int count;
    public Thread thrd;

    /// <summary>
    /// Static, so it is shared across instances; it is set to the grid row index of the current
    /// account just before Main.Process is started.
    /// </summary>
    public static int runIndex;



    private Main main;
    private DataGridView dataGridview1;

    /// <summary>
    /// Stays false until sleep has run at least one countdown tick, and abort sets it back to
    /// false. run uses it to report STATUS_NO_CONNECTION_TRY_AGAIN as a wrong URL on the first pass
    /// and as no connection on later passes.
    /// </summary>
    Boolean success = false;



    private TripleDESCryptoServiceProvider tDESalg = new TripleDESCryptoServiceProvider();

    FXCoreWrapper mWrapper = null;
   


    /// <summary>
    /// Set true when the dictionary holds at least one key, whether or not any account is enabled;
    /// it picks which abort message is shown.
    /// </summary>
    public  static bool haveAccounts = false;

    /// <summary>
    /// Set once sleep finishes a full countdown, so it is true from the second pass onward.
    /// </summary>
    public static bool cameFromSleep = false;
    /// <summary>
    /// The protocol is set before any request is made; the thread is built here but does not run
    /// until start is called. Both static flags are reset, so a new instance treats its first pass
    /// as a first run.
    /// </summary>
    public LogicThread( string name,Main main,FXCoreWrapper mWrapper, DataGridView datagridview1)
    {
        SetSecurityProtocol();
        dataGridview1 = datagridview1;
        this.mWrapper = mWrapper;
        count = 0;
        // Each round ends in sleep, and the loop starts the next one; abort ends the thread.
        thrd = new Thread(delegate () { while (true) run(); });
        this.main = main;

        cameFromSleep = false;
        haveAccounts = false;
    }


    /// <summary>
    /// Millisecond units used by sleep; for example MINUTE is 60 * 1000 = 60000 and DAY is
    /// 86400000.
    /// </summary>
    static long SECOND = 1000;
    static long MINUTE = 60 * SECOND;
    static long HOUR = 60 * MINUTE;
    static long DAY = 24 * HOUR;

    /// <summary>
    /// One pass over every account in dictionary order, run on thrd; each call ends in sleep or
    /// abort.
    /// </summary>
    void run()
    {
        main.clearStatus();
        main.clearMessages();
        main.initPic();
        main.setTimeLeftLabel("");

        var runCount = 0;

        

        // The keys are copied so that one index i selects both the dictionary entry and grid row
        // i. This means row i of the grid is taken to be the row for the account at key i.
        OrderedDictionary accounts = HashTableObject.getHash();
        ArrayList keys = new ArrayList(accounts.Keys);

        if (keys.Count > 0)
        {

            for (int i = 0; i < keys.Count; i++)
            {
                haveAccounts = true;

                    AccountObject data = (AccountObject)accounts[keys[i]];

                    // Main.active is checked for each account, so clearing it partway through a
                    // pass skips the accounts that remain.
                    if (data.getEnable() && Main.active)
                    {

                        main.imageStatus = false;
                        // The grid belongs to the UI thread, so the cell change is marshalled with
                        // Invoke; cell 3 of the row shows the processing image.
                        main.Invoke(new MethodInvoker(delegate { main.dataGridAccounts.Rows[i].Cells[3].Value = main.picProcessing.Image; }));

                        runIndex = i;

                        ProcessDelegate processDelegate = main.Process;

                        // Main.Process runs at the same time as the login and upload below;
                        // EndInvoke further down waits for it and rethrows any exception it
                        // raised.
                        IAsyncResult res = processDelegate.BeginInvoke(null, null);



                        // Counts accounts attempted, not accounts that succeeded, so a pass in
                        // which every login fails still ends in sleep and not in abort.
                        runCount++;

                        main.setCheckBoxRunEnabled(false);
                        main.setObrinoIdEnabled(false);
                        main.setObrinoPassEnabled(false);
                        main.setPublishIntervalEnabled(false);
                        main.setButtonLoginEnabled(false);
                        main.setButtonLogoutEnabled(true);
                        main.showDownloadLink(false);
                        main.setStatusLabel("Account " + keys[i] + ", " + string.Format(Definitions.message_connecting_to_fxcm, data.getbroker()));
                        // The stored password bytes are Base64-encoded and passed with
                        // Definitions.protectedKey to tripple.Decryption, and the result goes to
                        // Login together with the url, type, an empty string and the pin.
                        int connectionStatus = mWrapper.Login(keys[i].ToString(), tripple.Decryption(Convert.ToBase64String( data.getPassword()), Definitions.protectedKey), data.getUrl(), data.getType(), "",data.getPin());

                        if (connectionStatus == FXCoreWrapper.TRADING_UNAVAILABLE)
                        {
                            main.changeAccountStatus(Definitions.message_trading_unavaible, false, i);
                        }
                        else if (connectionStatus == FXCoreWrapper.STATUS_WRONG_URL)
                        {
                            main.changeAccountStatus(string.Format(Definitions.message_wrong_url,data.getbroker()), false, i);
                        }
                        else if (connectionStatus == FXCoreWrapper.STATUS_NO_CONNECTION_TRY_AGAIN)
                        {
                            if (success)
                            {
                                main.changeAccountStatus(Definitions.message_no_connection, false, i);
                            }
                            else
                            {
                                main.changeAccountStatus(string.Format(Definitions.message_wrong_url,data.getbroker()), false, i);
                            }
                        }
                        else if (connectionStatus == FXCoreWrapper.STATUS_GENARAL_ERROR)
                        {
                            main.changeAccountStatus(Definitions.message_contact_us, false, i);
                        }
                        else
                        {

                            // The remaining codes are checked against this class's own constants:
                            // -1 means no connection and 0 means wrong user or password. Any other
                            // value, including STATUS_LOGGED (1), is treated as logged in.
                            if (connectionStatus == STATUS_NO_CONNECTION || connectionStatus == STATUS_WRONG_USER_PASS)
                            {
                                if (connectionStatus == STATUS_WRONG_USER_PASS)
                                {
                                    main.changeAccountStatus(string.Format(Definitions.message_fxcm_inccorect_details,data.getbroker()), false, i);
                                }
                                else if (connectionStatus == STATUS_NO_CONNECTION)
                                {

                                    if (cameFromSleep)
                                    {
                                        main.changeAccountStatus(string.Format(Definitions.message_fxcm_cant_connect,data.getbroker()), false, i);
                                    }
                                    else
                                    {
                                        main.changeAccountStatus(string.Format(Definitions.message_fxcm_cant_connect,data.getbroker()), false, i);
                                    }
                                }

                            }
                            else
                            {

                                // Each returned report gets its own upload request; an empty list
                                // marks the row as having no accounts.
                                List<AccountObject> accountsReports = mWrapper.getAccounts(data.getAccountId());
                                if (accountsReports.Count == 0) {
                                    main.changeAccountStatus(Definitions.message_no_accounts_found, false, i);
                                }
                                else {
                                    foreach (AccountObject accountReport in accountsReports)
                                    {

                                        // The password, report URL and account name are
                                        // URL-encoded, while the email and account id are only
                                        // trimmed. The string is appended directly to
                                        // Definitions.upload_url, so that value must end where a
                                        // query can begin.
                                        string query = string.Format("email={0}&pass={1}&reportUrl={2}&accountId={3}&accountName={4}", Main.mfbEmail.Trim(),
                                                HttpUtility.UrlEncode(Main.mfbPassword.Trim()), HttpUtility.UrlEncode(accountReport.getUrl().Trim()),
                                                accountReport.getAccountId().Trim(), HttpUtility.UrlEncode(data.getName().Trim()));

                                        HttpWebResponse response = null;
                                        try
                                        {
                                            string url = Definitions.upload_url + query;
                                            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);


                                            request.Method = "GET";
                                            // Timeout is in milliseconds: 300000 ms is five
                                            // minutes.
                                            request.Timeout = 300000;

                                            // For an error status such as 401, GetResponse throws
                                            // a WebException rather than returning, so that case
                                            // reaches the catch blocks.
                                            response = (HttpWebResponse)request.GetResponse();
                                        }
                                        catch (ArgumentNullException e)
                                        {
                                            response = null;
                                            Logger.error("LogicThread -"+e.Message+" - "+e.ToString());

                                            if (e.Message == "The remote server returned an error: (401) Unauthorized.")
                                            {
                                                main.changeAccountStatus(Definitions.obrino_inccorect_details, false, i);
                                            }

                                            if (e.Message == "Cannot evaluate expression because the current thread is in a stack overflow state.")
                                            {
                                                main.changeAccountStatus(Definitions.obrino_inccorect_details, false, i);
                                            }

                                            if (e.Message == "The operation has timed out")
                                            {
                                                main.changeAccountStatus(Definitions.obrino_inccorect_details, false, i);
                                            }

                                        }
                                        catch (Exception exc)
                                        {
                                            Logger.error("LogicThread -"+exc.Message + " - " + exc.ToString());
                                            // A refused upload still has its response, so its status is read below.
                                            response = exc is WebException ? (HttpWebResponse)((WebException)exc).Response : null;

                                            if (exc.Message == "The remote server returned an error: (401) Unauthorized.")
                                            {
                                                main.changeAccountStatus(Definitions.obrino_inccorect_details, false, i);
                                            }

                                            if (exc.Message == "Cannot evaluate expression because the current thread is in a stack overflow state.")
                                            {
                                                main.changeAccountStatus(Definitions.obrino_inccorect_details, false, i);
                                            }

                                            if (exc.Message == "The operation has timed out")
                                            {
                                                main.changeAccountStatus(Definitions.obrino_inccorect_details, false, i);
                                            }
                                        }

                                        // A null response means no reply was received. A status
                                        // other than OK or 401 leaves the row status as it was.
                                        // Closing the response releases the connection before the
                                        // next report is sent.
                                        if (response != null)
                                        {
                                            if (response.StatusCode == HttpStatusCode.OK)
                                            {
                                                main.changeAccountStatus(Definitions.message_publish_ok, true, i);
                                            }
                                            else if (response.StatusCode == HttpStatusCode.Unauthorized)
                                            {
                                                main.changeAccountStatus(Definitions.obrino_inccorect_details, false, i);
                                            }

                                            response.Close();
                                        }
                                        else
                                            main.changeAccountStatus(Definitions.message_cant_connect_to_obrino, false, i);
                                    }
                                }
                            }
                        }
                        // Waits for Main.Process to finish before logging out, so the next
                        // account's login does not begin while it is still running.
                        processDelegate.EndInvoke(res);
                        mWrapper.Logout();
                    }
            }

        }


        // If any account was attempted, the pass shows success and counts down; otherwise the
        // thread is aborted with a message that depends on whether the dictionary was empty.
        if (runCount > 0)
        {
            main.setStatusLabel(Definitions.message_publish_ok);
            sleep();
        }
        else
        {
            if (!haveAccounts)
            {
                abort(Definitions.message_no_accounts);
            }
            else
            {
                abort(Definitions.message_no_account_enable);
            }
        }
    }


    public static long secondsLeft = 0;
    /// <summary>
    /// The wait is Main.mfbPublishInterval minutes in milliseconds, and each tick shows the time
    /// left as m:ss before taking one second off. For example, an interval of 2 gives 120000, shown
    /// as "2:00"; at 59000 it shows "0:59"; the last label shown is "0:01". An interval of zero or
    /// less skips the wait entirely.
    /// </summary>
    public void sleep()
    {

        Int64 waitingTime = Main.mfbPublishInterval * MINUTE;
        
        while (waitingTime > 0)
        {
            long leftTime = waitingTime;
            long minutesLeft = leftTime / MINUTE;
            leftTime -= minutesLeft*MINUTE;
            long secondsLeft = leftTime / SECOND;

            string secondString;
            // Pads the seconds to two digits, so 7 becomes "07" and 0 becomes "00".
            if (secondsLeft == 0)
                secondString = "00";
            else if (secondsLeft < 10)
                secondString = "0" + secondsLeft;
            else
                secondString = secondsLeft.ToString();

            main.setTimeLeftLabel(string.Format("{0}:{1}", minutesLeft, secondString));

            
            // Set on every tick, so any completed wait marks later passes as not the first.
            success = true;
            waitingTime -= SECOND;
            Thread.Sleep(1000);
        }
        cameFromSleep = true;
    }

    /// <summary>
    /// Current UTC time with day and month not zero-padded and a 24-hour clock, in day/month/year
    /// order.
    /// </summary>
    public static string getTime()
    {
        DateTime now = DateTime.UtcNow;
        return string.Format("{0:d/M/yyyy HH:mm:ss}", now);
    }

    /// <summary>
    /// Restores the form to its idle state, shows text and logs out, then aborts thrd. When it is
    /// called from run, the abort ends the worker thread itself and with it the endless loop set up
    /// in the constructor.
    /// </summary>
    public void abort(string text)
    {
        count = 0;
        
        main.setDataGridEnabled(true);
        main.setCheckBoxRunEnabled(true);
        main.setObrinoIdEnabled(true);
        main.setObrinoPassEnabled(true);
        main.setPublishIntervalEnabled(true);
        main.setButtonLoginEnabled(true);
        main.setButtonLogoutEnabled(false);
        main.setStatusLabel(text);
        main.setTableEnabled(true);

       mWrapper.Logout();
       thrd.Abort();
       success = false;
    }

    /// <summary>
    /// Starts the thread built in the constructor; a Thread can be started only once, so a second
    /// call throws ThreadStateException.
    /// </summary>
    public void start()
    {
        thrd.Start();
    }

    /// <summary>
    /// Result codes of mWrapper.Login that run compares against, beside the codes defined on
    /// FXCoreWrapper.
    /// </summary>
    public static int STATUS_NO_CONNECTION = -1;
    public static int STATUS_WRONG_USER_PASS = 0;
    public static int STATUS_LOGGED = 1;

    /// <summary>
    /// ServicePointManager.SecurityProtocol applies to the whole process, so it governs every later
    /// HttpWebRequest, including the uploads in run.
    /// </summary>
    private static void SetSecurityProtocol()
    {

        // Enable tls 1.0 to 1.3. If that fails, fall back to tls 1.0 to 1.2,
        // then to tls 1.0 and 1.1, and finally to tls 1.0 only.
        try
        {
            // Security protocols tls 1.0, 1.1, 1.2 and 1.3
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)(0xc0 | 0x300 | 0xc00 | 0x3000);
        }
        catch (NotSupportedException)
        {
            // Reached only when the wider set raised NotSupportedException; each inner attempt
            // narrows the set again.
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11
                                                       | SecurityProtocolType.Tls12;
            }
            catch (NotSupportedException)
            {
                try
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11;
                }
                catch (NotSupportedException)
                {
                    // The final assignment has no catch, so if it fails the exception propagates
                    // out of the constructor.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
                }
            }
        }
    }
}
