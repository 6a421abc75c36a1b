-- KKT.sqlite: the game's tables and starting rows. SqliteDatabase runs this script when the
-- database file is missing.

CREATE TABLE M_System (DbVersion INTEGER PRIMARY KEY, GameStart INTEGER, TwitterFlg INTEGER, ReviewFlg INTEGER, AdHiddenFlg INTEGER, SoundFlg INTEGER, TutorialComplete INTEGER, SetteiSetting INTEGER, MaxMedalCard INTEGER, LimitGameCount INTEGER);
INSERT INTO M_System VALUES (1, 0, 0, 0, 0, 1, 0, 0, 0, 0);

CREATE TABLE D_Game (Idx INTEGER PRIMARY KEY, CurrentGold INTEGER, GameStartCount INTEGER, Settei INTEGER, CurrentMode INTEGER, CurrentMedal INTEGER, BigBonusCount INTEGER, NBigBonusCount INTEGER, SBigBonusCount INTEGER, RegBonusCount INTEGER, CompBonusFlg INTEGER, NowBonus INTEGER, BonusGameCount INTEGER, BonusBellCount INTEGER, BonusSuikaCount INTEGER, RemainingZoneCount INTEGER, PresageGameCount INTEGER, CommitBonusCount INTEGER, PresageMode INTEGER, Box1Status INTEGER, Box2Status INTEGER, Box3Status INTEGER, Box4Status INTEGER, Box5Status INTEGER, Box6Status INTEGER, Box7Status INTEGER, OpenSetteiFlg INTEGER, OpenSettei1 INTEGER, OpenSettei2 INTEGER, OpenSettei3 INTEGER);
INSERT INTO D_Game VALUES (1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

CREATE TABLE D_History (Idx INTEGER PRIMARY KEY, PlayGameCount INTEGER, TotalBonusCount INTEGER, TotalRegBonus INTEGER, TotalNBigBonus INTEGER, TotalSBigBonus INTEGER, MaxBonusCount INTEGER, MaxRegBonus INTEGER, MaxNBigBonus INTEGER, MaxSBigBonus INTEGER, MaxGetMedal INTEGER, TotalGetMedalCount INTEGER);
INSERT INTO D_History VALUES (1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

CREATE TABLE D_Achievement (AchievementNo INTEGER PRIMARY KEY, CompleteYear INTEGER, CompleteMonth INTEGER, CompleteDay INTEGER, CompleteHour INTEGER, CompleteMinute INTEGER, CompleteSec INTEGER);

-- Stops: MainNo 1-10 x SubNo 1-5 are losing stops (1 REP, 2 BELL, 3 SUIKA, 4 W7, 5 R7; never
-- three of a kind, never a bonus line); MainNo 99 holds the reach patterns.
CREATE TABLE M_Stop (MainNo INTEGER, SubNo INTEGER, Stop1st INTEGER, Stop2nd INTEGER, Stop3rd INTEGER, PRIMARY KEY (MainNo, SubNo));
INSERT INTO M_Stop VALUES
  (1, 1, 3, 1, 5),
  (1, 2, 4, 4, 3),
  (1, 3, 5, 2, 3),
  (1, 4, 1, 5, 5),
  (1, 5, 2, 3, 4),
  (2, 1, 4, 3, 3),
  (2, 2, 5, 1, 1),
  (2, 3, 1, 4, 1),
  (2, 4, 2, 2, 3),
  (2, 5, 3, 5, 2),
  (3, 1, 5, 5, 1),
  (3, 2, 1, 3, 4),
  (3, 3, 2, 1, 4),
  (3, 4, 3, 4, 1),
  (3, 5, 4, 2, 5),
  (4, 1, 1, 2, 4),
  (4, 2, 2, 5, 2),
  (4, 3, 3, 3, 2),
  (4, 4, 4, 1, 4),
  (4, 5, 5, 4, 3),
  (5, 1, 2, 4, 2),
  (5, 2, 3, 2, 5),
  (5, 3, 4, 5, 2),
  (5, 4, 5, 3, 2),
  (5, 5, 1, 1, 2),
  (6, 1, 3, 1, 5),
  (6, 2, 4, 4, 3),
  (6, 3, 5, 2, 3),
  (6, 4, 1, 5, 5),
  (6, 5, 2, 3, 4),
  (7, 1, 4, 3, 3),
  (7, 2, 5, 1, 1),
  (7, 3, 1, 4, 1),
  (7, 4, 2, 2, 3),
  (7, 5, 3, 5, 2),
  (8, 1, 5, 5, 1),
  (8, 2, 1, 3, 4),
  (8, 3, 2, 1, 4),
  (8, 4, 3, 4, 1),
  (8, 5, 4, 2, 5),
  (9, 1, 1, 2, 4),
  (9, 2, 2, 5, 2),
  (9, 3, 3, 3, 2),
  (9, 4, 4, 1, 4),
  (9, 5, 5, 4, 3),
  (10, 1, 2, 4, 2),
  (10, 2, 3, 2, 5),
  (10, 3, 4, 5, 2),
  (10, 4, 5, 3, 2),
  (10, 5, 1, 1, 2),
  (99, 1, 4, 4, 2),
  (99, 2, 5, 5, 3),
  (99, 3, 4, 5, 1),
  (99, 4, 5, 4, 2);

CREATE TABLE M_Service (ServiceNo INTEGER, ServiceSubNo INTEGER, ServiceImgNm TEXT, ServiceRank INTEGER, ServiceType INTEGER, ServiceSubType INTEGER, ServiceValue INTEGER, ServicePrice INTEGER, OpenFlg INTEGER, ServiceNm TEXT, ServiceComment TEXT, PRIMARY KEY (ServiceNo, ServiceSubNo));
INSERT INTO M_Service VALUES
  (1, 1, 'ServiceImg01', 1, 3, 0, 1, 100, 0, 'Close setting 1', 'Setting 1 is no longer drawn'),
  (2, 1, 'ServiceImg02', 1, 6, 0, 0, 100, 0, 'Bonus koyaku counter', 'Shows the koyaku counts during bonus games'),
  (3, 1, 'ServiceImg03', 1, 17, 1, 0, 50, 0, 'Guide page 3', 'Opens page 3 of the guide'),
  (4, 1, 'ServiceImg04', 1, 9, 0, 9, 150, 0, 'Gold rate 9', 'Medals change into gold at rate 9'),
  (5, 1, 'ServiceImg05', 2, 3, 0, 2, 300, 0, 'Close settings 1-2', 'Settings 1 and 2 are no longer drawn'),
  (6, 1, 'ServiceImg06', 2, 11, 1, 5, 300, 0, 'N-BIG +5 games', 'Normal BIG bonus plays 5 more games'),
  (7, 1, 'ServiceImg07', 2, 17, 2, 0, 200, 0, 'Guide page 4', 'Opens page 4 of the guide'),
  (8, 1, 'ServiceImg08', 2, 8, 0, 0, 400, 0, 'Setting at settlement', 'Shows the setting on the settlement screen'),
  (9, 1, 'ServiceImg09', 3, 3, 0, 3, 600, 0, 'Close settings 1-3', 'Settings 1 to 3 are no longer drawn'),
  (10, 1, 'ServiceImg10', 3, 11, 2, 10, 600, 0, 'S-BIG +10 games', 'Special BIG bonus plays 10 more games'),
  (11, 1, 'ServiceImg11', 3, 17, 3, 0, 500, 0, 'Guide page 5', 'Opens page 5 of the guide'),
  (12, 1, 'ServiceImg12', 3, 9, 0, 8, 800, 0, 'Gold rate 8', 'Medals change into gold at rate 8'),
  (13, 1, 'ServiceImg13', 4, 3, 0, 4, 1000, 0, 'Close settings 1-4', 'Settings 1 to 4 are no longer drawn'),
  (14, 1, 'ServiceImg14', 4, 15, 0, 0, 1200, 0, 'High mode start', 'Each play starts in the high mode'),
  (15, 1, 'ServiceImg15', 4, 19, 0, 0, 1500, 0, 'Remove ads', 'Hides the advertisements'),
  (16, 1, 'ServiceImg16', 4, 3, 0, 5, 2000, 0, 'Close settings 1-5', 'Only setting 6 is drawn');

-- Achievements: AchievementRank 1-5 pays 30/50/100/150/200 gold; CompleteYear 1900 means not yet.
CREATE TABLE M_Achievement (AchievementNo INTEGER PRIMARY KEY, AchievementNm TEXT, AchievementRank INTEGER, AchievementType INTEGER, AchievementSubType INTEGER, AchievementValue INTEGER, CompleteFlg INTEGER, CompleteYear INTEGER, CompleteMonth INTEGER, CompleteDay INTEGER, CompleteHour INTEGER, CompleteMinute INTEGER, CompleteSec INTEGER);
INSERT INTO M_Achievement VALUES
  (1, 'First play', 1, 1, 0, 1, 0, 1900, 1, 1, 0, 0, 0),
  (2, '10 plays', 2, 1, 0, 10, 0, 1900, 1, 1, 0, 0, 0),
  (3, '50 plays', 3, 1, 0, 50, 0, 1900, 1, 1, 0, 0, 0),
  (4, '100 plays', 4, 1, 0, 100, 0, 1900, 1, 1, 0, 0, 0),
  (5, 'First REG', 1, 2, 1, 0, 0, 1900, 1, 1, 0, 0, 0),
  (6, 'First N-BIG', 1, 2, 2, 0, 0, 1900, 1, 1, 0, 0, 0),
  (7, 'First S-BIG', 2, 2, 3, 0, 0, 1900, 1, 1, 0, 0, 0),
  (8, '3 bonus combo', 2, 6, 0, 3, 0, 1900, 1, 1, 0, 0, 0),
  (9, '5 bonus combo', 3, 6, 0, 5, 0, 1900, 1, 1, 0, 0, 0),
  (10, '10 bonus combo', 5, 6, 0, 10, 0, 1900, 1, 1, 0, 0, 0),
  (11, '1000 medals in one play', 1, 9, 0, 1000, 0, 1900, 1, 1, 0, 0, 0),
  (12, '2000 medals in one play', 1, 9, 0, 2000, 0, 1900, 1, 1, 0, 0, 0),
  (13, '3000 medals in one play', 2, 9, 0, 3000, 0, 1900, 1, 1, 0, 0, 0),
  (14, '4000 medals in one play', 2, 9, 0, 4000, 0, 1900, 1, 1, 0, 0, 0),
  (15, '5000 medals in one play', 3, 9, 0, 5000, 0, 1900, 1, 1, 0, 0, 0),
  (16, '6000 medals in one play', 3, 9, 0, 6000, 0, 1900, 1, 1, 0, 0, 0),
  (17, '7000 medals in one play', 4, 9, 0, 7000, 0, 1900, 1, 1, 0, 0, 0),
  (18, '8000 medals in one play', 4, 9, 0, 8000, 0, 1900, 1, 1, 0, 0, 0),
  (19, '9000 medals in one play', 5, 9, 0, 9000, 0, 1900, 1, 1, 0, 0, 0),
  (20, '10000 medals in one play', 5, 9, 0, 10000, 0, 1900, 1, 1, 0, 0, 0),
  (21, 'Red announce', 2, 13, 1, 0, 0, 1900, 1, 1, 0, 0, 0),
  (22, 'Rainbow announce', 4, 13, 2, 0, 0, 1900, 1, 1, 0, 0, 0),
  (23, '10 bonuses in total', 1, 16, 0, 10, 0, 1900, 1, 1, 0, 0, 0),
  (24, '50 bonuses in total', 3, 16, 0, 50, 0, 1900, 1, 1, 0, 0, 0),
  (25, '100 bonuses in total', 5, 16, 0, 100, 0, 1900, 1, 1, 0, 0, 0),
  (26, '1000 medals in total', 1, 17, 0, 1000, 0, 1900, 1, 1, 0, 0, 0),
  (27, '10000 medals in total', 3, 17, 0, 10000, 0, 1900, 1, 1, 0, 0, 0),
  (28, '100000 medals in total', 5, 17, 0, 100000, 0, 1900, 1, 1, 0, 0, 0);
