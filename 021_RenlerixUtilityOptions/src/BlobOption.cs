using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Runtime.Serialization;

using Renlerix;

namespace Renlerix.Utility.Options
{
    [Serializable()]
    public class BlobOption : Option, ISerializable
    {
        byte[] mValue;

        private int mID;
        #region Standard Serialization
        //Used for file serialization.  This is the constructor that allows an option
        //to be deserialized from a file.  (Basically this is how you instantiate
        //an object from its' serialized version...
#if (PocketPC)
#else
        protected BlobOption(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            mID = info.GetInt32("BlobID");
            mValue = info.GetValue("Blob", typeof(byte[])) as byte[];
        }
#endif
        #endregion

        public BlobOption()
        {
            mID = -1;
        }

        #region ISerializable Members

#if (PocketPC)
#else
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("BlobID", mID);
            info.AddValue("Blob", mValue);
        }
#endif

        #endregion

        public int ID
        { 
            get
            {
                return mID;
            }
            set
            {
                mID = value;
            }
        }

        public byte[] Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public override void SetValue(string val)
        {
            if (val ==  "System.Byte[]")
                return;
            
            mID = Int32.Parse(val);
        }

        public override string GetOptionValueForXml()
        {
            return ID.ToString();
        }

        public override Type TableColumnType
        {
            get
            {
                return typeof(byte[]);
            }
        }

        public override object OptionValue
        {
            get
            {
                return mValue;
            }
            set
            {
                if (value is byte[])
                {
                    Value = (byte[])value;
                }
                else
                {
                    Value = null;
                }
            }
        }

        public override int CompareTo(object obj)
        {
            BlobOption rhs = obj as BlobOption;
            if (rhs == null)
            {
                return 1;
            }

            if (rhs.OptionId == OptionId && rhs.ID == ID)
            {
                return 0;
            }
            if (rhs.Value == null)
            {
                if (this.Value == null)
                {
                    return 0;
                }
                else
                {
                    return Value.Length;
                }
            }
            else
            {
                if (this.Value == null)
                {
                    return -rhs.Value.Length;
                }
                else
                {
                    return (Value.Length - rhs.Value.Length);
                }
            }
        }
        protected override IOption CreateNew()
        {
            return new BlobOption();
        }

        public Stream Stream
        {
            get
            {
                return FileHelper.StreamFromBytes(Value);
            }
            set
            {
                Value = FileHelper.BytesFromStream(value, true);
            }
        }

        protected override void CopyTo(IOption theCopy)
        {
            base.CopyTo(theCopy);
            BlobOption theBlobOptionCopy = theCopy as BlobOption;
            if (theBlobOptionCopy != null)
            {   
                theBlobOptionCopy.ID = this.ID;
            }
        }
    }
}
