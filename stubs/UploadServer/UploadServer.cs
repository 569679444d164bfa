// Stand-in for the publishing site's upload page (its server can't be reached here).
// UploadServer.exe <prefix> <users file>: the users file has one "email password" a line.
// A GET whose email and pass fit a line answers 200 and prints what it published; any other, 401.
using System;
using System.IO;
using System.Net;

class UploadServer
{
    static void Main(string[] args)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(args[0]);
        listener.Start();
        Console.WriteLine("listening on " + args[0]);
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string email = context.Request.QueryString["email"];
            string pass = context.Request.QueryString["pass"];
            bool known = Array.IndexOf(File.ReadAllLines(args[1]), email + " " + pass) >= 0;
            if (known)
                Console.WriteLine("published {0} ({1}) for {2}: {3}", context.Request.QueryString["accountId"],
                    context.Request.QueryString["accountName"], email, context.Request.QueryString["reportUrl"]);
            context.Response.StatusCode = known ? 200 : 401;
            context.Response.Close();
        }
    }
}
