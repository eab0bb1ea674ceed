/*
 * Runs each IREDES file validator from IredesFiles over a small generated file and checks the
 * validation status and the parsed objects for drill plans and for quality, MWD, production,
 * status and event logs. Files go through Write, so their checksums match. ValidateFile gives a
 * Maybe that is empty when the file is not one the validator takes; otherwise it holds a result
 * with a status, an error message and a parse result with the container. Later tests break files
 * on purpose: schema and checksum problems lower the status to Warning while parsing goes on, and
 * unreadable values set it to Error.
 */
using ValleVex.Iredes.Entities;
using ValleVex.Iredes.Entities.Iredes;
using ValleVex.Iredes.Services.ImportUtils;

namespace ValleVex.Iredes.Tests
{
    public class FileValidatorTests : IredesFiles
    {
        /// <summary>
        /// Unwraps a result that must exist and succeed. An empty Maybe folds to null and fails
        /// NotNull, and a failed status shows the validator's own message in the assertion.
        /// </summary>
        private static T Parsed<T>(Maybe<FileValidationResult<T>> result)
        {
            var validation = result.Fold(x => x, () => null);
            Assert.NotNull(validation);
            Assert.True(validation.Status == FileValidationStatus.Success, validation.GetErrorMessage());
            return validation.ParseResult.Container;
        }

        /// <summary>
        /// Builds the X, Y and Z elements of a point in the IR namespace.
        /// </summary>
        private static string Point(string x, string y, string z) =>
            $"<IR:PointX>{x}</IR:PointX><IR:PointY>{y}</IR:PointY><IR:PointZ>{z}</IR:PointZ>";

        [Fact]
        public void DrillPlanIsValidatedAndParsed()
        {
            // Two holes, named B and then A. The line table gives one geofence segment from (0,0)
            // to (10,0), and the Bearing, coordinate system name and CsysType go into
            // PositionData.
            var path = Write(Folder(), "plan.xml", Xml("DRPPlan", GenHead() + "<IR:PlanId>P7</IR:PlanId>" +
                "<PositionData><Bearing>90</Bearing><IR:CoordSysName>Local</IR:CoordSysName><IR:CsysType>L</IR:CsysType></PositionData>" +
                $"<DrillPlan><Hole><HoleId>1</HoleId><HoleName>B</HoleName><StartPoint>{Point("1", "2", "3")}</StartPoint>" +
                "<TypeOfHole>Contour</TypeOfHole><ExtendedHoleStatus>Drilled</ExtendedHoleStatus></Hole>" +
                $"<Hole><HoleId>2</HoleId><HoleName>A</HoleName><StartPoint>{Point("4", "5", "6")}</StartPoint></Hole></DrillPlan>" +
                "<LineTable><Line><IR:LineSegId>3</IR:LineSegId><IR:StartPoint><IR:PointX>0</IR:PointX><IR:PointY>0</IR:PointY></IR:StartPoint>" +
                "<IR:EndPoint><IR:PointX>10</IR:PointX><IR:PointY>0</IR:PointY></IR:EndPoint></Line></LineTable>"));

            var plan = Parsed(DrillPlan().ValidateFile(path));

            Assert.Equal("P7", plan.Name);
            // CsysType L maps to LeftHanded.
            Assert.Equal(CoordinateSystemOrientation.LeftHanded, plan.PositionData.CoordinateSystemOrientation);
            var hole = plan.Holes.First();
            // The first hole, B, keeps its type, its status and its start Z of 3.
            Assert.Equal((HoleType.Contour, PlannedHoleStatus.Drilled, 3d), (hole.TypeOfHole, hole.HoleStatus, hole.StartPoint.Z));
            // The translation goes to the start of the hole first by name, "A".
            Assert.Equal(-4, plan.PositionData.ExternalTranslationVectorToOrigin.X);
            Assert.Equal(10, plan.GeofenceLineSegments.Single().EndPoint.X);
        }

