// Does what the MS Access database does with the COM class ArgisCon: logs in, fetches a list and reads it table by table,
// row by row. Command line: <user> <password> <list type> [parameters...]
using System;
using System.Linq;
using ArgisAcc;

static class Program
{
    static int Main(string[] args)
    {
        try
        {
            var con = new ArgisCon();
            con.UserName = args[0];
            con.UserPass = args[1];
            string[] parameters = args.Skip(3).ToArray();
            Console.WriteLine("{0} table(s)", con.GetWSData(args[2], ref parameters));
            foreach (string name in con.ResultTabsNames)
            {
                Console.WriteLine("{0}: {1}", name, con.ResultSchema(name));
                while (con.RowsLeft(name) > 0)
                    Console.WriteLine(string.Join("\t", con.GetNextRow(name)));
            }
            return 0;
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
