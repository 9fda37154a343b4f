using System;
using System.IO;
using System.Text;

namespace Renlerix.Utility
{
	/// <summary>
	/// Reads the format of a RIFF WAVE file: channels, sample rate, sample width (bits) and the
	/// number of samples (per channel) in its data chunk.
	/// </summary>
	public class WaveFile
	{
		private string mFileName;
		private int mNumChannels;
		private int mSamplesPerSecond;
		private int mSampleWidth;
		private long mNumSamples;

		public WaveFile(string fileName)
		{
			mFileName = fileName;
		}

		public int NumChannels { get { return mNumChannels; } }
		public int SamplesPerSecond { get { return mSamplesPerSecond; } }
		public int SampleWidth { get { return mSampleWidth; } }
		public long NumSamples { get { return mNumSamples; } }

		/// <summary>
		/// Reads the chunks up to the data chunk; throws when the file is not a PCM WAVE file.
		/// </summary>
		public void Read()
		{
			using (BinaryReader reader = new BinaryReader(File.OpenRead(mFileName)))
			{
				if (Tag(reader) != "RIFF")
					throw new InvalidDataException(mFileName + " is not a RIFF file");
				reader.ReadInt32();
				if (Tag(reader) != "WAVE")
					throw new InvalidDataException(mFileName + " is not a WAVE file");
				bool haveFormat = false;
				while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
				{
					string tag = Tag(reader);
					int size = reader.ReadInt32();
					if (tag == "fmt ")
					{
						reader.ReadInt16();
						mNumChannels = reader.ReadInt16();
						mSamplesPerSecond = reader.ReadInt32();
						reader.ReadInt32();
						reader.ReadInt16();
						mSampleWidth = reader.ReadInt16();
						reader.BaseStream.Seek(size - 16 + (size & 1), SeekOrigin.Current);
						haveFormat = true;
					}
					else if (tag == "data")
					{
						if (!haveFormat || mNumChannels == 0 || mSampleWidth == 0)
							throw new InvalidDataException(mFileName + " has no format before its data");
						mNumSamples = size / (mNumChannels * ((mSampleWidth + 7) / 8));
						return;
					}
					else
						reader.BaseStream.Seek(size + (size & 1), SeekOrigin.Current);
				}
				throw new InvalidDataException(mFileName + " has no data chunk");
			}
		}

		private static string Tag(BinaryReader reader)
		{
			return Encoding.ASCII.GetString(reader.ReadBytes(4));
		}
	}
}
