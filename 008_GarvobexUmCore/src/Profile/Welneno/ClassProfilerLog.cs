/*
 * Parses either a binary profiler log or a text coordinate list into points and navigation frames,
 * and turns those frames into one rigid transform. ConvertLog reads the first line to pick the
 * format. Each converter then rereads the byte array from the start and advances a shared index
 * through the small Read helpers, each of which consumes exactly the bytes it decodes. The binary
 * format is a sequence of blocks with a 12-byte head: known blocks are decoded field by field and
 * others are skipped by their size. CreateUmGeoNavigationData later combines the parsed _Tsr and
 * _Tsg frames with fixed axis changes into a rotation and a translation.
 */
using ValleVex.AcMath;
using ValleVex.AcMath.AcMatrixOperations;

using System;
using System.Collections.Generic;
using System.Text;

namespace Garvobex.Um.Core.Profile.Welneno
{
    public static class ClassProfilerLogExtensions
    {
        /// <summary>
        /// The matrices act on column vectors and apply right to left. The chain goes from TM
        /// reference to welneno reference, into the profiler frame through the inverse of _Tsr, to
        /// welneno geo through _Tsg, and finally to TM geo. _Tsr and _Tsg must already have been
        /// parsed.
        /// </summary>
        public static Navigation.NavigationData CreateUmGeoNavigationData(this ClassProfilerLog welnenoParseResult)
        {
            AcMatrix tmReferenceToWelnenoReferenceSystem = CreateFromTmReferenceToWelnenoReferenceSystem4X4Matrix();
            AcMatrix welnenoReferenceToProfilerSystemMatrix = CreateFromWelnenoReferenceToProfilerSystem4X4Matrix(welnenoParseResult);
            AcMatrix profilerToWelnenoGeoSystemMatrix = CreateFromProfilerToWelnenoGeoSystem4X4Matrix(welnenoParseResult);
            AcMatrix mergedMatrixFromTmReferenceToWelnenoGeoSystem = CreateFromWelnenoGeoToTmGeoSystem4X4Matrix() * profilerToWelnenoGeoSystemMatrix * welnenoReferenceToProfilerSystemMatrix * tmReferenceToWelnenoReferenceSystem;

            return CreateNavigationData(mergedMatrixFromTmReferenceToWelnenoGeoSystem);
        }

        /// <summary>
        /// The rotation is the upper-left 3 by 3 block, and the translation is rows 0 to 2 of
        /// column 3.
        /// </summary>
        private static Navigation.NavigationData CreateNavigationData(AcMatrix mergedMatrixFromTmReferenceToWelnenoGeoSystem)
        {
            return new Navigation.NavigationData
            {
                RotationMatrix = mergedMatrixFromTmReferenceToWelnenoGeoSystem.Resize(3, 3),
                TranslationVector = new AcPoint(mergedMatrixFromTmReferenceToWelnenoGeoSystem[0, 3], mergedMatrixFromTmReferenceToWelnenoGeoSystem[1, 3], mergedMatrixFromTmReferenceToWelnenoGeoSystem[2, 3])
            };
        }

        /// <summary>
        /// Maps TM (x, y, z) to welneno (z, -x, y), the inverse of
        /// TransformPointFromWelnenoToTmReferenceSystem. For example, (-2, 3, 1) maps back to (1,
        /// 2, 3).
        /// </summary>
        private static AcMatrix CreateFromTmReferenceToWelnenoReferenceSystem4X4Matrix()
        {
            return new AcMatrix(new double[,] { { 0, 0, 1, 0 },
                                                { -1, 0, 0, 0 },
                                                { 0, 1, 0, 0 },
                                                { 0, 0, 0, 1 } });
        }

        /// <summary>
        /// The inverted frame supplies the rotation from its axes and the translation from its
        /// origin Xp; the bottom-right 1 makes the 4 by 4 matrix homogeneous.
        /// </summary>
        private static AcMatrix CreateFromWelnenoReferenceToProfilerSystem4X4Matrix(ClassProfilerLog welnenoParseResult)
        {
            CoordFrame cf = welnenoParseResult._Tsr.Invert();
            AcMatrix m = CreateAcMatrix(cf.A).Resize(4, 4);
            m[0, 3] = cf.Xp.X;
            m[1, 3] = cf.Xp.Y;
            m[2, 3] = cf.Xp.Z;
            m[3, 3] = 1;

            return m;
        }

