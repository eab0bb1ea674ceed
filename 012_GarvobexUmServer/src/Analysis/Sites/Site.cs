/*
 * Site entity that groups tunnels, a coordinate system and MWD parameter settings. The settings
 * list is private and exposed read-only, and it changes only through the
 * UpdateMwdParameterSettings overloads. Each overload builds a new settings object and replaces
 * any entry that has the same MwdRawParameterId, so there is at most one entry per id.
 */
using ValleVex;
using ValleVex.ManagerUtils;
using Garvobex.Um.Core;
using Garvobex.Um.Server.Analysis.Tunnels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvobex.Um.Server.Analysis.Sites
{
    public class Site : Entity
    {
        /// <summary>
        /// Creates a new random id, an empty name, no tunnels, and the reference coordinate system
        /// converted through CoordinateSystem.From.
        /// </summary>
        protected Site() : this(Guid.NewGuid(), "", new List<Tunnel>(), CoordinateSystem.From(Core.CoordinateSystem.CoordinateSystem.UmReferenceCoordinateSystem))
        {
        }

        private readonly List<MwdParameterSettings> _mwdParameterSettings = new List<MwdParameterSettings>();

        public Site(Guid id, string name, IList<Tunnel> tunnels, CoordinateSystem coordinateSystem)
        {
            Id = id;
            Name = name;
            Tunnels = tunnels;
            CoordinateSystem = coordinateSystem;
        }

        public string Name { get; private set; }
        public virtual IList<Tunnel> Tunnels { get; private set; }
        public virtual CoordinateSystem CoordinateSystem { get; private set; }
        public virtual IReadOnlyList<MwdParameterSettings> MwdParameterSettings => _mwdParameterSettings;

        /// <summary>
        /// Stores the settings in simple mode, using a single color range.
        /// </summary>
        public void UpdateMwdParameterSettings(MwdParameter parameter, (Maybe<double> Min, Maybe<double> Max) validRange, Range colorRange)
        {
            UpdateMwdParameterSettings(new MwdParameterSettings(parameter, validRange, colorRange));
        }

        /// <summary>
        /// Turns each (Range, Color) pair into an MwdColorRange; calling with no pairs still gives
        /// advanced mode, but with an empty list.
        /// </summary>
        public void UpdateMwdParameterSettings(MwdParameter parameter, (Maybe<double> Min, Maybe<double> Max) validRange, params (Range Range, AcColor Color)[] colorRanges)
        {
            UpdateMwdParameterSettings(new MwdParameterSettings(parameter, validRange, colorRanges.Select(x => new MwdColorRange(x.Range, x.Color)).ToList()));
        }

        /// <summary>
        /// Removes only the first entry whose id matches, then appends the new settings at the end.
        /// For example, with settings [A, B], updating A gives [B, A]. Two null ids count as equal,
        /// so they replace each other.
        /// </summary>
        private void UpdateMwdParameterSettings(MwdParameterSettings settings)
        {
            _mwdParameterSettings
                .FirstOrNothing(s => s.MwdRawParameterId == settings.MwdRawParameterId)
                .OnJust(s => _mwdParameterSettings.Remove(s));

            _mwdParameterSettings.Add(settings);
        }
    }
}
