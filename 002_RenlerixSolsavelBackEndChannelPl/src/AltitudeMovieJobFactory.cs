/*
 * Turns an option collection into an AltitudeMovieJob by looking up each known option by its GUID
 * and copying its value onto the job. Each lookup is tested with an "as" cast before use, so a
 * null entry and an option of another type are handled the same way. Most fields then get a fixed
 * default, while a few keep the job's own initial value. Two steps depend on earlier ones: the
 * compression amounts are read only when compression ends up enabled, and the loop flag is
 * inferred from the loop frames when it isn't given.
 */
using System;
using Renlerix.Utility.Options;

namespace Renlerix.Solsavel.BackEnd.ChannelPlugIns.AltitudePlugIn
{
	public class AltitudeMovieJobFactory : Renlerix.Jobframework.IJobFactory
	{
		//===============================================================================
		// Constructor
		//===============================================================================
		public AltitudeMovieJobFactory()
		{
		}

		//===============================================================================
		// BuildJob Function
		//
		// Summary: This operation converts an Options object to a specific type of job.
			
		public Renlerix.Jobframework.Job BuildJob(OptionCollection options )
		{		
			AltitudeMovieJob job = new AltitudeMovieJob();
							
			// StartFile has no fallback, so without a StringOption it keeps the job's own initial
			// value, as do JobFolder, CompressionEnabled, AlphaInSeperateFile,
			// StoreVideoAlphaSide, VStandard and HoldLastFrame.
			if( (options[OptionTypeGuids.StartFileGuid] as StringOption) != null )
				job.StartFile = (string) ((StringOption) options[OptionTypeGuids.StartFileGuid] ).Value;
								
			// Name and GroupDescription fall back to a single space rather than an empty string.
			if( (options[OptionTypeGuids.NameGuid] as StringOption) != null )
				job.Name = (string) ((StringOption) options[ OptionTypeGuids.NameGuid ] ).Value;
			else
				job.Name = " ";
										
			// Priority falls back to 10.
			if( (options[OptionTypeGuids.PriorityTypeGuid] as IntOption) !=  null)
				job.Priority = ( (IntOption) options[ OptionTypeGuids.PriorityTypeGuid ] ).Value;
			else
				job.Priority = 10;
			
			if( (options[OptionTypeGuids.InvertFieldsGuid] as BoolOption) != null )
				job.InvertFields = (bool) ((BoolOption) options[OptionTypeGuids.InvertFieldsGuid]).Value;
			else
				job.InvertFields = false;
			
			if( (options[OptionTypeGuids.StampFramesGuid] as BoolOption) != null )
				job.StampFrames = (bool) ((BoolOption) options[OptionTypeGuids.StampFramesGuid]).Value;
			else
				job.StampFrames = false;
			
			if( (options[OptionTypeGuids.CreateGroupGuid] as BoolOption) != null )
				job.CreateGroup = (bool) ((BoolOption)  options[OptionTypeGuids.CreateGroupGuid] ).Value;
			else
				job.CreateGroup = false;
								
			if( (options[OptionTypeGuids.JobFolderGuid] as StringOption) != null )
				job.JobFolder = (string) ((StringOption)  options[OptionTypeGuids.JobFolderGuid] ).Value;
							
			// Without a group list, the job gets a new list with one element, the string "0".
			if( (options[OptionTypeGuids.GroupIdGuid] as ArrayListOption) != null )		
				job.GroupId = (System.Collections.ArrayList) ((ArrayListOption)  options[OptionTypeGuids.GroupIdGuid] ).Value;
			else
			{
				job.GroupId =  new System.Collections.ArrayList();
				job.GroupId.Add( "0" );
			}
								
			if( (options[OptionTypeGuids.DescriptionGuid] as StringOption) != null )
				job.GroupDescription = (string) ((StringOption)  options[OptionTypeGuids.DescriptionGuid] ).Value;
			else
				job.GroupDescription = " ";
				
			// Without a DateTimeOption, the expiration comes from the application-wide
			// AppMOFactory instance.
			if( (options[OptionTypeGuids.ExpirationDateGuid] as DateTimeOption) != null )
				job.ExpirationDate = Convert.ToDateTime( ((DateTimeOption) options[OptionTypeGuids.ExpirationDateGuid]).Value);
			else
				job.ExpirationDate = Renlerix.Solsavel.Shared.BackEndCommon.AppMOFactory.Instance.ExpirationDate;

			// The virtual channel falls back to "A".
			if( (options[OptionTypeGuids.CamioVirtualChannelGuid] as StringOption) != null )
				job.CamioVirtualChannel = (string) ((StringOption) options[OptionTypeGuids.CamioVirtualChannelGuid]).Value;
			else
				job.CamioVirtualChannel = "A";
									
			if( (options[OptionTypeGuids.CompressionEnabledGuid] as BoolOption) != null)
				job.CompressionEnabled = (bool) ((BoolOption) options[OptionTypeGuids.CompressionEnabledGuid]).Value;

			// This check uses CompressionEnabled as set just above, or the job's initial value.
			// When it is false, AlphaCompression and VideoCompression stay at the job's own values
			// even if the options carry them.
			if(job.CompressionEnabled == true)
			{		
				if( (options[OptionTypeGuids.AlphaCompressionGuid] as IntOption) != null )
					job.AlphaCompression = (int) ((IntOption) options[OptionTypeGuids.AlphaCompressionGuid]).Value;

				if( (options[OptionTypeGuids.VideoCompressionGuid] as IntOption) != null )
					job.VideoCompression = (int) ((IntOption) options[OptionTypeGuids.VideoCompressionGuid]).Value;
			}

			if( (options[OptionTypeGuids.AlphaInSeperateFile] as BoolOption) != null)
				job.AlphaInSeperateFile = (bool) ((BoolOption) options[OptionTypeGuids.AlphaInSeperateFile]).Value;

			if( (options[OptionTypeGuids.StoreVideoAlphaSideGuid] as BoolOption) != null)
				job.StoreVideoAlphaSide = (bool) ((BoolOption) options[OptionTypeGuids.StoreVideoAlphaSideGuid]).Value;
							
			// The int is cast to AltitudeBitDepth. If it is absent or not an IntOption, EightBit
			// is used.
			if( (options[OptionTypeGuids.BitDepthGuid] as IntOption) != null )
				job.BitDepth = (AltitudeBitDepth) ((IntOption) options[OptionTypeGuids.BitDepthGuid]).Value;
			else
				job.BitDepth = (AltitudeBitDepth) AltitudeBitDepth.EightBit;
			
			// Content and the video standard both cast the list option's ObjectValue to an enum.
			// Content falls back to PREVIEW, but the video standard has no fallback.
			if( (options[OptionTypeGuids.FileContentGuid] as StringListOption) != null)
				job.Content = (Renlerix.Solsavel.Shared.RepositoryCommon.ElementContent) ((StringListOption) options[OptionTypeGuids.FileContentGuid]).ObjectValue;
			else
				job.Content = Renlerix.Solsavel.Shared.RepositoryCommon.ElementContent.PREVIEW;
			
			if( (options[OptionTypeGuids.VideoStandardGuid] as StringListOption) !=  null)
				job.VStandard = (VideoStandard) ((StringListOption) options[OptionTypeGuids.VideoStandardGuid]).ObjectValue;
        
			if( (options[OptionTypeGuids.ThumbnailFrameGuid] as LongOption) != null )
				job.ThumbnailFrame = ((LongOption) options[OptionTypeGuids.ThumbnailFrameGuid]).Value;
			else
				job.ThumbnailFrame = 0;

			// A loop frame of -1 marks it as not given, and the LoopEnabled inference below relies
			// on that value.
			if( (options[OptionTypeGuids.LoopInGuid] as IntOption) != null )
				job.LoopInFrame = ((IntOption) options[OptionTypeGuids.LoopInGuid]).Value;
			else
				job.LoopInFrame = -1;

			if( (options[OptionTypeGuids.LoopOutGuid] as IntOption) != null )
				job.LoopOutFrame = ((IntOption) options[OptionTypeGuids.LoopOutGuid]).Value;
			else
				job.LoopOutFrame = -1;

			// An explicit LoopEnabled option wins. Otherwise looping turns on when either loop
			// frame differs from -1. For example, LoopIn 12 with no LoopOut gives true, and both
			// absent gives false. The loop frames must be read before this step.
			if( (options[OptionTypeGuids.LoopEnabledGuid] as BoolOption) != null )
				job.LoopEnabled = ((BoolOption) options[OptionTypeGuids.LoopEnabledGuid]).Value;
			else
			{
				if( (job.LoopInFrame != -1) || (job.LoopOutFrame != -1) )
					job.LoopEnabled = true;
			    else
			        job.LoopEnabled = false;
			}

			// AudioTrack falls back to 1.
			if( (options[OptionTypeGuids.AudioTrackGuid] as IntOption) != null )
				job.AudioTrack = ((IntOption) options[OptionTypeGuids.AudioTrackGuid]).Value;
			else
				job.AudioTrack = 1;

			if( (options[OptionTypeGuids.HoldLastFrameGuid] as BoolOption) != null )
				job.HoldLastFrame = ((BoolOption) options[OptionTypeGuids.HoldLastFrameGuid]).Value;
			return job;
		}
	}
}
