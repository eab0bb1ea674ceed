/*
 * Turns posted DXF text into Line objects, each a vertex sequence plus its layer name. The text is
 * loaded as an IxMilia DxfFile. Line, lightweight polyline and polyline entities become 3D point
 * sequences, and other entities are dropped. A Maybe carries load failure through Map, so a bad
 * file gives 400 and success gives 200 with a ParseDxfResult.
 */
namespace Garvobex.Um.Server.CadImport
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;

    using ValleVex;
    using ValleVex.Mathematics.Geometry.Primitives;

    using IxMilia.Dxf;
    using IxMilia.Dxf.Entities;

    using Microsoft.AspNetCore.Mvc;

    [Route("api/cadimport")]
    public class CadImportController : ControllerBase
    {
        [HttpPost("parsedxf")]
        public async Task<IActionResult> ParseDxf([FromBody] string data)
        {
            // Fold turns the Maybe into a response: Ok with the result, or the BadRequest lambda
            // when parsing produced nothing.
            return await Task.Run(() => ParseDxfSync(data).Fold<IActionResult>(Ok, () => BadRequest("File could not be parsed")));
        }

        private static Maybe<DxfFile> LoadDocument(string data)
        {
            // ASCII encoding replaces non-ASCII characters with '?' before DxfFile.Load reads the
            // stream. The using block disposes the stream on either return.
            using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(data)))
            {
                try
                {
                    var file = DxfFile.Load(stream);
                    return file == null ? Maybe<DxfFile>.Nothing : Maybe<DxfFile>.Just(file);
                }
                catch (Exception)
                {
                    return Maybe<DxfFile>.Nothing;
                }
            }
        }

        private static Maybe<ParseDxfResult> ParseDxfSync(string data)
        {
            // ParseEntities is an iterator, so the entities are walked only when Lines is
            // enumerated later, not during this call.
            return LoadDocument(data)
                .Map(ParseEntities)
                .Map(
                    lines =>
                        new ParseDxfResult(
                            lines));
        }

        /// <summary>
        /// Entities are read in file order, with one Line per supported entity; any other type
        /// yields nothing.
        /// </summary>
        internal static IEnumerable<Line> ParseEntities(DxfFile file)
        {
            foreach (var entity in file.Entities)
            {
                switch (entity)
                {
                    case DxfLine line:
                        yield return Parse(line);
                        break;
                    case DxfLwPolyline lwPolyline:
                        yield return Parse(lwPolyline);
                        break;
                    case DxfPolyline polyline:
                        yield return Parse(polyline);
                        break;
                }
            }
        }

        private static Line Parse(DxfPolyline polyline)
        {
            return new Line(polyline.Vertices.Select(vertex => new Point3D(vertex.Location.X, vertex.Location.Y, vertex.Location.Z)), polyline.Layer);
        }

        private static Line Parse(DxfLwPolyline lwPolyline)
        {
            // Lightweight polyline vertices are 2D, so every point takes the entity's single
            // Elevation as its Z.
            var z = lwPolyline.Elevation;

            return new Line(lwPolyline.Vertices.Select(x => new Point3D(x.X, x.Y, z)), lwPolyline.Layer);
        }

        private static Line Parse(DxfLine line)
        {
            // A DXF line becomes a two-vertex Line, P1 first and then P2.
            var points = new[] {line.P1, line.P2};
            return new Line(points.Select(point => new Point3D(point.X, point.Y, point.Z)), line.Layer);
        }
    }

    public class Line
    {
        public Line(IEnumerable<Point3D> vertices, string layer)
        {
            Vertices = vertices;
            Layer = layer;
        }

        public IEnumerable<Point3D> Vertices { get; }

        public string Layer { get; }
    }

    public class ParseDxfResult
    {
        public ParseDxfResult(
            IEnumerable<Line> lines)
        {
            Lines = lines;
        }

        public IEnumerable<Line> Lines { get; }
    }
}
