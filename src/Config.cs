using System;
using System.Collections.Generic;
using System.Reflection;

class Config
{
    public static Dictionary<string, string> properties;
    public static string homePath;

    public Config()
    {
        LoadProperties();
    }

    public void LoadProperties()
    {
        homePath = getHomePath();
        try
        {
        }
        catch (Exception e)
        {
            throw new Exception("error loading properties file. " + e.Message);
        }
    }

    public static string getHomePath()
    {
        Assembly executingAssembly;
        string applicationBase, home;
        int index;
        executingAssembly = Assembly.GetExecutingAssembly();
        applicationBase = executingAssembly.CodeBase;
        index = applicationBase.LastIndexOf("/");
        home = applicationBase.Substring(8, index - 8);
        return home;
    }
}
