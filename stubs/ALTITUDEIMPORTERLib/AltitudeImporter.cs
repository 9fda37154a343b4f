// Stand-in for the Altitude board's importer (COM library ALTITUDEIMPORTERLib), which can't be had
// here. It does the importer's work in plain managed code: an import reads a numbered image sequence
// (BMP, PNG, JPEG, GIF, TIFF: whatever System.Drawing opens) into a clip file of its own simple form
// (header + 32-bit frames; the real board's LTV compression is not rebuilt), an image export writes
// a clip's frames as uncompressed Targa files, and thumbnails are JPEG bytes of a frame. Progress is
// raised frame by frame on a worker thread (NewFrame), the end through ImportCompleted. Movie export
// and proxy making need QuickTime and the board's codecs: they complete with a failure.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace ALTITUDEIMPORTERLib
{
	public enum ImportVideoType
	{
		importVideoFill = 0, importAlphaKeyOnly = 1, importVideoFillKeyInt = 2, importVideoFillKeyExt = 3,
		IVT_VIDEOONLY = importVideoFill, IVT_VIDEOANDKEY = importVideoFillKeyInt
	}

	public delegate void _IAltitudeImporterEvents_NewFrameEventHandler(int theCurrentFrameNumber);
	public delegate void _IAltitudeImporterEvents_ImportCompletedEventHandler(bool success, string msg);

	public class ImportSpec
	{
		public string StartFilePath, EndFilePath, OutputFilePath, AlphaOutputFileName;
		public ImportVideoType ImportType;
		public int AlphaCompressionMBPS, VideoCompressionMBPS, BitDepth, VideoStandard;
		public bool AlphaInSeparateFile, CompressionEnabled, FlipFields, StampFrameWithFileName, StoreVideoOnAlphaSide;
	}

	public class ImportSpecClass : ImportSpec { }

	public class ExportSpec
	{
		public string videoFilePath, AlphaFilePath, OutputFilePath, audioFile, Codec, FieldData, Quality;
		public string audioFile1, audioFile2, audioFile3, audioFile4;
		public int Width, Height, AudioSampleSize, AudioChannels, AudioFrequency;
		public double FrameRate, VideoStartTime, VideoDuration;
		public double Audio1StartTime, Audio1Duration, Audio1OffsetTime, Audio2StartTime, Audio2Duration, Audio2OffsetTime;
		public double Audio3StartTime, Audio3Duration, Audio3OffsetTime, Audio4StartTime, Audio4Duration, Audio4OffsetTime;
		public bool UseAlpha, CompressAudio, MixAudio, Audio;
	}

	public class ExportSpecClass : ExportSpec { }

	public class AltitudeImporter
	{
		const string Magic = "LTVS";
		const int HeaderSize = 24;

		public event _IAltitudeImporterEvents_NewFrameEventHandler NewFrame;
		public event _IAltitudeImporterEvents_ImportCompletedEventHandler ImportCompleted;

		ImportSpec mSpec;
		string[] mFiles;
		volatile bool mCancel;
		string mThumbPath;
		int mThumbWidth, mThumbHeight;

		/// <summary>
		/// The files from the start file to the end file: same name apart from the last run of
		/// digits, numbered from the start's number to the end's.
		/// </summary>
		static string[] Sequence(string start, string end)
		{
			Match s = Regex.Match(Path.GetFileName(start), @"^(.*?)(\d+)(\D*)$");
			Match e = Regex.Match(Path.GetFileName(end), @"^(.*?)(\d+)(\D*)$");
			if (!s.Success || !e.Success)
				return new string[] { start };
			int first = int.Parse(s.Groups[2].Value), last = int.Parse(e.Groups[2].Value);
			string[] files = new string[Math.Max(0, last - first + 1)];
			for (int i = 0; i < files.Length; i++)
				files[i] = Path.Combine(Path.GetDirectoryName(start), s.Groups[1].Value + (first + i).ToString().PadLeft(s.Groups[2].Value.Length, '0') + s.Groups[3].Value);
			return files;
		}

		public int ImportConfigure(ImportSpec spec)
		{
			mSpec = spec;
			mFiles = Sequence(spec.StartFilePath, spec.EndFilePath);
			foreach (string file in mFiles)
				if (!File.Exists(file))
					throw new FileNotFoundException("Missing image in sequence", file);
			return mFiles.Length;
		}

		public void ImportStart()
		{
			mCancel = false;
			new Thread(Import) { IsBackground = true }.Start();
		}

		public void ImportCancel()
		{
			mCancel = true;
		}

		public void ImportGenerateThumbOnNextFrame(int width, int height, string path, int quality)
		{
			mThumbWidth = width;
			mThumbHeight = height;
			mThumbPath = path;
		}

		void Import()
		{
			try
			{
				bool video = mSpec.ImportType != ImportVideoType.importAlphaKeyOnly;
				bool alpha = mSpec.ImportType != ImportVideoType.importVideoFill;
				bool separate = mSpec.ImportType == ImportVideoType.importVideoFillKeyExt;
				using (Bitmap first = new Bitmap(mFiles[0]))
				using (BinaryWriter output = Create(mSpec.OutputFilePath, first.Size, video, alpha && !separate))
				using (BinaryWriter key = separate ? Create(mSpec.AlphaOutputFileName, first.Size, false, true) : null)
				{
					int frame = 0;
					for (; frame < mFiles.Length && !mCancel; frame++)
					{
						using (Bitmap image = new Bitmap(mFiles[frame]))
						using (Bitmap sized = new Bitmap(image, first.Size))
						{
							WriteFrame(output, sized);
							if (key != null)
								WriteFrame(key, sized);
							if (mThumbPath != null)
							{
								using (Bitmap thumb = new Bitmap(sized, mThumbWidth, mThumbHeight))
									thumb.Save(mThumbPath, ImageFormat.Jpeg);
								mThumbPath = null;
							}
						}
						if (NewFrame != null)
							NewFrame(frame + 1);
					}
					Finish(output, frame);
					if (key != null)
						Finish(key, frame);
				}
				if (ImportCompleted != null)
					ImportCompleted(true, "");
			}
			catch (Exception e)
			{
				if (ImportCompleted != null)
					ImportCompleted(false, e.Message);
			}
		}

		BinaryWriter Create(string path, Size size, bool video, bool alpha)
		{
			BinaryWriter writer = new BinaryWriter(File.Create(path));
			writer.Write(Magic.ToCharArray());
			writer.Write(0);
			writer.Write(size.Width);
			writer.Write(size.Height);
			writer.Write(mSpec.VideoStandard);
			writer.Write((video ? 1 : 0) | (alpha ? 2 : 0));
			return writer;
		}

		static void Finish(BinaryWriter writer, int frames)
		{
			writer.Seek(4, SeekOrigin.Begin);
			writer.Write(frames);
		}

		static void WriteFrame(BinaryWriter writer, Bitmap image)
		{
			BitmapData data = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			byte[] row = new byte[image.Width * 4];
			for (int y = 0; y < image.Height; y++)
			{
				System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + y * data.Stride, row, 0, row.Length);
				writer.Write(row);
			}
			image.UnlockBits(data);
		}

		/// <summary>
		/// Reads the header (frames, width, height, standard, content flags) of a clip file.
		/// </summary>
		static int[] Header(string file)
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
			{
				if (new string(reader.ReadChars(4)) != Magic)
					throw new IOException("Not a clip file: " + file);
				return new int[] { reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32() };
			}
		}

		/// <summary>
		/// One frame of a clip file as an image; with alpha, the key as grey.
		/// </summary>
		static Bitmap ReadFrame(string file, int frame, bool alpha)
		{
			int[] h = Header(file);
			int width = h[1], height = h[2];
			frame = Math.Max(0, Math.Min(frame, h[0] - 1));
			Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
			{
				reader.BaseStream.Seek(HeaderSize + (long)frame * width * height * 4, SeekOrigin.Begin);
				BitmapData data = image.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
				for (int y = 0; y < height; y++)
				{
					byte[] row = reader.ReadBytes(width * 4);
					if (alpha)
						for (int x = 0; x < width; x++)
							row[x * 4] = row[x * 4 + 1] = row[x * 4 + 2] = row[x * 4 + 3];
					System.Runtime.InteropServices.Marshal.Copy(row, 0, data.Scan0 + y * data.Stride, row.Length);
				}
				image.UnlockBits(data);
			}
			return image;
		}

		public int GetNumFrames(string file) { return Header(file)[0]; }
		public int GetVideoStandard(string file) { return Header(file)[3]; }
		public bool HasVideoData(string file) { return (Header(file)[4] & 1) != 0; }
		public bool HasAlphaData(string file) { return (Header(file)[4] & 2) != 0; }

		public object GetThumbFromLTVAndReturnJPG(string file, float frame, bool alpha, short quality, short width, short height, int mode)
		{
			using (Bitmap image = ReadFrame(file, (int)frame, alpha))
			using (Bitmap thumb = new Bitmap(image, width, height))
			using (MemoryStream stream = new MemoryStream())
			{
				thumb.Save(stream, ImageFormat.Jpeg);
				return stream.ToArray();
			}
		}

		/// <summary>
		/// Export: StartFilePath is the clip, OutputFilePath the folder for the Targa files,
		/// AlphaOutputFileName the key clip (the clip itself when it holds its key).
		/// </summary>
		public int ExportConfigure(ImportSpec spec)
		{
			mSpec = spec;
			return GetNumFrames(spec.StartFilePath);
		}

		public void ExportStart()
		{
			mCancel = false;
			new Thread(Export) { IsBackground = true }.Start();
		}

		void Export()
		{
			try
			{
				int frames = GetNumFrames(mSpec.StartFilePath);
				bool withKey = mSpec.ImportType == ImportVideoType.IVT_VIDEOANDKEY;
				for (int frame = 0; frame < frames && !mCancel; frame++)
				{
					using (Bitmap image = ReadFrame(mSpec.StartFilePath, frame, false))
					{
						Bitmap key = withKey ? ReadFrame(mSpec.AlphaOutputFileName, frame, mSpec.AlphaOutputFileName != mSpec.StartFilePath || !HasVideoData(mSpec.AlphaOutputFileName)) : null;
						WriteTarga(Path.Combine(mSpec.OutputFilePath, "Frame" + frame.ToString("00000") + ".tga"), image, key);
						if (key != null)
							key.Dispose();
					}
					if (NewFrame != null)
						NewFrame(frame);
				}
				if (ImportCompleted != null)
					ImportCompleted(true, "");
			}
			catch (Exception e)
			{
				if (ImportCompleted != null)
					ImportCompleted(false, e.Message);
			}
		}

		/// <summary>
		/// Uncompressed true-colour Targa (type 2), bottom-up; 32 bits with the key in alpha,
		/// else 24 bits.
		/// </summary>
		static void WriteTarga(string path, Bitmap image, Bitmap key)
		{
			int bytes = key != null ? 4 : 3;
			using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
			{
				writer.Write(new byte[] { 0, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
				writer.Write((short)image.Width);
				writer.Write((short)image.Height);
				writer.Write((byte)(bytes * 8));
				writer.Write((byte)(key != null ? 8 : 0));
				for (int y = image.Height - 1; y >= 0; y--)
					for (int x = 0; x < image.Width; x++)
					{
						Color c = image.GetPixel(x, y);
						writer.Write(c.B);
						writer.Write(c.G);
						writer.Write(c.R);
						if (key != null)
							writer.Write(key.GetPixel(x, y).R);
					}
			}
		}

		public int MovieExportConfigure(ExportSpec spec)
		{
			return GetNumFrames(spec.videoFilePath);
		}

		public void MovieExportStart()
		{
			if (ImportCompleted != null)
				ImportCompleted(false, "Movie export needs QuickTime, which this importer does not have");
		}

		public void CreateProxy(ExportSpec spec)
		{
			if (ImportCompleted != null)
				ImportCompleted(false, "Proxy making needs the board's codecs, which this importer does not have");
		}
	}

	public class AltitudeImporterClass : AltitudeImporter { }
}
