// Stand-in for the broker's fxcore2 API (its trading servers can't be reached here), with only the
// members that src/FXCoreWrapper.cs uses. Its "server" is the text file named by the FXCORE2_ACCOUNTS
// variable, one account a line: url login password connection accountId [accountId...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace fxcore2
{
    public enum O2GSessionStatusCode { Disconnected, Connecting, TradingSessionRequested, Connected, Reconnecting, Disconnecting, SessionLost, PriceSessionReconnecting, Unknown }
    public enum O2GPriceUpdateMode { Default, NoPrice }
    public enum O2GChartSessionMode { ChartSessionEnabled, ChartSessionDisabled }
    public enum O2GTableType { Offers, Accounts, Orders, Trades, ClosedTrades, Messages, Summary }

    public interface IO2GSessionStatus
    {
        void onSessionStatusChanged(O2GSessionStatusCode status);
        void onLoginFailed(string error);
    }

    public class SessionStatusEventArgs : EventArgs
    {
        public O2GSessionStatusCode SessionStatus { get; internal set; }
    }

    public class LoginFailedEventArgs : EventArgs
    {
        public string Error { get; internal set; }
    }

    public class RequestCompletedEventArgs : EventArgs { }
    public class RequestFailedEventArgs : EventArgs { }
    public class TablesUpdatesEventArgs : EventArgs { }
    public class TableManagerStatusChangedEventArgs : EventArgs { }

    public class O2GTransport
    {
        public static O2GSession createSession()
        {
            return new O2GSession();
        }
    }

    public class O2GSessionDescriptor
    {
        public string Id { get; internal set; }
    }

    public class O2GSessionDescriptorCollection : List<O2GSessionDescriptor> { }

    public class O2GResponse
    {
        internal string[] accountIds;
    }

    public class O2GLoginRules
    {
        internal string[] accountIds;

        public O2GResponse getTableRefreshResponse(O2GTableType type)
        {
            O2GResponse response = new O2GResponse();
            response.accountIds = type == O2GTableType.Accounts ? accountIds : new string[0];
            return response;
        }
    }

    public class O2GAccountRow
    {
        public string AccountID { get; internal set; }
    }

    public class O2GAccountsTableResponseReader
    {
        private string[] accountIds;

        internal O2GAccountsTableResponseReader(string[] accountIds)
        {
            this.accountIds = accountIds;
        }

        public int Count { get { return accountIds.Length; } }

        public O2GAccountRow getRow(int index)
        {
            O2GAccountRow row = new O2GAccountRow();
            row.AccountID = accountIds[index];
            return row;
        }
    }

    public class O2GResponseReaderFactory
    {
        public O2GAccountsTableResponseReader createAccountsTableReader(O2GResponse response)
        {
            return new O2GAccountsTableResponseReader(response.accountIds);
        }
    }

    public class O2GSession : IDisposable
    {
        /// <summary>
        /// RequestCompleted, RequestFailed, TablesUpdates and TableManagerStatusChanged are never
        /// raised here, while ForexConnect raises them as requests finish and as tables change.
        /// </summary>
        public event EventHandler<SessionStatusEventArgs> SessionStatusChanged;
        public event EventHandler<LoginFailedEventArgs> LoginFailed;
        public event EventHandler<RequestCompletedEventArgs> RequestCompleted;
        public event EventHandler<RequestFailedEventArgs> RequestFailed;
        public event EventHandler<TablesUpdatesEventArgs> TablesUpdates;
        public event EventHandler<TableManagerStatusChangedEventArgs> TableManagerStatusChanged;

        private List<IO2GSessionStatus> listeners = new List<IO2GSessionStatus>();
        private string server;
        private string connection;
        private O2GLoginRules loginRules;
        private volatile bool disposed;

        /// <summary>
        /// Both setters have empty bodies here, so neither mode has any effect; in ForexConnect
        /// they choose whether the session receives prices and whether it opens a chart session.
        /// </summary>
        public void setPriceUpdateMode(O2GPriceUpdateMode mode) { }
        public void setChartSessionMode(O2GChartSessionMode mode) { }

        public void subscribeSessionStatus(IO2GSessionStatus listener)
        {
            listeners.Add(listener);
        }

        /// <summary>
        /// Returns at once; the answer comes from a background thread, as the broker's does.
        /// </summary>
        public void login(string user, string password, string url, string connection)
        {
            server = url.EndsWith("/Hosts.jsp", StringComparison.OrdinalIgnoreCase) ? url.Substring(0, url.Length - "/Hosts.jsp".Length) : url;
            this.connection = connection;
            Thread thread = new Thread(delegate () { answerLogin(user, password); });
            thread.IsBackground = true;
            thread.Start();
        }

        private void answerLogin(string user, string password)
        {
            Thread.Sleep(200);
            report(O2GSessionStatusCode.Connecting);
            string error = null;
            string[] account = null;
            bool serverKnown = false;
            string file = Environment.GetEnvironmentVariable("FXCORE2_ACCOUNTS");
            foreach (string line in file != null && File.Exists(file) ? File.ReadAllLines(file) : new string[0])
            {
                string[] fields = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (fields.Length < 5 || fields[0].TrimEnd('/') != server.TrimEnd('/'))
                    continue;
                serverKnown = true;
                if (fields[1] == user && string.Equals(fields[3], connection, StringComparison.OrdinalIgnoreCase))
                    account = fields;
            }
            if (!serverKnown)
                error = "Can't connected to server " + server;
            else if (account == null)
                error = "User or connection doesn't exist.";
            else if (account[2] != password)
                error = "Login failed. Incorrect user name or password";

            if (error != null)
            {
                if (disposed) return;
                if (LoginFailed != null)
                    LoginFailed(this, new LoginFailedEventArgs { Error = error });
                foreach (IO2GSessionStatus listener in listeners.ToArray())
                    listener.onLoginFailed(error);
                report(O2GSessionStatusCode.Disconnected);
                return;
            }
            loginRules = new O2GLoginRules();
            loginRules.accountIds = new string[account.Length - 4];
            Array.Copy(account, 4, loginRules.accountIds, 0, loginRules.accountIds.Length);
            report(O2GSessionStatusCode.TradingSessionRequested);
            report(O2GSessionStatusCode.Connected);
        }

        private void report(O2GSessionStatusCode status)
        {
            if (disposed) return;
            if (SessionStatusChanged != null)
                SessionStatusChanged(this, new SessionStatusEventArgs { SessionStatus = status });
            foreach (IO2GSessionStatus listener in listeners.ToArray())
                listener.onSessionStatusChanged(status);
        }

        public O2GSessionDescriptorCollection getTradingSessionDescriptors()
        {
            O2GSessionDescriptorCollection descriptors = new O2GSessionDescriptorCollection();
            descriptors.Add(new O2GSessionDescriptor { Id = connection });
            return descriptors;
        }

        /// <summary>
        /// Id and pin are ignored here; in ForexConnect this call names the trading session, and
        /// passes its PIN, when the login asks the client to choose one.
        /// </summary>
        public void setTradingSession(string id, string pin) { }

        public O2GLoginRules getLoginRules()
        {
            return loginRules;
        }

        public O2GResponseReaderFactory getResponseReaderFactory()
        {
            return new O2GResponseReaderFactory();
        }

        /// <summary>
        /// The address is built locally from the accounts file's url, with reserved ignored and no
        /// server asked; ForexConnect returns a report address issued by the broker's servers.
        /// </summary>
        public string getReportURL(O2GAccountRow account, DateTime from, DateTime to, string format, string reportType, string language, long reserved)
        {
            return string.Format("{0}/reports?account={1}&type={2}&format={3}&lang={4}&from={5:yyyy-MM-dd}&to={6:yyyy-MM-dd}",
                server, account.AccountID, reportType, format, language, from, to);
        }

        public void logout()
        {
            loginRules = null;
            report(O2GSessionStatusCode.Disconnected);
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
