-- Schema of the database the server shares with the desktop product: the union of the planning
-- and analysis models (both map Site, Tunnel, TunnelCoordinate, Contour, ContourPoint and Section).
-- Guids are lower-case text. The server applies this file at start when the database has no tables.

CREATE TABLE "Area" (
    "Id" TEXT NOT NULL,
    "LevelId" TEXT,
    "Name" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("LevelId") REFERENCES "Level" ("Id")
);

CREATE TABLE "BoomerMwdHole" (
    "Id" TEXT NOT NULL,
    "AutoTypeId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "BoomIndex" INTEGER NOT NULL DEFAULT 0,
    "ContactDate" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "DataSamples" BLOB,
    "EndPointX" REAL,
    "EndPointY" REAL,
    "EndPointZ" REAL,
    "HoleEndDate" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "HoleId" TEXT,
    "HoleStartDate" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "HoleTypeId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "LogFileName" TEXT,
    "MwdLogId" TEXT,
    "RcsVersion" TEXT,
    "RigSerial" TEXT,
    "RotationMatrix_Row0Col0" REAL,
    "RotationMatrix_Row0Col1" REAL,
    "RotationMatrix_Row0Col2" REAL,
    "RotationMatrix_Row1Col0" REAL,
    "RotationMatrix_Row1Col1" REAL,
    "RotationMatrix_Row1Col2" REAL,
    "RotationMatrix_Row2Col0" REAL,
    "RotationMatrix_Row2Col1" REAL,
    "RotationMatrix_Row2Col2" REAL,
    "SampleDistance" REAL NOT NULL DEFAULT 0,
    "StartPointX" REAL,
    "StartPointY" REAL,
    "StartPointZ" REAL,
    "TranslationVectorX" REAL,
    "TranslationVectorY" REAL,
    "TranslationVectorZ" REAL,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("MwdLogId") REFERENCES "MwdLog" ("Id")
);