        [Fact]
        public void QualityLogIsValidatedAndParsed()
        {
            // Pit Viper 271 as equipment type is what the test ties to penetration logged per
            // minute. The optional opt:HoleData, in its own namespace, sits inside the hole data
            // without breaking validation.
            var path = Write(Folder(), "quality.xml", Xml("DRPQual", LogHeader("Pit Viper 271") + "<PositionQuality />" +
                $"<HoleQualityData><Hole><HoleId>7</HoleId></Hole><StartHoleTime>{Time}</StartHoleTime><EndHoleTime>{Time}</EndHoleTime>" +
                "<DrillSeq>4</DrillSeq><AvgPenetr>1.2</AvgPenetr><Hstatus>Fail</Hstatus><AutoMode><PosMode>1</PosMode><AnchoringMode>0</AnchoringMode>" +
                "<CollaringMode>TRUE</CollaringMode><DrillMode>?</DrillMode><ActivationMode>1</ActivationMode></AutoMode>" +
                "<opt:HoleData xmlns:opt='opt'><OperatorName>Ann</OperatorName></opt:HoleData></HoleQualityData>" +
                "<GpsQual><HoleId>7</HoleId><Qual>2</Qual></GpsQual>"));

            var hole = Parsed(QualityLog().ValidateFile(path)).Holes.Single();

            // DrillSeq 4, Hstatus Fail and GPS Qual 2 map to sequence 4, Fail and Marginal.
            Assert.Equal((4, DrilledHoleStatus.Fail, GpsQuality.Marginal), (hole.SequenceNumber, hole.Status, hole.GpsQuality));
            // PosMode 1 reads as Automatic, AnchoringMode 0 as Manual, and the unknown DrillMode ?
            // as Unspecified.
            Assert.Equal((AutoMode.Automatic, AutoMode.Manual, AutoMode.Unspecified), (hole.PositioningMode, hole.AnchoringMode, hole.DrillMode));
            // Pit Viper rigs log metres per minute.
            Assert.Equal(0.02, hole.AveragePenetrationRateInMetersPerSecond, 9);
        }

        [Fact]
        public void MwdLogIsValidatedAndParsed()
        {
            // The Parameter elements name the columns of each Samples line in order: PR, an
            // unknown XX, then FP. DrillingMethod DTH in EqpInfo selects the drill method.
            var path = Write(Folder(), "mwd.xml", Xml("DRMWD", LogHeader(eqpInfo: "DrillingMethod: DTH") + "<MWDholeId>7</MWDholeId>" +
                "<Parameter>PR</Parameter><Parameter>XX</Parameter><Parameter>FP</Parameter>" +
                $"<Samples TimeTag=\"{Time}\" DepthTag=\"0.5\">1.2 9 3.4</Samples>" +
                $"<DetailedMWDdata><TimeTag>{Time}</TimeTag><DepthTag>0</DepthTag><LengthTag>0.7</LengthTag><PenetrRate>2</PenetrRate></DetailedMWDdata>"));

            var log = Parsed(MwdLog().ValidateFile(path));

            Assert.Equal((DrillMethod.DownTheHole, "7"), (log.DrillMethod, log.HoleId));
            var compact = log.Samples.First();
            // The values 1.2, 9 and 3.4 line up with PR, XX and FP. The sample at DepthTag 0.5
            // therefore has penetration 1.2 and feed pressure 3.4, and the 9 under XX appears in
            // no asserted field.
            Assert.Equal((0.5, 1.2, 3.4), (compact.Depth, compact.PenetrationRate, compact.FeedPressure));
            // A zero depth falls back to the length.
            Assert.Equal((0.7, 2d), (log.Samples.Last().Depth, log.Samples.Last().PenetrationRate));
        }

        [Fact]
        public void ProductionLogIsValidatedAndParsed()
        {
            // Perfparams name the columns of each BoomValues row: the date, the length drilled,
            // the percussion time as an ISO 8601 duration, and an unknown column holding x.
            var path = Write(Folder(), "production.xml", Xml("DRPPerf", LogHeader() +
                "<Perfparams><P>Date</P><P>LengthDrilled</P><P>TimePerc</P><P>Other</P></Perfparams>" +
                $"<BoomValues><Row>{Time} 12.5 PT1H2M3S x</Row></BoomValues>"));

            var entry = Parsed(ProductionLog().ValidateFile(path)).Entries.Single();

            // 12.5 m drilled, and PT1H2M3S read as one hour, two minutes and three seconds.
            Assert.Equal((12.5, new TimeSpan(1, 2, 3)), (entry.MetersDrilled, entry.PercussionTime));
        }

