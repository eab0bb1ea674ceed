/*
 * Lists every site as an id and name pair. The handler projects the Sites set to SiteInfo objects
 * inside the query, materializes the list and wraps it in GetSitesResult. There is no error case;
 * with no sites the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Garvobex.Um.Server.Planning.Sites.GetSites
{
    public class GetSitesHandler : IGetSitesHandler
    {
        private readonly PlanningContext _context;

        public GetSitesHandler(PlanningContext context)
        {
            _context = context;
        }
        public async Task<GetSitesResult> Handle()
        {
            // Because the projection is part of the query, only Id and Name are read instead of
            // whole site entities.
            List<SiteInfo> siteInfoResults =
                await _context.Sites.AsQueryable().Select(x => new SiteInfo(x.Id, x.Name)).ToListAsync();
                    
            return new GetSitesResult(siteInfoResults);
        }
    }
    
    public class GetSitesResult
    {
        public GetSitesResult(IEnumerable<SiteInfo> siteInfos)
        {
            SiteInfos = siteInfos;
        }

        public IEnumerable<SiteInfo> SiteInfos { get; }
    }

    public class SiteInfo
    {
        public SiteInfo(Guid id, string name)
        {
            Id = id;
            Name = name;
        }

        public Guid Id { get; }
        public string Name { get; }
    }
}
