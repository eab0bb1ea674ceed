/*
 * Converts profile log point positions into the TM reference axes and maps raw point type codes to
 * configured types through a shared cross table. ClassPointTypeCrossTable pairs an original type
 * index with a new type index, and resolves both against one static name list.
 * ClassProfileLogPoint keeps a raw type code and looks it up in the static list of cross-table
 * entries each time Type is read, so the entries and names must be set up before types are read or
 * points are sorted. CompareTo orders points by mapped type, then by _ContLength.
 */
using ValleVex.AcMath;

using System;
using System.Collections.Generic;

namespace Garvobex.Um.Core.Profile.Welneno
{
    public static class ClassProfileLogPointExtensions
    {
        /// <summary>
        /// Reads the original log position _Pos, not the offset or hit vectors.
        /// </summary>
        public static AcPoint TransformPointFromWelnenoToTmReferenceSystem(this ClassProfileLogPoint profileLogPoint)
        {
            return TransformPointFromWelnenoToTmReferenceSystem(CreateAcPoint(profileLogPoint._Pos));
        }

        private static AcPoint TransformPointFromWelnenoToTmReferenceSystem(AcPoint welnenoReferencePoint)
        {
            // Axis swap without scaling: welneno (x, y, z) becomes (-y, z, x). For example, (1, 2,
            // 3) gives (-2, 3, 1).
            return new AcPoint { X = -welnenoReferencePoint.Y, Y = welnenoReferencePoint.Z, Z = welnenoReferencePoint.X };
        }

        private static AcPoint CreateAcPoint(Vector welnenoVector)
        {
            return new AcPoint(welnenoVector.X, welnenoVector.Y, welnenoVector.Z);
        }
    }

    [Serializable]
    public class ClassPointTypeCrossTable
    {
        /// <summary>
        /// Raw type code given to imported coordinate points. The Type getter sends it to the
        /// second-to-last cross-table entry, unless the table is large enough for 100 to be an
        /// ordinary index.
        /// </summary>
        public const int POINT_TYPE_IMPORT = 100;

        /// <summary>
        /// The getter returns "&lt;unknown&gt;" when the index is outside the name list. The setter
        /// keeps the last matching index and leaves _TypeOrg unchanged when no name matches.
        /// PointNames must be assigned first, since both accessors read its Length.
        /// </summary>
        public string TypeOrgString
        {
            get
            {
                String name = "<unknown>";
                if ((_TypeOrg >= 0) && (_TypeOrg < _PointNames.Length))
                {
                    name = _PointNames[_TypeOrg];
                }

                return name;
            }
            set
            {
                for (int i = 0; i < _PointNames.Length; i++)
                {
                    if (_PointNames[i] == value)
                    {
                        _TypeOrg = i;
                    }
                }
            }
        }

        /// <summary>
        /// Only the names before the last three can be selected as a new type. Setting an unmatched
        /// name stores -1, and any negative index reads back as the name at Length - 3. A
        /// non-negative index within the last three reads "&lt;unknown&gt;". With six names,
        /// indices 0 to 2 are selectable and -1 shows name 3.
        /// </summary>
        public string TypeNewString
        {
            get
            {
                String name = "<unknown>";
                if ((_TypeNew >= 0) && (_TypeNew < _PointNames.Length - 3))
                {
                    name = _PointNames[_TypeNew];
                }

                if (_TypeNew < 0)
                {
                    name = _PointNames[_PointNames.Length - 3];
                }

                return name;
            }
            set
            {
                _TypeNew = -1;
                for (int i = 0; i < _PointNames.Length - 3; i++)
                {
                    if (_PointNames[i] == value)
                    {
                        _TypeNew = i;
                    }
                }
            }
        }

        public Int32 TypeNewInt
        {
            get
            {
                return _TypeNew;
            }
        }

        public static string[] PointNames
        {
            get
            {
                return ClassPointTypeCrossTable._PointNames;
            }
            set
            {
                ClassPointTypeCrossTable._PointNames = value;
            }
        }

        private Int32 _TypeOrg = 0;
        private Int32 _TypeNew = 0;
        /// <summary>
        /// Static, so every instance resolves its indices against the same list.
        /// </summary>
        private static String[] _PointNames;
    }

    [Serializable]
    public class ClassProfileLogPoint : IComparable
    {
        // length along the controll line
        public Double _Pel = 0.0;
        // minimum distance in YZ plane
        // to the controll line
        public Vector _TunnelLineOffset = new Vector();
        public Int32 _LogId = 0;
        public Int32 _PointId = 0;
        public Double _ContLength = 0.0;
        // deviation from specified
        // profile in radial direction
        public Double _ContDev = 0.0;
        // if point has deviantion the hit point
        // is taken from evaluated model 
        public Vector _ContHit = new Vector();
        // original position from profilelog
        public Vector _Pos = new Vector();

        private int _Type = 0;

        /// <summary>
        /// Sorts by mapped Type first and only then by _ContLength, so sorted points group by type
        /// in ascending length. Equal types with equal lengths compare as 0.
        /// </summary>
        public int CompareTo(object x)
        {
            ClassProfileLogPoint p1 = (ClassProfileLogPoint)x;
            int returnCompare = 0;
            if (this.Type < p1.Type)
            {
                returnCompare = -1;
            }
            else if (this.Type > p1.Type)
            {
                returnCompare = +1;
            }
            else
            {
                if (this._ContLength < p1._ContLength)
                {
                    returnCompare = -1;
                }
                else if (this._ContLength > p1._ContLength)
                {
                    returnCompare = +1;
                }
                else
                {
                    returnCompare = 0;
                }
            }

            return returnCompare;
        }

        /// <summary>
        /// The value read back is mapped, so it can differ from the value set. With fewer than two
        /// table entries it is 0. With 5 entries, raw codes 0 to 2 use their own entry, 100 uses
        /// entry 3, and any other code, including negative ones, uses entry 4.
        /// </summary>
        public int Type
        {
            get
            {
                int type = 0;
                if (_PointTypeCrossTable.Count >= 2)
                {
                    int idx = _Type;
                    if ((idx >= 0) && (idx < (_PointTypeCrossTable.Count - 2)))
                    {
                        type = _PointTypeCrossTable[idx].TypeNewInt;
                    }
                    else if (idx == ClassPointTypeCrossTable.POINT_TYPE_IMPORT)
                    {
                        type = _PointTypeCrossTable[_PointTypeCrossTable.Count - 2].TypeNewInt;
                    }
                    else
                    {
                        type = _PointTypeCrossTable[_PointTypeCrossTable.Count - 1].TypeNewInt;
                    }
                }

                return type;
            }
            set
            {
                _Type = value;
            }
        }

        public static List<ClassPointTypeCrossTable> PointTypeCrossTable
        {
            get
            {
                return _PointTypeCrossTable;
            }
        }

        /// <summary>
        /// Shared by every point and filled through PointTypeCrossTable. Only the reference is
        /// readonly, not the list contents.
        /// </summary>
        private static readonly List<ClassPointTypeCrossTable> _PointTypeCrossTable = new List<ClassPointTypeCrossTable>();
    }
}