        /// <summary>
        /// Builds the same 4 by 4 form from _Tsg without inverting it.
        /// </summary>
        private static AcMatrix CreateFromProfilerToWelnenoGeoSystem4X4Matrix(ClassProfilerLog welnenoParseResult)
        {
            AcMatrix m = CreateAcMatrix(welnenoParseResult._Tsg.A).Resize(4, 4);
            m[3, 3] = 1;
            m[0, 3] = welnenoParseResult._Tsg.Xp.X;
            m[1, 3] = welnenoParseResult._Tsg.Xp.Y;
            m[2, 3] = welnenoParseResult._Tsg.Xp.Z;

            return m;
        }

        /// <summary>
        /// Negates Y only; X and Z pass through unchanged.
        /// </summary>
        private static AcMatrix CreateFromWelnenoGeoToTmGeoSystem4X4Matrix()
        {
            return new AcMatrix(new double[,] { { 1, 0, 0, 0 },
                                                { 0, -1, 0, 0 },
                                                { 0, 0, 1, 0 },
                                                { 0, 0, 0, 1 } });
        }

        /// <summary>
        /// Each axis vector of the frame becomes a column: nx is column 0, ny is column 1 and nz is
        /// column 2.
        /// </summary>
        private static AcMatrix CreateAcMatrix(Matrix welnenoMatrix)
        {
            var returnMatrix = new AcMatrix(3, 3);
            returnMatrix[0, 0] = welnenoMatrix.nx.X;
            returnMatrix[1, 0] = welnenoMatrix.nx.Y;
            returnMatrix[2, 0] = welnenoMatrix.nx.Z;
            returnMatrix[0, 1] = welnenoMatrix.ny.X;
            returnMatrix[1, 1] = welnenoMatrix.ny.Y;
            returnMatrix[2, 1] = welnenoMatrix.ny.Z;
            returnMatrix[0, 2] = welnenoMatrix.nz.X;
            returnMatrix[1, 2] = welnenoMatrix.nz.Y;
            returnMatrix[2, 2] = welnenoMatrix.nz.Z;
            return returnMatrix;
        }
    }

    /// <summary>
    /// Filled by ConvertLog. _ListPoints is never cleared, so a second conversion on the same
    /// instance appends to the points already there.
    /// </summary>
    public class ClassProfilerLog
    {
        public enum LogType
        {
            Profiler,
            Pxy,
        }

        /// <summary>
        /// Block ids read from each block head. Any other id is skipped by its size.
        /// </summary>
        private const Int32 LOG_SYS_REF = 1;
        private const Int32 LOG_P_NAV = 35;
        private const Int32 LOG_P_POINTS = 36;
        private const Int32 LOG_P_OPERATOR = 38;
        private const Int32 LOG_P_NAV_EX = 39;
        private const Int32 LOG_P_NAV_RCS = 40;
        private const Int32 LOG_P_END = 41;

        private Int32 _Version = 0;
        private Int32 _NumBooms;
        private Int32 _JumboSerialLow;
        private Int32 _JumboSerialHigh;
        private String _JumboName;
        private Int32 _OperatorId;
        private Double _InclNav, _InclNow;
        private Double _DistContour;
        private Double _DistTunnel;
        private Int32 _ScanDir;
        private String _Operator;
        private String _TunnelLine;
        private Int32 _Element = 0;
        public Double _PelScan = 0.0;
        private readonly List<ClassProfileLogPoint> _ListPoints = new List<ClassProfileLogPoint>();
        private Vector _NavDev1, _NavDev2;
        public DateTime _NavDate;
        private DateTime _NavDev1Date, _NavDev2Date;
        public CoordFrame _Tsg;
        public CoordFrame _Tsr;
        private DateTime _SavedDate;
        public String _NavDetails;
        public Int32 _NavType;
        public String _SiteId;
        public String _TunnelId;
        public String _FaceId;
        public String _SiteName;
        public String _TunnelName;
        public String _FaceName;

        public LogType _Type;

        /// <summary>
        /// Takes pos out of the tsr frame with its inverse transform, then into geo coordinates
        /// with tsg.
        /// </summary>
        public static Vector GetSampleGeo(Vector pos, CoordFrame tsr, CoordFrame tsg)
        {
            Vector s = tsr.ITransform(pos);
            Vector g = tsg.Transform(s);
            return g;
        }

