/*
 * Holds fixed lookup tables that translate Core enum values into Guids; the Guids are opaque and
 * are only stored here. Each table is a static readonly Dictionary filled once when the class is
 * first used. A malformed Guid string or a repeated key in any initializer throws during that
 * initialization and leaves every table in the class unusable. Indexer lookups throw
 * KeyNotFoundException for a value with no entry, while the TryGetValue extension in
 * MaybeExtensions returns Nothing instead.
 */
using System;
using System.Collections.Generic;
using Garvobex.Um.Core;

namespace Garvobex.Um.Server
{
    public static class IdMappings
    {
        /// <summary>
        /// Keys spell out the Garvobex.Um.Core namespace because inside this class the bare name
        /// RigFamily refers to this field, not the enum; the same holds for every table below. The
        /// five named rig families each have a distinct Guid, and Unknown is mapped too, so it can
        /// be looked up like the others.
        /// </summary>
        public static readonly IDictionary<RigFamily, Guid> RigFamily = new Dictionary<RigFamily, Guid>
        {
            {Garvobex.Um.Core.RigFamily.Boomer, Guid.Parse("0E39ACEA-F6EA-4785-BD67-E35F9EBC5E24")},
            {Garvobex.Um.Core.RigFamily.Simba, Guid.Parse("0862fdb6-ec90-4bd9-bf57-288341684925")},
            {Garvobex.Um.Core.RigFamily.Boltec, Guid.Parse("9728c033-745d-4ba3-ace5-19915c2ca569")},
            {Garvobex.Um.Core.RigFamily.Robbins, Guid.Parse("e9ebddf4-a025-43b9-9e2d-ead7a84d8da4")},
            {Garvobex.Um.Core.RigFamily.Cabletec, Guid.Parse("d832543f-3065-42fa-87c4-eb62b4dc2d1e")},
            {Garvobex.Um.Core.RigFamily.Unknown, Guid.Empty},
        };

        /// <summary>
        /// Has four entries, one per listed bit type; an enum member not listed here has no Guid,
        /// and an indexer lookup for it throws. Because the key is the enum type, a value cast from
        /// an undefined integer is simply another missing key.
        /// </summary>
        public static readonly IDictionary<BitType, Guid> BitType = new Dictionary<BitType, Guid>
        {
            {Garvobex.Um.Core.BitType.Button, Guid.Parse(input: "83dcd262-1bcb-467e-a653-e9ae2c334a00")},
            {Garvobex.Um.Core.BitType.Cross, Guid.Parse(input: "bc574fb6-8f2a-4273-a254-78125df02d36")},
            {Garvobex.Um.Core.BitType.Reaming, Guid.Parse(input: "6559f98f-c417-4178-b23b-1135a3e7fbb0")},
            {Garvobex.Um.Core.BitType.Others, Guid.Parse(input: "e1fc6743-84ed-4e15-864d-a1f8744fba56")},
        };

        /// <summary>
        /// These map to different Guids than the HoleType table, so the two tables must not be
        /// swapped.
        /// </summary>
        public static readonly IDictionary<AutoType, Guid> AutoType = new Dictionary<AutoType, Guid>
        {
            {Garvobex.Um.Core.AutoType.Manual, Guid.Parse(input: "124749de-1b84-4769-a01e-c531e1490ff5")},
            {Garvobex.Um.Core.AutoType.Autonomous, Guid.Parse(input: "845fa06a-649c-4a8a-8dd1-3727ceaf99f6")},
            {Garvobex.Um.Core.AutoType.OneHoleAuto, Guid.Parse(input: "2ad8731d-289e-48a8-a18b-3155ebc0b3d7")},
            {Garvobex.Um.Core.AutoType.DrillAutoDrill, Guid.Parse(input: "113e4279-704c-4922-b510-3d9a089918ca")},
            {Garvobex.Um.Core.AutoType.DrillAutoPosDrill, Guid.Parse(input: "62fa653b-aad2-4a02-97df-ada04ad4a44e")},
            {Garvobex.Um.Core.AutoType.SemiAutoPos, Guid.Parse(input: "312df463-e971-4e7e-a585-bcef9b14f37f")},
            {Garvobex.Um.Core.AutoType.SemiAutoPosDrill, Guid.Parse(input: "80fd15d8-0860-4504-871e-93303d075ea5")},
            {Garvobex.Um.Core.AutoType.SemiAutoDrillPos, Guid.Parse(input: "bbb98de8-8247-4d13-a9a8-055c50c91cdd")},
            {Garvobex.Um.Core.AutoType.FullAutoSequence, Guid.Parse(input: "0e6ee9c4-4c29-44dc-86f4-9729d52b5f3f")},
            {Garvobex.Um.Core.AutoType.FullAutoIntelligent, Guid.Parse(input: "67542c77-85f4-4e53-80e4-d000f92e06b9")},
        };

