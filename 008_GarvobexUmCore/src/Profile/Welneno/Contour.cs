/*
 * Works with closed cross-section contours in the Y/Z plane made of control points typed as floor,
 * wall or vault, each with an optional arc radius to the next point. CalcContour expands a page's
 * points into a ClassContourPointVector list, splitting arcs into short chords, moving the floor
 * run to the end and storing each segment length. ScaleContour, CalcDev, CalcPoint, CalcReport and
 * GetSelected all work on such expanded lists. CalcAngle and CalcXYR convert between
 * point-plus-radius and centre-plus-angle forms, Interpol and InterpolExt blend two profiles and
 * TiltContour applies camber. ReadContour and ReadContourTunnPlan fill pages from text files and
 * shift every point by an offset read from the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Globalization;
using System.Drawing;

namespace Garvobex.Um.Core.Profile.Welneno
{
    
/// <summary>
/// Summary description for Contour.
/// </summary>
	public class Contour
	{
        /// <summary>
        /// Shared tolerance. It is the smallest sagitta, chord and radius treated as non-zero, and
        /// also the largest gap allowed between an arc and the chords CalcContour puts in its
        /// place.
        /// </summary>
        private const double _Error = 0.001;

        /// <summary>
        /// Groups the contour pages that belong to one Pel value, together with the page in use.
        /// Clear empties the Pages list and drops the current page, but it keeps the same list
        /// object.
        /// </summary>
        [Serializable]
        public class ClassContourElement
        {
            private double _Pel = 0f;
            private string _Description = "";
            public void Clear()
            {
                _Pel = 0f;
                _Description = "";
                _Pages.Clear();
                _PageCurr = null;
            }
            public double Pel
            {
                get
                {
                    return _Pel;
                }
                set
                {
                    _Pel = value;
                }
            }
            public string Description
            {
                get
                {
                    return _Description;
                }
                set
                {
                    _Description = value;
                }
            }
            /// <summary>
            /// The setter replaces the list object, so a list obtained earlier from the getter is
            /// no longer the one this element holds.
            /// </summary>
            private List<ClassContourPageData> _Pages = new List<ClassContourPageData>();
            public virtual List<ClassContourPageData> Pages
            {
                get
                {
                    return _Pages;
                }
                set
                {
                    _Pages = value;
                }
            }
            private ClassContourPageData _PageCurr = null;
            public ClassContourPageData PageCurr
            {
                get
                {
                    return _PageCurr;
                }
                set
                {
                    _PageCurr = value;
                }
            }
        }
        /// <summary>
        /// Role of a contour point. CalcContour and ScaleContour handle Floor apart from the other
        /// types, and ReadPar3 only ever produces Vault or Floor.
        /// </summary>
        public enum ContourTypePoint  { Unknown, Floor, Wall, Vault };

        /// <summary>
        /// One vertex of an expanded contour as built by CalcContour. _Length is the distance to
        /// the next vertex, with the last vertex wrapping to the first, and CalcElementLength fills
        /// it in. _Type and _Selected come from the control point the vertex was made from.
        /// </summary>
        public struct ClassContourPointVector
        {
            public Vector _Pos;
            public ContourTypePoint _Type;
            public double _Length;
            public bool _Selected;
        }
        
        /// <summary>
        /// Holds one layer's control points together with its display name and colour, the Camber
        /// angle that TiltContour applies, and the RadiusAdd offset that GetSelected passes to
        /// ScaleContour.
        /// </summary>
        [Serializable]
        public class ClassContourPageData
        {
            /// <summary>
            /// Write-only copy from another page. Layer goes straight into the field, so the other
            /// page's Name and Color are kept rather than recomputed. Points takes the other page's
            /// list object, so both pages then share the same points, and CurrPoint is left as it
            /// was.
            /// </summary>
            public ClassContourPageData Page
            {
                set
                {
                    _Layer = value.Layer;
                    _Name = value.Name;
                    _Color = value.Color;
                    _Points = value.Points;
                    _Camber = value.Camber;
                    _RadiusAdd = value.RadiusAdd;
                }
            }
            private string _Name = "Contour Page";
            private int _Layer = 0;
            private Color _Color = Color.Red;
            private List<ClassContourPoint> _Points = new List<ClassContourPoint>();
            private int _CurrPoint = -1;
            private double _Camber = 0f;
            private double _RadiusAdd = 0;
            public List<ClassContourPoint> Points
            {
                get
                {
                    return _Points;
                }
                set
                {
                    _Points = value;
                }
            }
            public string Name
            {
                set
                {
                    _Name = value;
                }
                get
                {
                    return _Name;
                }
            }
            public Color Color
            {
                set
                {
                    _Color = value;
                }
                get
                {
                    return _Color;
                }
            }
            /// <summary>
            /// Setting Layer also overwrites Name and Color, so assign Name or Color after Layer if
            /// they should differ. Layer 2, for example, gives the name "Layer 3" and LightSalmon,
            /// and any value outside 0 to 4 gives red.
            /// </summary>
            public int Layer
            {
                set
                {
                    _Layer = value;
                    _Name = String.Format("Layer {0}", (_Layer + 1));
                    switch (_Layer)
                    {
                        case 0:
                            _Color = Color.Red;
                            break;
                        case 1:
                            _Color = Color.LightSeaGreen;
                            break;
                        case 2:
                            _Color = Color.LightSalmon;
                            break;
                        case 3:
                            _Color = Color.LightSkyBlue;
                            break;
                        case 4:
                            _Color = Color.Olive;
                            break;
                        default:
                            _Color = Color.Red;
                            break;
                    }
                }
                get
                {
                    return _Layer;
                }
            }
            public int CurrPoint
            {
                set
                {
                    _CurrPoint = value;
                }
                get
                {
                    return _CurrPoint;
                }
            }
            public double Camber
            {
                get
                {
                    return _Camber;
                }
                set
                {
                    _Camber = value;
                }
            }
            public double RadiusAdd
            {
                get
                {
                    return _RadiusAdd;
                }
                set
                {
                    _RadiusAdd = value;
                }
            }
        }

        /// <summary>
        /// Control point of a contour page. _Pos is the vertex in model Y/Z, and _Radius is the arc
        /// radius of the segment from this point to the next, with zero meaning a straight segment.
        /// _Center, _Angle and _AngleRadius hold the same point in the centre-plus-angle form that
        /// CalcAngle writes and CalcXYR reads.
        /// </summary>
        [Serializable]
        public class ClassContourPoint : ICloneable
        {
            public int _ID;
            public Vector _Pos;
            public Vector _Center;
            public double _Radius = 0;
            public ContourTypePoint _TypePoint = ContourTypePoint.Vault;
            public ContourTypeAngle _TypeAngle = ContourTypeAngle.Radius;
            public double _Angle = 0;
            public double _AngleRadius = 0;
            public bool _Selected = false;
            public ClassContourPoint()
            {

            }
            public enum ContourTypeAngle { Line, Radius };
            #region ICloneable Members

            /// <summary>
            /// MemberwiseClone gives a shallow copy of every field. Interpol relies on it to carry
            /// type, angle and selection over before it overwrites position and radius.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }

            #endregion

            public int ID
            {
                get
                {
                    return _ID;
                }
                set
                {
                    _ID = value;
                }
            }
            public Vector Pos
            {
                set
                {
                    _Pos = value;
                }
                get
                {
                    return _Pos;
                }
            }
            /// <summary>
            /// Display form of Y, with the sign flipped: setting DispY to 2 stores -2 in _Pos.Y.
            /// InterpolExt reads and writes points only through these Disp members.
            /// </summary>
            public double DispY
            {
                set
                {
                    _Pos.Y = (double)-value;
                }
                get
                {
                    return (double)-_Pos.Y;
                }
            }

            /// <summary>
            /// Z keeps its sign between display and model form, so this maps straight onto _Pos.Z.
            /// </summary>
            public double DispZ
            {
                set
                {
                    _Pos.Z = value;
                }
                get
                {
                    return _Pos.Z;
                }
            }
            public Vector Center
            {
                set
                {
                    _Center = value;
                }
                get
                {
                    return _Center;
                }
            }
            /// <summary>
            /// Applies the same sign flip as DispY, but to the centre.
            /// </summary>
            public double DispCenterY
            {
                set
                {
                    _Center.Y = -value;
                }
                get
                {
                    return -_Center.Y;
                }
            }

            public double DispCenterZ
            {
                set
                {
                    _Center.Z = value;
                }
                get
                {
                    return _Center.Z;
                }
            }
            public double Radius
            {
                set
                {
                    _Radius = value;
                }
                get
                {
                    return _Radius;
                }
            }
            public double Angle
            {
                set
                {
                    _Angle = value;
                }
                get
                {
                    return _Angle;
                }
            }
            public double AngleRadius
            {
                set
                {
                    _AngleRadius = value;
                }
                get
                {
                    return _AngleRadius;
                }
            }
            public ContourTypePoint TypePoint
            {
                set
                {
                    _TypePoint = value;
                }
                get
                {
                    return _TypePoint;
                }
            }
            public ContourTypeAngle TypeAngle
            {
                set
                {
                    _TypeAngle = value;
                }
                get
                {
                    return _TypeAngle;
                }
            }
            /// <summary>
            /// Degrees view of _Angle, which is stored in radians. Setting 90 stores about 1.5708,
            /// and reading it gives back 90.
            /// </summary>
            public double DispAngle
            {
                set
                {
                    _Angle = value / 180f * Math.PI;
                }
                get
                {
                    return _Angle / Math.PI * 180f;
                }
            }
            public bool Selected
            {
                set
                {
                    _Selected = value;
                }
                get
                {
                    return _Selected;
                }
            }
        }

        /// <summary>
        /// Rebuilds vect from the page's control points as a closed polyline. For each point, the
        /// segment to the next one (the last wrapping to the first) is added, split into chords
        /// when it carries a radius. Every interior control point appears twice, once as the end of
        /// the incoming segment and once as the start of its own, which leaves zero-length segments
        /// that later code skips by length checks. The list is then reordered so the floor comes
        /// last, reversed and mirrored for a decreasing drill direction, and measured.
        /// </summary>
        public static void CalcContour(EnumDrillDir drilldir, ClassContourPageData page, List<ClassContourPointVector> vect)
        {
            int i = 0, j = 0, k = 0, np = 0;
            double d = 0, rad = 0, dis = 0, delErr = 0, angn = 0, dang = 0;
            double x = 0, y = 0, dist = 0, y1 = 0, z1 = 0, sina = 0, cosa = 0;
            Vector vv = new Vector();
            Vector v = new Vector();
            Vector c = new Vector();
            Vector p = new Vector();

            // vect is both output and scratch space, so anything the caller had in it is
            // discarded.
            vect.Clear();
            int count = page.Points.Count;
            bool _Selected;
            ContourTypePoint _TypePoint;
            if (count > 0)
            {
                ClassContourPoint point = (ClassContourPoint)page.Points[0];
                v = point.Pos;
                _Selected = point.Selected;
                _TypePoint = point.TypePoint;
                Point2Contour(v, _TypePoint, _Selected, vect);
            }
            for (i = 0; i < page.Points.Count; i++)
            {
                j = i + 1;
                if (j >= count)
                    j = 0;
                ClassContourPoint p1 = (ClassContourPoint)page.Points[i];
                ClassContourPoint p2 = (ClassContourPoint)page.Points[j];
                v = p1.Pos;
                c = Vector.Subtract(p2.Pos, v);
                rad = p1.Radius;
                _TypePoint = p1.TypePoint;
                _Selected = p1.Selected;
                // As used here, Normalize turns c into the unit chord direction and returns the
                // chord length.
                dist = c.Normalize();
                vv = c;
                // Calc Delta
                delErr = rad * rad - dist * dist / 4.0f;
                d = Math.Abs(rad);
                double dd = -2.0f * d * 0.002;
                if (delErr < dd)
                    delErr = 0.0f;
                else if (delErr > 0)
                    delErr = d - Math.Sqrt(delErr);
                else
                    delErr = d;
                // Change sign
                if (rad < 0)
                    delErr = -delErr;
                // Only heights above _Error on chords above _Error are split. The radius is
                // rebuilt from height h and chord c as h/2 + c*c/(8h). Radius 5, chord 6 and
                // height 1 give 0.5 + 4.5 = 5, and a half circle of radius 1 on chord 2 gives 0.5
                // + 0.5 = 1.
                if (delErr > _Error && dist > _Error)
                {
                    rad = delErr / 2.0f + dist * dist / delErr / 8.0f;
                    y1 = dist / 2.0f;
                    x = rad - delErr;
                    y = y1;
                    // angn is half the angle the arc spans, seen from the centre. In the example,
                    // atan2(3, 4) gives about 0.6435 radians.
                    angn = Math.Atan2(y, x);
                    // np is the chord count: angn divided by acos(1 - _Error/rad), rounded down,
                    // plus one. Twice that acos is the step angle whose chord lies at most _Error
                    // from the arc. For radius 5 the step is about 0.04 radians over a span of
                    // about 1.287, giving 32 + 1 = 33 chords.
                    np = (int)(2.0f * angn * rad / (2.0f * rad * Math.Acos(1.0f - _Error / rad))) + 1;
                    dang = 2.0f * angn / np;
                    dis = 2.0f * angn * rad;
                    d = -angn;
                    // d starts at -angn and is advanced before use, so the points run from one
                    // step past the start to exactly the end control point. In local terms Y runs
                    // along the chord and Z is the height above it. In the example, d = 0 gives Y
                    // 3 and Z 1, the top of the arc, and d = angn gives Y 6 and Z 0.
                    for (k = 0; k < np; k++)
                    {
                        d = d + dang;
                        v.Y = rad * Math.Sin(d) + y1;
                        v.Z = rad * Math.Cos(d) - (rad - delErr);
                        if (delErr < 0)
                        {
                            p.Y = p1.Pos.Y + vv.Y * v.Y - vv.Z * v.Z;
                            p.Z = p1.Pos.Z + vv.Z * v.Y + vv.Y * v.Z;
                        }
                        else
                        {
                            // Rotates the local point into the page plane, with the chord
                            // direction as local Y and (vv.Z, -vv.Y) as local Z; that second
                            // vector sets the side the arc bulges to.
                            p.Y = p1.Pos.Y + vv.Y * v.Y + vv.Z * v.Z;
                            p.Z = p1.Pos.Z + vv.Z * v.Y - vv.Y * v.Z;
                        }
                        Point2Contour(p, _TypePoint, _Selected, vect);
                    }
                }
                // The segment's end point is added with the type and selection of the segment's
                // start, so each segment is labelled by its first control point.
                p = p2.Pos;
                _TypePoint = p1.TypePoint;
                _Selected = p1.Selected;
                Point2Contour(p, _TypePoint, _Selected, vect);
                // For every segment except the closing one, the same position is added again
                // carrying the next control point's own type and selection, so the next segment
                // starts with the right labels. The closing segment ends on the first control
                // point and adds no extra copy.
                if (i < page.Points.Count - 1)
                {
                    p = p2.Pos;
                    _TypePoint = p2.TypePoint;
                    _Selected = p2.Selected;
                    Point2Contour(p, _TypePoint, _Selected, vect);
                }
            }
            // The sequence is rotated so it starts at the first non-floor point and the floor
            // points form one run at the end. vect2 first takes the non-floor points in order.
            List<ClassContourPointVector> vect2 = new List<ClassContourPointVector>();
            for (i = 0; i < vect.Count; i++)
            {
                if (vect[i]._Type != ContourTypePoint.Floor)
                    vect2.Add(vect[i]);
            }
            // Walking backwards, trailing floor points are inserted at the end of vect2 while stat
            // is 0. From the first non-floor point met on, every earlier floor point is inserted
            // after those. Inserting at a fixed index while walking backwards keeps their order,
            // so types F1 F2 V1 V2 F3 become V1 V2 F3 F1 F2.
            int stat = 0;
            int lastplace = vect2.Count;
            for (i = vect.Count - 1; i >= 0; i--)
            {
                switch (stat)
                {
                    case 0:
                        if (vect[i]._Type == ContourTypePoint.Floor)
                        {
                            vect2.Insert(lastplace, vect[i]);
                        }
                        else
                        {
                            stat = 1;
                            lastplace = vect2.Count;
                        }
                        break;
                    case 1:
                        if (vect[i]._Type == ContourTypePoint.Floor)
                            vect2.Insert(lastplace, vect[i]);
                        break;
                    default:
                        break;
                }
            }
            vect.Clear();
            // A decreasing drill direction reverses the point order and mirrors Y. Otherwise the
            // order is kept as it is.
            if (drilldir == EnumDrillDir.Decreasing)
            {
                for (i = vect2.Count - 1; i >= 0; i--)
                {
                    ClassContourPointVector p1 = vect2[i];
                    p1._Pos.Y *= -1.0f;
                    vect.Add(p1);
                }
            }
            else
            {
                for (i = 0; i < vect2.Count; i++)
                {
                    vect.Add(vect2[i]);
                }
            }
            // Lengths are set last, after reordering and mirroring, so each _Length matches the
            // vertex's final neighbour.
            CalcElementLength(ref vect);
        }
        /// <summary>
        /// Clears the selection flag on every control point of the page.
        /// </summary>
        public static void RemoveSelection(ClassContourPageData page)
        {
            for (int i = 0; i < page.Points.Count; i++)
            {
                ClassContourPoint temp = page.Points[i];
                temp.Selected = false;
                page.Points[i] = temp;
            }
        }
        /// <summary>
        /// Selects only the first unbroken run of points of the given type: once a run has started,
        /// the first point of another type ends the scan. Points that were already selected
        /// elsewhere stay selected.
        /// </summary>
        public static void Select(ClassContourPageData page, ContourTypePoint type)
        {
            ClassContourPoint temp;
            int state = 0;
            for (int i = 0; i < page.Points.Count; i++)
            {
                temp = (ClassContourPoint)page.Points[i];
                if (temp.TypePoint != type && state > 0)
                    break;
                if (temp.TypePoint == type)
                {
                    temp.Selected = true;
                    page.Points[i] = temp;
                    state = 1;
                }
            }

        }
        /// <summary>
        /// Appends the positions of the selected vertices of the expanded contour to listSelected,
        /// without clearing it first. When contourAdd is not near zero, the contour is first offset
        /// through ScaleContour by the page's RadiusAdd. contourAdd itself only switches that
        /// offset on.
        /// </summary>
        public static void GetSelected(EnumDrillDir drilldir, ClassContourPageData page, double radius, double contourAdd, List<Vector> listSelected)
        {
            ClassContourPointVector vect;
            List<ClassContourPointVector> listPointRad = new List<ClassContourPointVector>();

            if (Math.Abs(contourAdd) > 0.0001)
            {
                List<ClassContourPointVector> listPointTemp = new List<ClassContourPointVector>();
                CalcContour(drilldir, page, listPointTemp);
                ScaleContour(listPointTemp, ref listPointRad, page.RadiusAdd);
            }
            else
            {
                CalcContour(drilldir, page, listPointRad);
            }
            for (int i = 0; i < listPointRad.Count; i++)
            {
                vect = listPointRad[i];
                if (vect._Selected)
                {
                    listSelected.Add(vect._Pos);
                }
            }
        }
        /// <summary>
        /// Builds vectOut as the expanded contour vect moved sideways by radius, with the sign
        /// choosing the side and Cross(direction, X axis) as each segment's normal. Wall and vault
        /// points are offset first. The floor is then handled one way for a positive radius and
        /// another for a negative one. For a negative radius, points left too close to the original
        /// are dropped. The order is finally adjusted around the floor run, and segment lengths are
        /// recomputed.
        /// </summary>
        public static void ScaleContour(List<ClassContourPointVector> vect, ref List<ClassContourPointVector> vectOut, double radius)
        {
            Vector p0 = new Vector();
            Vector p1 = new Vector();
            Vector pd = new Vector();
            Vector pd0 = new Vector();
            Vector pdg = new Vector();
            Vector pd1 = new Vector();
            Vector po = new Vector();
            Vector p = new Vector();
            Vector zu = new Vector();
            Vector yu = new Vector();
            Vector pc = new Vector();
            ContourTypePoint t0 = ContourTypePoint.Unknown, t1 = ContourTypePoint.Unknown, type = ContourTypePoint.Unknown;
            double d = 0.0f, d1 = 0.0f, contHit = 0, contLen = 0;
            bool first = true;
            bool last = false;
            double scal;
            double deviation = 0;
            double deviationMin = 0;
            int i;
            int j;

            List<ClassContourPointVector> vectout = new List<ClassContourPointVector>();
            List<ClassContourPointVector> vect2 = new List<ClassContourPointVector>();

            // yu is set to the X axis and zu to the Z axis. Offset normals are cross products with
            // yu, and for a positive radius the floor points move along -zu.
            yu.X = 1.0f;
            zu.Z = 1.0f;
            vectOut.Clear();
            // An offset smaller than _Error returns a plain copy, with no retyping and no
            // reordering.
            if (Math.Abs(radius) < _Error)
            {
                for (i = 0; i < vect.Count; i++)
                {
                    vectOut.Add(vect[i]);
                }
                return;
            }
            // type ends up as the type of the last selected vertex, or Unknown if none is
            // selected. It is used at the end to re-mark selection on the offset points.
            for (i = 0; i < vect.Count; i++)
            {
                if (vect[i]._Selected)
                {
                    type = vect[i]._Type;
                }
            }
            //Calc Point outside contour
            for (i = 0; i < vect.Count; i++)
            {
                if (vect[i]._Type != ContourTypePoint.Floor)
                {
                    p0 = vect[i]._Pos;
                    // The first non-floor point is offset by radius along the normal of its first
                    // segment of non-zero length.
                    if (first)
                    {
                        for (j = i + 1; j < vect.Count; j++)
                        {

                            p1 = vect[j]._Pos;
                            pd = Vector.Subtract(p1, p0);
                            d = pd.Normalize();
                            if (Math.Abs(d) >= 0.0001) break;
                        }
                        po = Vector.Cross(pd, yu);
                        pd0 = Vector.Scale(po, radius);
                        p = Vector.Add(p0, pd0);
                    }
                    else if (i < vect.Count - 1 && vect[i]._Type != ContourTypePoint.Floor)
                    {
                        // For later points, pc keeps the previous normal, which belongs to the
                        // segment ending here, and the search looks ahead for the next non-floor
                        // point at a new position. Meeting a floor point on the way sets last.
                        // Since CalcContour puts the floor at the end, this marks the end of the
                        // wall and vault run.
                        pc = po;
                        po.X = 0;
                        po.Y = 0;
                        po.Z = 0;
                        for (j = i + 1; j < vect.Count; j++)
                        {
                            if (vect[j]._Type != ContourTypePoint.Floor)
                            {
                                p1 = vect[j]._Pos;
                                pd = Vector.Subtract(p1, p0);
                                d = pd.Normalize();
                                if (Math.Abs(d) >= 0.0001) break;
                            }
                            else
                                last = true;
                        }
                    }
                    // Miter join. Taking pc and po as unit normals at an angle t, po + pc has
                    // length 2cos(t/2) and 1 + d equals 2cos(t/2)cos(t/2), so the point moves
                    // radius/cos(t/2) along the bisector and lies on both offset lines. Going
                    // straight on (d = 1) gives exactly radius, a right angle (d = 0) gives radius
                    // times about 1.414, and a full reversal (d = -1) leaves the point in place.
                    if (!first && !last)
                    {
                        po = Vector.Cross(pd, yu);
                        d = Vector.Scalar(po, pc);
                        if (d != -1.0f)
                        {
                            scal = 1.0f / (1.0f + d);
                        }
                        else
                        {
                            scal = 0.0f;
                        }
                        pdg = Vector.Add(po, pc);
                        pd1 = Vector.Scale(pdg, scal * radius);
                        p = Vector.Add(p0, pd1);
                    }
                    // At the last wall or vault point, the normal comes from the segment arriving
                    // from the previous point at a different position. When that is the segment pc
                    // came from, d is 1 and scal is 0.5, so the point moves exactly radius along
                    // that normal.
                    if (!first & last)
                    {
                        po.X = 0;
                        po.Y = 0;
                        po.Z = 0;
                        for (j = i - 1; j >= 0; j--)
                        {
                            p1 = vect[j]._Pos;
                            pd = Vector.Subtract(p0, p1);
                            d = pd.Normalize();
                            if (Math.Abs(d) >= 0.0001) break;
                        }
                        po = Vector.Cross(pd, yu);
                        d = Vector.Scalar(po, pc);
                        if (d != -1.0f)
                        {
                            scal = 1.0f / (1.0f + d);
                        }
                        else
                        {
                            scal = 0.0f;
                        }
                        pdg = Vector.Add(po, pc);
                        pd1 = Vector.Scale(pdg, scal * radius);
                        p = Vector.Add(p0, pd1);
                    }
                    ClassContourPointVector point = vect[i];
                    point._Pos = p;
                    vectout.Add(point);
                    first = false;
                    // The offset loop stops at the last wall or vault point and leaves the rest to
                    // the floor steps below.
                    if (last)
                        break;
                }
            }
            //Calc right point for floor
            if (radius > 0)
            {
                // For a positive radius, the floor points are lowered by radius along Z and
                // appended. The offset wall line is then trimmed or extended to meet that lowered
                // floor at both ends.
                int ii;
                for (i = 0; i < vect.Count; i++)
                {
                    if (vect[i]._Type == ContourTypePoint.Floor)
                    {
                        p0 = vect[i]._Pos;
                        p1 = Vector.Scale(zu, -radius);
                        p = Vector.Add(p0, p1);
                        ClassContourPointVector point = vect[i];
                        point._Pos = p;
                        vectout.Add(point);
                    }
                }
                // Finds the first step from wall or vault to floor. Before that floor point it
                // inserts a new floor point where the line through the nearest non-zero wall
                // segment, taken backwards, reaches the floor point's Z. scal is the distance
                // along the unit direction needed to cover the Z gap: with p1.Z 1, p0.Z 0 and pd.Z
                // -0.5, scal is 2.
                for (i = 0; i < vectout.Count; i++)
                {
                    if (i > 0)
                    {
                        if (vectout[i - 1]._Type == ContourTypePoint.Wall || vectout[i - 1]._Type == ContourTypePoint.Vault)
                        {
                            if (vectout[i]._Type == ContourTypePoint.Floor)
                            {
                                p0 = vectout[i]._Pos;
                                for (j = i - 1; j >= 1; j--)
                                {
                                    p1 = vectout[j]._Pos;
                                    p = vectout[j - 1]._Pos;
                                    pd = Vector.Subtract(p, p1);
                                    d = pd.Normalize();
                                    if (Math.Abs(d) >= 0.0001) break;
                                }
                                scal = (p0.Z - p1.Z) / pd.Z;
                                pc = Vector.Scale(pd, scal);
                                p = Vector.Add(p1, pc);
                                ClassContourPointVector temp = vectout[i];
                                temp._Type = ContourTypePoint.Floor;
                                temp._Pos = p;
                                vectout.Insert(i, temp);
                                break;
                            }
                        }
                    }
                }
                // Scans backwards, with ii wrapping to the last index, to find the step from floor
                // to wall or vault. It then walks forward from that wall point to its first
                // segment of non-zero length and appends a point where that line reaches the floor
                // point's Z. The new point keeps the wall point's type and takes the selection of
                // the point after the segment used.
                for (i = vectout.Count - 1; i >= 0; i--)
                {
                    ii = i - 1; if (ii < 0) ii = vectout.Count - 1;
                    if (vectout[ii]._Type == ContourTypePoint.Floor)
                    {
                        if (vectout[i]._Type == ContourTypePoint.Wall || vectout[i]._Type == ContourTypePoint.Vault)
                        {
                            p0 = vectout[ii]._Pos;
                            for (j = i - 1; j != i;)
                            {
                                j++;
                                if (j >= vectout.Count) j = 0;
                                p1 = vectout[j]._Pos;
                                ii = j + 1; if (ii >= vectout.Count) ii = 0;
                                p = vectout[j + 1]._Pos;
                                pd = Vector.Subtract(p, p1);
                                d = pd.Normalize();
                                if (Math.Abs(d) >= 0.0001) break;
                            }
                            scal = (p0.Z - p1.Z) / pd.Z;
                            pc = Vector.Scale(pd, scal);
                            p = Vector.Add(p1, pc);
                            ClassContourPointVector temp = vectout[i];
                            temp._Selected = vectout[ii]._Selected;
                            temp._Pos = p;
                            vectout.Add(temp);
                            break;
                        }
                    }
                }
            }
            //Calc left point for floor
            if (radius < 0)
            {
                // For a negative radius, the old floor is dropped and the last wall or vault point
                // is retyped Floor, so the closing segment back to the first point becomes the
                // floor. Every segment, including that closing one, is then resampled so the
                // distance filter below works on closely spaced points.
                for (i = 0; i < vectout.Count; i++)
                {
                    if (vectout[i]._Type != ContourTypePoint.Floor)
                    {
                        vect2.Add(vectout[i]);
                    }
                }
                if (vect2.Count > 0)
                {
                    ClassContourPointVector temp = vect2[vect2.Count - 1];
                    temp._Type = ContourTypePoint.Floor;
                    vect2[vect2.Count - 1] = temp;
                }
                vectout.Clear();
                for (i = 0; i < vect2.Count; i++)
                {
                    j = i + 1;
                    if (j >= vect2.Count)
                        j = 0;
                    ClassContourPointVector temp = vect2[i];
                    pd = Vector.Subtract(vect2[j]._Pos, vect2[i]._Pos);
                    d = pd.Normalize();
                    // Each segment contributes points at 0, 0.05, 0.1 and so on, up to but not
                    // including its length, so a segment of length 0.12 gives three points. The
                    // segment's end point appears only as the start of the next segment.
                    for (d1 = 0; d1 < d; d1 += 0.05)
                    {
                        po = Vector.Scale(pd, d1);
                        temp._Pos = Vector.Add(vect2[i]._Pos, po);
                        temp._Type = vect2[i]._Type;
                        vectout.Add(temp);
                    }
                }
            }
            // A point is kept if its distance to the original contour, from CalcDev, is at least
            // |radius| minus 0.01. For a positive radius every point is kept. For radius -2, a
            // point only 1.5 from the original is dropped.
            for (i = 0; i <= vectout.Count - 1; i++)
            {
                CalcDev(ref vect, vectout[i]._Pos, out p, out deviation, out contLen, out t0);
                ClassContourPointVector point = vectout[i];
                if ((Math.Abs(deviation) >= Math.Abs(radius) - 0.01) || (radius > 0))
                {
                    vectOut.Add(point);
                }
            }
            // Selection is reset by type: every offset point whose type equals the remembered
            // selected type is selected, and all others are not.
            for (i = 0; i < vectOut.Count; i++)
            {
                ClassContourPointVector point = vectOut[i];
                if (vectOut[i]._Type == type)
                    point._Selected = true;
                else
                    point._Selected = false;
                vectOut[i] = point;
            }
            // sisInd is the first non-floor index and flf tells whether any floor point exists.
            // The scan stops at the first floor point found after sisInd.
            int sisInd = -1;
            bool flf = false;
            for (i = 0; i < vectOut.Count; i++)
            {
                if (vectOut[i]._Type != ContourTypePoint.Floor && sisInd < 0)
                {
                    sisInd = i;
                }
                if (vectOut[i]._Type == ContourTypePoint.Floor)
                {
                    flf = true;
                    if (sisInd >= 0) break;
                }
            }
            if (sisInd >= 0 & flf)
            {
                // Each pass moves the last point to sisInd; when no floor follows sisInd the
                // points are back in their first order after Count - sisInd passes.
                for (i = vectOut.Count - 1; vectOut[vectOut.Count - 1]._Type != ContourTypePoint.Floor && i >= sisInd; i--)
                {
                    vectOut.Insert(sisInd, vectOut[vectOut.Count - 1]);
                    vectOut.RemoveAt(vectOut.Count - 1);
                }
            }
            else
                if (vectOut.Count > 0)
            {
                // When there is no floor point, or no non-floor point, the last point is retyped
                // Floor instead.
                ClassContourPointVector temp = vectOut[vectOut.Count - 1];
                temp._Type = ContourTypePoint.Floor;
                vectOut[vectOut.Count - 1] = temp;
            }
            CalcElementLength(ref vectOut);
        }

        /// <summary>
        /// Finds the point of vect nearest to point, testing the perpendicular foot on each segment
        /// and each segment's start vertex. contHit is that nearest point and contlen the length
        /// along the contour from the first vertex to it. type is the segment start's type. contdev
        /// is the distance, signed by the X component of Cross(pp, pd), which tells which side of
        /// the segment the point lies on.
        /// </summary>
        public static void CalcDev(ref List<ClassContourPointVector> vect, Vector point, out Vector contHit, out double contdev, out double contlen, out ContourTypePoint type)
        {
            int i, j, k;
            double d, dmin, d1, x1, scal = 1, contlen1, x, d0;
            contHit = new Vector();
            contdev = 0;
            contlen = 0;
            type = ContourTypePoint.Unknown;
            Vector pp = new Vector();
            Vector pd = new Vector();
            Vector p = new Vector();
            Vector p1 = new Vector();

            // dmin starts far above any real distance. With fewer than two vertices no segment is
            // visited, and contdev comes back as 1e21.
            dmin = 1e21;
            contlen1 = 0;
            // Only segments between consecutive vertices are tested, not the one from the last
            // vertex back to the first.
            for (i = 0; i < vect.Count - 1; i++)
            {
                pp = Vector.Subtract(point, vect[i]._Pos);
                j = i + 1;
                if (j >= vect.Count)
                    j = 0;
                pd = Vector.Subtract(vect[j]._Pos, vect[i]._Pos);
                // A segment shorter than 0.01 is lengthened by moving its end to later vertices
                // until it reaches that length.
                for (k = j + 1; (pd.Length() < 0.01) && k != j; k++)
                {
                    if (k >= vect.Count)
                        k = 0;
                    pd = Vector.Subtract(vect[k]._Pos, vect[i]._Pos);
                }
                // x1 is the projection parameter of pp on the segment, 0 at the start and 1 at the
                // end. For pd = (0,4) and pp = (1,2), x1 = 8/16 = 0.5, the foot is (0,2) and the
                // distance is 1. Segments whose stored length is 0.0001 or less skip this foot
                // test.
                if (vect[i]._Length > 0.0001)
                {
                    x = Vector.Scalar(pd, pd);
                    x1 = Vector.Scalar(pp, pd);
                    x1 = x1 / x;
                    if (x1 >= 0 & x1 < 1)
                    {
                        p = Vector.Scale(pd, x1);
                        p1 = Vector.Subtract(pp, p);
                        d = p1.Normalize();
                        if (d < dmin)
                        {
                            dmin = d;
                            scal = Vector.Cross(pp, pd).X;
                            contHit = Vector.Add(p, vect[i]._Pos);
                            // contlen adds the distance from the segment start to the foot onto
                            // the summed lengths of the earlier segments.
                            contlen = contlen1 + p.Length();
                            type = vect[i]._Type;
                        }
                    }
                }
                // The start vertex is also a candidate, which covers points lying beyond segment
                // ends. Normalizing pp here does not change the sign of the cross product used for
                // the side.
                d = pp.Normalize();
                if (d < dmin)
                {
                    dmin = d;
                    scal = Vector.Cross(pp, pd).X;
                    contHit = vect[i]._Pos;
                    contlen = contlen1;
                    type = vect[i]._Type;
                }
                Contour.ClassContourPointVector temp = vect[i];
                // contlen1 runs ahead as the length up to the next segment's start. It uses the
                // stored _Length, so vect must already have been measured by CalcElementLength.
                contlen1 += temp._Length;
            }
            if (scal >= 0)
                contdev = dmin;
            else
                contdev = -dmin;
        }
        /// <summary>
        /// Maps a length along the contour and a sideways distance to positions. contHit is the
        /// point on the contour at that length, and offset is contHit moved by dev along the normal
        /// Cross(direction, X axis). Returns false, leaving both at zero, when the length falls in
        /// the last segment or beyond the total.
        /// </summary>
        public static bool CalcPoint(out Vector offset, out Vector contHit, double dev, double contlen, List<ClassContourPointVector> vect)
        {
            bool retv = false;
            int i;
            offset = new Vector();
            contHit = new Vector();
            int j = vect.Count;
            double d = 0;
            double d1 = 1;
            // Finds the segment j in which contlen falls. With lengths 2, 3 and 4 and contlen 3.5,
            // segment 1 is chosen with 1.5 left over, a fraction d1 of 0.5. A zero-length segment
            // keeps d1 at 1.
            for (i = 0; i < vect.Count; i++)
            {
                if (d + vect[i]._Length > contlen)
                {
                    j = i;
                    break;
                }
                else
                    d += vect[i]._Length;
            }
            if (j < vect.Count - 1)
            {
                if (vect[j]._Length > 0)
                    d1 = (contlen - d) / vect[j]._Length;
                Vector p0 = Vector.Subtract(vect[j + 1]._Pos, vect[j]._Pos);
                Vector pdd = Vector.Scale(p0, d1);
                contHit = Vector.Add(vect[j]._Pos, pdd);
                Vector pd = p0;
                // Only the unit direction is needed for the normal, since p0 has already been used
                // for contHit.
                pd.Normalize();
                Vector pz = new Vector();
                pz.X = 1;
                Vector pdz = Vector.Scale(Vector.Cross(pd, pz), dev);
                offset = Vector.Add(contHit, pdz);
                retv = true;
            }
            return retv;
        }
        /// <summary>
        /// Calc length for each contour segment.
        /// </summary>
        private static void CalcElementLength(ref List<ClassContourPointVector> vect)
        {
            Vector p0, pd;
            double d;
            int i, j;
            p0 = new Vector();
            pd = new Vector();
            for (i = 0; i < vect.Count; i++)
            {
                // The last vertex's length is its distance back to the first, so the list is
                // treated as closed. A single vertex gets length 0.
                j = i + 1;
                if (j >= vect.Count)
                    j = 0;
                p0 = vect[i]._Pos;
                pd = Vector.Subtract(vect[j]._Pos, p0);
                d = pd.Normalize();
                ClassContourPointVector temp = vect[i];
                temp._Length = d;
                vect[i] = temp;
            }
        }
        /// <summary>
        /// Add a point to the contour
        /// Used when calc contour
        /// </summary>
        private static void Point2Contour(Vector pos, ContourTypePoint type, bool selected, List<ClassContourPointVector> vect)
        {
            // _Length stays 0 here until CalcElementLength runs over the finished list.
            ClassContourPointVector newitem = new ClassContourPointVector();
            newitem._Type = type;
            newitem._Pos = pos;
            newitem._Selected = selected;
            vect.Add(newitem);
        }
        
        
        ///Calc floor, length, area and length on the vault and floor
        ///for the diagram.
        /// area        - Area of contour
        /// length      - Contour length
        /// floor       - Floor length
        /// start       - Length from start point along the vault
        /// end         - Length from end point along the vault
        public static void CalcReport(out double area, out double length, out double floor, out double start, out double end, List<ClassContourPointVector> vect)
		{
			// x0 and y0 start at the origin, so the first shoelace term is zero. The area is the
			// sum over consecutive pairs of (x0*y1 - y0*x1)/2 in Y/Z. Points (0,0), (2,0), (2,1),
			// (0,1), (0,0) give terms 0, 0, 1, 1, 0 and an area of 2. The sign follows the
			// direction of travel.
			double x0 = 0f, y0 = 0f, x1 = 0f, y1 = 0f;
            area = 0f;
            length = 0f;
            floor = 0f;
            start = 0f;
            end = 0f;
			// Leading floor segments add to both start and end; the first non-floor segment adds
			// to end and moves state to 1. State 1 keeps adding non-floor lengths to end until a
			// floor segment moves it to 2, after which nothing more is counted. Types V, V, F, F
			// with lengths 1, 2, 3, 4 give length 10, floor 7, start 0 and end 3.
			int state = 0;
			for (int i = 0; i < vect.Count; i++)
			{
				x1 = vect[i]._Pos.Y;
				y1 = vect[i]._Pos.Z;
				area = (double)(area + ((x0 * y1) - (y0 * x1)) / 2.0f);
				x0 = x1;
				y0 = y1;

				length = length + vect[i]._Length;
				if (vect[i]._Type == ContourTypePoint.Floor) floor = floor + vect[i]._Length;
				switch (state)
				{
					case 0:	// On vault or after floor
						end = end + vect[i]._Length;
						if (vect[i]._Type == ContourTypePoint.Floor)
						{
							start = start + vect[i]._Length;
						}
						else
							state = 1;
						break;
					case 1:	// At floor
						if (vect[i]._Type != ContourTypePoint.Floor)
						{
							end = end + vect[i]._Length;
						}
						else
							state = 2;
						break;
				}
			}
		}

		/// <summary>
		/// Converts every point of the page into centre-plus-angle form and marks it as Radius
		/// type. CalcXYR turns these values back into positions.
		/// </summary>
		public static void CalcAngle(ClassContourPageData page)
		{
			Vector center;
			double angle = 0, radius = 0;
			for (int i = 0; i < (page.Points.Count); i++)
			{
				CalcAngle(page, i, out center, out angle, out radius);
				page.Points[i].Angle = angle;
				page.Points[i].Center = center;
				page.Points[i].AngleRadius = radius;
                page.Points[i].TypeAngle = ClassContourPoint.ContourTypeAngle.Radius;
			}
		}

		/// <summary>
		/// Applies when a point has a radius above _Error and its next point (the last wrapping to
		/// the first) lies at a different position. It then finds the centre of the circle of that
		/// radius through both points and the point's angle seen from that centre, and returns
		/// true. Otherwise the centre is the point itself, angle and radius are 0, and it returns
		/// false.
		/// </summary>
		public static bool CalcAngle(ClassContourPageData page, int index, out Vector center, out double angle, out double radius)
		{
			bool retv = false;
			Vector p0, pd, pd2, pdd, pdz;
			int indexj = 0;
			double d = 0;

            p0 = new Vector();
            pd = new Vector();
            pd2 = new Vector();
            pdd = new Vector();
            pdz = new Vector();
            center = new Vector();

			indexj = index + 1;
			if (indexj >= page.Points.Count) indexj = 0;
			ClassContourPoint p = (ClassContourPoint)page.Points[index];
			ClassContourPoint p2 = (ClassContourPoint)page.Points[indexj];
			center = p.Pos;
			angle = 0;
			radius = 0;
			retv = false;
			if (Math.Abs(p.Radius) > _Error)
			{
                p0 = p.Pos;
                pd = p2.Pos;
                pd2 = Vector.Subtract(pd, p0);
                d = pd2.Normalize();
                pdz = pd2;
				if (Math.Abs(d) > _Error)
				{
					// The centre lies on the chord's perpendicular bisector: half the chord along
					// it, then sqrt(r*r - half*half) across on the side (-dir.Z, dir.Y). That is
					// the side opposite the bulge CalcContour draws for a positive radius. From
					// (0,0) to (6,0) with radius 5, the centre is (3,4).
					pdd.Y = d / 2.0f;
					pdd.Z = Math.Sqrt(p.Radius * p.Radius - pdd.Y * pdd.Y);
					center.Y = p.Pos.Y + pdz.Y * pdd.Y - pdz.Z * pdd.Z;
					center.Z = p.Pos.Z + pdz.Z * pdd.Y + pdz.Y * pdd.Z;
					pd = Vector.Subtract(p.Pos, center);
					d = pd.Normalize();
					if (Math.Abs(d) > _Error)
					{
						// The angle takes -Y as zero and +Z as positive. In the example, the unit
						// vector from centre to point is (-0.6,-0.8), which gives about -0.927
						// radians.
						angle = Math.Atan2(pd.Z, -pd.Y);
					}
					else
					{
						angle = 0;
					}
					radius = p.Radius;
					retv = true;
				}
			}
			return retv;
		}

		/// <summary>
		/// Rebuilds Pos and Radius of every point from Center, Angle and AngleRadius. A non-zero
		/// AngleRadius R places the point at Center + (-R cos a, R sin a); for a positive radius
		/// this undoes CalcAngle, so centre (3,4), a -0.927 and R 5 give (0,0). Line-type points
		/// keep that position but get radius 0, and points with AngleRadius 0 take Center as their
		/// position.
		/// </summary>
		public static void CalcXYR(List<ClassContourPageData> pages)
		{
			double radius = 0;
			Vector v = new Vector();
			Vector c = new Vector();
			foreach (ClassContourPageData page in pages)
			{
				for (int i = 0; i < page.Points.Count; i++)
				{
					ClassContourPoint point = (ClassContourPoint)page.Points[i];
					radius = (double)point.AngleRadius;
					if (point.AngleRadius != 0)
					{
						v.Y = -point.AngleRadius * Math.Cos(point.Angle);
						v.Z = point.AngleRadius * Math.Sin(point.Angle);
						c = Vector.Add(point.Center, v);
						if (point.TypeAngle == ClassContourPoint.ContourTypeAngle.Line) radius = 0;
					}
					else
					{
						c = point.Center;
					}
					page.Points[i].Pos = c;
					page.Points[i].Radius = radius;
				}
			}
		}
		/// <summary>
		/// Fills pages from a contour file. It first tries the labelled [CONTUR_DEF] layout through
		/// ReadPar3. When that label is not found, it reopens the file and reads the brace layout
		/// through ReadPar2. Any exception, including a missing file or a malformed line, is only
		/// traced, so pages may be left empty or partly filled.
		/// </summary>
		public static void ReadContour(String path, List<ClassContourPageData> pages)
        {
            StreamReader stream = null;
            try
            {
                stream = File.OpenText(path);
                pages.Clear();
                if (stream != null)
                {
                    if (!ReadPar3(stream, pages))
                    {
                        stream.Close();
                        // The first reader has consumed the stream, so the file is opened again
                        // from the start.
                        stream = File.OpenText(path);
                        ReadPar2(stream, pages);
                    }
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceInformation("Contour.ReadContour exeption: " + e.Message);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }

        /// <summary>
        /// Builds pagesCurr for position pel between profiles at pel1 and pel2, using factor k =
        /// (pel - pel1)/(pel2 - pel1); pel halfway between gives k 0.5. Each layer present in both
        /// lists becomes a new page with that layer index and the given camber. Layers with equal
        /// point counts are blended point by point, and other layers are cloned from the previous
        /// profile. Layer 0 may then be reshaped by InterpolExt, and every new page is tilted.
        /// </summary>
        public static void Interpol(int extContourInterpolIndex, double pel1, List<ClassContourPageData> pagesPrev, double pel2, List<ClassContourPageData> pagesNext, double pel, List<ClassContourPageData> pagesCurr, double camber)
        {
            double r1, r2, k, r, curvRad, curv1, curv2;

            k = (pel - pel1) / (pel2 - pel1);
            pagesCurr.Clear();
            for (int index = 0; index < pagesPrev.Count; index++)
            {
                if (pagesPrev[index] != null && pagesNext[index] != null)
                {
                    ClassContourPageData newpage = new ClassContourPageData();
                    // Setting Layer here also gives the page its name and colour from the index.
                    newpage.Layer = index;
                    newpage.Camber = camber;
                    pagesCurr.Add(newpage);
                    List<ClassContourPoint> points1 = pagesPrev[index].Points;
                    List<ClassContourPoint> points2 = pagesNext[index].Points;
                    List<ClassContourPoint> pointscurr = newpage.Points;
                    if (points1.Count == points2.Count)
                    {
                        for (int i = 0; i < points1.Count; i++)
                        {
                            ClassContourPoint point1;
                            ClassContourPoint point2;
                            ClassContourPoint pointCurr = new ClassContourPoint();
                            point1 = points1[i];
                            point2 = points2[i];
                            // Starting from a clone of the previous point means every field
                            // besides position and radius comes from that point; the position is
                            // then blended linearly.
                            pointCurr = (ClassContourPoint)point1.Clone();
                            pointCurr._Pos.X = k * (point2._Pos.X - point1._Pos.X) + point1._Pos.X;
                            pointCurr._Pos.Y = k * (point2._Pos.Y - point1._Pos.Y) + point1._Pos.Y;
                            pointCurr._Pos.Z = k * (point2._Pos.Z - point1._Pos.Z) + point1._Pos.Z;
                            r1 = (double)point1._Radius;
                            r2 = (double)point2._Radius;
                            curvRad = 0;
                            curv1 = 0;
                            curv2 = 0;
                            // Radii are blended as curvature 1/r, with 0 meaning straight. r1 2,
                            // r2 4 and k 0.5 give curvatures 0.5 and 0.25, a mean of 0.375 and a
                            // radius of about 2.667. r1 0 and r2 4 give 0.125, which is radius 8.
                            if (r1 != 0)
                            {
                                curvRad = 1 / r1;
                            }
                            if (r2 != 0)
                            {
                                curv2 = 1 / r2;
                            }
                            curv1 = curvRad + k * (curv2 - curvRad);
                            if (curv1 != 0)
                            {
                                r = 1 / curv1;
                            }
                            else
                                r = 0;
                            pointCurr._Radius = (double)r;
                            pointscurr.Add(pointCurr);
                        }
                    }
                    else
                    {
                        for (int i = 0; i < points1.Count; i++)
                        {
                            ClassContourPoint pointCurr = (ClassContourPoint)points1[i].Clone();
                            pointscurr.Add(pointCurr);
                        }
                    }
                    // Runs for layer 0 only, before that layer is tilted.
                    if (index == 0)
                        InterpolExt(extContourInterpolIndex, pel1, pagesPrev, pel2, pagesNext, pel, pagesCurr);
                    TiltContour(newpage);
                }
            }
        }

        /// <summary>
        /// Interplate start and end profile for fixed length between them.
        /// </summary>
        public static void InterpolExt(int extIdx, double pel1, List<ClassContourPageData> pagesPrev, double pel2, List<ClassContourPageData> pagesNext, double pel, List<ClassContourPageData> pagesCurr)
        {
            // Moves points extIdx+1 and extIdx+2 of layer 0 along arcs rather than straight lines,
            // and gives point extIdx+1 a matching radius. For each segment, CalcCenterAndFi finds
            // the arc centre and point angle in both end profiles; these are blended by k2, and
            // the point is placed at the blended centre plus the previous profile's radius at the
            // blended angle. Nothing happens when the profiles or pel and pel1 coincide within
            // _Error, or extIdx is negative. Points up to extIdx+3 must exist in both end
            // profiles.
            double k2 = 0f;
            if (Math.Abs(pel2 - pel1) > _Error && Math.Abs(pel - pel1) > _Error && extIdx >= 0)
            {
                k2 = (pel - pel1) / (pel2 - pel1);
            }
            else
            {
                return;
            }
            int i = extIdx;
            double rad;
            double xs;
            double ys;
            double x;
            double y;
            double xp;
            double yp;
            double xmid;
            double ymid;
            double fi;
            double fi2;

            // Segment i to i+1, with the end point i+1 as target, so fi is the angle of point i+1
            // seen from the arc centre, in display coordinates.
            CalcCenterAndFi
            ( pagesNext[0].Points[i].Radius 
            , pagesNext[0].Points[i].DispY
            , pagesNext[0].Points[i].DispZ
            , pagesNext[0].Points[i + 1].DispY - pagesNext[0].Points[i].DispY
            , pagesNext[0].Points[i + 1].DispZ - pagesNext[0].Points[i].DispZ
            , pagesNext[0].Points[i + 1].DispY
            , pagesNext[0].Points[i + 1].DispZ 
            , out xs, out ys, out fi2);

            CalcCenterAndFi
            ( pagesPrev[0].Points[i].Radius
            , pagesPrev[0].Points[i].DispY
            , pagesPrev[0].Points[i].DispZ
            , pagesPrev[0].Points[i + 1].DispY - pagesPrev[0].Points[i].DispY
            , pagesPrev[0].Points[i + 1].DispZ - pagesPrev[0].Points[i].DispZ
            , pagesPrev[0].Points[i + 1].DispY
            , pagesPrev[0].Points[i + 1].DispZ
            , out xp, out yp, out fi);
            double fi0 = k2 * (fi2 - fi) + fi;
            double xh = k2 * (xs - xp) + xp;
            double yh = k2 * (ys - yp) + yp;
            rad = pagesPrev[0].Points[i].Radius;
            x = xh + rad * Math.Sin(fi0);
            y = yh + rad * Math.Cos(fi0);
            // These writes go through DispY/DispZ, so the display Y is negated back into model Y.
            pagesCurr[0].Points[i + 1].DispY = x;
            pagesCurr[0].Points[i + 1].DispZ = y;
            // s0 and bm describe the line from the blended centre through the new point i+1, y =
            // s0*x + bm. A nearly vertical line, with x - xh within _Error, gets slope 0.
            double s0 = 0f;
            if (Math.Abs(x - xh) > _Error)
            {
                s0 = (y - yh) / (x - xh);
            }
            double bm = y - s0 * x;
            // Segment i+2 to i+3, with point i+2 itself as target, so fi is the angle of the
            // segment's start seen from its centre.
            CalcCenterAndFi(pagesNext[0].Points[i + 2].Radius
            , pagesNext[0].Points[i + 2].DispY
            , pagesNext[0].Points[i + 2].DispZ
            , pagesNext[0].Points[i + 3].DispY - pagesNext[0].Points[i + 2].DispY
            , pagesNext[0].Points[i + 3].DispZ - pagesNext[0].Points[i + 2].DispZ
            , pagesNext[0].Points[i + 2].DispY
            , pagesNext[0].Points[i + 2].DispZ
            , out xs, out ys, out fi2);

            CalcCenterAndFi(pagesPrev[0].Points[i + 2].Radius
            , pagesPrev[0].Points[i + 2].DispY
            , pagesPrev[0].Points[i + 2].DispZ
            , pagesPrev[0].Points[i + 3].DispY - pagesPrev[0].Points[i + 2].DispY
            , pagesPrev[0].Points[i + 3].DispZ - pagesPrev[0].Points[i + 2].DispZ
            , pagesPrev[0].Points[i + 2].DispY
            , pagesPrev[0].Points[i + 2].DispZ
                       , out xp, out yp, out fi);
            fi0 = k2 * (fi2 - fi) + fi;
            xh = k2 * (xs - xp) + xp;
            yh = k2 * (ys - yp) + yp;
            rad = pagesPrev[0].Points[i + 2].Radius;
            x = xh + rad * Math.Sin(fi0);
            y = yh + rad * Math.Cos(fi0);
            pagesCurr[0].Points[i + 2].DispY = x;
            pagesCurr[0].Points[i + 2].DispZ = y;

            double s1 = 0f;
            if (Math.Abs(x - xh) > _Error)
            {
                s1 = (y - yh) / (x - xh);
            }
            // as0 is the intercept of the line from the second centre through the new point i+2.
            // The two lines meet at x2 = (as0 - bm)/(s0 - s1); for y = x and y = -x + 4 that gives
            // x2 = 2 and y2 = 2. Parallel lines leave x2 at as0.
            double as0 = y - s1 * x;
            double x2 = as0;
            if (s0 - s1 != 0)
            {
                x2 = (as0 - bm) / (s0 - s1);
            }
            double y2 = as0 + s1 * x2;
            double dz0 = x - x2;
            xp = y - y2;
            // The distance from that meeting point to the new point i+2 becomes the radius of
            // point i+1, whose arc joins the two moved points.
            rad = Math.Sqrt(dz0 * dz0 + xp * xp);
            pagesCurr[0].Points[i + 1].Radius = rad;
        }

        /// <summary>
        /// Calculate center and fi for next point
        /// r = radius points between
        /// x, y = point position
        /// dx, dy = delta point position forward
        /// ax, ay = next point position
        /// </summary>
        public static void CalcCenterAndFi(double r, double x, double y, double dx, double dy, double ax, double ay, out double xs, out double ys, out double fi)
        {
            // The centre of the arc of radius r through (x,y) and (x+dx,y+dy) lies on the chord's
            // perpendicular bisector, sqrt(r*r - half chord squared) from the midpoint on the side
            // (ny, -nx). fi is atan2(ax - xs, ay - ys), measured from +y toward +x, so (xs + r sin
            // fi, ys + r cos fi) is a point at distance r in that direction. From (0,0) with delta
            // (6,0) and r 5, the centre is (3,-4), and for a = (6,0) fi is about 0.6435.
            double dist = 0f;
            xs = 0;
            ys = 0;
            fi = 0;
            dist = (double)Math.Sqrt((double)(dx * dx + dy * dy));
            if (dist != 0.0f)
            {
                double nx = dx / dist;
                double ny = dy / dist;
                double dall = dist / 2.0f;
                double sinus;
                // When r is no larger than half the chord, the centre falls on the chord's
                // midpoint. A zero-length chord leaves all outputs at 0.
                if ((double)(r * r - dall * dall) > 0.0f)
                {
                    sinus = (double)Math.Sqrt((double)(r * r - dall * dall));
                }
                else
                {
                    sinus = 0.0f;
                }
                xs = x + nx * dall + ny * sinus;
                ys = y + ny * dall - nx * sinus;
                fi = Math.Atan2(ax - xs, ay - ys);
            }
        }

        /// <summary>
        /// Rotates every point's Y/Z position about the origin by Camber radians, from +Y toward
        /// +Z, changing the page in place; a second call rotates it again. A camber of pi/2 turns
        /// (1,0) into (0,1), within rounding.
        /// </summary>
        public static void TiltContour(ClassContourPageData page)
		{
			double sin=Math.Sin(page.Camber);
			double cos=Math.Cos(page.Camber);
			double x, y, yr, zr;
			for (int i = 0; i < page.Points.Count; i++)
            {
				ClassContourPoint point = (ClassContourPoint)page.Points[i];
                x = point._Pos.Y;
                y = point._Pos.Z;
				yr = x * cos - y * sin;
				zr = x * sin + y * cos;
				point._Pos.Y = yr;
				point._Pos.Z = zr;
				page.Points[i] = point;
			}
		}

		/// <summary>
		/// Reads the brace layout into a single layer 0 page. After the first line containing '{',
		/// lines alternate between a point line, whose text after ':' holds x and y (stored as Y =
		/// -x and Z = y), and a radius line. A line containing '*' ends the list; in the radius
		/// position the point is still added without a radius. The next non-empty line gives an
		/// offset, whose first value goes into Y unchanged, and Convert subtracts it. Returns
		/// whether text is left in the stream.
		/// </summary>
		private static bool ReadPar2(StreamReader stream, List<ClassContourPageData> pages)
        {
		    NumberFormatInfo fmt=new NumberFormatInfo();
		    fmt.NumberDecimalSeparator = ".";
		    string line="", s;
		    Vector tunn=new Vector();
		    int i, ind=-1;
		    string[] arr;
            pages.Clear();
            ClassContourPageData pag = new ClassContourPageData();
		    pag.Layer=0;
		    pages.Add(pag);

		    // SkipUntil "{"
		    while (!stream.EndOfStream && line.IndexOf('{') < 0)
			    line = stream.ReadLine();
		    // Read contour
		    if (!stream.EndOfStream)
		    {
			    while (!stream.EndOfStream && (line.IndexOf('*') < 0))
			    {
				    line = stream.ReadLine();
				    arr = line.Split(':');
				    arr=arr[1].Split(new char[]{'\t',' '});
				    ind=-1;
				    ClassContourPoint point=new ClassContourPoint();
				    ind = FindNonWhite(arr, ind);
				    double x;
				    // TryParse with '.' as the decimal separator reads the file the same way under
				    // any culture. A field that does not parse leaves 0.
				    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out x);
				    ind = FindNonWhite(arr, ind);
				    double y;
				    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out y);
				    tunn.Y = -x;
				    tunn.Z = y;
				    point.Pos = tunn;
				    line = stream.ReadLine();
				    if (line.IndexOf('*') < 0)
				    {
					    arr = line.Split(':');
					    arr=arr[1].Split(new char[]{'\t',' '});
					    ind=-1;
					    ind = FindNonWhite(arr, ind);
					    double rad;
					    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out rad);
					    point.Radius = rad;
				    }
				    pages[0].Points.Add(point);
			    }
			    // Look for Bolter
			    line = stream.ReadLine();
			    // Blank lines between the '*' line and the offset line are skipped. A line without
			    // ':' leaves the offset at zero.
			    while (!stream.EndOfStream && line.Length == 0)
				    line = stream.ReadLine();
			    // do the read
			    tunn = new Vector();
			    arr = line.Split(':');
			    if (arr.Length > 1)
			    {
				    arr=arr[1].Split(new char[]{'\t',' '});
				    ind=-1;
				    double y;
				    ind = FindNonWhite(arr, ind);
				    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out y);
				    tunn.Y = y;
				    ind = FindNonWhite(arr, ind);
				    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out y);
				    tunn.Z = y;
			    }
			    Convert(tunn, pages);
		    }
		    return (!stream.EndOfStream);
		}

        /// <summary>
        /// Read contour in plan X-Y screen
        /// </summary>
        public static bool ReadContourTunnPlan(string path, List<ClassContourPageData> contourPagesStart, List<ClassContourPageData> contourPagesEnd)
        {
            // Uses the same line layout as ReadPar2, but splits the points into a start profile
            // and an end profile. A radius of -999.999 or below is reset to 0 and counted before
            // the point is stored, so the marked point opens the end profile and points after a
            // second marker are dropped. Both profiles are shifted by the offset and numbered from
            // 1. Returns whether text is left after the offset line; an exception is traced and
            // gives false.
            bool retv = false;
            StreamReader stream = null;
            NumberFormatInfo fmt;
            string line = "", s;
            Vector tunn=new Vector();
            int i, ind=-1;
            string[] arr;
            int nSection = 0;

            try
            {
                contourPagesStart.Clear();
                contourPagesEnd.Clear();
                ClassContourPageData pagStart = new ClassContourPageData();
                pagStart.Layer = 0;
                contourPagesStart.Add(pagStart);
                ClassContourPageData pagEnd = new ClassContourPageData();
                pagEnd.Layer = 0;
                contourPagesEnd.Add(pagEnd);
                stream = File.OpenText(path);
                if (stream != null)
                {
                    fmt = new NumberFormatInfo();
                    fmt.NumberDecimalSeparator = ".";
                    // SkipUntil "{"
                    while (!stream.EndOfStream && line.IndexOf('{') < 0)
                        line = stream.ReadLine();
                    // Read contour
                    if (!stream.EndOfStream)
                    {
                        while (!stream.EndOfStream && (line.IndexOf('*') < 0))
                        {
                            line = stream.ReadLine();
                            arr = line.Split(':');
                            arr = arr[1].Split(new char[] { '\t', ' ' });
                            ind = -1;
                            ClassContourPoint point = new ClassContourPoint();
                            ind = FindNonWhite(arr, ind);
                            double x;
                            double.TryParse(arr[ind], NumberStyles.Number, fmt, out x);
                            ind = FindNonWhite(arr, ind);
                            double y;
                            double.TryParse(arr[ind], NumberStyles.Number, fmt, out y);
                            tunn.Y = -x;
                            tunn.Z = y;
                            point.Pos = tunn;
                            line = stream.ReadLine();
                            if (line.IndexOf('*') < 0)
                            {
                                arr = line.Split(':');
                                arr = arr[1].Split(new char[] { '\t', ' ' });
                                ind = -1;
                                ind = FindNonWhite(arr, ind);
                                double rad;
                                double.TryParse(arr[ind], NumberStyles.Number, fmt, out rad);
                                point.Radius = rad;
                            }
                            // If calc floor text = -999.999
                            if (point.Radius <= -999.999)
                            {
                                point.Radius = 0;
                                nSection++;
                            }
                            switch (nSection)
                            {
                                case 0:
                                    contourPagesStart[0].Points.Add(point);
                                    break;
                                case 1:
                                    contourPagesEnd[0].Points.Add(point);
                                    break;
                                default:
                                    break;
                            }

                        }
                        // Look for Blotr
                        line = stream.ReadLine();
                        while (!stream.EndOfStream && line.Length == 0)
                            line = stream.ReadLine();
                        // do the read
                        tunn = new Vector();
                        arr = line.Split(':');
                        if (arr.Length > 1)
                        {
                            arr = arr[1].Split(new char[] { '\t', ' ' });
                            ind = -1;
                            double y;
                            ind = FindNonWhite(arr, ind);
                            double.TryParse(arr[ind], NumberStyles.Number, fmt, out y);
                            tunn.Y = y;
                            ind = FindNonWhite(arr, ind);
                            double.TryParse(arr[ind], NumberStyles.Number, fmt, out y);
                            tunn.Z = y;
                        }
                        foreach (ClassContourPageData page in contourPagesStart)
                        {
                            for (i = 0; i < page.Points.Count; i++)
                            {
                                page.Points[i].Pos = Vector.Subtract(page.Points[i].Pos, tunn);
                                page.Points[i].ID = (i + 1);
                            }
                        }
                        foreach (ClassContourPageData page in contourPagesEnd)
                        {
                            for (i = 0; i < page.Points.Count; i++)
                            {
                                page.Points[i].Pos = Vector.Subtract(page.Points[i].Pos, tunn);
                                page.Points[i].ID = (i + 1);
                            }
                        }
                    }
                }
                retv = (!stream.EndOfStream);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceInformation("Contour.ReadContourTunnPlan exception" + e.Message);
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }


            return (retv);
        }

		/// <summary>
		/// Reads the labelled layout. After a line exactly "[CONTUR_DEF]" come a number line whose
		/// value is not kept, an offset line with Y and Z, two skipped lines, and the layer count.
		/// Then, for each layer, come a point count and that many lines of x, y, radius, layer
		/// index and type. Returns false only when the label is never found, which makes
		/// ReadContour fall back to ReadPar2.
		/// </summary>
		private static bool ReadPar3(StreamReader stream, List<ClassContourPageData> pages)
        {
		    NumberFormatInfo fmt=new NumberFormatInfo();
		    fmt.NumberDecimalSeparator = ".";
            string line = "", s;
		    Vector tunn=new Vector();
		    int i, ind=-1;
		    bool retv=false;
		    // SkipUntil label
		    while (!stream.EndOfStream && line != "[CONTUR_DEF]")
			    line = stream.ReadLine();
		    if (!stream.EndOfStream)
		    {
			    line = stream.ReadLine();
			    int.TryParse(line, out i);
			    line = stream.ReadLine();
			    string[] arr;
			    Vector offset=new Vector();
                arr = line.Split(new char[] { '\t', ' ' });
			    ind = -1;
                ind = FindNonWhite(arr, ind);
			    double temp;
			    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out temp);
			    offset.Y = temp;
			    ind = FindNonWhite(arr, ind);
			    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out temp);
			    offset.Z = temp;
			    line = stream.ReadLine();
			    line = stream.ReadLine();
			    line = stream.ReadLine();
			    int numLayers;
			    int.TryParse(line, System.Globalization.NumberStyles.Integer, fmt, out numLayers);
			    pages.Clear();
			    for(int i2=0;i2<numLayers;i2++)
			    {
				    ClassContourPageData page=new ClassContourPageData();
				    page.Layer=i2;
				    pages.Add(page);
			    }

			    for (int i2=0; i2 < numLayers; i2++)
			    {
				    line = stream.ReadLine();
				    int numPoints;
				    int.TryParse(line, System.Globalization.NumberStyles.Integer, fmt, out numPoints);
				    for (i = 0; i < numPoints; i++)
				    {
					    line = stream.ReadLine();
					    arr = line.Split(new char[]{'\t',' '});
                        ind = -1;

					    ClassContourPoint point = new ClassContourPoint();
                        ind = FindNonWhite(arr, ind);
					    double x;
					    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out x);
					    ind = FindNonWhite(arr, ind);
					    double y;
					    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out y);
                        ind = FindNonWhite(arr, ind);
					    double rad;
					    double.TryParse(arr[ind], System.Globalization.NumberStyles.Number, fmt, out rad);
					    // x is stored negated as Y, as in the other readers.
					    tunn.Y =-x;
					    tunn.Z = y;
					    point.Pos = tunn;
					    point.Radius = rad;
					    int indx;
                        ind = FindNonWhite(arr, ind);
                        int.TryParse(arr[ind], System.Globalization.NumberStyles.Integer, fmt, out indx);
                        ind = FindNonWhite(arr, ind);
                        int typePoint;
                        int.TryParse(arr[ind], System.Globalization.NumberStyles.Integer, fmt, out typePoint);
					    // Type 0 means Vault and any other value means Floor; Wall is never
					    // produced here.
					    if (typePoint == 0)
						    point.TypePoint = ContourTypePoint.Vault;
					    else
						    point.TypePoint = ContourTypePoint.Floor;
					    // The point goes to the page named by its own layer column rather than the
					    // block it is listed in, so that column must be below the layer count.
					    pages[indx].Points.Add(point);
				    }
			    }
			    retv = true;
			    Convert(offset, pages);
		    }
		    return (retv);
		}

        /// <summary>
        /// Moves every point of every page by -tunnPos and numbers each page's points from 1 in
        /// list order.
        /// </summary>
        private static void Convert(Vector tunnPos, List<ClassContourPageData> pages)
        {
            int i;
            foreach (ClassContourPageData page in pages)
            {
                for (i = 0; i < page.Points.Count; i++)
                {
                    page.Points[i].Pos = Vector.Subtract(page.Points[i].Pos, tunnPos);
                    page.Points[i].ID = (i + 1);
                }
            }
        }

        /// <summary>
        /// Returns the index of the next token after start that is neither empty nor a single
        /// space, or array.Length when none is left. Splitting "1.5  2" on spaces gives "1.5", ""
        /// and "2", so calls starting from -1 return 0 and then 2.
        /// </summary>
        public static int FindNonWhite(string[] array, int start)
        {
            int i = start + 1;
            while (i < array.Length && (array[i] == "" || array[i] == " ")) i++;
            return (i);
        }
	}
}
