/*
 * Reads key=value settings from config.properties, in the folder of the running assembly, into a
 * shared static dictionary. Constructing a Config fills both static fields, so properties and
 * homePath stay null until an instance has been created.
 */
using System;
using System.Collections.Generic;
using System.IO;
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
            properties = new Dictionary<string, string>();
            // Lines that start with '#' after leading spaces, or that hold no '=', are skipped.
            // Each line is split at its first '=', so "a = b=c" gives key "a" and value "b=c", and
            // a repeated key keeps its last value.
            foreach (string line in File.ReadAllLines(Path.Combine(homePath, "config.properties")))
            {
                int index = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || index < 0)
                    continue;
                properties[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
            }
        }
        catch (Exception e)
        {
            // A missing file and a read error both come out as this one exception type, with the
            // original message appended.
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
        // CodeBase is a file URI, so cutting at the last '/' drops the assembly file name, and
        // Uri.LocalPath turns the rest into a local folder path.
        index = applicationBase.LastIndexOf("/");
        home = new Uri(applicationBase.Substring(0, index)).LocalPath;
        return home;
    }
}
