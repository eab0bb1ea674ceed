/*
 * Defines the fixed set of MWD parameters as enum-like instances keyed by an integer index, each
 * with a rig family and a stable Guid. Boomer parameters use indices 0–7 and Simba parameters use
 * 100–106. Each one is built through a factory that parses its Guid string and wraps a selector
 * reading one field from a rig-specific sample. Lookups work either by index, through the base
 * class's Id, or by Guid, through a scan of all defined values.
 */
using System;
using ValleVex;
using ValleVex.Utils;
using Garvobex.Um.Core;
using Garvobex.Um.Core.Mwd;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public abstract class MwdParameter : SuperEnumIntBase<MwdParameter>
    {
        /// <summary>
        /// Index is the base class Id, so GetFromIndex checks and fetches the same number that was
        /// passed to the base constructor.
        /// </summary>
        public int Index => Id;
        public RigFamily RigFamily { get; }
        public Guid ParameterId { get; }

        /// <summary>
        /// Guid.Parse throws on a malformed string, and because these factories run from static
        /// field initializers, such a failure would surface as a type initialization exception on
        /// first use of the class.
        /// </summary>
        private static MwdParameter CreateBoomerParameter(int index, string parameterId, Func<BoomerMwdSample, double> getValue)
        {
            return new BoomerMwdParameter(index, Guid.Parse(parameterId), getValue);
        }

        private static MwdParameter CreateSimbaParameter(int index, string parameterId, Func<SimbaMwdSample, double> getValue)
        {
            return new SimbaMwdParameter(index, Guid.Parse(parameterId), getValue);
        }

        /// <summary>
        /// Returns Nothing instead of throwing for an unknown index. For example, 8 falls in the
        /// gap between the Boomer and Simba ranges and yields Nothing.
        /// </summary>
        public static Maybe<MwdParameter> GetFromIndex(int index)
        {
            return IsDefined(index) ? Maybe<MwdParameter>.Just(GetById(index)) : Maybe<MwdParameter>.Nothing;
        }

        /// <summary>
        /// Scans every defined parameter in turn and returns the first one whose Guid matches, or
        /// Nothing if none does.
        /// </summary>
        public static Maybe<MwdParameter> GetFromId(Guid id)
        {
            return GetValues().FirstOrNothing(parameter => parameter.ParameterId == id);
        }

        protected MwdParameter(int index, Guid parameterId, RigFamily rigFamily) : base(index)
        {
            RigFamily = rigFamily;
            ParameterId = parameterId;
        }

        /// <summary>
        /// Boomer indices run from 0 to 7, and the index given here becomes the Id that
        /// GetFromIndex looks up.
        /// </summary>
        public static MwdParameter BoomerPenetrationRate = CreateBoomerParameter(0, "79164879-9CB0-4655-9874-6DA3FFC4F882", s => s.PenetrationRate);
        public static MwdParameter BoomerPercussivePressure = CreateBoomerParameter(1, "AFF2589F-8BEB-4E68-8A50-F6465AF79FB2", s => s.PercussivePressure);
        public static MwdParameter BoomerFeedPressure = CreateBoomerParameter(2, "BADB2A27-C880-409A-81C0-802024F8E198", s => s.FeedPressure);
        public static MwdParameter BoomerDampingPressure = CreateBoomerParameter(3, "5CE7DDC0-EC7B-4C56-A9C3-037F595DE9EA", s => s.DampingPressure);
        public static MwdParameter BoomerRotationSpeed = CreateBoomerParameter(4, "1630091D-906A-473D-AC88-E645DB00FB87", s => s.RotationSpeed);
        public static MwdParameter BoomerRotationPressure = CreateBoomerParameter(5, "6CF66260-04AD-4552-BE99-274F69B655E9", s => s.RotationPressure);
        public static MwdParameter BoomerWaterFlow = CreateBoomerParameter(6, "4BDF13D1-15FB-4268-B311-A7B2E074D5B6", s => s.WaterFlow);
        public static MwdParameter BoomerWaterPressure = CreateBoomerParameter(7, "3EA60F00-2E13-43FB-A0CD-392980CB9D5E", s => s.WaterPressure);

        /// <summary>
        /// Simba indices start at 100, which keeps them apart from the Boomer range.
        /// </summary>
        public static MwdParameter SimbaPenetrationRate = CreateSimbaParameter(100, "9CF4E261-95C6-431A-B042-114A7ECC9EFE", s => s.PenetrationRate);
        public static MwdParameter SimbaPercussionPressure = CreateSimbaParameter(101, "ED74839F-8F23-4A66-8FAC-952AB47041DE", s => s.PercussionPressure);
        public static MwdParameter SimbaFeedPressure = CreateSimbaParameter(102, "2B5617A2-195E-4DB6-A30F-19EB0EBB18EE", s => s.FeedPressure);
        public static MwdParameter SimbaRotationPressure = CreateSimbaParameter(103, "20484B37-3A9A-4402-9242-5D632522CF25", s => s.RotationPressure);
        public static MwdParameter SimbaFlushPressure = CreateSimbaParameter(104, "CE4800B1-55F1-4F54-B796-F110BDBE2EB4", s => s.FlushPressure);
        public static MwdParameter SimbaDampingPressure = CreateSimbaParameter(105, "EC2AA3A7-08FD-4FC3-BD11-030392305BA0", s => s.DampingPressure);
        public static MwdParameter SimbaLogPoint = CreateSimbaParameter(106, "C2C6AEC3-CCEF-4E6B-89A8-7DF919F6632F", s => s.LogPoint);
    }
}
