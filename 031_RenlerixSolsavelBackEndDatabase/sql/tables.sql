-- The clip catalog Solsavel: clips (video and audio elements), element groups and the clips each
-- group plays, in the SQL the SQL Server stand-in runs (SQLite; stubs/SqlServer). Each item keeps
-- its descriptive columns (Identifier to Metadata) in its own row. Column names are the ones the
-- 031 readers look up (RepoDBConstants); a name has one type in every table. IDs are never
-- reused, as with IDENTITY columns.

CREATE TABLE IF NOT EXISTS VideoElement (
	VideoElementID INTEGER PRIMARY KEY AUTOINCREMENT,
	Identifier NVARCHAR UNIQUE,
	Title NVARCHAR,
	Description NVARCHAR,
	Author NVARCHAR,
	DateCreated DATETIME,
	DateModified DATETIME,
	SystemID NVARCHAR,
	Metadata NVARCHAR,
	Filename NVARCHAR,
	Frames INT,
	Width INT,
	Height INT,
	RegionX INT,
	RegionY INT,
	Icon IMAGE,
	ThumbFrame INT,
	MediaGuid NVARCHAR,
	MediaName NVARCHAR,
	ElementContentGuid NVARCHAR,
	DefaultChannel INT,
	FrameRate FLOAT,
	IsProgressive BIT
);

CREATE TABLE IF NOT EXISTS AudioElement (
	AudioElementID INTEGER PRIMARY KEY AUTOINCREMENT,
	Identifier NVARCHAR UNIQUE,
	Title NVARCHAR,
	Description NVARCHAR,
	Author NVARCHAR,
	DateCreated DATETIME,
	DateModified DATETIME,
	SystemID NVARCHAR,
	Metadata NVARCHAR,
	Filename NVARCHAR,
	DefaultChannel INT,
	NumTracks INT,
	Samples BIGINT,
	SamplesPerSecond INT,
	SampleWidth INT,
	MediaGuid NVARCHAR,
	MediaName NVARCHAR
);

CREATE TABLE IF NOT EXISTS ElementGroup (
	ElementGroupID INTEGER PRIMARY KEY AUTOINCREMENT,
	Identifier NVARCHAR UNIQUE,
	Title NVARCHAR,
	Description NVARCHAR,
	Author NVARCHAR,
	DateCreated DATETIME,
	DateModified DATETIME,
	SystemID NVARCHAR,
	Metadata NVARCHAR,
	Label NVARCHAR,
	ExpirationDate DATETIME,
	LoopEnabled BIT,
	LoopInFrame INT,
	LoopOutFrame INT,
	NumLoops INT,
	FirstFrameOnCue BIT,
	IDOnCueFrame BIT,
	Icon IMAGE,
	ThumbFrame INT,
	AudioPreset NVARCHAR,
	VideoPreset NVARCHAR,
	CamioVirtualChannel NVARCHAR
);

CREATE INDEX IF NOT EXISTS ElementGroupLabel ON ElementGroup (Label);

-- A clip in use by a group can't be deleted; deleting a group removes its clips from it.
CREATE TABLE IF NOT EXISTS GroupVideoElement (
	ElementGroupID INT NOT NULL REFERENCES ElementGroup ON DELETE CASCADE,
	VideoElementID INT NOT NULL REFERENCES VideoElement,
	StartFrame INT,
	EndFrame INT,
	UseKey BIT,
	HoldLastFrame BIT,
	PrimaryVideo BIT,
	GroupWidth INT,
	GroupHeight INT,
	GroupX INT,
	GroupY INT,
	Offset BIGINT,
	Channel INT,
	PRIMARY KEY (ElementGroupID, VideoElementID)
);

CREATE TABLE IF NOT EXISTS GroupAudioElement (
	ElementGroupID INT NOT NULL REFERENCES ElementGroup ON DELETE CASCADE,
	AudioElementID INT NOT NULL REFERENCES AudioElement,
	Offset BIGINT,
	StartSample BIGINT,
	EndSample BIGINT,
	Channel INT,
	PRIMARY KEY (ElementGroupID, AudioElementID)
);
