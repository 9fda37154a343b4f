/*
 * Declares the contracts between a host and its channel plug-ins, with no implementation of its
 * own. A factory reads a config file and returns channel service providers, and each provider
 * exposes its channels and can turn a channel into XML and back. Around these sit listener
 * callbacks for timecode, status, pending and dropped-frame changes, and a record controller that
 * drives recording and logging. A proxy layer links a provider that raises an update event with
 * controls that take its thumbnail bytes. A proxy manager handles proxy files for a group or a
 * video element, including copies on secondary storage.
 */
using System;
using System.Collections;
using System.Xml;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Renlerix.Solsavel.Shared.RepositoryCommon;
using Renlerix.Configuration;
using Renlerix.Utility;
using JobFramework;
using ColorProgressBar;
using TimeCodeEditCtrl;
using Renlerix.Solsavel.Shared.PublicStreams;

using Renlerix;

namespace Renlerix.Solsavel.Shared.ChannelPlugIn
{    
    /// <summary>
    /// The last three names are aliases with the same values as the first three, so SystemSD equals
    /// SDOnly and a switch or comparison treats them as one case.
    /// </summary>
    public enum SystemTypes {SDOnly, HDOnly,HDandSD, Micro, Remote, SystemSD = SDOnly, SystemHD = HDOnly, SystemHDSD = HDandSD}
        
    public interface IPlugInFactory
    {
        // create the channel service providers described by the config file.  The factory may choose to create
        // any device or none at all, if there is a conflict or a hardware exception.  In the event that there
        // is a problem (not allowed for instance), you can also return null
        IChannelServiceProvider[] CreateServiceProviders(string configFile, string deviceMOListName, 
            ManagedObjectRepository theList); 
    }    
    public interface IChannelServiceProvider: IManagedObject, IConfigurableObject
    {
        string ServiceProviderID {get;}
        IChannelDefiner ChannelDefiner {get;} // your own object
        IChannel[] Channels {get;}  // 0-n; to be determined after device's been created

        void RegisterMORepository(ManagedObjectRepository mo);
        IChannel FindChannel(XmlNode node);  // used to resurrect channel when a group is loaded
        XmlNode SaveChannel(string channelID);  // save custom node 
    }
    public interface IChannelTimecodeListener
    {
        void UpdateTime(int timecode);
    }
    public interface IIODefinition
    {
        string ID { get;}
        string Description { get;}
        /// <summary>
        /// Outputs and Inputs are counts, while InputNames and OutputNames are separate arrays;
        /// nothing in the interface ties the array lengths to these counts.
        /// </summary>
        int Outputs { get;}// 0-n
        int Inputs { get;} // 0-n
        string[] InputNames {get;}
        string[] OutputNames {get;}
    }
    public interface IStatusChangeListener
    {
        void StatusChange(StreamStatus status);
    }
    public delegate void UpdateAudioBars(int[] audioBars);
    public delegate void UpdateThumbDel(byte[] thumb);

    public interface IVideoFileReader
    {
        VideoElement GetVideoElementFromFile(string filename);
        byte[] GetThumbFromFrame(string theFile, long theFrame);
    }
    public delegate void UpdateProxy();

    public interface IProxyController
    {
        /// <summary>
        /// The provider is settable here and on each IProxyControl, so the thumbnail source can be
        /// swapped after controls are added.
        /// </summary>
        IProxyProvider ProxyProvider {get;set;}
        void AddProxyControl(IProxyControl control);
        void RemoveProxyControl(IProxyControl control);
    }
    public interface IProxyProvider
    {
        byte[] ProxyThumbnail {get;}
        
        /// <summary>
        /// Handlers receive no arguments, so a listener must read ProxyThumbnail after the event to
        /// get the new image.
        /// </summary>
        event UpdateProxy UpdateProxyEvent;
    }
    public interface IPendingListener
    {
        void Pending();
    }
    public interface IProxyControl
    {
        Size ProxySize { get; }
        bool Created { get; }
        IntPtr ProxyHandle { get; }
        UserControl ProxyUserControl {get;}
        void UpdateThumbnail(byte[] theThumb);
        IProxyProvider ProxyProvider {get;set;}
        /// <summary>
        /// The handler is write-only: a control can call StartDragDrop on it, but callers cannot
        /// read it back from the control.
        /// </summary>
        IDragDropHandler DragDropHandler {set;}
    }
    public interface IDragDropHandler
    {
        void StartDragDrop();
    }
   
    public interface IDropFrameListener
    {
        void DroppedFrameChange(long theNewValue);
    }
    public interface IRecordController
    {
        event ChannelPlugInConsts.EventSignal ShowRecordDlg;

        ArrayList AudioElements { get; }
        ArrayList VideoElements { get; }
        RecordBundle RecordInfo {get;}	
        void RecordCue(ChannelRecordArgs args);
        void Record(ChannelRecordArgs args);
        void StartRecord ();
        void Stop();
        void Cancel();
        int MaxAudio {get;}
        int MaxVideo {get;}
        bool IsRecording { get;}
        bool IsRecordCued { get;}
        void ControlComponents (TimeCodeDisplay timeCode, MeterBank meterBank);
        void LogException (Exception ex);
        void LogInfo (string info);
        bool IsValidID (string id);
        string GetNextID();
        /// <summary>
        /// The success flag lets one call cover both a completed recording and one that ended in
        /// failure.
        /// </summary>
        void CleanUp (bool success);           
        void ShowRecord();

    }

    public interface IProxyControlFactory
    {
        IProxyProvider ProxyProvider
        {
            get;
        }
        /// <summary>
        /// ProxyProvider has only a getter here, so the factory's provider changes only through
        /// SetProxyProvider.
        /// </summary>
        void SetProxyProvider(IProxyProvider provider);
        IProxyControl GetProxyControl();
    }

    public interface IProxyManager
    {
        /// <summary>
        /// Every operation has one overload for ElementGroup and one for VideoElement, so proxies
        /// are handled at either level; each has a primary path and a secondary path, and
        /// CopyProxyToSecondaryStorage works between the two.
        /// </summary>
        void CreateGroupProxy(ElementGroup group);
        void CreateVideoProxy(VideoElement vidElement);
        void DeleteGroupProxy(ElementGroup group);
        void DeleteVideoProxy(VideoElement vidElement);
        bool ProxyExists(ElementGroup group);
        bool ProxyExists(VideoElement vidElement);
        string GetProxyPath(ElementGroup group);
        string GetProxyPath(VideoElement vidElement);
        string GetSecondaryProxyPath(ElementGroup group);
        string GetSecondaryProxyPath(VideoElement vidElement);
        void CopyProxyToSecondaryStorage(ElementGroup group);
        void CopyProxyToSecondaryStorage(VideoElement vidElement);
        /// <summary>
        /// Close takes no arguments and acts on the manager as a whole rather than on a single
        /// proxy.
        /// </summary>
        void Close();
    }
}
