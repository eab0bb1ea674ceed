/*
 * Derives pull-length statistics from a tunnel's rounds. The average pull length is 0 with no
 * rounds and the drilled length of the round with one; with more it is the mean gap between
 * consecutive rounds' start sections, sorted by section number. The efficiency keeps only rounds
 * with a nonzero drilled length and compares each one's drilled length with how far the next one
 * starts further on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValleVex.Extensions;

namespace Garvobex.Um.Server.Analysis.Tunnels
{
    public class PullLengthCalculator : IPullLengthCalculator
    {
        public PullLength Calculate(Tunnel tunnel)
        {
            var averagePullLength = GetAveragePullLength(tunnel.Rounds);
            var percentageAveragePullLengthEfficiency = GetPercentageAveragePullLengthEfficiency(tunnel.Rounds);

            return new PullLength(averagePullLength, percentageAveragePullLengthEfficiency);
        }

        private static double GetAveragePullLength(IReadOnlyList<Round> rounds)
        {
            if (rounds.IsEmpty())
            {
                return 0;
            }

            if (rounds.Count < 2)
            {
                var round = rounds.Single();
                return round.GetAverageDrilledBlastHolesEndSection() - round.GetAverageDrilledBlastHolesStartSection();
            }

            // With three or more rounds only start sections count: starts 10, 13 and 17 give gaps
            // 3 and 4, so the average is 3.5.
            return rounds.OrderBy(l => (double)l.SectionNumber)
                         .Select(round => round.GetAverageDrilledBlastHolesStartSection())
                         .Windowed(2)
                         .Average(x => x.Second() - x.First());
        }
        
        private static double GetPercentageAveragePullLengthEfficiency(IEnumerable<Round> rounds)
        {
            var pullLength = rounds.OrderBy(l => (double)l.SectionNumber)
                          .Select(round =>
                          {
                              var startSectionNr = round.GetAverageDrilledBlastHolesStartSection();
                              var endSectionNr = round.GetAverageDrilledBlastHolesEndSection();
                              var actualPullLength = endSectionNr - startSectionNr;
                              return (startSectionNr, endSectionNr, actualPullLength);
                          }).Where(x => !x.actualPullLength.IsWithinEpsilonOf(0)).ToList();

            if (pullLength.IsEmpty())
            {
                return 0;
            }

            if (pullLength.Count < 2)
            {
                // A single usable round has nothing to compare against, so it reports full
                // efficiency.
                return 100;
            }

            return pullLength
                                   .Windowed(2).Select(x => (plannedPullLength: x.First().actualPullLength,
                                                             actualPullLength: x.Second().startSectionNr - x.First().startSectionNr))
                                   .Select(pullLength =>
                                   {
                                       // Planned 4 with an advance of 3 gives 75; an advance of 5
                                       // gives 125, which is capped at 100. The last round's
                                       // drilled length never serves as a planned length.
                                       var percentage = pullLength.actualPullLength / pullLength.plannedPullLength * 100;

                                       return percentage > 100 ? 100 : percentage;
                                   })
                                   .Average();
            
        } 
    }
}
