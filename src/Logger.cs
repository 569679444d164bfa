/// <summary>
/// Appends timestamped INFO or ERROR lines to log.txt. Because homePath is empty, the path is
/// relative to the current directory, and the time text comes from LogicThread.getTime.
/// </summary>
class Logger
{
    private static string homePath = "";

    public static void info(string message)
    {
        log("INFO: " + message);
    }
    public static void error(string message)
    {
        log("ERROR: " + message);
    }

    public static void log(string message)
    {
        System.IO.File.AppendAllText(homePath + "log.txt", LogicThread.getTime() + " " + message + System.Environment.NewLine);
    }
}
