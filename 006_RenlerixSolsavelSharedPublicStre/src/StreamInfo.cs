/*
 * Holds a stream's identity (ID, name and type) together with the system it belongs to, and
 * supports custom serialization. GetObjectData writes five named entries and the protected
 * constructor reads the same keys back, so the two key lists must stay in step. The system fields
 * start from the static defaults at construction time.
 */
using System;
using System.Runtime.Serialization;

namespace Renlerix.Solsavel.Shared.PublicStreams
{
    /// <summary>
    /// Stream info class
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.Guid("01CC6A31-A038-49d1-8572-8C42EB56D3DA")]
    public class StreamInfo : IStreamInfo, ISerializable
    {
        /// <summary>
        /// Each instance copies the static default when it is built, so changing DefaultSystemID
        /// later leaves existing objects unchanged; until the default is set, new instances get
        /// null.
        /// </summary>
        private string mSystemID = DefaultSystemID;
        private string mSystemName = DefaultSystemName;

        public static string DefaultSystemName;
        public static string DefaultSystemID;
        
        private string mID;
        protected string mName;
        private StreamType mType;

        public StreamInfo() { }

        /// <summary>
        /// Field initializers run first and these reads then overwrite them; each key must match
        /// one written by GetObjectData, or SerializationInfo throws.
        /// </summary>
        protected StreamInfo(SerializationInfo info, StreamingContext context)
        {
            mSystemName = info.GetString("mSystemName");
            mSystemID = info.GetString("mSystemID");
            mName = info.GetString("mName");
            mID = info.GetString("mID");
            mType = (StreamType)info.GetValue("mType", typeof(StreamType));
        }


        public string ID
        {
            get { return mID; }
            set { mID = value;}
        }
        public string Name
        {
            get { return mName; }
            set { mName = value; }
        }
        public StreamType Type
        {
            get { return mType; }
            set { mType = value; }
        }
        public string SystemID
        {
            get { return mSystemID; }
            set { mSystemID = value; }
        }
        public string SystemName
        {
            get { return mSystemName; }
            set { mSystemName = value; }
        }
        /// <summary>
        /// Copies all five values from ps; a null ps throws NullReferenceException on the first
        /// read, before any value changes.
        /// </summary>
        public void CopyValues(StreamInfo ps)
        {
            SystemName = ps.SystemName;
            SystemID = ps.SystemID;
            Type = ps.Type;
            Name = ps.Name;
            ID = ps.ID; 
        }
        public override string ToString()
        {
            // Returns the name alone, so an instance with no name yields null.
            return mName;
        }

        #region ISerializable Members

        /// <summary>
        /// Creat serialize data
        /// </summary>
        /// <param name="info">info</param>
        /// <param name="context">context</param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("mSystemName", mSystemName);
            info.AddValue("mSystemID", mSystemID);
            info.AddValue("mName", mName);
            info.AddValue("mID", mID);
            // The enum is stored as an object, and the deserialization constructor casts it back
            // after GetValue.
            info.AddValue("mType", mType);
        }

        #endregion
    }

}