        /// <summary>
        /// The first line ends at a line feed or a zero byte. A header that matches neither format
        /// leaves the object unchanged, with _Type at its default Profiler.
        /// </summary>
        public void ConvertLog(byte[] log)
        {
            int idx = 0;

            String name = ReadString('\x0A', ref log, ref idx);
            if (name.Contains("Welneno Control Profiler Log"))
            {
                _Type = LogType.Profiler;
                ConvertProfilerLog(log);
            }
            else if (name.Contains("XYZ-COORD-FILE") || name.Contains("PXY-COORD-FILE"))
            {
                _Type = LogType.Pxy;
                ConvertPxyLog(log);
            }
        }

        /// <summary>
        /// The two leading zero-terminated strings are header text and are skipped. Known blocks
        /// ignore their size field, so their reads must consume exactly the block's layout. Reading
        /// stops at the end block, at the end of the data, or at an unknown block whose size does
        /// not fit in the rest.
        /// </summary>
        public void ConvertProfilerLog(byte[] log)
        {
            int idx = 0;

            ReadString('\x00', ref log, ref idx);
            ReadString('\x00', ref log, ref idx);

            int block = 0;
            int rep = 0;
            int size = 0;
            bool done = false;
            _NavType = 0;
            while ((idx + 2 < log.Length) && !done)
            {
                ReadBlockHead(out block, out rep, out size, ref log, ref idx);
                switch (block)
                {
                    case LOG_SYS_REF:
                        _Version = ReadInt(ref log, ref idx);

                        _NumBooms = ReadInt(ref log, ref idx);

                        _JumboName = ReadString('\x00', ref log, ref idx);

                        _OperatorId = ReadInt(ref log, ref idx);

                        _InclNav = ReadDouble(ref log, ref idx);

                        _InclNow = ReadDouble(ref log, ref idx);

                        _DistContour = ReadDouble(ref log, ref idx);

                        _DistTunnel = ReadDouble(ref log, ref idx);

                        _ScanDir = ReadInt(ref log, ref idx);
                        break;

                    case LOG_P_OPERATOR:
                        _Operator = ReadString('\x00', ref log, ref idx);
                        break;

                    case LOG_P_NAV:
                        _TunnelLine = ReadString('\x00', ref log, ref idx);

                        _Element = ReadInt(ref log, ref idx);

                        _PelScan = ReadDouble(ref log, ref idx);

                        _NavDev1 = ReadVector(ref log, ref idx);

                        _NavDev2 = ReadVector(ref log, ref idx);

                        _NavDate = ReadDate(ref log, ref idx);

                        _NavDev1Date = ReadDate(ref log, ref idx);

                        _NavDev2Date = ReadDate(ref log, ref idx);

                        _Tsg = ReadTransform(ref log, ref idx);

                        _Tsr = ReadTransform(ref log, ref idx);

                        _SavedDate = ReadDate(ref log, ref idx);
                        break;

                    // Extended navigation block with UTF-16 strings. When both navigation blocks
                    // appear, the later one overwrites the fields they share.
                    case LOG_P_NAV_RCS:
                        _TunnelLine = ReadStringW(ref log, ref idx);
                        _SiteId = ReadStringW(ref log, ref idx);
                        _TunnelId = ReadStringW(ref log, ref idx);
                        _FaceId = ReadStringW(ref log, ref idx);

                        _SiteName = ReadStringW(ref log, ref idx);
                        _TunnelName = ReadStringW(ref log, ref idx);
                        _FaceName = ReadStringW(ref log, ref idx);

                        _JumboSerialLow = ReadInt(ref log, ref idx);
                        _JumboSerialHigh = ReadInt(ref log, ref idx);

                        _PelScan = ReadDouble(ref log, ref idx);

                        _NavDev1 = ReadVector(ref log, ref idx);

                        _NavDev2 = ReadVector(ref log, ref idx);

                        _NavDate = ReadDate(ref log, ref idx);

                        _NavDev1Date = ReadDate(ref log, ref idx);

                        _NavDev2Date = ReadDate(ref log, ref idx);

                        _Tsg = ReadTransform(ref log, ref idx);

                        _Tsr = ReadTransform(ref log, ref idx);

                        _SavedDate = ReadDate(ref log, ref idx);

                        _NavDetails = ReadStringW(ref log, ref idx);
                        _Operator = ReadStringW(ref log, ref idx);
                        _NavType = ReadInt(ref log, ref idx);
                        break;

                    case LOG_P_NAV_EX:
                        _NavDetails = ReadString('\x00', ref log, ref idx);
                        break;

                    // Reads rep points of 44 bytes each: two skipped doubles, the position as
                    // three doubles, and an Int32 type code. Y is negated on reading, and the code
                    // is stored raw for later mapping through the cross table.
                    case LOG_P_POINTS:
                        for (int j = 0; j < rep; j++)
                        {
                            ReadDouble(ref log, ref idx);

                            ReadDouble(ref log, ref idx);

                            ClassProfileLogPoint p = new ClassProfileLogPoint();
                            p._Pos = ReadVector(ref log, ref idx);
                            p._Pos.Y = -p._Pos.Y;

                            p.Type = ReadInt(ref log, ref idx);
                            _ListPoints.Add(p);
                        }
                        break;

                    case LOG_P_END:
                        ReadInt(ref log, ref idx);
                        done = true;
                        break;

                    default:
                        // A negative size, or one larger than the remaining bytes, ends parsing
                        // instead of moving idx out of range.
                        if ((size < 0) || (size > log.Length - idx))
                        {
                            done = true;
                        }
                        else
                        {
                            idx = idx + size;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Starts one past start, so index start itself is never returned. For ["P1", "", "1.5"]
        /// and start 0 it returns 2.
        /// </summary>
        public static int FindNonWhite(String[] array, int start)
        {
            int useidx = start + 1;
            // Empty tokens and single spaces are skipped. The result can reach array.Length on
            // short lines.
            while ((useidx < array.Length) && ((array[useidx] == "") || (array[useidx] == " ")))
            {
                useidx++;
            }

            return useidx;
        }

        /// <summary>
        /// Text format with one point per line after the first two lines, which are skipped. The
        /// first token of each line is skipped, and the next three give X, negated Y and Z, so "P1
        /// 1.5 2.0 3.0" yields (1.5, -2.0, 3.0). Lines with fewer tokens are dropped. A token that
        /// fails to parse gives 0, since TryParse sets its out value to 0. The decimal separator is
        /// a dot whatever the current culture.
        /// </summary>
        public void ConvertPxyLog(byte[] log)
        {
            int linunr = 0;

            int useidx = 0;
            int logidx = 0;

            String line = "";
            Double value;

            ReadString('\x0A', ref log, ref logidx);
            ReadString('\x0A', ref log, ref logidx);
            var ifp = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." };

            // This format stores no navigation, so both frames get unit axes and Xp is left at its
            // default.
            _Tsg = new CoordFrame
            {
                A = new Matrix
                {
                    nx = new Vector { X = 1 },
                    ny = new Vector { Y = 1 },
                    nz = new Vector { Z = 1 }
                }
            };

            _Tsr = _Tsg;
            _PelScan = 0;
            _NavDate = DateTime.Now;
            _NavDetails = "Pxy logg";

            while (logidx < log.Length)
            {
                line = ReadString('\x0A', ref log, ref logidx);
                if (line != null)
                {
                    {
                        ClassProfileLogPoint p = new ClassProfileLogPoint();
                        String[] array = line.Split(new Char[] { ' ', '\t', '\'' });
                        useidx = 0;
                        if (array.Length > 0)
                        {
                            useidx = FindNonWhite(array, useidx);
                            if (useidx >= array.Length) continue;
                            Double.TryParse(array[useidx], System.Globalization.NumberStyles.Number, ifp, out value);
                            p._Pos.X = value;

                            useidx = FindNonWhite(array, useidx);
                            if (useidx >= array.Length) continue;
                            Double.TryParse(array[useidx], System.Globalization.NumberStyles.Number, ifp, out value);
                            p._Pos.Y = -value;

                            useidx = FindNonWhite(array, useidx);
                            if (useidx >= array.Length) continue;
                            Double.TryParse(array[useidx], System.Globalization.NumberStyles.Number, ifp, out value);
                            p._Pos.Z = value;

                            // Ids count accepted lines only, starting at 0.
                            p._PointId = linunr++;
                            // Marks points as imported so Type maps them through the import entry
                            // the getter reserves.
                            p.Type = ClassPointTypeCrossTable.POINT_TYPE_IMPORT;

                            _ListPoints.Add(p);
                        }
                    }
                }
            }
        }

        public List<ClassProfileLogPoint> ListPoints
        {
            get
            {
                return _ListPoints;
            }
        }

        /// <summary>
        /// Reads single bytes as chars until term, a zero byte or the end, then steps one past the
        /// stop byte so the terminator is consumed. At the end of the data, idx ends one past
        /// log.Length.
        /// </summary>
        private static String ReadString(char term, ref byte[] log, ref int idx)
        {
            var bui = new StringBuilder();

            while ((idx < log.Length) && (log[idx] != 0) && (log[idx] != term))
            {
                bui.Append((char)log[idx]);
                idx++;
            }

            idx = idx + 1;

            return bui.ToString();
        }

        /// <summary>
        /// Reads two-byte chars until a zero char, which is consumed but not appended.
        /// </summary>
        private static String ReadStringW(ref byte[] log, ref int idx)
        {
            var bui = new StringBuilder();

            char c = ' ';
            while ((c != 0) && (idx < log.Length))
            {
                c = BitConverter.ToChar(log, idx);
                if (c != 0)
                {
                    bui.Append(c);
                }
                idx = idx + 2;
            }

            return bui.ToString();
        }

        /// <summary>
        /// The head is three Int32 values, 12 bytes in all: block id, repeat count and byte size.
        /// The result is always true.
        /// </summary>
        private static Boolean ReadBlockHead(out Int32 block, out Int32 rep, out Int32 size, ref byte[] log, ref int idx)
        {
            block = ReadInt(ref log, ref idx);
            rep = ReadInt(ref log, ref idx);
            size = ReadInt(ref log, ref idx);
            return true;
        }

        /// <summary>
        /// Both numeric readers decode in the machine's byte order through BitConverter and advance
        /// idx by the size of the value, 4 or 8 bytes.
        /// </summary>
        private static Int32 ReadInt(ref byte[] log, ref int idx)
        {
            var val = BitConverter.ToInt32(log, idx);
            idx = idx + sizeof(Int32);
            return val;
        }

        private static Double ReadDouble(ref byte[] log, ref int idx)
        {
            var val = BitConverter.ToDouble(log, idx);
            idx = idx + sizeof(Double);
            return val;
        }

        /// <summary>
        /// Reads X, Y and Z in that order, 24 bytes.
        /// </summary>
        private static Vector ReadVector(ref byte[] log, ref int idx)
        {
            var vec = new Vector
            {
                X = ReadDouble(ref log, ref idx),
                Y = ReadDouble(ref log, ref idx),
                Z = ReadDouble(ref log, ref idx)
            };

            return vec;
        }

        /// <summary>
        /// Reads the origin first, then the three axis vectors, 96 bytes in all.
        /// </summary>
        private static CoordFrame ReadTransform(ref byte[] log, ref int idx)
        {
            var frame = new CoordFrame
            {
                Xp = ReadVector(ref log, ref idx),
                A = new Matrix()
            };

            frame.A.nx = ReadVector(ref log, ref idx);
            frame.A.ny = ReadVector(ref log, ref idx);
            frame.A.nz = ReadVector(ref log, ref idx);

            return frame;
        }

        /// <summary>
        /// Reads seven Int32 fields, 28 bytes: seconds, minutes, hours, one skipped value, day,
        /// month and year. Values outside DateTime's ranges, such as day 0, make the constructor
        /// throw.
        /// </summary>
        private static DateTime ReadDate(ref byte[] log, ref int idx)
        {
            var sec = ReadInt(ref log, ref idx);
            var min = ReadInt(ref log, ref idx);
            var hour = ReadInt(ref log, ref idx);
            ReadInt(ref log, ref idx);
            var day = ReadInt(ref log, ref idx);
            var month = ReadInt(ref log, ref idx);
            var year = ReadInt(ref log, ref idx);
            DateTime time = new DateTime(year, month, day, hour, min, sec, 0, DateTimeKind.Local);
            return time;
        }
    }
}
