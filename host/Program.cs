// The start: loads the Menu scene and plays the typed commands, one a line, from FILE or standard input.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        bool echo = args.Length > 0 || Console.IsInputRedirected;
        Commands.Start();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line);
            string said = Commands.Run(line);
            if (said.Length > 0) Console.WriteLine(said);
        }
    }
}
