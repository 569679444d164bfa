/*
 * Collects fixed strings used across the program: a key string, a version label, several web
 * addresses and the user-facing status and error messages. They are public static fields and none
 * is readonly, so any code can change them at run time. The constructor does nothing; the fields
 * are reached through the class name.
 */
using System;

class Definitions
{

    /// <summary>
    /// Any string given to tripple as a key is hashed by MD5 into 16 bytes, so the length of a key
    /// string does not set the size of the cipher key.
    /// </summary>
    public static string protectedKey = "012345678901234567890123";
    public static String version = "Trading Station Publisher v2.2";
    public static String wizard_url = "http://www.publisher.example/help/trading-station-publisher-wizard.html";
    /// <summary>
    /// Ends with '?', so text appended directly to it becomes the query string.
    /// </summary>
    public static String upload_url = "https://upload1.publisher.example/fxcm-upload.html?";
    public static String fxcm_URL = "http://www.fxcorporate.com";
    public static String dbfx_URL = "http://dbfx.fxcorporate.com";

    public static String message_no_accounts = "Please add an account";
    public static String message_delete = "Are you sure you want to delete the account?";
    public static String message_no_account_enable = "No accounts to publish.";
    public static String message_account_exist = "The account already exists";
    public static String message_connecting_to_fxcm = "connecting...";
    public static String message_fxcm_inccorect_details = "Incorrect username or password.";
    /// <summary>
    /// Holds a {0} placeholder, so it needs string.Format with one argument before it is shown.
    /// </summary>
    public static String message_fxcm_cant_connect = "Cant connect to {0} servers.";
    public static String message_no_order_to_go = "Please install the order2go API as shown here:";
    public static String message_order_to_go_link = "http://www.publisher.example/help/trading-station-publisher-wizard";
    public static String message_wrong_email_password = "Wrong email/password.";
    public static String message_no_accounts_found = "Account not found";
    /// <summary>
    /// These messages name a publishing target and cover the sending, success, login-failure and
    /// connection-failure steps of a publish.
    /// </summary>
    public static String message_sending_data_to_obrino = "Sending data to Obrino";
    public static String message_publish_ok = "Publish completed";
    public static String obrino_inccorect_details = "Obrino - Incorrect email/password";
    public static String message_cant_connect_to_obrino = "Cannot connect to Obrino.";
    public static String message_user_aborted = "Canceled";
    public static String message_confirm_exit_question = "Are you sure you want to exit?";
    public static String message_confirm_exit_title = "Confirm Exit";
    public static String message_required_field = "Required";
    public static String message_trading_unavaible = "Trading is temporary unavailable.";
    public static String message_wrong_url = "Wrong URL.";
    public static String message_contact_us = "General error - Please contact support.";
    /// <summary>
    /// Same meaning as the status FXCoreWrapper.Login returns when the server text says it can't
    /// connect.
    /// </summary>
    public static String message_no_connection = "No connection trying again...";
    public static String message_invalid_email = "Invalid Email";
    
    public Definitions()
	{
	}
}
