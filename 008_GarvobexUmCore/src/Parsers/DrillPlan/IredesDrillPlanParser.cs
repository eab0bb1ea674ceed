/*
 * Turns an Iredes drill plan stream into IredesDrillPlanContent. The stream is deserialized once,
 * then header info, holes, line links and boom sequence links are mapped from it, with Fold, Bind
 * and Map handling optional nodes. Holes and sequences need the DrillPlan node and throw
 * NotSupportedException without it, while line links fall back to an empty list. Each list is
 * materialized with ToList, so mapping errors surface inside Parse.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ValleVex;
using ValleVex.Extensions;
using ValleVex.Logic;
using Garvobex.Um.Core.Iredes;
using Garvobex.Um.Core.Iredes.Common;
using Garvobex.Um.Core.Iredes.DrillRig;
using Garvobex.Um.Core.Iredes.DrpPlan;
using Line = Garvobex.Um.Core.Iredes.DrpPlan.Line;
using Parser = ValleVex.Logic.Parser;

namespace Garvobex.Um.Core.Parsers.DrillPlan
{
    public static class IredesDrillPlanParser
    {
        /// <summary>
        /// filePath is used only for its file name; all content comes from the stream.
        /// </summary>
        public static IredesDrillPlanContent Parse(string filePath, Stream stream)
        {
            var plan = Iredes.Parser.Parse<Iredes.DrpPlan.DrpPlan>(stream);
            return new IredesDrillPlanContent
            {
                DrillPlanInfo = ParseDrillPlan(filePath, plan),
                TunnelName = plan.DrpLRefData.GetTrimmed(refData => refData.TunLineRef),
                PlanName = plan.PlanId.Trim().ToJust(),
                Holes = ParseDrillPlanHoles(plan).ToList(),
                LineLinks = ParseDrillPlanLines(plan).ToList(),
                SequenceLinks = ParseDrillPlanSequences(plan).ToList()
            };
        }

        private static DrillPlanInfo ParseDrillPlan(string filePath, Iredes.DrpPlan.DrpPlan plan)
        {
            // RigFamily falls back to Unknown when equipment info is missing or its EqpType names
            // no RigFamily member.
            return new DrillPlanInfo
            {
                Date = plan.GenHead.FileCreateDate,
                Name = plan.PlanId.Trim().ToJust(),
                Planner = plan.GenHead.ProjectInfo.GetTrimmed(info => info.Signature),
                Comment = plan.GenHead.ProjectInfo.GetTrimmed(info => info.Comment),
                Filename = Path.GetFileName(filePath),
                RigFamily = plan.GenHead.EquipmentInfo.ToMaybe()
                    .Bind(info => EnumOperations.GetTypeFromName<RigFamily>(info.EqpType))
                    .ValueOrDefault(RigFamily.Unknown)
            };
        }

        /// <summary>
        /// ActivateMwd takes MwdOn when present, otherwise ActivateMwd, otherwise false. The
        /// diameter is parsed only when DrillBitDia is present.
        /// </summary>
        private static IEnumerable<IredesDrillPlanHole> ParseDrillPlanHoles(Iredes.DrpPlan.DrpPlan plan) =>
            GetDrillPlan(plan).Holes.Select(h => new IredesDrillPlanHole
            {
                HoleType = h.TypeOfHole.ToMaybe().Bind(EnumOperations.GetTypeFromName<HoleType>),
                StartPoint = h.StartPoint.ToAcPoint(),
                EndPoint = h.EndPoint.ToAcPoint(),
                HoleId = h.HoleId.Trim(),
                Name = h.HoleName.GetTrimmed(),
                DiameterInMillimeter = h.DrillBitDia.GetTrimmed().Map(Parser.Double),
                ActivateMwd = h.MwdOn.Fold(x => x, () => h.ActivateMwd.Fold(x => x, () => false)),
                BitTypeId = h.DrBitType.ToMaybe().Bind(EnumOperations.GetTypeFromName<BitType>)
            });

        private static IEnumerable<IredesLineLink> ParseDrillPlanLines(Iredes.DrpPlan.DrpPlan plan)
        {
            // A missing DrillPlan or LineTable gives no line links rather than an error.
            return plan.DrillPlan.Bind(dp => dp.LineTable)
                .Fold(table => table.Lines.Select(line =>
                    {
                        // InvertedRadius is read as a curvature: the radius is |1 / c| rounded to
                        // 3 decimals and the sign sets the direction. For "-0.25" the radius is 4
                        // and Clockwise is false; for "0.3" it is 3.333 and Clockwise is true.
                        // Zero gives radius 0 and counts as clockwise.
                        var curvatureValue = line.InvertedRadius.Trim().Pipe(Parser.Double);
                        return new IredesLineLink
                        {
                            StartPoint = line.StartPoint.ToAcPoint(),
                            EndPoint = line.EndPoint.ToAcPoint(),
                            Radius = curvatureValue.Equals(0) ? 0 : Math.Round(Math.Abs(1 / curvatureValue), 3),
                            Clockwise = curvatureValue.Equals(0) || curvatureValue > 0,
                            LineNumber = line.LineSegId,
                            NextLineNumber = line.LinkNumber.ToMaybe()
                        };
                    }),
                    Enumerable.Empty<IredesLineLink>);
        }

        private static IEnumerable<IredesSequenceLink> ParseDrillPlanSequences(Iredes.DrpPlan.DrpPlan plan)
        {
            // Each link's RollAngle comes from the sequence entry when set, otherwise from the
            // first hole whose trimmed HoleId matches. The value is then trimmed and parsed as a
            // double.
            var drillPlan = GetDrillPlan(plan);
            // Candidate boom sequence sets are tried in the order OptionDataNew, OptionDataOld,
            // then the plan's own BoomSeqs. The first non-empty set wins, and if none has entries
            // there are no links.
            return drillPlan.EquipmentData
                .Fold(equipmentData => new[]
                    {
                        equipmentData.OptionDataNew.Fold(o => o.BoomSeqs, Enumerable.Empty<BoomSeq>),
                        equipmentData.OptionDataOld.Fold(o => o.BoomSeqs, Enumerable.Empty<BoomSeq>)
                    },
                    Enumerable.Empty<IEnumerable<BoomSeq>>)
                .Concat(drillPlan.BoomSeqs.AsList())
                .FirstOrNothing(x => !x.IsEmpty())
                .ValueOrDefault(Enumerable.Empty<BoomSeq>)
                .SelectMany(boomSeq => boomSeq.Sequence.Select(sequence => new IredesSequenceLink
                {
                    BoomNumber = boomSeq.BoomId,
                    Sequence = sequence.SeqNum,
                    HoleId = sequence.HoleId.Trim(),
                    RollAngle = sequence.RollAngle
                        .Fold(x => x.ToJust(),
                            () => drillPlan.Holes.Where(h => h.HoleId.Trim() == sequence.HoleId.Trim()).Select(h => h.RollAngle).FirstOrDefault().ToMaybe())
                        .Map(rollAngle => rollAngle.Trim().Pipe(Parser.Double))
                }));
        }

        /// <summary>
        /// Shared by holes and sequences; throws NotSupportedException when the plan has no
        /// DrillPlan node.
        /// </summary>
        private static Iredes.DrpPlan.DrillPlan GetDrillPlan(Iredes.DrpPlan.DrpPlan plan) =>
            plan.DrillPlan.Fold(dp => dp, () => throw new NotSupportedException("DrillPlan node required"));
    }
}
