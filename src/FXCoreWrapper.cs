/*
 * Logs in to a trading server through the fxcore2 API, waits until the session is connected or
 * fails, and maps the outcome to the integer status codes declared at the top. Login creates a new
 * session and keeps it in a static field. It attaches handlers for the session events and hands
 * the login call to the nested SessionStatusListener, which blocks until it gets a connect or
 * failure signal. Once login succeeds, getAccounts reads the account table from that session, and
 * Logout detaches the handlers and disposes the session. Every instance shares the latest session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fxcore2;
using System.Threading;

public class FXCoreWrapper
{
    /// <summary>
    /// Codes returned by Login; 2, 3 and 7 are not used in this class.
    /// </summary>
    public static int STATUS_NO_CONNECTION = -1;
    public static int STATUS_WRONG_USER_PASS = 0;
    public static int STATUS_LOGGED = 1;
    public static int TRADING_UNAVAILABLE = 4;
    public static int STATUS_WRONG_URL = 5;
    public static int STATUS_GENARAL_ERROR = 6;
    public static int STATUS_NO_CONNECTION_TRY_AGAIN = 8;


    /// <summary>
    /// Static, so the latest Login from any instance replaces it. SessionStatusListener.login
    /// reaches it through the Session property.
    /// </summary>
    private static O2GSession mSession;
    public static O2GSession Session
    {
        get { return mSession; }
    }


    private string mPin;
    private string mSessionID;
    private static string sSessionID = "";
    /// <summary>
    /// SessionStatusListener reads SessionID and Pin when the server asks for a trading session.
    /// Nothing here assigns them, so they stay empty unless other code sets them.
    /// </summary>
    public static string SessionID = "";
    private static string sPin = "";
    public static string Pin = "";


    /// <summary>
    /// Both events start signalled. Login resets mLoginEvent and Logout resets mLogoutEvent before
    /// the step each waits on, so an earlier signal is not taken as the answer.
    /// </summary>
    private ManualResetEvent mLoginEvent = new ManualResetEvent(true);
    private ManualResetEvent mLogoutEvent = new ManualResetEvent(true);
    private string mLastError;
    private bool mLoggedIn;

    public FXCoreWrapper()
    {
    }


    /// <summary>
    /// The method logins to a trading account and creates a session object.
    /// </summary>
    public int Login(string user, string password, string url, string connection, string sessionID, string pin)
    {
        // Clears the result of any earlier attempt, because the failure code chosen below depends
        // on mLastError.
        mLastError = null;
        mLoggedIn = false;

        mPin = pin.Trim();
       mSessionID = sessionID.Trim();

        // Each call creates a new session and stores it in the shared static field, replacing any
        // earlier one.
        mSession = O2GTransport.createSession();
        mSession.SessionStatusChanged += new EventHandler<SessionStatusEventArgs>(mSession_SessionStatusChanged);
        mSession.LoginFailed += new EventHandler<LoginFailedEventArgs>(mSession_LoginFailed);
        mSession.RequestCompleted += new EventHandler<RequestCompletedEventArgs>(mSession_RequestCompleted);
        mSession.RequestFailed += new EventHandler<RequestFailedEventArgs>(mSession_RequestFailed);
        mSession.TablesUpdates += new EventHandler<TablesUpdatesEventArgs>(mSession_TablesUpdates);
        mSession.TableManagerStatusChanged += new EventHandler<TableManagerStatusChangedEventArgs>(mSession_TableManagerStatusChanged);
        // Price updates and chart sessions are switched off before login; this class reads only
        // the account table.
        mSession.setPriceUpdateMode(O2GPriceUpdateMode.NoPrice);
        mSession.setChartSessionMode(O2GChartSessionMode.ChartSessionDisabled);

        mLoginEvent.Reset();

        url = url.Trim();
        if (!url.EndsWith("Hosts.jsp", StringComparison.OrdinalIgnoreCase))
            url += "/Hosts.jsp";

        // The listener is subscribed before login so it sees every status change. Its login call
        // blocks for up to 60 seconds, until the Connected status or a login failure pulses its
        // monitor.
        SessionStatusListener listener = new SessionStatusListener(mSession);
        mSession.subscribeSessionStatus(listener);
        listener.login(user.Trim(), password.Trim(), url, connection.Trim());
      
        // A server that never answers counts as no connection, after the listener's own minute.
        if (!mLoginEvent.WaitOne(60000))
            return STATUS_NO_CONNECTION;
        // The listener's flags are set from a different callback than mLoginEvent, so this polls
        // every 50 ms. The loop has no limit of its own and exits only once one of the two flags
        // is set.
        while (!listener.Disconnected && !listener.Connected)
        {
            Thread.Sleep(50);
        }
        if (listener.Disconnected)
        {
            // The server text saved by mSession_LoginFailed chooses the code. For example, text
            // containing "ORA-499" returns STATUS_WRONG_URL (5), text starting "Can't connected to
            // server" returns STATUS_NO_CONNECTION_TRY_AGAIN (8), and unmatched text returns
            // STATUS_NO_CONNECTION (-1).
            if (mLastError != null)
            {
                if (mLastError.Contains("ORA-06512")) return STATUS_WRONG_USER_PASS;
                else
                    if (mLastError == "User or connection doesn't exist.")
                        return STATUS_WRONG_USER_PASS;
                    else
                        if (mLastError.Contains("ORA-499")) return STATUS_WRONG_URL;
                        else
                            if (mLastError.StartsWith("Can't connected to server"))
                                return STATUS_NO_CONNECTION_TRY_AGAIN;
                            else
                                if (mLastError == "Login failed. Incorrect user name or password")
                                    return STATUS_WRONG_USER_PASS;
                                else
                                    return STATUS_NO_CONNECTION;
            }
            else
                return STATUS_GENARAL_ERROR;
        }
        else
            if (listener.Connected)
        {
            return STATUS_LOGGED;
        }
        // Reached only if Connected was cleared again between the loop and the checks above.
        return STATUS_GENARAL_ERROR;
    }

    /// <summary>
    /// Saves the server's error text for Login to classify and releases Login's wait on
    /// mLoginEvent.
    /// </summary>
    private void mSession_LoginFailed(object sender, LoginFailedEventArgs e)
    {
        mLastError = e.Error;
        mLoggedIn = false;
        mLoginEvent.Set();
    }

    /// <summary>
    /// When the server asks for a trading session, Login's session id is used with the pin; with no
    /// id, the first offered descriptor is used, and nothing is chosen if none is offered.
    /// Connected releases Login's wait and Disconnected releases Logout's wait.
    /// </summary>
    private void mSession_SessionStatusChanged(object sender, SessionStatusEventArgs e)
    {
        if (e.SessionStatus == O2GSessionStatusCode.TradingSessionRequested)
        {
            if (mSessionID == "")
            {
                O2GSessionDescriptorCollection descriptors = mSession.getTradingSessionDescriptors();
                if (descriptors.Count > 0)
                    mSession.setTradingSession(descriptors[0].Id, mPin);
            }
            else
                mSession.setTradingSession(mSessionID, mPin);
        }
        else if (e.SessionStatus == O2GSessionStatusCode.Connected)
        {
            mLoggedIn = true;
            mLoginEvent.Set();
        }
        else if (e.SessionStatus == O2GSessionStatusCode.Disconnected)
        {
            mLoggedIn = false;
            mLogoutEvent.Set();
        }
    }

    /// <summary>
    /// A second status observer, registered through subscribeSessionStatus rather than through
    /// events. Each change sets both flags afresh, so once the status moves past Connected both
    /// Connected and Disconnected read false.
    /// </summary>
    public class SessionStatusListener : IO2GSessionStatus
    {
        private O2GSession mSession;
        private bool mConnected = false;
        private bool mDisconnected = false;
        private bool mError = false;

        private Object mEvent = new Object();

        public bool Connected { get { return mConnected; } }
        public bool Disconnected { get { return mDisconnected; } }
        public bool Error { get { return mError; } }

        public SessionStatusListener(O2GSession session)
        {
            this.mSession = session;
        }

        public void onSessionStatusChanged(O2GSessionStatusCode status)
        {
            if (status == O2GSessionStatusCode.Connected) mConnected = true;
            else mConnected = false;

            if (status == O2GSessionStatusCode.Disconnected) mDisconnected = true;
            else mDisconnected = false;

            // With an empty static SessionID it does nothing and leaves the trading-session choice
            // to the wrapper's event handler.
            if (status == O2GSessionStatusCode.TradingSessionRequested)
            {
                if (FXCoreWrapper.SessionID == "")
                {
                }
                else
                    mSession.setTradingSession(FXCoreWrapper.SessionID, FXCoreWrapper.Pin);
            }

            // A Connected status wakes login(); failures wake it through onLoginFailed instead.
            if (status == O2GSessionStatusCode.Connected)
            {
                lock (mEvent)
                {
                    System.Threading.Monitor.PulseAll(mEvent);
                }
            }
        }

        public void onLoginFailed(string error)
        {
            Console.WriteLine("Login error: " + error);
            // Login itself never reads this flag; it reads only Connected and Disconnected.
            mError = true;
            lock (mEvent)
            {
                System.Threading.Monitor.PulseAll(mEvent);
            }
        }

        /// <summary>
        /// Blocks for up to 60000 ms, or until a pulse arrives. The result of Wait is not checked,
        /// so a timeout returns the same way a pulse does.
        /// </summary>
        public void login(string sUserID, string sPassword, string sURL, string sConnection)
        {
            FXCoreWrapper.Session.login(sUserID, sPassword, sURL, sConnection);
            lock (mEvent)
            {
                System.Threading.Monitor.Wait(mEvent, 60000);
            }
        }
    }

    /// <summary>
    /// Returns one AccountObject per account row, holding only the account id and its statement
    /// report URL. A null or empty matchAccount keeps every row; otherwise only an exact id match
    /// is kept. With no session or no login rules, the list comes back empty.
    /// </summary>
    public List<AccountObject> getAccounts(string matchAccount)
    {
       
        List<AccountObject> accountObjectList = new List<AccountObject>();
        if (mSession == null)
            return accountObjectList;

        // Init list of of accounts.
        O2GLoginRules loginRules = mSession.getLoginRules();
        if (loginRules != null)
        {
            // Obtaining of available accounts.
            O2GResponseReaderFactory readerFactory = mSession.getResponseReaderFactory();
            O2GResponse response = loginRules.getTableRefreshResponse(O2GTableType.Accounts);
            O2GAccountsTableResponseReader accountsResponseReader = readerFactory.createAccountsTableReader(response);

            // Build list of accounts.
            for (int i = 0; i < accountsResponseReader.Count; i++)
            {
                // Account's number.
                O2GAccountRow account = accountsResponseReader.getRow(i);
                string accountName = account.AccountID;
                if (matchAccount != null && matchAccount.Length > 0 && matchAccount != accountName)
                    continue;

                // Both dates are DateTime's default value, the earliest date the type can hold.
                string reportURL = mSession.getReportURL(account, new DateTime(), new DateTime(), "html", "REPORT_NAME_CUSTOMER_ACCOUNT_STATEMENT", "enu", 0);

                accountObjectList.Add(new AccountObject(accountName, reportURL));
            }
                 
        }

        return accountObjectList;
    }

    /// <summary>
    /// Logs out only if the session reached Connected, then waits with no time limit for
    /// Disconnected to set mLogoutEvent. After that it detaches the handlers Login attached and
    /// disposes the session. With no session, it returns at once.
    /// </summary>
    public void Logout()
    {
        mLogoutEvent.Reset();

        if (mSession == null)
            return;

        if (mLoggedIn)
        {
            mSession.logout();
            mLogoutEvent.WaitOne();
        }

        if (mSession != null)
        {
            // A new delegate built from the same instance method matches the one added in Login,
            // so -= removes it.
            mSession.SessionStatusChanged -= new EventHandler<SessionStatusEventArgs>(mSession_SessionStatusChanged);
            mSession.LoginFailed -= new EventHandler<LoginFailedEventArgs>(mSession_LoginFailed);
            mSession.RequestCompleted -= new EventHandler<RequestCompletedEventArgs>(mSession_RequestCompleted);
            mSession.RequestFailed -= new EventHandler<RequestFailedEventArgs>(mSession_RequestFailed);
            mSession.TablesUpdates -= new EventHandler<TablesUpdatesEventArgs>(mSession_TablesUpdates);
            mSession.TableManagerStatusChanged -= new EventHandler<TableManagerStatusChangedEventArgs>(mSession_TableManagerStatusChanged);
        }

        if (mSession != null)
            mSession.Dispose();

        mSession = null;
    }

    /// <summary>
    /// The session event handlers here do no work beyond this empty console line.
    /// </summary>
    private void mSession_TablesUpdates(object sender, TablesUpdatesEventArgs e)
    {
        Console.WriteLine();
    }

    private void mSession_RequestFailed(object sender, RequestFailedEventArgs e)
    {
    }

    private void mSession_RequestCompleted(object sender, RequestCompletedEventArgs e)
    {
    }


    private void mSession_TableManagerStatusChanged(object sender, TableManagerStatusChangedEventArgs e)
    {
    } 



}