        /// <summary>
        /// Each status has its own identifier.
        /// </summary>
        public static readonly IDictionary<HoleStatus, Guid> HoleStatus = new Dictionary<HoleStatus, Guid>
        {
            {Garvobex.Um.Core.HoleStatus.Undrilled, Guid.Parse(input: "d4392fa1-91e7-40dc-9d05-ae4606f2a001")},
            {Garvobex.Um.Core.HoleStatus.Success, Guid.Parse(input: "75dc6aed-c534-4979-b933-1d12931f5dda")},
            {Garvobex.Um.Core.HoleStatus.Fail, Guid.Parse(input: "c6e2512a-5cc0-49e9-a71b-8ea78d61e84b")},
            {Garvobex.Um.Core.HoleStatus.Aborted, Guid.Parse(input: "dae19c81-5861-46aa-922a-257e843dfd3a")},
            {Garvobex.Um.Core.HoleStatus.Failed, Guid.Parse(input: "ef21bc7a-6879-4dc7-bea9-2d3833db200e")},
            {Garvobex.Um.Core.HoleStatus.BreakThrough, Guid.Parse(input: "749ef839-03c9-475f-9f81-c4f8bccd7014")},
            {Garvobex.Um.Core.HoleStatus.AnchoringFailed, Guid.Parse(input: "bdde8511-7b59-49ca-8e69-7f02f71ed09d")},
            {Garvobex.Um.Core.HoleStatus.RockContactFailed, Guid.Parse(input: "e30b4ac3-d77a-4323-bb18-438c91aa9d8b")},
        };

        /// <summary>
        /// Guid.Parse ignores hex letter case, so these upper-case strings parse exactly as
        /// lower-case ones would. Entries are found by key, so their order doesn't matter. Reaming
        /// appears both here and in BitType; they are members of different enums, kept in separate
        /// tables with different Guids.
        /// </summary>
        public static readonly IDictionary<HoleType, Guid> HoleType = new Dictionary<HoleType, Guid>
        {
            {Garvobex.Um.Core.HoleType.Reference, Guid.Parse(input: "9AEEA56E-A611-4F03-8E13-8D1EE618F1D4")},
            {Garvobex.Um.Core.HoleType.Cut, Guid.Parse(input: "8C5D3AFC-83DC-418E-B589-6354F2666C99")},
            {Garvobex.Um.Core.HoleType.Probe, Guid.Parse(input: "1DEC7B3F-BDB7-4D5F-A375-027D2363123C")},
            {Garvobex.Um.Core.HoleType.Reaming, Guid.Parse(input: "48FF1D01-5CFF-4058-AA52-AD77D27983D0")},
            {Garvobex.Um.Core.HoleType.Easer, Guid.Parse(input: "32356BB1-B1F4-4E98-B8AA-C5568866D8E1")},
            {Garvobex.Um.Core.HoleType.Bolt, Guid.Parse(input: "0317B853-50C7-4DC1-B08F-06B27C05A7F7")},
            {Garvobex.Um.Core.HoleType.Injection, Guid.Parse(input: "6EF92D91-5CE9-4E70-9B56-29D82FF10556")},
            {Garvobex.Um.Core.HoleType.SecondContour, Guid.Parse(input: "5DB68F6E-1532-41E7-9F70-D58761468C93")},
            {Garvobex.Um.Core.HoleType.Bottom, Guid.Parse(input: "9EB791A2-2189-4817-A681-DDF5CA9DEAEE")},
            {Garvobex.Um.Core.HoleType.Contour, Guid.Parse(input: "2EF9DF34-7E56-4C40-A62F-B5BBA225C0A9")},
            {Garvobex.Um.Core.HoleType.Undefined, Guid.Parse(input: "9D383909-7818-4873-B0F9-D60B20B7D36D")},
            {Garvobex.Um.Core.HoleType.Casing, Guid.Parse(input: "47E1D499-795E-465F-8519-17A000075B6E")},
            {Garvobex.Um.Core.HoleType.Grout, Guid.Parse(input: "911BED5D-7704-4D97-B7E1-3B16E9751811")},
            {Garvobex.Um.Core.HoleType.Spiling, Guid.Parse(input: "ED2114AD-EA91-4A19-AFA0-46458A8A9568")},
            {Garvobex.Um.Core.HoleType.Cleaning, Guid.Parse(input: "BAC11F49-21C1-4320-AF3F-FCEBED2AFD34")},
            {Garvobex.Um.Core.HoleType.Others, Guid.Parse(input: "C2188A93-7ACB-4103-89A8-8455426F5206")},
            {Garvobex.Um.Core.HoleType.Help, Guid.Parse(input: "9CE5C143-4EF3-47E3-8502-DEA7A95EF7B2")},
        };

