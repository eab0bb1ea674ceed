/*
 * Reads the fix points linked to a tunnel with raw SQL on the PlanningContext connection and
 * returns their coordinates and names. Handle opens the connection, awaits GetFixPoints and then
 * closes it. GetFixPoints builds a parameterized command that joins FixPointLink to FixPoint, and
 * it maps each row to a FixPointInGeoSystem.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Threading.Tasks;

namespace Garvobex.Um.Server.Planning.GetFixPoints
{
    public class GetFixPointsHandler : IGetFixPointsHandler
    {
        private readonly PlanningContext _context;

        public GetFixPointsHandler(PlanningContext context)
        {
            _context = context;
        }

        public async Task<Result<GetFixPointsResult>> Handle(Guid id)
        {
            // The command is created on the raw DbConnection from GetDbConnection, so the
            // connection is opened here before the query runs and closed after all rows are read.
            _context.Database.OpenConnection();
            var result = await GetFixPoints(id);
            _context.Database.CloseConnection();

            return result.ToOk();
        }

        private async Task<GetFixPointsResult> GetFixPoints(Guid id)
        {
            await using var command = _context.Database.GetDbConnection().CreateCommand();

            command.CommandText = @"select CoordinateX, CoordinateY, CoordinateZ, Name from FixPointLink
join FixPoint on FixPoint.Id=FixPointLink.FixPointId
where TunnelId=@tunnelId";

            var tunnelIdParameter = command.CreateParameter();
            tunnelIdParameter.ParameterName = "@tunnelId";
            // The tunnel id is bound in its string form, not as a Guid value.
            tunnelIdParameter.Value = id.ToString();
            command.Parameters.Add(tunnelIdParameter);

            await using var reader = await command.ExecuteReaderAsync();
            var coordinates = new List<GetFixPointsResult.FixPointInGeoSystem>();

            while (await reader.ReadAsync())
            {
                // Columns are read by position, so their order has to match the select list: X, Y,
                // Z, then Name.
                var coordinate = new Coordinate(reader.GetDouble(0), reader.GetDouble(1), reader.GetDouble(2));
                var name = reader.GetString(3);
                coordinates.Add(new GetFixPointsResult.FixPointInGeoSystem(coordinate, name));
            }

            return new GetFixPointsResult(coordinates);
        }
    }
}