        [Fact]
        public void StatusLogOfRocGoesToD65ParserAndOthersToPitViperParser()
        {
            var folder = Folder();
            // Both status logs share the same header and rig position; only EqpType and the
            // machine fields differ.
            var position = "<DrillRigPosition><PointX>1</PointX><PointY>2</PointY></DrillRigPosition>";
            var header = $"<ReportId>S1</ReportId><StartLogTime>{Time}</StartLogTime><EndLogTime>{Time}</EndLogTime>";
            // RocD65 as EqpType is what sends this file to the D65 parser, going by the test name.
            var roc = Write(folder, "roc.xml", Xml("DRStatusLog", GenHead("RocD65") + header + position +
                "<MachineState>Drilling</MachineState><MachineHours>1.5</MachineHours><HECLOilTankLevelLow>1</HECLOilTankLevelLow>"));
            var pitViper = Write(folder, "pv.xml", Xml("DRStatusLog", GenHead("Pit Viper 271") + header + position +
                "<MachineState>DrillState</MachineState><RotationHours>5:30</RotationHours>"));

            // StatusLog yields the common result type, and IsType checks which parser produced it.
            var d65 = Assert.IsType<D65StatusLog>(Parsed(StatusLog().ValidateFile(roc)));
            var pv = Assert.IsType<PitViperStatusLog>(Parsed(StatusLog().ValidateFile(pitViper)));

            // 1.5 machine hours are 1.5 × 3600 = 5400 seconds, and the tank flag 1 reads as true.
            Assert.Equal((IredesD65MachineState.Drilling, 5400d, true), (d65.MachineState, d65.MachineHoursInSeconds.Value, d65.HECLOilTankLevelLow));
            // RotationHours 5:30 reads as five hours thirty minutes.
            Assert.Equal((IredesPitViperMachineState.DrillState, new TimeSpan(5, 30, 0), 2d), (pv.MachineState, pv.RotationHours, pv.DrillRigPosition.Y));
        }

