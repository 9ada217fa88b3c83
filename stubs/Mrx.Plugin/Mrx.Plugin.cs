// Stand-in for the CAD host's plug-in API (Mrx.Plugin) and for the contract of the program that loads
// draw methods (MainFormWithIterface.IDrawMethod). It keeps the drawing in memory: objects by id, each
// with its vertices, extended data and colour. It renders nothing and models no solids: a loft or a
// union only gathers the vertices of its inputs.
using System;
using System.Collections.Generic;

namespace MainFormWithIterface
{
    public interface IDrawMethod
    {
        (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod();
    }
}

namespace Mrx.Plugin
{
    public struct Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    public class DrawingObject
    {
        public List<Point> Vertices;
        public Dictionary<string, string> XData = new Dictionary<string, string>();
        public byte R, G, B;
    }

    public static class CCreateObject
    {
        //the drawing, read back by the example and the tests
        public static readonly Dictionary<ulong, DrawingObject> Objects = new Dictionary<ulong, DrawingObject>();
        static ulong lastId;

        //the host takes an array by its first element
        static unsafe List<T> Items<T>(ref T first, int count) where T : unmanaged
        {
            var items = new List<T>();
            fixed (T* p = &first)
                for (int i = 0; i < count; i++)
                    items.Add(p[i]);
            return items;
        }

        static ulong Add(List<Point> vertices)
        {
            Objects[++lastId] = new DrawingObject { Vertices = vertices };
            return lastId;
        }

        static List<Point> VerticesOf(List<ulong> ids)
        {
            var vertices = new List<Point>();
            foreach (var id in ids)
                vertices.AddRange(Objects[id].Vertices);
            return vertices;
        }

        public static ulong CreatePline(ref Point first, int count, bool closed)
        {
            return Add(Items(ref first, count));
        }

        public static ulong LoftSolid(ref ulong first, int count)
        {
            return Add(VerticesOf(Items(ref first, count)));
        }

        public static ulong BoolUnion(ref ulong first, int count)
        {
            var ids = Items(ref first, count);
            ulong union = Add(VerticesOf(ids));
            ids.ForEach(ObjectDelete);
            return union;
        }

        public static void ObjectDelete(ulong id)
        {
            Objects.Remove(id);
        }

        public static void ObjectTransform_Z(ulong id, double angle)
        {
            var o = Objects[id];
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            o.Vertices = o.Vertices.ConvertAll(p => new Point(p.X * cos - p.Y * sin, p.X * sin + p.Y * cos, p.Z));
        }

        public static void ObjectMove(ulong id, Point from, Point to)
        {
            var o = Objects[id];
            o.Vertices = o.Vertices.ConvertAll(p => new Point(p.X + to.X - from.X, p.Y + to.Y - from.Y, p.Z + to.Z - from.Z));
        }
    }

    public static class Tools
    {
        public static void AddXData(ulong id, string key, string value)
        {
            CCreateObject.Objects[id].XData[key] = value;
        }

        public static void SetObjectColor(ulong id, byte r, byte g, byte b)
        {
            var o = CCreateObject.Objects[id];
            o.R = r;
            o.G = g;
            o.B = b;
        }
    }
}