        /// <summary>
        /// Covers three profile log types, including Undefined, which has its own Guid and so is
        /// found like any other key.
        /// </summary>
        public static readonly IDictionary<ProfileLogType, Guid> ProfileLogType = new Dictionary<ProfileLogType, Guid>
        {
            {Garvobex.Um.Core.ProfileLogType.Profiler, Guid.Parse(input: "5f250470-3aef-4c74-8c61-824af74e5e25")},
            {Garvobex.Um.Core.ProfileLogType.Pxy, Guid.Parse(input: "7920c0b0-7bf4-4316-bb04-b8d8b48f8a45")},
            {Garvobex.Um.Core.ProfileLogType.Undefined, Guid.Parse(input: "589e1c7b-949e-49fc-9096-c6f0eca4b346")},
        };

        /// <summary>
        /// The field name ProfileLogNavigationType differs from its key type ProfileNavigationType,
        /// so callers reach this table by the field name. Ten navigation values are listed,
        /// UnknownNotNavigated among them with its own entry.
        /// </summary>
        public static readonly IDictionary<ProfileNavigationType, Guid> ProfileLogNavigationType = new Dictionary<ProfileNavigationType, Guid>
        {
            {Garvobex.Um.Core.ProfileNavigationType.UnknownNotNavigated, Guid.Parse(input: "56b41985-0664-44be-b954-380ed8ff876b")},
            {Garvobex.Um.Core.ProfileNavigationType.JumboLaser, Guid.Parse(input: "496a64c0-3006-421f-89c8-565fe37e4990")},
            {Garvobex.Um.Core.ProfileNavigationType.JumboBasic, Guid.Parse(input: "890fb13d-f868-4adb-a69b-722da8c65037")},
            {Garvobex.Um.Core.ProfileNavigationType.JumboTotalStation, Guid.Parse(input: "a3327bb1-82bc-430e-bdb5-7240cba84b9e")},
            {Garvobex.Um.Core.ProfileNavigationType.JumboPelreza, Guid.Parse(input: "2d54dd90-a281-4b3a-b54c-74de14cf3240")},
            {Garvobex.Um.Core.ProfileNavigationType.ProfilerLaser, Guid.Parse(input: "b89f7c72-302c-4999-a7b8-9ad9e30f1c74")},
            {Garvobex.Um.Core.ProfileNavigationType.ProfilerLaserFixPoint, Guid.Parse(input: "892952d2-c565-4318-b372-a5da26a1f829")},
            {Garvobex.Um.Core.ProfileNavigationType.ProfilerTwoFixPoints, Guid.Parse(input: "c04c69a6-68ad-4da2-b16f-b921f9355a2c")},
            {Garvobex.Um.Core.ProfileNavigationType.ProfilerTrimble, Guid.Parse(input: "9f09b350-d563-4626-a088-b981e7b77c74")},
            {Garvobex.Um.Core.ProfileNavigationType.ProfilerAnMask, Guid.Parse(input: "cb249553-c35c-4cc6-9899-d97e2789ba42")},
        };
    }
}
