/*
 * Reads the command-line switches into two static flags, then runs the Windows Forms message loop
 * on the Main form.
 */
using System;
using System.Windows.Forms;

static class Program
{
    public static bool autorun = false;
    public static bool runAndExit = false;

    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(String[] args)
    {
        if (args.Length != 0)
        {
            if (args[0] == "/autorun")
            {
                autorun = true;
            }

            // The /runAndExit switch counts only when at least one more argument follows it.
            if (args.Length > 1 && args[0] == "/runAndExit")
                runAndExit = true;
        }

        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new Main());
        
    }
}
