/*
 * Main fills a string map and a number map with defaults and overrides them from KEY=VALUE
 * arguments. It then gets the draw action from the plug-in through IDrawMethod and calls it under
 * "Z_BQ_N". Last, it prints each object left in the shared in-memory drawing: its colour, its
 * extended data and its vertices.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;

namespace Example
{
    //plays the host: loads the Z_BQ_N draw method, draws one part and prints the drawing
    static class Program
    {
        static void Main(string[] args)
        {
            var s = new Dictionary<string, string> { ["color"] = "#C0C0C0", ["pnid"] = "Z_BQ_N-1" };
            var d = new Dictionary<string, double>
            {
                ["BQW1"] = 100, ["BQW2"] = 400, ["BQW3"] = 200,
                ["BQH1"] = 600, ["BQH2"] = 100, ["BQH3"] = 200, ["BQH4"] = 100, ["BQH5"] = 150, ["BQL"] = 800,
                ["NTL"] = 300, ["NTW1"] = 250, ["NTW2"] = 200, ["TXCH"] = 200, ["TXCW"] = 100,
                ["P"] = 0, ["W"] = 300, ["a"] = 90, ["x"] = 0, ["y"] = 0, ["z"] = 0, ["北偏角"] = 0,
            };
            //KEY=VALUE: a number the plug-in reads, else a string
            foreach (var arg in args)
            {
                // A limit of 2 keeps any later '=' in the value, so "pnid=A=B" sets pnid to "A=B";
                // an argument without '=' yields one part and kv[1] throws.
                var kv = arg.Split(new[] { '=' }, 2);
                // Only keys already in d are parsed, and with the invariant culture, so
                // "BQL=900.5" replaces 800 everywhere; "color=Red" replaces the string.
                if (d.ContainsKey(kv[0]))
                    d[kv[0]] = double.Parse(kv[1], CultureInfo.InvariantCulture);
                else
                    s[kv[0]] = kv[1];
            }

            IDrawMethod method = new DrawMethod_Z_BQ_N.DrawMethod_Z_BQ_N();
            var (names, draw) = method.DrawMethod();
            // Every reported name maps to the same action, the way a host looks methods up by
            // name.
            var methods = names.ToDictionary(name => name, name => draw);
            methods["Z_BQ_N"](s, d, new List<ulong>());

            // Objects is static and holds only what the draw left; objects the plug-in deleted are
            // no longer listed.
            foreach (var item in CCreateObject.Objects)
            {
                var o = item.Value;
                Console.WriteLine($"object {item.Key}: colour {o.R},{o.G},{o.B}");
                foreach (var x in o.XData)
                    Console.WriteLine($"  {x.Key} = {x.Value}");
                foreach (var p in o.Vertices)
                    Console.WriteLine(FormattableString.Invariant($"  ({p.X:0.###}, {p.Y:0.###}, {p.Z:0.###})"));
            }
        }
    }
}
