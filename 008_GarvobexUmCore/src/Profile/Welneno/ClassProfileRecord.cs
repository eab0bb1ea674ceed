/*
 * Holds one profile record: the points taken from a log plus the operator's edits, which are kept
 * apart as change and comment lists instead of altering the points. Visibility and deviation
 * display are found by scanning _ListChanges for entries with a point's log and point id, and the
 * last match wins. Every edit method sets _Modified. MoveCursor and CalcClosest navigate the
 * points for display. CreateModel builds a new record by fitting a 2D triangulation over visible
 * points whose deviation lies within limits, one run of same-typed points at a time, and then
 * resampling it along the contour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Garvobex.Um.Core.Profile.Welneno
{
    [Serializable]
    public class ClassProfileLogComment
    {
        public Double _Pel;
        public String _Comment;
    }

    /// <summary>
    /// One edit keyed by _LogId and _PointId. _Pel is stored with it but is not used for matching
    /// here.
    /// </summary>
    [Serializable]
    public class ClassProfileLogChange
    {
        public Double _Pel;
        
        public Int32 _LogId;
        public Int32 _PointId;
        public Boolean _Deleted;
        public Boolean _DispDev;
    }

    [Serializable]
    public class ClassProfileRecord
    {
        public Boolean _Modified = false;
        public List<Int32> _ListLogId = new List<Int32>();

        public List<ClassProfileLogComment> _ListComments = new List<ClassProfileLogComment>();
        public List<ClassProfileLogChange> _ListChanges = new List<ClassProfileLogChange>();
        public List<ClassProfileLogPoint> _ListPoints = new List<ClassProfileLogPoint>();
        private const Int32 _RecordDepth = 5;
        public Double _RecordPel = 0.0;

        /// <summary>
        /// Indices outside the list count as visible. A point whose mapped Type is negative is
        /// hidden whatever the changes say. Otherwise the last matching change decides, so a later
        /// record can bring back a deleted point.
        /// </summary>
        public Boolean IsVisible(Int32 pointidx)
        {
            Boolean visible = true;
            if ((pointidx >= 0) && (pointidx < _ListPoints.Count))
            {
                Int32 logid = _ListPoints[pointidx]._LogId;
                Int32 pointid = _ListPoints[pointidx]._PointId;
                if (_ListPoints[pointidx].Type < 0)
                {
                    visible = false;
                }
                else
                {
                    foreach (ClassProfileLogChange change in _ListChanges)
                    {
                        if ((change._LogId == logid) && (change._PointId == pointid))
                        {
                            visible = !change._Deleted;
                        }
                    }
                }
            }

            return visible;
        }

        /// <summary>
        /// False for an index outside the list or with no matching change. Otherwise the result is
        /// the _DispDev of the last matching change.
        /// </summary>
        public Boolean IsDispDev(Int32 pointidx)
        {
            Boolean dispdev = false;
            if ((pointidx >= 0) && (pointidx < _ListPoints.Count))
            {
                Int32 logid = _ListPoints[pointidx]._LogId;
                Int32 pointid = _ListPoints[pointidx]._PointId;
                foreach (ClassProfileLogChange change in _ListChanges)
                {
                    if ((change._LogId == logid) && (change._PointId == pointid))
                    {
                        dispdev = change._DispDev;
                    }
                }
            }

            return dispdev;
        }

        /// <summary>
        /// Steps idx by step and wraps only at the ends. With 5 points, 4 + 1 gives 0 and 0 - 1
        /// gives 4, but 3 + 3 also gives 0 rather than 1. On an empty list it returns false, leaves
        /// start, end and color untouched and sets the out values to 0. Otherwise start is the
        /// model hit point, end is the offset, and negative deviation gets its own color.
        /// </summary>
        public Boolean MoveCursor(ref Int32 idx, ref Vector start, ref Vector end, ref Color color, out Double pel, out Double side, out Double height, out Double dev, Int32 step)
        {
            Boolean showmark = false;
            pel = 0;
            side = 0;
            height = 0;
            dev = 0;

            idx = idx + step;
            if (idx >= _ListPoints.Count)
            {
                idx = 0;
            }

            if (idx < 0)
            {
                idx = _ListPoints.Count - 1;
            }

            if ((idx >= 0) && (idx < _ListPoints.Count))
            {
                start = _ListPoints[idx]._ContHit;
                end = _ListPoints[idx]._TunnelLineOffset;
                if (_ListPoints[idx]._ContDev < 0)
                {
                    color = Color.Plum;
                }
                else
                {
                    color = Color.ForestGreen;
                }

                pel = _ListPoints[idx]._Pel;
                side = _ListPoints[idx]._TunnelLineOffset.Y;
                height = _ListPoints[idx]._TunnelLineOffset.Z;
                dev = _ListPoints[idx]._ContDev;
            }

            if ((idx >= 0) && (idx < _ListPoints.Count))
            {
                showmark = true;
            }

            return showmark;
        }

        /// <summary>
        /// Records the deletion as a new change instead of removing the point, so indices stay
        /// stable; calling it twice adds two records. Because it is appended, it outranks earlier
        /// records in IsVisible and IsDispDev, and it clears the deviation display.
        /// </summary>
        public Boolean DeletePoint(Int32 idx)
        {
            ClassProfileLogPoint p = _ListPoints[idx];
            ClassProfileLogChange c = new ClassProfileLogChange();
            c._LogId = p._LogId;
            c._Pel = p._Pel;
            c._PointId = p._PointId;
            c._Deleted = true;
            c._DispDev = false;
            _ListChanges.Add(c);

            _Modified = true;
            return true;
        }

        /// <summary>
        /// Flips _DispDev on every matching change, including a deletion record. Only when no
        /// change matches does it add one with _DispDev set and _Deleted clear.
        /// </summary>
        public Boolean ToggleDeviation(Int32 pointidx)
        {
            ClassProfileLogPoint p = _ListPoints[pointidx];
            Boolean found = false;

            Int32 logid = _ListPoints[pointidx]._LogId;
            Int32 pointid = _ListPoints[pointidx]._PointId;
            foreach (ClassProfileLogChange change in _ListChanges)
            {
                if ((change._LogId == logid) && (change._PointId == pointid))
                {
                    change._DispDev = !change._DispDev;
                    found = true;
                }
            }

            if (!found)
            {
                ClassProfileLogChange c = new ClassProfileLogChange();
                c._LogId = p._LogId;
                c._Pel = p._Pel;
                c._PointId = p._PointId;
                c._Deleted = false;
                c._DispDev = true;
                _ListChanges.Add(c);
            }

            _Modified = true;
            return true;
        }

        public static Int32 RecordDepth
        {
            get
            {
                return _RecordDepth;
            }
        }

        public Boolean IsModified
        {
            get
            {
                return _Modified;
            }
            set
            {
                _Modified = value;
            }
        }


        /// <summary>
        /// Deletes each point closer than radius to pos, measured from the point's offset with its
        /// X taken as 0. Points that are already deleted get another deletion record. The result is
        /// always true.
        /// </summary>
        public Boolean ErasePoints(Vector pos, Double radius)
        {
            Vector p1, p2;
            for (int i = 0; i < _ListPoints.Count; i++)
            {
                p1 = _ListPoints[i]._TunnelLineOffset;
                p1.X = 0;
                p2 = Vector.Subtract(p1, pos);
                if (p2.Length() < radius)
                {
                    DeletePoint(i);
                }
            }

            return true;
        }

        /// <summary>
        /// Comments are keyed by exact equality of pel. Every match is overwritten; otherwise a new
        /// comment is appended.
        /// </summary>
        public Boolean AddComment(Double pel, String text)
        {
            Boolean found = false;
            foreach (ClassProfileLogComment comment in _ListComments)
            {
                if (pel == comment._Pel)
                {
                    comment._Comment = text;
                    found = true;
                }
            }

            if (!found)
            {
                ClassProfileLogComment c = new ClassProfileLogComment();
                c._Pel = pel;
                c._Comment = text;
                _ListComments.Add(c);
            }

            _Modified = true;
            return true;
        }

        /// <summary>
        /// Walks the visible points in list order. A point enters the fit only if -maxin &lt;=
        /// _ContDev &lt;= maxout. After the first accepted point of a run, later points must also
        /// lie less than maxdelta in _ContLength from the previous visible point, whether that
        /// point was accepted or not. For example, with maxout 0.2 and maxin 0.1, deviations 0.15
        /// and -0.05 pass and -0.15 fails.
        /// </summary>
        public static void CreateModel(out ClassProfileRecord recordOut, ClassProfileRecord recordIn, List<Contour.ClassContourPointVector> vect, Double maxout, Double maxin, Double maxdelta)
        {
            List<TrianglePoint> trilist = new List<TrianglePoint>();
            TrianglePoint p = new TrianglePoint();
            // Type never reads as -100, so the first visible point always counts as a type change.
            Int32 oldtype = -100;

            recordOut = new ClassProfileRecord();
            Int32 status = 0;

            // slen1 and slen2 bound the _ContLength range that Evaluate samples.
            Contour.CalcReport(out var ptlmin, out var ptlmax, out _, out var slen1, out var slen2, vect);

            var oldlength = 0.0;
            for (int i = 0; i < recordIn._ListPoints.Count; i++)
            {
                if (recordIn.IsVisible(i))
                {
                    var point = recordIn._ListPoints[i];
                    var contdev = point._ContDev;

                    // A change of type closes the current run: the points collected so far are
                    // evaluated into recordOut, and status goes back to searching for a first
                    // acceptable point. At i == 0 nothing has been collected yet.
                    if (point.Type != oldtype)
                    {
                        if (i > 0)
                        {
                            // Whenever the point type changes the model evaluation is done
                            Evaluate(ref recordOut, ref trilist, recordIn._RecordPel, slen1, slen2, ref vect, oldtype);
                            status = 0;
                        }
                    }
                    switch (status)
                    {
                        // Search for one point with small deviation
                        case 0:
                            if ((contdev <= maxout) && (-contdev <= maxin))
                            {
                                status = 1;
                                // The fit uses _ContLength as x and the offset's X as y, with the
                                // deviation as the value.
                                p.x = point._ContLength;
                                p.y = point._TunnelLineOffset.X;
                                p.f = point._ContDev;
                                trilist.Add(p);
                            }
                            break;

                        // For all next also point with small deviation and delta length
                        case 1:
                            if ((contdev <= maxout) && (-contdev <= maxin) && (Math.Abs(point._ContLength - oldlength) < maxdelta))
                            {
                                p.x = point._ContLength;
                                p.y = point._TunnelLineOffset.X;
                                p.f = point._ContDev;
                                trilist.Add(p);
                            }
                            break;
                    }

                    // Updated for every visible point, accepted or not, so the maxdelta test
                    // compares against the previous visible point.
                    oldtype = recordIn._ListPoints[i].Type;
                    oldlength = recordIn._ListPoints[i]._ContLength;
                }
            }

            // Evaluates the last run, which no type change closes.
            Evaluate(ref recordOut, ref trilist, recordIn._RecordPel, slen1, slen2, ref vect, oldtype);
            recordOut._RecordPel = recordIn._RecordPel;
        }

        /// <summary>
        /// Triangulates the collected points and samples the surface at y = 0 every 0.05 along x,
        /// from slen1 while below slen2 + 0.05. For slen1 0 and slen2 0.1, that gives samples at 0,
        /// 0.05 and 0.1. Samples where Eval fails are skipped. Each new point gets the run's type,
        /// the record's pel, and its offset and hit point from Contour.CalcPoint. Clearing
        /// triPoints leaves the caller's list empty for the next run.
        /// </summary>
        private static void Evaluate(ref ClassProfileRecord recordOut, ref List<TrianglePoint> triPoints, double pel, double slen1, double slen2, ref List<Contour.ClassContourPointVector> vect, int type)
        {
            var value = 0.0;
            var tri = new ClassTriangulation2D();
            tri.Create(triPoints);
            {
                ClassProfileLogPoint newpoint;
                var step = 0.05;
                for (var j = slen1; j < (slen2 + step); j += step)
                {
                    newpoint = new ClassProfileLogPoint();
                    if (tri.Eval(out value, j, 0))
                    {
                        newpoint._ContDev = (Double)value;
                        newpoint._ContLength = j;
                        // type is already a mapped value. The setter stores it as a raw code,
                        // which the getter maps again through the cross table on read.
                        newpoint.Type = type;
                        newpoint._Pel = pel;
                        Contour.CalcPoint(out newpoint._TunnelLineOffset, out newpoint._ContHit, newpoint._ContDev, newpoint._ContLength, vect);
                        recordOut._ListPoints.Add(newpoint);
                    }
                }
            }

            triPoints.Clear();
        }

        /// <summary>
        /// Returns -1 for a null record or an empty list. Otherwise it returns the index with the
        /// smallest full 3D distance between pos and _TunnelLineOffset, taking the first index on
        /// ties. Deleted and hidden points are included.
        /// </summary>
        public static int CalcClosest(ClassProfileRecord record, Vector pos)
        {
            Int32 idx = -1;
            Double value;
            Double oldlen = Double.MaxValue;

            if (record != null)
            {
                for (int i = 0; i < record._ListPoints.Count; i++)
                {
                    value = Vector.Subtract(pos, record._ListPoints[i]._TunnelLineOffset).Length();
                    if (value < oldlen)
                    {
                        oldlen = value;
                        idx = i;
                    }
                }
            }

            return idx;
        }
    
    }
}
