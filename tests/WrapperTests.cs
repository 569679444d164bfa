/*
 * Calls FXCoreWrapper directly, without the window. It checks Login's status codes for a wrong
 * password, a wrong account type, an unknown server and a success, and checks that getAccounts
 * filters by account id against the accounts.txt written by NewFolder.
 */
using System.Collections.Generic;
using NUnit.Framework;

/// <summary>
/// FXCoreWrapper's login answers and account list, against the fxcore2 stand-in's accounts file.
/// </summary>
[TestFixture]
public class WrapperTests : Helpers
{
    [Test]
    public void LoginMapsEachAnswerAndAccountsFollowTheServer()
    {
        FXCoreWrapper wrapper = new FXCoreWrapper();
        Assert.AreEqual(FXCoreWrapper.STATUS_WRONG_USER_PASS, wrapper.Login("demo1", "wrong", Definitions.fxcm_URL, "DEMO", "", ""));
        // The right login and password with type "REAL" are refused, because the accounts file
        // lists demo1 as DEMO.
        Assert.AreEqual(FXCoreWrapper.STATUS_WRONG_USER_PASS, wrapper.Login("demo1", "secret1", Definitions.fxcm_URL, "REAL", "", ""));
        Assert.AreEqual(FXCoreWrapper.STATUS_NO_CONNECTION_TRY_AGAIN, wrapper.Login("demo1", "secret1", "http://unknown.example", "DEMO", "", ""));
        wrapper.Logout();

        // Login succeeds with "/Hosts.jsp" appended. demo1's line lists ids 1001 and 1002, and
        // each account's URL is the base URL plus a path that contains its id. Filtering by "1002"
        // gives one account, an unknown id gives none, and Logout clears the static Session.
        Assert.AreEqual(FXCoreWrapper.STATUS_LOGGED, wrapper.Login("demo1", "secret1", Definitions.fxcm_URL + "/Hosts.jsp", "DEMO", "", ""));
        List<AccountObject> all = wrapper.getAccounts("");
        Assert.AreEqual(new string[] { "1001", "1002" }, all.ConvertAll(a => a.getAccountId()).ToArray());
        StringAssert.StartsWith(Definitions.fxcm_URL + "/", all[0].getUrl());
        StringAssert.Contains("1001", all[0].getUrl());
        Assert.AreEqual(1, wrapper.getAccounts("1002").Count);
        Assert.AreEqual(0, wrapper.getAccounts("9999").Count);
        wrapper.Logout();
        Assert.IsNull(FXCoreWrapper.Session);
    }
}
