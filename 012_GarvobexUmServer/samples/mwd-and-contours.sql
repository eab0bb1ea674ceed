-- Rows that the product sharing the database writes (no endpoint creates them): a planned contour
-- (a 6 m by 4 m box from section 0), a Simba MWD round at section 10 with the tunnel's MWD slicing
-- settings, colours for Simba penetration rate of the README's site, and a planned hole of round 10000.
INSERT INTO Contour (Id, Name, PlanIdIredes, TunnelId) SELECT 'c1000000-0000-4000-8000-000000000001', 'Box', '', Id FROM Tunnel WHERE Name = 'T1';
INSERT INTO ContourPoint (Id, ContourId, Sequence, CoordinateX, CoordinateY) VALUES
  ('c2000000-0000-4000-8000-000000000001', 'c1000000-0000-4000-8000-000000000001', 0, -3, 0),
  ('c2000000-0000-4000-8000-000000000002', 'c1000000-0000-4000-8000-000000000001', 1, -3, 4),
  ('c2000000-0000-4000-8000-000000000003', 'c1000000-0000-4000-8000-000000000001', 2, 3, 4),
  ('c2000000-0000-4000-8000-000000000004', 'c1000000-0000-4000-8000-000000000001', 3, 3, 0);
INSERT INTO Section (Id, Number, Camber, ContourId, TunnelId)
  SELECT 'c3000000-0000-4000-8000-000000000001', 0, 0, 'c1000000-0000-4000-8000-000000000001', Id FROM Tunnel WHERE Name = 'T1';
UPDATE Tunnel SET MwdSlicing_PreferredBoxSize = 0.5, MwdSlicing_MaxInfluenceRadius = 1, MwdSlicing_BoxWeightExponent = 1 WHERE Name = 'T1';
INSERT INTO MwdLog (Id, RigFamilyId, SectionNumber, TunnelId)
  SELECT 'd1000000-0000-4000-8000-000000000001', '0862fdb6-ec90-4bd9-bf57-288341684925', 10, Id FROM Tunnel WHERE Name = 'T1';
INSERT INTO SimbaMwdHole (Id, MwdLogId, StartPointX, StartPointY, StartPointZ, EndPointX, EndPointY, EndPointZ,
  RotationMatrix_Row0Col0, RotationMatrix_Row0Col1, RotationMatrix_Row0Col2, RotationMatrix_Row1Col0, RotationMatrix_Row1Col1, RotationMatrix_Row1Col2,
  RotationMatrix_Row2Col0, RotationMatrix_Row2Col1, RotationMatrix_Row2Col2, TranslationVectorX, TranslationVectorY, TranslationVectorZ) VALUES
  ('d2000000-0000-4000-8000-000000000001', 'd1000000-0000-4000-8000-000000000001', -1.9, 1.1, -1, -1.9, 1.1, 3, -1, 0, 0, 0, 0, 1, 0, 1, 0, 0, 10, 0),
  ('d2000000-0000-4000-8000-000000000002', 'd1000000-0000-4000-8000-000000000001', 1.9, 2.9, -1, 1.9, 2.9, 3, -1, 0, 0, 0, 0, 1, 0, 1, 0, 0, 10, 0);
INSERT INTO SimbaMwdSample (Id, SimbaMwdHoleId, Depth, PenetrationRate, Time) VALUES
  ('d3000000-0000-4000-8000-000000000011', 'd2000000-0000-4000-8000-000000000001', 1.5, 2.5, '2021-03-10 08:00:00'),
  ('d3000000-0000-4000-8000-000000000012', 'd2000000-0000-4000-8000-000000000001', 3.5, 3.5, '2021-03-10 08:00:10'),
  ('d3000000-0000-4000-8000-000000000021', 'd2000000-0000-4000-8000-000000000002', 1.5, 2.5, '2021-03-10 08:01:00'),
  ('d3000000-0000-4000-8000-000000000022', 'd2000000-0000-4000-8000-000000000002', 3.5, 3.5, '2021-03-10 08:01:10');
INSERT INTO MwdParameterSettings (Id, SiteId, MwdRawParameterId, RigFamilyId, UseAdvancedColors, ValidMin, ValidMax, SimpleColorRange_Min, SimpleColorRange_Max)
  VALUES ('e1000000-0000-4000-8000-000000000001', '3f2b8c9e-4d1a-4b6e-9c2f-7a8b9c0d1e2f', '9cf4e261-95c6-431a-b042-114a7ecc9efe', '0862fdb6-ec90-4bd9-bf57-288341684925', 0, 0, 10, 0, 4);
INSERT INTO PlannedHole (Id, RoundId, StartPointX, StartPointY, StartPointZ, EndPointX, EndPointY, EndPointZ)
  SELECT 'f1000000-0000-4000-8000-000000000001', Id, 0, 2, 0, 0, 2, 4 FROM Round WHERE LogInformation_ReportId = '10000';
