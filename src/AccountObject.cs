/*
 * Holds the stored details of one trading account: name, broker, password bytes, pin, URL, type,
 * account id, an enabled flag and a message. The class is marked serializable, so whole instances
 * can be written to and read back from a binary account file. After construction, only Update and
 * setEnable change its fields, and callers read them through the getters.
 */
using System;
[Serializable()]
public class AccountObject
{
    private String name;
    private String broker;
    private String login;
    /// <summary>
    /// Holds the bytes exactly as the caller passed them; nothing in this class encodes or decodes
    /// them.
    /// </summary>
    private byte[] password;
    private String pin;
    private String url;
    private String type;
    private String accountId;
    /// <summary>
    /// Neither constructor sets this flag, so a new account stays disabled until setEnable or
    /// Update turns it on.
    /// </summary>
    private bool enable = false;
    //record accound generated message during publiser
    private string message="";
  
    public AccountObject(String name,String broker, byte[] password, String pin, String url, String type, String accountId,string message)
    {
        
        this.name = name;
        this.broker = broker;
        this.password = password;
        this.pin = pin;
        this.url = url;
        this.type = type;
        this.accountId = accountId;
        this.message =message;
    }
    /// <summary>
    /// Used when only an account id and its report URL are known. Every other string field stays
    /// null, enable stays false and message stays empty.
    /// </summary>
    public AccountObject(String id,String reportUrl)
    {
        accountId = id;
        url = reportUrl;
    }
    /// <summary>
    /// Overwrites every field, including enable, so a caller that wants to keep the current flag
    /// must pass getEnable() back in.
    /// </summary>
    public void Update(String name, String broker, byte[] password, String pin, String url, String type, String accountId, bool enable, string message)
    {
        this.name = name;
        this.broker = broker;
        this.password = password;
        this.pin = pin;
        this.url = url;
        this.type = type;
        this.accountId = accountId;
        this.enable = enable;
        this.message = message;
    }

    public void setEnable(bool enable)
    {
        this.enable = enable;
    }

    public String getbroker()
    {
        return broker;
    }
    public byte[] getPassword()
    {
        return password;
    }
    public String getPin()
    {
        return pin;
    }
    public String getUrl()
    {
        return url;
    }
    public String getType()
    {
        return type;
    }
    public String getAccountId()
    {
        return accountId;
    }
    public bool getEnable()
    {
        return enable;
    }
    public String getName()
    {
        return name;
    }

    public String getMessage()
    {
        return message;
    }
}
