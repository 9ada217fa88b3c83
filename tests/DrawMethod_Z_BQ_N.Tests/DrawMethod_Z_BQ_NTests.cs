/*
 * Two xUnit facts drive the plug-in through IDrawMethod on a cleared static drawing and check the
 * single object it leaves. A drawing with 北偏角 = π/2 − A serves as the unturned reference. The
 * first fact checks another drawing against it vertex by vertex, as a turn about Z followed by a
 * move. It also checks that the colour is read from hex and that every input is kept as extended
 * data. The second fact checks that the base's bottom section is its top section slid by one X
 * shift and by BQL in Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MainFormWithIterface;
using Mrx.Plugin;
using Xunit;

namespace DrawMethod_Z_BQ_N.Tests
{
    public class DrawMethod_Z_BQ_NTests
    {
        /// <summary>
        /// The "a" value of 80 degrees in radians, used to predict the turn.
        /// </summary>
        const double A = 80 * Math.PI / 180;

        /// <summary>
        /// Dimensions, P and a stay fixed; only 北偏角 and the position vary between drawings.
        /// </summary>
        static Dictionary<string, double> Parameters(double north, double x, double y, double z)
        {
            return new Dictionary<string, double>
            {
                ["BQW1"] = 100, ["BQW2"] = 400, ["BQW3"] = 200,
                ["BQH1"] = 600, ["BQH2"] = 100, ["BQH3"] = 200, ["BQH4"] = 100, ["BQH5"] = 150, ["BQL"] = 800,
                ["NTL"] = 300, ["NTW1"] = 250, ["NTW2"] = 200, ["TXCH"] = 200, ["TXCW"] = 100,
                ["P"] = 3, ["W"] = 300, ["a"] = 80, ["x"] = x, ["y"] = y, ["z"] = z, ["北偏角"] = north,
            };
        }

        //draws as a host does, through IDrawMethod, on an empty drawing
        static DrawingObject Draw(Dictionary<string, string> s, Dictionary<string, double> d)
        {
            // Objects is static, so clearing it keeps earlier drawings from breaking
            // Assert.Single.
            CCreateObject.Objects.Clear();
            IDrawMethod method = new DrawMethod_Z_BQ_N();
            var (names, draw) = method.DrawMethod();
            Assert.Equal(new[] { "Z_BQ_N" }, names);
            draw(s, d, new List<ulong>());
            // The draw must leave exactly one object, which is returned.
            return Assert.Single(CCreateObject.Objects).Value;
        }

        [Fact]
        public void DrawsOnePartTurnedMovedColouredAndRecordingEveryValue()
        {
            //北偏角 = π/2 - a: the part is not turned
            var flat = Draw(new Dictionary<string, string> { ["color"] = "Black" }, Parameters(Math.PI / 2 - A, 0, 0, 0));
            // The unturned, unmoved part spans Y from 0 to 1100 (800 + 300).
            Assert.Equal(0, flat.Vertices.Min(p => p.Y), 6);
            Assert.Equal(800 + 300, flat.Vertices.Max(p => p.Y), 6);

            var s = new Dictionary<string, string> { ["color"] = "#1E90C8", ["pnid"] = "P-7" };
            var d = Parameters(0.5, 1000, 2000, 30);
            var part = Draw(s, d);

            // "#1E90C8" must give R 30, G 144, B 200.
            Assert.Equal((0x1E, 0x90, 0xC8), (part.R, part.G, part.B));
            foreach (var item in s)
                Assert.Equal(item.Value, part.XData[item.Key]);
            foreach (var item in d)
                Assert.Equal(item.Value.ToString(), part.XData[item.Key]);

            // For 0.5 this gives about 0.5 + 1.3963 − 1.5708 = 0.3255 rad; for the reference it is
            // exactly 0.
            double nbj = 0.5 + A - Math.PI / 2;
            // Equal counts let index i pair the same point in both drawings.
            Assert.Equal(flat.Vertices.Count, part.Vertices.Count);
            for (int i = 0; i < flat.Vertices.Count; i++)
            {
                Point f = flat.Vertices[i], p = part.Vertices[i];
                // The turn is about the origin and comes before the move by (1000, 2000, 30).
                Assert.Equal(f.X * Math.Cos(nbj) - f.Y * Math.Sin(nbj) + 1000, p.X, 6);
                Assert.Equal(f.X * Math.Sin(nbj) + f.Y * Math.Cos(nbj) + 2000, p.Y, 6);
                Assert.Equal(f.Z + 30, p.Z, 6);
            }
        }

        [Fact]
        public void BaseBottomSectionIsTheTopSectionSlidAlongTheSlope()
        {
            //unturned: vertices 0-7 are the base's top section, 8-15 its bottom section at y = BQL
            var part = Draw(new Dictionary<string, string> { ["color"] = "Black" }, Parameters(Math.PI / 2 - A, 0, 0, 0));
            // The shift is read from the first pair, so only its sameness across all eight is
            // checked.
            double shift = part.Vertices[8].X - part.Vertices[0].X;
            for (int i = 0; i < 8; i++)
            {
                Point top = part.Vertices[i], bottom = part.Vertices[8 + i];
                Assert.Equal(top.X + shift, bottom.X, 6);
                // 800 is BQL.
                Assert.Equal(top.Y + 800, bottom.Y, 6);
                Assert.Equal(top.Z, bottom.Z, 6);
            }
        }
    }
}
