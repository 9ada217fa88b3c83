/*
 * Builds one 3D solid from named parameters and places it in the drawing. The returned delegate
 * reads dimensions and two angles from d, derives skewed widths and offsets, and traces two
 * 8-point end outlines and two 4-point rectangles in local coordinates. Each pair is lofted into a
 * solid, the two solids are unioned, and the profile polylines are deleted. The union is then
 * rotated about Z, moved to (x, y, z), tagged with every entry of s and d as XData, and coloured
 * from s["color"].
 */
using System;
using System.Collections.Generic;
using Mrx.Plugin;
using System.Web.UI.WebControls;

namespace DrawMethod_Z_BQ_N
{
    /// <summary>
    /// Exposes one drawing routine, under the name Z_BQ_N, through the IDrawMethod interface.
    /// </summary>
    public class DrawMethod_Z_BQ_N : MainFormWithIterface.IDrawMethod
    {

        /// <summary>
        /// Returns the names this routine answers to and the delegate that draws; nothing is drawn
        /// until the delegate runs. Every d key read below must be present, or the indexer throws
        /// KeyNotFoundException before any geometry is created.
        /// </summary>
        public (string[], Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>>) DrawMethod()
        {
            return (
                new string[] { "Z_BQ_N" },
                (s, d, tempIds) =>
                {
                    //传入的实参
                    double BQW1 = d["BQW1"];        //拔桥顶宽1

                    double BQW2 = d["BQW2"];        //拔桥顶宽2

                    double BQW3 = d["BQW3"];        //拔桥顶宽3

                    double BQH1 = d["BQH1"];        //拔桥侧面高1
                    double BQH2 = d["BQH2"];        //拔桥侧面高2
                    double BQH3 = d["BQH3"];        //拔桥侧面高3
                    double BQH4 = d["BQH4"];        //拔桥侧面高4
                    double BQH5 = d["BQH5"];        //拔桥侧面高5
                    double BQL = d["BQL"];          //拨桥水平长

                    double NTL = d["NTL"];          //窄凳长
                    double NTW1 = d["NTW1"];        //窄凳宽1
                    double NTW2 = d["NTW2"];        //窄凳宽2

                    double TXCH = d["TXCH"];  //铁心臂高
                    double TXCW = d["TXCW"];  //铁心臂宽

                    // P and a arrive in degrees and are turned into radians here because the later
                    // Sin, Cos and Tan calls take radians.
                    double P = d["P"] * Math.PI / 180;      //变坡起末斜角大小
                    double W = d["W"];  //JL


                    double H3 = 4;
                    double a = d["a"] * Math.PI / 180;      //短路线斜角

                    //计算其他参数
                    double r2 = BQW2 / Math.Sin(a);
                    // Dividing by sin(a) stretches a width measured square to the skew line into
                    // its length along local x; with a = 30°, BQW3 = 5 gives r3 = 10, while a =
                    // 90° leaves widths unchanged.
                    double r3 = BQW3 / Math.Sin(a);

                    double qw1 = NTW1 / Math.Sin(a);
                    double qw2 = NTW2 / Math.Sin(a);

                    double trh1 = (BQW1 + BQW2) / Math.Sin(a);

                    // dw is the complement of a, so Tan(dw) is the x shift per unit of y; every x
                    // of the far outline ends up offset by Tan(dw)·BQL from the near one, e.g. a =
                    // 60° and BQL = 10 give about 5.77.
                    double dw = Math.PI / 2 - a;
                    double trh1dw = trh1 - Math.Tan(dw) * BQL;

                    double qwdd = qw1 - Math.Tan(dw) * BQL;
                    // qwdd and qwdd1 apply that same shift at y = BQL and y = BQL + NTL, the y
                    // positions of the two rectangles.
                    double qwdd1 = qw1 - Math.Tan(dw) * (BQL + NTL);

                    // qh is the height of the rectangle at y = BQL, while the one at BQL + NTL is
                    // only BQH3 tall, so the second loft tapers by BQH4 along its length.
                    double qh = BQH3 + BQH4;
                    double cw = TXCW / Math.Sin(a) + H3;
                    // cw and trh2 add the fixed 4 held in H3 to skewed widths; trh2w and trh2w1
                    // are trh2 shifted to the two later y positions.
                    double trh2 = H3 + W / Math.Sin(a);
                    double trh2w = trh2 - Math.Tan(dw) * BQL;
                    double trh2w1 = trh2 - Math.Tan(dw) * (BQL + NTL);

                    // Each profile reads its own slope variable, all set to P, so one profile's
                    // slope can be changed without touching the others.
                    double pQ = P;
                    double pX = P;
                    double pH = P;
                    double pC = P;


                    //xzy2sc方式移动
                    double x = d["x"];
                    double y = d["y"];
                    double z = d["z"];


                    //旋转
                    double nbj = d["北偏角"] + a - Math.PI / 2;


                    //桥基--------------------------
                    Point[] pts1 = new Point[8];
                    // Z follows a slope of angle pQ in the x–z plane: a height h becomes h /
                    // cos(pQ), and each point is lifted by its x distance from x = H3 − trh2 times
                    // tan(pQ). With P = 0 the z values are the plain heights, here BQH1 + BQH5 and
                    // 0.
                    pts1[0] = new Point(-trh1, 0, (BQH1 + BQH5) / Math.Cos(pQ) - (trh1 - trh2 + H3) * Math.Tan(pQ));
                    pts1[1] = new Point(-trh1, 0, -(trh1 - trh2 + H3) * Math.Tan(pQ));
                    pts1[2] = new Point(r2 - trh1, 0, (trh2 - H3 - trh1 + r2) * Math.Tan(pQ));
                    pts1[3] = new Point(r2 - trh1, 0, (BQH1 - TXCH) / Math.Cos(pQ) + (trh2 - H3 - trh1 + r2) * Math.Tan(pQ));
                    pts1[4] = new Point(r2 - trh1 + H3 - cw, 0, (BQH1 - TXCH) / Math.Cos(pQ) + (trh2 - trh1 + r2 - cw) * Math.Tan(pQ));//铁心臂
                    pts1[5] = new Point(r2 - trh1 + H3 - cw, 0, BQH1 / Math.Cos(pQ) + (trh2 - trh1 + r2 - cw) * Math.Tan(pQ));
                    pts1[6] = new Point(r3 - trh1, 0, BQH1 / Math.Cos(pQ) - (trh1 - trh2 + H3 - r3) * Math.Tan(pQ));
                    pts1[7] = new Point(r3 - trh1, 0, (BQH1 + BQH5) / Math.Cos(pQ) - (trh1 - trh2 + H3 - r3) * Math.Tan(pQ));

                    // The closed outline steps from the base up through a notch at BQH1 − TXCH, cw
                    // − H3 wide, to BQH1 and on to BQH1 + BQH5; it is the profile at y = 0.
                    ulong uid11 = CCreateObject.CreatePline(ref pts1[0], pts1.Length, true);//绘制顶面  

                    Point[] pts2 = new Point[8];
                    // Same outline as pts1 at y = BQL, with trh1dw and trh2w in place of trh1 and
                    // trh2, and the point order matches pts1 vertex for vertex.
                    pts2[0] = new Point(-trh1dw, BQL, (BQH1 + BQH5) / Math.Cos(pX) - (trh1dw - trh2w + H3) * Math.Tan(pX));
                    pts2[1] = new Point(-trh1dw, BQL, -(trh1dw - trh2w + H3) * Math.Tan(pX));
                    pts2[2] = new Point(r2 - trh1dw, BQL, (trh2w - H3 - trh1dw + r2) * Math.Tan(pX));
                    pts2[3] = new Point(r2 - trh1dw, BQL, (BQH1 - TXCH) / Math.Cos(pX) + (trh2w - H3 - trh1dw + r2) * Math.Tan(pX));
                    pts2[4] = new Point(r2 - trh1dw + H3 - cw, BQL, (BQH1 - TXCH) / Math.Cos(pX) + (trh2w - trh1dw + r2 - cw) * Math.Tan(pX));//铁心臂
                    pts2[5] = new Point(r2 - trh1dw + H3 - cw, BQL, BQH1 / Math.Cos(pX) + (trh2w - trh1dw + r2 - cw) * Math.Tan(pX));
                    pts2[6] = new Point(r3 - trh1dw, BQL, BQH1 / Math.Cos(pX) - (trh1dw - trh2w + H3 - r3) * Math.Tan(pX));
                    pts2[7] = new Point(r3 - trh1dw, BQL, (BQH1 + BQH5) / Math.Cos(pX) - (trh1dw - trh2w + H3 - r3) * Math.Tan(pX));

                    ulong uid12 = CCreateObject.CreatePline(ref pts2[0], pts2.Length, true);//绘制底面

                    Point[] pntW1 = new Point[4];
                    // A qw2-wide rectangle whose top sits BQH2 below BQH1 and which is qh tall, on
                    // the same slope as the main outlines.
                    pntW1[0] = new Point(-qw2 - qwdd, BQL, (BQH1 - BQH2) / Math.Cos(pH) - (qw2 + qwdd - trh2w + H3) * Math.Tan(pH));
                    pntW1[1] = new Point(-qw2 - qwdd, BQL, (BQH1 - BQH2 - qh) / Math.Cos(pH) - (qw2 + qwdd - trh2w + H3) * Math.Tan(pH));
                    pntW1[2] = new Point(-qwdd, BQL, (BQH1 - BQH2 - qh) / Math.Cos(pH) - (qwdd - trh2w + H3) * Math.Tan(pH));
                    pntW1[3] = new Point(-qwdd, BQL, (BQH1 - BQH2) / Math.Cos(pH) - (qwdd - trh2w + H3) * Math.Tan(pH));

                    ulong uid13 = CCreateObject.CreatePline(ref pntW1[0], pntW1.Length, true);

                    Point[] pntW2 = new Point[4];
                    // The matching rectangle at y = BQL + NTL, only BQH3 tall.
                    pntW2[0] = new Point(-qw2 - qwdd1, BQL + NTL, (BQH1 - BQH2) / Math.Cos(pC) - (qw2 + qwdd1 - trh2w1 + H3) * Math.Tan(pC));
                    pntW2[1] = new Point(-qw2 - qwdd1, BQL + NTL, (BQH1 - BQH2 - BQH3) / Math.Cos(pC) - (qw2 + qwdd1 - trh2w1 + H3) * Math.Tan(pC));
                    pntW2[2] = new Point(-qwdd1, BQL + NTL, (BQH1 - BQH2 - BQH3) / Math.Cos(pC) - (qwdd1 - trh2w1 + H3) * Math.Tan(pC));
                    pntW2[3] = new Point(-qwdd1, BQL + NTL, (BQH1 - BQH2) / Math.Cos(pC) - (qwdd1 - trh2w1 + H3) * Math.Tan(pC));

                    ulong uid14 = CCreateObject.CreatePline(ref pntW2[0], pntW2.Length, true);


                    ulong[] uIDs1 = { uid11, uid12 };
                    ulong[] uids2 = { uid13, uid14 };
                    // The second loft starts at y = BQL, the far end of the first, and runs NTL
                    // further; both are then merged into uIDA.
                    ulong uid16 = CCreateObject.LoftSolid(ref uIDs1[0], uIDs1.Length);
                    ulong uid17 = CCreateObject.LoftSolid(ref uids2[0], uids2.Length);

                    ulong[] uID = { uid16, uid17, };
                    ulong uIDA = CCreateObject.BoolUnion(ref uID[0], uID.Length);

                    // The four profile curves are removed only after the lofts and union built
                    // from them exist.
                    CCreateObject.ObjectDelete(uid11);
                    CCreateObject.ObjectDelete(uid12);
                    CCreateObject.ObjectDelete(uid13);
                    CCreateObject.ObjectDelete(uid14);

                    // Rotates about Z by d["北偏角"] + a − π/2 while the solid still sits at local
                    // coordinates; with a = 90° the angle is 北偏角 as given.
                    CCreateObject.ObjectTransform_Z(uIDA, nbj);

                    //xzy2sc方式移动

                    Point SC = new Point(x, y, z);
                    Point workUCS = new Point();
                    // Moves the solid from workUCS, a default-constructed Point, to the (x, y, z)
                    // read from d.
                    CCreateObject.ObjectMove(uIDA, workUCS, SC);


                    //专业的pnid
                    foreach (var item in s)
                    {
                        // Every entry of s is stored as XData on the solid, the color entry
                        // included.
                        Tools.AddXData(uIDA, item.Key, item.Value);
                    } 

                    //记录实参到属性
                    foreach (var item in d)
                    {
                        // Every entry of d is stored as text via ToString, so P and a keep the
                        // degree values they arrived with.
                        Tools.AddXData(uIDA, item.Key, item.Value.ToString());
                    }

                    var colorConverter = new WebColorConverter();
                    // s must hold a color that WebColorConverter can parse, such as a named colour
                    // or #RRGGBB; a missing key throws only after the solid has been created and
                    // tagged.
                    var color = (System.Drawing.Color)colorConverter.ConvertFromString(s["color"]);
                    Tools.SetObjectColor(uIDA, color.R, color.G, color.B);
                }
            );
        }
    }
}
