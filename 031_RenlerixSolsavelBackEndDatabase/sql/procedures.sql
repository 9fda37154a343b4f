-- The stored procedures of the clip catalog Solsavel that the code calls (RepoDBConstants; the
-- remoted Reader and Writer of 080 Repository and the XClyps plugin's DatabaseInformationRetriever),
-- in the SQL the SQL Server stand-in runs (SQLite; stubs/SqlServer). Each is
--   CREATE PROCEDURE Name @Parameter, ... AS <statements> GO
-- and every statement that returns rows gives the caller one result set.

-- Groups ---------------------------------------------------------------------------------------

CREATE PROCEDURE GetGroupFromLabel @Label AS
SELECT * FROM ElementGroup WHERE Label = @Label ORDER BY ElementGroupID;
GO

CREATE PROCEDURE GetGroupFromGUID @Identifier AS
SELECT * FROM ElementGroup WHERE Identifier = @Identifier;
GO

CREATE PROCEDURE GetAllGroups AS
SELECT * FROM ElementGroup ORDER BY ElementGroupID;
GO

-- The groups' GUIDs, oldest first.
CREATE PROCEDURE GetGroupIdListFifo AS
SELECT Identifier FROM ElementGroup ORDER BY DateCreated, ElementGroupID;
GO

-- The catalog keeps no schedulable actions, data bindings or visual items, so no group is in one.
CREATE PROCEDURE sp_getElementGroupTransactionCount AS
SELECT 0 AS TransactionCount;
GO

-- A group's clips with their place in it.
CREATE PROCEDURE GetGroupVideoElements @id AS
SELECT v.*, (SELECT COUNT(*) FROM GroupVideoElement n WHERE n.VideoElementID = v.VideoElementID) AS NumGroups,
	g.StartFrame, g.EndFrame, g.UseKey, g.HoldLastFrame, g.PrimaryVideo, g.GroupWidth, g.GroupHeight,
	g.GroupX, g.GroupY, g.Offset AS "Offset [INT]", g.Channel
FROM GroupVideoElement g JOIN VideoElement v ON v.VideoElementID = g.VideoElementID
WHERE g.ElementGroupID = @id ORDER BY v.VideoElementID;
GO

CREATE PROCEDURE GetGroupAudioElements2 @id AS
SELECT a.*, (SELECT COUNT(*) FROM GroupAudioElement n WHERE n.AudioElementID = a.AudioElementID) AS NumGroups,
	g.Offset, g.StartSample, g.EndSample, g.Channel
FROM GroupAudioElement g JOIN AudioElement a ON a.AudioElementID = g.AudioElementID
WHERE g.ElementGroupID = @id ORDER BY a.AudioElementID;
GO

-- A new group gets its ID (returned) and its dates; a copied one keeps the dates it brings.
CREATE PROCEDURE CreateElementGroup_V3 @Identifier, @Title, @Description, @Author, @SystemID, @Label,
	@ExpirationDate, @LoopEnabled, @LoopInFrame, @LoopOutFrame, @NumLoops, @FirstFrameOnCue,
	@IDOnCueFrame, @Icon, @ThumbFrame, @AudioPreset, @VideoPreset, @CamioVirtualChannel AS
INSERT INTO ElementGroup (Identifier, Title, Description, Author, DateCreated, DateModified, SystemID,
	Label, ExpirationDate, LoopEnabled, LoopInFrame, LoopOutFrame, NumLoops, FirstFrameOnCue,
	IDOnCueFrame, Icon, ThumbFrame, AudioPreset, VideoPreset, CamioVirtualChannel)
VALUES (@Identifier, @Title, @Description, @Author, datetime('now', 'localtime'), datetime('now', 'localtime'),
	@SystemID, @Label, @ExpirationDate, @LoopEnabled, @LoopInFrame, @LoopOutFrame, @NumLoops,
	@FirstFrameOnCue, @IDOnCueFrame, @Icon, @ThumbFrame, @AudioPreset, @VideoPreset, @CamioVirtualChannel);
SELECT last_insert_rowid() AS ElementGroupID;
GO

CREATE PROCEDURE InsertCopiedDublinData @Identifier, @Title, @Description, @Author, @SystemID, @Label,
	@DateCreated, @DateModified, @ExpirationDate, @LoopEnabled, @LoopInFrame, @LoopOutFrame, @NumLoops,
	@FirstFrameOnCue, @IDOnCueFrame, @Icon, @ThumbFrame, @AudioPreset, @VideoPreset, @CamioVirtualChannel AS
INSERT INTO ElementGroup (Identifier, Title, Description, Author, DateCreated, DateModified, SystemID,
	Label, ExpirationDate, LoopEnabled, LoopInFrame, LoopOutFrame, NumLoops, FirstFrameOnCue,
	IDOnCueFrame, Icon, ThumbFrame, AudioPreset, VideoPreset, CamioVirtualChannel)
VALUES (@Identifier, @Title, @Description, @Author, @DateCreated, @DateModified, @SystemID, @Label,
	@ExpirationDate, @LoopEnabled, @LoopInFrame, @LoopOutFrame, @NumLoops, @FirstFrameOnCue,
	@IDOnCueFrame, @Icon, @ThumbFrame, @AudioPreset, @VideoPreset, @CamioVirtualChannel);
SELECT last_insert_rowid() AS ElementGroupID;
GO

CREATE PROCEDURE UpdateElementGroup_V3 @ElementGroupID, @Title, @Description, @Author, @SystemID, @Label,
	@ExpirationDate, @LoopEnabled, @LoopInFrame, @LoopOutFrame, @NumLoops, @FirstFrameOnCue,
	@IDOnCueFrame, @Icon, @ThumbFrame, @AudioPreset, @VideoPreset, @CamioVirtualChannel AS
UPDATE ElementGroup SET Title = @Title, Description = @Description, Author = @Author,
	DateModified = datetime('now', 'localtime'), SystemID = @SystemID, Label = @Label,
	ExpirationDate = @ExpirationDate, LoopEnabled = @LoopEnabled, LoopInFrame = @LoopInFrame,
	LoopOutFrame = @LoopOutFrame, NumLoops = @NumLoops, FirstFrameOnCue = @FirstFrameOnCue,
	IDOnCueFrame = @IDOnCueFrame, Icon = @Icon, ThumbFrame = @ThumbFrame, AudioPreset = @AudioPreset,
	VideoPreset = @VideoPreset, CamioVirtualChannel = @CamioVirtualChannel
WHERE ElementGroupID = @ElementGroupID;
SELECT @ElementGroupID AS ElementGroupID;
GO

-- The group and its place for its clips; the clips stay.
CREATE PROCEDURE DeleteElementGroup @ElementGroupID AS
DELETE FROM ElementGroup WHERE ElementGroupID = @ElementGroupID;
GO

CREATE PROCEDURE AddVideoElementToGroup @ElementGroupID, @VideoElementID, @StartFrame, @EndFrame, @UseKey,
	@HoldLastFrame, @PrimaryVideo, @GroupWidth, @GroupHeight, @GroupX, @GroupY, @Offset, @Channel AS
INSERT INTO GroupVideoElement (ElementGroupID, VideoElementID, StartFrame, EndFrame, UseKey, HoldLastFrame,
	PrimaryVideo, GroupWidth, GroupHeight, GroupX, GroupY, Offset, Channel)
VALUES (@ElementGroupID, @VideoElementID, @StartFrame, @EndFrame, @UseKey, @HoldLastFrame, @PrimaryVideo,
	@GroupWidth, @GroupHeight, @GroupX, @GroupY, @Offset, @Channel);
GO

CREATE PROCEDURE UpdateGroupVideoElement @ElementGroupID, @VideoElementID, @StartFrame, @EndFrame, @UseKey,
	@HoldLastFrame, @PrimaryVideo, @GroupWidth, @GroupHeight, @GroupX, @GroupY, @Offset, @Channel AS
UPDATE GroupVideoElement SET StartFrame = @StartFrame, EndFrame = @EndFrame, UseKey = @UseKey,
	HoldLastFrame = @HoldLastFrame, PrimaryVideo = @PrimaryVideo, GroupWidth = @GroupWidth,
	GroupHeight = @GroupHeight, GroupX = @GroupX, GroupY = @GroupY, Offset = @Offset, Channel = @Channel
WHERE ElementGroupID = @ElementGroupID AND VideoElementID = @VideoElementID;
GO

CREATE PROCEDURE RemoveVideoElementFromGroup @ElementGroupID, @VideoElementID AS
DELETE FROM GroupVideoElement WHERE ElementGroupID = @ElementGroupID AND VideoElementID = @VideoElementID;
GO

CREATE PROCEDURE AddAudioElementToGroup @ElementGroupID, @AudioElementID, @Offset, @StartSample, @EndSample, @Channel AS
INSERT INTO GroupAudioElement (ElementGroupID, AudioElementID, Offset, StartSample, EndSample, Channel)
VALUES (@ElementGroupID, @AudioElementID, @Offset, @StartSample, @EndSample, @Channel);
GO

CREATE PROCEDURE UpdateGroupAudioElement @ElementGroupID, @AudioElementID, @Offset, @StartSample, @EndSample, @Channel AS
UPDATE GroupAudioElement SET Offset = @Offset, StartSample = @StartSample, EndSample = @EndSample, Channel = @Channel
WHERE ElementGroupID = @ElementGroupID AND AudioElementID = @AudioElementID;
GO

CREATE PROCEDURE RemoveAudioElementFromGroup @ElementGroupID, @AudioElementID AS
DELETE FROM GroupAudioElement WHERE ElementGroupID = @ElementGroupID AND AudioElementID = @AudioElementID;
GO

-- Clips -----------------------------------------------------------------------------------------

CREATE PROCEDURE GetVideoElements AS
SELECT v.*, (SELECT COUNT(*) FROM GroupVideoElement n WHERE n.VideoElementID = v.VideoElementID) AS NumGroups
FROM VideoElement v ORDER BY v.VideoElementID;
GO

CREATE PROCEDURE GetVideoFromGUID @Identifier AS
SELECT v.*, (SELECT COUNT(*) FROM GroupVideoElement n WHERE n.VideoElementID = v.VideoElementID) AS NumGroups
FROM VideoElement v WHERE v.Identifier = @Identifier;
GO

CREATE PROCEDURE GetNumGroupsForVideo @VideoElementID AS
SELECT COUNT(*) AS NumGroups FROM GroupVideoElement WHERE VideoElementID = @VideoElementID;
GO

CREATE PROCEDURE GetAudioElements AS
SELECT a.*, (SELECT COUNT(*) FROM GroupAudioElement n WHERE n.AudioElementID = a.AudioElementID) AS NumGroups
FROM AudioElement a ORDER BY a.AudioElementID;
GO

CREATE PROCEDURE GetAudioFromGUID @Identifier AS
SELECT a.*, (SELECT COUNT(*) FROM GroupAudioElement n WHERE n.AudioElementID = a.AudioElementID) AS NumGroups
FROM AudioElement a WHERE a.Identifier = @Identifier;
GO

CREATE PROCEDURE GetNumGroupsForAudio @AudioElementID AS
SELECT COUNT(*) AS NumGroups FROM GroupAudioElement WHERE AudioElementID = @AudioElementID;
GO

-- A new clip gets its ID (returned) and its dates, and a new GUID when it has none (NEWID()).
CREATE PROCEDURE InsertVideoElement_V1 @Identifier, @Title, @Description, @Author, @SystemID, @Filename,
	@Frames, @Width, @Height, @RegionX, @RegionY, @Icon, @ThumbFrame, @MediaGuid, @MediaName,
	@ElementContentGuid, @DefaultChannel, @FrameRate, @IsProgressive AS
INSERT INTO VideoElement (Identifier, Title, Description, Author, DateCreated, DateModified, SystemID,
	Filename, Frames, Width, Height, RegionX, RegionY, Icon, ThumbFrame, MediaGuid, MediaName,
	ElementContentGuid, DefaultChannel, FrameRate, IsProgressive)
VALUES (COALESCE(NULLIF(@Identifier, ''), NEWID()), @Title, @Description, @Author, datetime('now', 'localtime'), datetime('now', 'localtime'),
	@SystemID, @Filename, @Frames, @Width, @Height, @RegionX, @RegionY, @Icon, @ThumbFrame, @MediaGuid,
	@MediaName, @ElementContentGuid, @DefaultChannel, @FrameRate, @IsProgressive);
SELECT last_insert_rowid() AS VideoElementID;
GO

CREATE PROCEDURE InsertAudioElement @Identifier, @Title, @Description, @Author, @SystemID, @Filename,
	@DefaultChannel, @NumTracks, @Samples, @SamplesPerSecond, @SampleWidth, @MediaGuid, @MediaName AS
INSERT INTO AudioElement (Identifier, Title, Description, Author, DateCreated, DateModified, SystemID,
	Filename, DefaultChannel, NumTracks, Samples, SamplesPerSecond, SampleWidth, MediaGuid, MediaName)
VALUES (COALESCE(NULLIF(@Identifier, ''), NEWID()), @Title, @Description, @Author, datetime('now', 'localtime'), datetime('now', 'localtime'),
	@SystemID, @Filename, @DefaultChannel, @NumTracks, @Samples, @SamplesPerSecond, @SampleWidth,
	@MediaGuid, @MediaName);
SELECT last_insert_rowid() AS AudioElementID;
GO

-- The descriptive columns of a saved item, found by its GUID.
CREATE PROCEDURE UpdateDublinData @Identifier, @Title, @Description, @Author, @SystemID AS
UPDATE VideoElement SET Title = @Title, Description = @Description, Author = @Author, SystemID = @SystemID,
	DateModified = datetime('now', 'localtime') WHERE Identifier = @Identifier;
UPDATE AudioElement SET Title = @Title, Description = @Description, Author = @Author, SystemID = @SystemID,
	DateModified = datetime('now', 'localtime') WHERE Identifier = @Identifier;
UPDATE ElementGroup SET Title = @Title, Description = @Description, Author = @Author, SystemID = @SystemID,
	DateModified = datetime('now', 'localtime') WHERE Identifier = @Identifier;
GO

-- A clip still in a group is not deleted (the reference refuses it).
CREATE PROCEDURE DeleteVideoElement @VideoElementID AS
DELETE FROM VideoElement WHERE VideoElementID = @VideoElementID;
GO

CREATE PROCEDURE DeleteAudioElement @AudioElementID AS
DELETE FROM AudioElement WHERE AudioElementID = @AudioElementID;
GO