CREATE TABLE "Contour" (
    "Id" TEXT NOT NULL,
    "Date" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "Name" TEXT,
    "PlanIdIredes" TEXT,
    "TunnelId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

CREATE TABLE "ContourPoint" (
    "Id" TEXT NOT NULL,
    "ContourId" TEXT,
    "CoordinateX" REAL NOT NULL DEFAULT 0,
    "CoordinateY" REAL NOT NULL DEFAULT 0,
    "CoordinateZ" REAL NOT NULL DEFAULT 0,
    "MoveType" INTEGER NOT NULL DEFAULT 0,
    "Radius" REAL NOT NULL DEFAULT 0,
    "Sequence" INTEGER NOT NULL DEFAULT 0,
    "TypePoint" INTEGER NOT NULL DEFAULT 0,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("ContourId") REFERENCES "Contour" ("Id")
);

CREATE TABLE "DrillPlan" (
    "Id" TEXT NOT NULL,
    "Comment" TEXT,
    "Date" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "FileName" TEXT,
    "ForwardDirection" INTEGER NOT NULL DEFAULT 0,
    "Head" TEXT,
    "Name" TEXT,
    "Planner" TEXT,
    "RigFamilyId" TEXT NOT NULL,
    "TunnelId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

CREATE TABLE "DrillPlanHole" (
    "Id" TEXT NOT NULL,
    "ActivateMwd" INTEGER NOT NULL DEFAULT 0,
    "BitTypeId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "DiameterInMillimeter" REAL NOT NULL DEFAULT 0,
    "DrillPlanId" TEXT,
    "EndPointX" REAL,
    "EndPointY" REAL,
    "EndPointZ" REAL,
    "HoleId" TEXT,
    "HoleTypeId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "Name" TEXT,
    "StartPointX" REAL,
    "StartPointY" REAL,
    "StartPointZ" REAL,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("DrillPlanId") REFERENCES "DrillPlan" ("Id")
);

CREATE TABLE "DrilledHole" (
    "Id" TEXT NOT NULL,
    "AutoTypeId" TEXT,
    "BitTypeId" TEXT,
    "BoltInformation_BoltInstallationStart" TEXT,
    "BoltInformation_BoltInstallationStop" TEXT,
    "BoltInformation_BoltLength" INTEGER,
    "BoltInformation_BoltMaterial" TEXT,
    "BoltInformation_BoltType" TEXT,
    "BoltInformation_GroutWaterRatio" REAL,
    "BoomIndex" INTEGER NOT NULL DEFAULT 0,
    "CalculatedDepth" REAL,
    "DrillBitDiameterInMillimeter" REAL NOT NULL DEFAULT 0,
    "DrillOrder" INTEGER,
    "DrillTime" INTEGER,
    "EndPointX" REAL,
    "EndPointY" REAL,
    "EndPointZ" REAL,
    "HoleEndDate" TEXT,
    "HoleId" TEXT,
    "HoleName" TEXT,
    "HoleOptions_DrillBitNumber" INTEGER,
    "HoleOptions_ExpandStatus" INTEGER,
    "HoleOptions_InjectedMass" REAL,
    "HoleOptions_NoOfDetectedVoids" INTEGER,
    "HoleOptions_NoOfRecinCartridgeType1" INTEGER,
    "HoleOptions_NoOfRecinCartridgeType2" INTEGER,
    "HoleOptions_VoidDetectionPenetrationLimit" REAL,
    "HoleOptions_VoidDetectionPenetrationUnit" TEXT,
    "HoleOptions_VoidDetectionSizeLimit" REAL,
    "HoleOptions_VoidDetectionSizeUnit" TEXT,
    "HoleStartDate" TEXT,
    "HoleStatusId" TEXT,
    "HoleTypeId" TEXT NOT NULL,
    "NumberOfStops" INTEGER,
    "PenetrationRateInMetersPerMinute" REAL NOT NULL DEFAULT 0,
    "PercussionTime" INTEGER,
    "PlannedDepth" REAL,
    "ReqDepth" INTEGER,
    "RollAngle" REAL,
    "RoundId" TEXT,
    "StartPointX" REAL,
    "StartPointY" REAL,
    "StartPointZ" REAL,
    "TransformationMatrixOneBasedIndex" INTEGER,
    "TypeOfDrilling" INTEGER,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("RoundId") REFERENCES "Round" ("Id")
);

CREATE TABLE "FixPoint" (
    "Id" TEXT NOT NULL,
    "Comment" TEXT,
    "CoordinateX" REAL,
    "CoordinateY" REAL,
    "CoordinateZ" REAL,
    "Date" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "DirectionX" REAL NOT NULL DEFAULT 0,
    "DirectionY" REAL NOT NULL DEFAULT 0,
    "DirectionZ" REAL NOT NULL DEFAULT 0,
    "FixPointTypeId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "Name" TEXT,
    "Number" TEXT,
    "Origin" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "SiteId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("SiteId") REFERENCES "Site" ("Id")
);

CREATE TABLE "FixPointLink" (
    "Id" TEXT NOT NULL,
    "FixPointId" TEXT,
    "TunnelId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("FixPointId") REFERENCES "FixPoint" ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

CREATE TABLE "Level" (
    "Id" TEXT NOT NULL,
    "Name" TEXT,
    "SiteId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("SiteId") REFERENCES "Site" ("Id")
);

CREATE TABLE "MwdColorRange" (
    "Id" TEXT NOT NULL,
    "ColorBlue" INTEGER NOT NULL DEFAULT 0,
    "ColorGreen" INTEGER NOT NULL DEFAULT 0,
    "ColorRed" INTEGER NOT NULL DEFAULT 0,
    "MwdParameterSettingsId" TEXT,
    "Range_Max" REAL,
    "Range_Min" REAL,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("MwdParameterSettingsId") REFERENCES "MwdParameterSettings" ("Id")
);

CREATE TABLE "MwdLog" (
    "Id" TEXT NOT NULL,
    "RigFamilyId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "SectionNumber" REAL,
    "TunnelId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

CREATE TABLE "MwdParameterSettings" (
    "Id" TEXT NOT NULL,
    "MwdRawParameterId" TEXT,
    "RigFamilyId" TEXT NOT NULL,
    "SimpleColorRange_Max" REAL,
    "SimpleColorRange_Min" REAL,
    "SiteId" TEXT,
    "UseAdvancedColors" INTEGER NOT NULL DEFAULT 0,
    "ValidMax" REAL,
    "ValidMin" REAL,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("SiteId") REFERENCES "Site" ("Id")
);

CREATE TABLE "PlannedHole" (
    "Id" TEXT NOT NULL,
    "EndPointX" REAL,
    "EndPointY" REAL,
    "EndPointZ" REAL,
    "RoundId" TEXT,
    "StartPointX" REAL,
    "StartPointY" REAL,
    "StartPointZ" REAL,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("RoundId") REFERENCES "Round" ("Id")
);

CREATE TABLE "ProfileScan" (
    "Id" TEXT NOT NULL,
    "DataHash" BLOB,
    "HasColor" INTEGER NOT NULL DEFAULT 0,
    "LogInformation_NavigationDetails" TEXT,
    "LogInformation_SectionNumberIsFixed" INTEGER,
    "LogTypeId" TEXT,
    "MaxBoundsX" REAL,
    "MaxBoundsY" REAL,
    "MaxBoundsZ" REAL,
    "MinBoundsX" REAL,
    "MinBoundsY" REAL,
    "MinBoundsZ" REAL,
    "NavigationDate" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "NavigationTypeId" TEXT,
    "NrOfPoints" INTEGER NOT NULL DEFAULT 0,
    "PointsByteArray" BLOB,
    "RotationMatrix_Row0Col0" REAL,
    "RotationMatrix_Row0Col1" REAL,
    "RotationMatrix_Row0Col2" REAL,
    "RotationMatrix_Row1Col0" REAL,
    "RotationMatrix_Row1Col1" REAL,
    "RotationMatrix_Row1Col2" REAL,
    "RotationMatrix_Row2Col0" REAL,
    "RotationMatrix_Row2Col1" REAL,
    "RotationMatrix_Row2Col2" REAL,
    "SectionNumber" REAL,
    "TranslationVectorX" REAL,
    "TranslationVectorY" REAL,
    "TranslationVectorZ" REAL,
    "TunnelId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

CREATE TABLE "Round" (
    "Id" TEXT NOT NULL,
    "EndLogDate" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "LogInformation_DrillPlanFileName" TEXT,
    "LogInformation_DrillPlanIdRef" TEXT,
    "LogInformation_DrillPlanNameRef" TEXT,
    "LogInformation_EquipmentType" TEXT,
    "LogInformation_HolesMissed" INTEGER,
    "LogInformation_LaserFileName" TEXT,
    "LogInformation_LogFileName" TEXT,
    "LogInformation_RcsVersion" TEXT,
    "LogInformation_ReportId" TEXT,
    "LogInformation_RigSerial" TEXT,
    "LogInformation_SetupType" TEXT,
    "LogInformation_TunnelFileName" TEXT,
    "RigFamilyId" TEXT NOT NULL,
    "RotationMatrix_Row0Col0" REAL,
    "RotationMatrix_Row0Col1" REAL,
    "RotationMatrix_Row0Col2" REAL,
    "RotationMatrix_Row1Col0" REAL,
    "RotationMatrix_Row1Col1" REAL,
    "RotationMatrix_Row1Col2" REAL,
    "RotationMatrix_Row2Col0" REAL,
    "RotationMatrix_Row2Col1" REAL,
    "RotationMatrix_Row2Col2" REAL,
    "SectionNumber" REAL,
    "StartLogDate" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "TranslationVectorX" REAL,
    "TranslationVectorY" REAL,
    "TranslationVectorZ" REAL,
    "TunnelId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

CREATE TABLE "Section" (
    "Id" TEXT NOT NULL,
    "Camber" REAL NOT NULL DEFAULT 0,
    "ContourId" TEXT,
    "DrillPlanId" TEXT,
    "Number" REAL NOT NULL DEFAULT 0,
    "TunnelId" TEXT,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("ContourId") REFERENCES "Contour" ("Id"),
    FOREIGN KEY ("DrillPlanId") REFERENCES "DrillPlan" ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

CREATE TABLE "SimbaMwdHole" (
    "Id" TEXT NOT NULL,
    "DrillMethodId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "EndLogTime" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "EndPointX" REAL,
    "EndPointY" REAL,
    "EndPointZ" REAL,
    "HoleId" TEXT,
    "HoleName" TEXT,
    "HoleTypeId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "MwdLogId" TEXT,
    "QualityReportIdReference" TEXT,
    "RigSerial" TEXT,
    "RotationMatrix_Row0Col0" REAL,
    "RotationMatrix_Row0Col1" REAL,
    "RotationMatrix_Row0Col2" REAL,
    "RotationMatrix_Row1Col0" REAL,
    "RotationMatrix_Row1Col1" REAL,
    "RotationMatrix_Row1Col2" REAL,
    "RotationMatrix_Row2Col0" REAL,
    "RotationMatrix_Row2Col1" REAL,
    "RotationMatrix_Row2Col2" REAL,
    "SampleDistance" REAL NOT NULL DEFAULT 0,
    "StartLogTime" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "StartPointX" REAL,
    "StartPointY" REAL,
    "StartPointZ" REAL,
    "TranslationVectorX" REAL,
    "TranslationVectorY" REAL,
    "TranslationVectorZ" REAL,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("MwdLogId") REFERENCES "MwdLog" ("Id")
);

CREATE TABLE "SimbaMwdSample" (
    "Id" TEXT NOT NULL,
    "DampPressure" REAL NOT NULL DEFAULT 0,
    "Depth" REAL NOT NULL DEFAULT 0,
    "FeedPressure" REAL NOT NULL DEFAULT 0,
    "FlushPressure" REAL NOT NULL DEFAULT 0,
    "LogPoint" INTEGER NOT NULL DEFAULT 0,
    "PenetrationRate" REAL NOT NULL DEFAULT 0,
    "PercussionPressure" REAL NOT NULL DEFAULT 0,
    "RotationPressure" REAL NOT NULL DEFAULT 0,
    "SimbaMwdHoleId" TEXT,
    "Time" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("SimbaMwdHoleId") REFERENCES "SimbaMwdHole" ("Id")
);

CREATE TABLE "Site" (
    "Id" TEXT NOT NULL,
    "Comment" TEXT,
    "Date" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "Name" TEXT,
    "PlanIdIredes" TEXT,
    "RotationAngleDefinition_AngleIntervalId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "RotationAngleDefinition_AngleRotationId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "RotationAngleDefinition_ZeroPositionReferenceAngleInDegrees" REAL NOT NULL DEFAULT 0,
    "Signature" TEXT,
    "TiltAngleDefinition_AngleIntervalId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "TiltAngleDefinition_AngleRotationId" TEXT NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
    "TiltAngleDefinition_ZeroPositionReferenceAngleInDegrees" REAL NOT NULL DEFAULT 0,
    "UseLevels" INTEGER NOT NULL DEFAULT 0,
    "CoordinateSystem_ForwardAxisX" REAL,
    "CoordinateSystem_ForwardAxisY" REAL,
    "CoordinateSystem_ForwardAxisZ" REAL,
    "CoordinateSystem_Orientation" INTEGER,
    "CoordinateSystem_VerticalAxisX" REAL,
    "CoordinateSystem_VerticalAxisY" REAL,
    "CoordinateSystem_VerticalAxisZ" REAL,
    PRIMARY KEY ("Id")
);

CREATE TABLE "Tunnel" (
    "Id" TEXT NOT NULL,
    "AreaId" TEXT,
    "Date" TEXT NOT NULL DEFAULT '0001-01-01 00:00:00',
    "FileName" TEXT,
    "LevelId" TEXT,
    "MwdMapping_BoxWeightExponent" REAL NOT NULL DEFAULT 0,
    "MwdMapping_MaxInfluenceRadius" REAL NOT NULL DEFAULT 0,
    "MwdMapping_PlateDistanceBottom" REAL NOT NULL DEFAULT 0,
    "MwdMapping_PlateDistanceLeft" REAL NOT NULL DEFAULT 0,
    "MwdMapping_PlateDistanceRight" REAL NOT NULL DEFAULT 0,
    "MwdMapping_PlateDistanceTop" REAL NOT NULL DEFAULT 0,
    "MwdMapping_PlateThickness" REAL NOT NULL DEFAULT 0,
    "MwdMapping_PreferredBoxSize" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_BoxWeightExponent" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_MaxInfluenceRadius" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_PlateDistanceBottom" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_PlateDistanceLeft" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_PlateDistanceRight" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_PlateDistanceTop" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_PlateThickness" REAL NOT NULL DEFAULT 0,
    "MwdSlicing_PreferredBoxSize" REAL NOT NULL DEFAULT 0,
    "Name" TEXT,
    "Note" TEXT,
    "PlanIdIredes" TEXT,
    "Signature" TEXT,
    "SiteId" TEXT,
    "StartSection" REAL NOT NULL DEFAULT 0,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("AreaId") REFERENCES "Area" ("Id"),
    FOREIGN KEY ("LevelId") REFERENCES "Level" ("Id"),
    FOREIGN KEY ("SiteId") REFERENCES "Site" ("Id")
);

CREATE TABLE "TunnelCoordinate" (
    "Id" TEXT NOT NULL,
    "SequenceNumber" INTEGER NOT NULL DEFAULT 0,
    "TunnelId" TEXT,
    "X" REAL NOT NULL DEFAULT 0,
    "Y" REAL NOT NULL DEFAULT 0,
    "Z" REAL NOT NULL DEFAULT 0,
    PRIMARY KEY ("Id"),
    FOREIGN KEY ("TunnelId") REFERENCES "Tunnel" ("Id")
);

