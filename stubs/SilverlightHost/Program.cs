// The host program (stand-in of the browser and the plug-in): `activity=<namespace.class> course=<folder>
// [name=value ...]`, then one input line at a time from standard input (click NAME, key KEY, drag NAME X Y,
// wait SECONDS, show, quit); after each, what the screen holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SilverlightHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var parameters = args.Where(a => a.Contains('=')).ToDictionary(a => a.Substring(0, a.IndexOf('=')), a => a.Substring(a.IndexOf('=') + 1));
            if (!parameters.ContainsKey("activity") || !parameters.ContainsKey("course"))
            {
                Console.Error.WriteLine("usage: SilverlightHost activity=<namespace.class> course=<folder> [name=value ...]");
                return 2;
            }
            var host = Host.Start(parameters["activity"], parameters["course"], parameters);
            Console.WriteLine(host.Show());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                string rest = string.Join(" ", words.Skip(1));
                try
                {
                    switch (words[0])
                    {
                        case "click": host.Click(rest); break;
                        case "key": host.Key(rest); break;
                        case "wait": host.Wait(double.Parse(rest, CultureInfo.InvariantCulture)); break;
                        case "drag":
                            host.Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)),
                                double.Parse(words[words.Length - 2], CultureInfo.InvariantCulture), double.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
                            break;
                        case "show": break;
                        case "quit": return 0;
                        default: Console.WriteLine("? click NAME | key KEY | drag NAME X Y | wait SECONDS | show | quit"); continue;
                    }
                }
                catch (ArgumentException ex) { Console.WriteLine(ex.Message); continue; }
                Console.WriteLine(host.Show());
            }
            return 0;
        }
    }
}