        [Fact]
        public void EventLogFolderIsSortedByFormatAndOtherFilesAreSkipped()
        {
            var folder = Folder();
            var rigHeader = $"<ReportId>E</ReportId><StartLogTime>{Time}</StartLogTime><EndLogTime>{Time}</EndLogTime>";
            // pv10 is a V 1.0 DREventLog whose header elements carry no IR prefix. pv12 and d65
            // are V 1.2 DREvent files that differ by EqpType.
            Write(folder, "pv10.xml", Xml("DREventLog", GenHead("Pit Viper") + rigHeader +
                "<Event><MachineState>DrillState</MachineState><TimeTag>2024-03-01T08:05:00</TimeTag></Event>" +
                "<Event><Percussion>On</Percussion><TimeTag>2024-03-01T08:06:00</TimeTag><Depth>3.5</Depth></Event>", "V 1.0"));
            Write(folder, "pv12.xml", Xml("DREvent", LogHeader("Pit Viper") +
                "<Event><PDTagInStopZone>on</PDTagInStopZone><EventTime>2024-03-01T08:05:00</EventTime><TagMACAddress>00:1A:2B:3C:4D:5E</TagMACAddress></Event>" +
                "<Event><ECMFault><State>On</State><SPI>110</SPI><FMI>3</FMI></ECMFault><EventTime>2024-03-01T08:06:00</EventTime></Event>"));
            Write(folder, "d65.xml", Xml("DREvent", LogHeader("RocD65") +
                "<Event><EcmFaultCode><Status>Off</Status><Spn>1</Spn><Fmi>2</Fmi></EcmFaultCode><EventTime>2024-03-01T08:05:00</EventTime></Event>" +
                "<Event><DelayCode><Type>Lunch</Type><StartTime>2024-03-01T08:06:00</StartTime><StopTime>2024-03-01T08:36:00</StopTime></DelayCode><EventTime>2024-03-01T08:06:00</EventTime></Event>"));
            // A quality log and a text file sit in the same folder, and neither appears in the
            // results.
            Write(folder, "quality.xml", Xml("DRPQual", LogHeader() + "<PositionQuality />"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a log");

            // Results are keyed by file name, and ToDictionary throws if a name appears twice.
            var results = EventLog().ValidateFolder(folder).ToDictionary(x => x.FileName);

            // Order() sorts the keys, so the check does not depend on the order in which the
            // folder is listed.
            Assert.Equal(new[] { "d65.xml", "pv10.xml", "pv12.xml" }, results.Keys.Order());
            Assert.All(results.Values, x => Assert.True(x.Status == FileValidationStatus.Success, x.GetErrorMessage()));
            var pv10 = results["pv10.xml"].ParseResult.Container.Events;
            // A MachineState event becomes the Pit Viper machine-state type, and a Percussion
            // event becomes a generic state event named Percussion that carries its depth.
            Assert.IsType<IredesPitViperMachineStateEvent>(pv10[0]);
            var state = Assert.IsType<IredesStateEvent>(pv10[1]);
            Assert.Equal(("Percussion", IredesEventState.On, 3.5), (state.Name, state.EventState, state.Depth.Value));
            // PDTagInStopZone on gives a proximity event whose MAC address is a Maybe, folded to
            // null when absent.
            var proximity = Assert.IsType<IredesProximityDetectionEvent>(results["pv12.xml"].ParseResult.Container.Events[0]);
            Assert.Equal((IredesEventState.On, "00:1A:2B:3C:4D:5E"), (proximity.State, proximity.TagMacAddress.Fold(x => x, () => null)));
            // ECMFault SPI 110 lands in Spn.
            Assert.Equal(110, Assert.IsType<IredesEcmFault>(results["pv12.xml"].ParseResult.Container.Events[1]).Spn);
            var d65 = results["d65.xml"].ParseResult.Container.Events;
            // The D65 file's EcmFaultCode and DelayCode become an ECM fault with Fmi 2 and a delay
            // that stops at 08:36.
            Assert.Equal(2, Assert.IsType<IredesEcmFault>(d65[0]).Fmi);
            Assert.Equal(new DateTime(2024, 3, 1, 8, 36, 0), Assert.IsType<IredesDelayEvent>(d65[1]).StopTime);
        }

        /// <summary>
        /// One hole's quality data with the given DrillSeq text, using Time for both the start and
        /// the end.
        /// </summary>
        private static string QualityHole(string drillSeq) =>
            $"<HoleQualityData><Hole><HoleId>7</HoleId></Hole><StartHoleTime>{Time}</StartHoleTime><EndHoleTime>{Time}</EndHoleTime><DrillSeq>{drillSeq}</DrillSeq></HoleQualityData>";

        [Fact]
        public void SchemaErrorAndWrongChecksumLowerTheStatusToWarning()
        {
            var folder = Folder();
            // Remark is added after the hole, where the schema has no place for it.
            var extra = Write(folder, "extra.xml", Xml("DRPQual", LogHeader() + "<PositionQuality />" + QualityHole("1") + "<Remark>x</Remark>"));
            var tampered = Write(folder, "tampered.xml", Xml("DRPQual", LogHeader() + "<PositionQuality />" + QualityHole("1")));
            // The edit comes after Write, so the stored checksum no longer matches and DrillSeq
            // now reads 2.
            File.WriteAllText(tampered, File.ReadAllText(tampered).Replace("<DrillSeq>1<", "<DrillSeq>2<"));

            var schemaError = QualityLog().ValidateFile(extra).Fold(x => x, () => null);
            var checksumError = QualityLog().ValidateFile(tampered).Fold(x => x, () => null);

            // Both files still parse: Warning marks the problem while the holes are kept, one hole
            // here and sequence 2 below.
            Assert.Equal((FileValidationStatus.Warning, 1), (schemaError.Status, schemaError.ParseResult.Container.Holes.Count()));
            Assert.StartsWith("ERROR: The element 'DRPQual'", schemaError.GetErrorMessage());
            Assert.Contains("invalid child element 'Remark'", schemaError.GetErrorMessage());
            Assert.Equal((FileValidationStatus.Warning, 2), (checksumError.Status, checksumError.ParseResult.Container.Holes.Single().SequenceNumber));
            Assert.Contains("Expected [", checksumError.GetErrorMessage());
        }

        [Fact]
        public void FileWithAnotherRootElementIsNotTaken()
        {
            var path = Write(Folder(), "quality.xml", Xml("DRPQual", LogHeader() + "<PositionQuality />"));

            // A DRPQual root is not a drill plan, so ValidateFile gives an empty Maybe, folded to
            // false.
            Assert.False(DrillPlan().ValidateFile(path).Fold(_ => true, () => false));
        }

        [Fact]
        public void UnparsableNumberFailsTheParse()
        {
            // DrillSeq holds the word four, which the quality-log parser cannot read as a number.
            var path = Write(Folder(), "quality.xml", Xml("DRPQual", LogHeader() + "<PositionQuality />" + QualityHole("four")));

            var result = QualityLog().ValidateFile(path).Fold(x => x, () => null);

            // A failed parse sets both the file status and the parse status to Error, and the
            // message quotes the bad value.
            Assert.Equal((FileValidationStatus.Error, ParseStatus.Error), (result.Status, result.ParseResult.Status));
            Assert.Contains("'four'", result.GetErrorMessage());
        }

        [Fact]
        public void InvalidTagMacAddressFailsTheParse()
        {
            // The MAC address mixes a hyphen with colons.
            var path = Write(Folder(), "pv12.xml", Xml("DREvent", LogHeader("Pit Viper") +
                $"<Event><PDCommFailure>OFF</PDCommFailure><EventTime>{Time}</EventTime><TagMACAddress>00:1A:2B-3C:4D:5E</TagMACAddress></Event>"));

            var result = EventLog().ValidateFile(path).Fold(x => x, () => null);

            // The parse result carries the MAC message and the Error status.
            Assert.Equal(("Invalid mac address", ParseStatus.Error), (result.ParseResult.Message, result.ParseResult.Status));
        }
    }
}
