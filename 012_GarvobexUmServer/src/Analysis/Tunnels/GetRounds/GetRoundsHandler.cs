/*
 * Streams the rounds of a tunnel as id and display name pairs; an unknown tunnel gives an empty
 * stream.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Analysis.Tunnels.GetRounds
{
    public class GetRoundsHandler
    {
        private readonly AnalysisContext _context;

        public GetRoundsHandler(AnalysisContext context)
        {
            _context = context;
        }

        public IAsyncEnumerable<GetRoundsResult> Handle(Guid tunnelId)
        {
            // The name is the round's report id unless that is null, empty or whitespace. In that
            // case the section number is formatted with the invariant culture, so a fractional
            // section shows a decimal point, not a comma, under any locale.
            return _context.Tunnels.AsQueryable()
                .Where(t => t.Id == tunnelId)
                .SelectMany(t => t.Rounds)
                .ToAsyncEnumerable()
                .Select(x => new GetRoundsResult(
                        x.Id,
                        string.IsNullOrWhiteSpace(x.LogInformation.ReportId)
                        ? x.SectionNumber.Value.ToString(CultureInfo.InvariantCulture)
                        : x.LogInformation.ReportId
                    )
                );
        }
    }

    public class GetRoundsResult
    {
        public Guid Id { get; }
        public string Name { get; }

        public GetRoundsResult(Guid id, string name)
        {
            Id = id;
            Name = name;
        }
    }
}
