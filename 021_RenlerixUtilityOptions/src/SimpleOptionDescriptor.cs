/*
 * Serializable record of an option's ID, name, type and value text, plus an object value, an
 * identifier and two detail flags. Its custom ISerializable handling lets streams written with
 * fewer fields still load. GetObjectData always writes version 4 with every field, and the
 * deserializing constructor reads only the fields that the stored version contains.
 */
using System;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
	[Serializable()]
	public class SimpleOptionDescriptor : ISerializable {

        protected bool detailIncluded;
        protected bool detailVisible;
		protected Guid mID;
        protected string identifier;
		protected string mName;
		protected string mType;
		protected string mValue;
        [OptionalField]
        protected object objectValue;
        
        public SimpleOptionDescriptor() {
		}

		/// <summary>
		/// ID travels as a string and is rebuilt with new Guid. A stream missing Version or any of
		/// these base entries makes GetValue throw SerializationException.
		/// </summary>
		public SimpleOptionDescriptor(SerializationInfo info, StreamingContext context) {
			mID = new Guid((string)info.GetValue("ID",typeof(string)));
			mType = (string)info.GetValue("Type",typeof(string));
			mName = (string)info.GetValue("Name",typeof(string));
			mValue = (string)info.GetValue("Value",typeof(string));

            // Each version adds fields on top of the earlier ones: 2 adds ObjectValue, 3 adds
            // Identifier and 4 adds both detail flags. A version-3 stream, for example, leaves
            // both flags false.
            int version = Convert.ToInt32(info.GetValue("Version", typeof(string)));

            if (version >= 2) {
                ObjectValue = (info.GetValue("ObjectValue", typeof(object)));
            }
            if (version >= 3) {
                this.identifier = info.GetString("Identifier");
            }

            if (version >= 4) {
                detailIncluded = info.GetBoolean("DetailIncluded");
                detailVisible = info.GetBoolean("DetailVisible");
            }
        }
        public bool DetailIncluded {
            get { return detailIncluded; }
            set { detailIncluded = value; }
        }

        public bool DetailVisible {
            get { return detailVisible; }
            set { detailVisible = value; }
        }

        public Guid ID {
			get {
				return mID;
			}
			set {
				mID = value;
			}
		}

        public string Identifier {
            get { return identifier; }
            set { identifier = value; }
        }

        public object ObjectValue {
            get { return objectValue; }
            set { objectValue = value; }
        }

		public string Name {
			get {
				return mName;
			}
			set {
				mName = value;
			}
		}

		public string Type {
			get {
				return mType;
			}
			set {
				mType = value;
			}
		}

		public string Value {
			get {
				return mValue;
			}
			set {
				mValue = value;
			}
		}

		#region ISerializable Members

		/// <summary>
		/// Version is written as the string "4" and must match the highest branch the constructor
		/// reads. The ID is written as text, which the constructor turns back into a Guid.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("Version", "4");
			info.AddValue("ID", mID.ToString());
			info.AddValue("Type",mType);
			info.AddValue("Name",mName);
			info.AddValue("Value",mValue);
            info.AddValue("ObjectValue", objectValue);
            info.AddValue("Identifier", identifier);
            info.AddValue("DetailIncluded", detailIncluded);
            info.AddValue("DetailVisible", detailVisible);
        }
		#endregion
	}
}
