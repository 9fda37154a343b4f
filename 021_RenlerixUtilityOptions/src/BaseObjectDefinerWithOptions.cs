using System;
using System.Runtime.Serialization;

namespace Renlerix.Utility.Options
{
    /// <summary>
    /// A definer of a service that carries an OptionCollection. The options cross remoting with
    /// the definer unless SerializeOptions is turned off.
    /// </summary>
    [Serializable]
    public abstract class BaseObjectDefinerWithOptions : Definer, IObjectDefiner
    {
        protected BaseObjectDefinerWithOptions(string id, IServiceDefiner serviceDefiner)
            : base(id)
        {
            mServiceDefiner = serviceDefiner;
        }

        protected BaseObjectDefinerWithOptions(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            mServiceDefiner = info.GetValue(ServiceDefinerName, typeof(IServiceDefiner)) as IServiceDefiner;
            mSerializeOptions = info.GetBoolean(SerializeOptionsName);
            if (mSerializeOptions)
            {
                mOptions = info.GetValue(OptionsName, typeof(OptionCollection)) as OptionCollection;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue(ServiceDefinerName, mServiceDefiner);
            info.AddValue(SerializeOptionsName, mSerializeOptions);
            if (mSerializeOptions)
            {
                info.AddValue(OptionsName, mOptions);
            }
        }

        public IServiceDefiner ServiceDefiner
        {
            get { return mServiceDefiner; }
        }

        /// <summary>
        /// The live collection of this definer's options.
        /// </summary>
        protected OptionCollection Options
        {
            get { return mOptions; }
        }

        public OptionCollection OptionCollection
        {
            get { return mOptions; }
            set { mOptions = value; }
        }

        public string OptionCollectionType
        {
            get { return mOptions.OptionCollectionType; }
            set { mOptions.OptionCollectionType = value; }
        }

        public bool SerializeOptions
        {
            get { return mSerializeOptions; }
            set { mSerializeOptions = value; }
        }

        public void AddOptions(OptionCollection theOptions, bool asDefaults)
        {
            mOptions.AddOptions(theOptions, asDefaults);
            UpdateProperties();
        }

        /// <summary>
        /// Sets the option, replacing the one with the same ID.
        /// </summary>
        public void UpdateOption(IOption theOption)
        {
            mOptions.AddOption(theOption);
            UpdateProperties();
        }

        /// <summary>
        /// Lets a subclass add options that it derives from its own state.
        /// </summary>
        protected virtual void AddExtraOptions(OptionCollection theCollection)
        {
        }

        /// <summary>
        /// Called after the options changed, so a subclass can refresh what it reads from them.
        /// </summary>
        protected virtual void UpdateProperties()
        {
        }

        /// <summary>
        /// The copy gets its own clone of the options and the same service.
        /// </summary>
        protected override IDefiner CreateCopy(IDefiner theCopy)
        {
            base.CreateCopy(theCopy);
            BaseObjectDefinerWithOptions theDefiner = theCopy as BaseObjectDefinerWithOptions;
            if (theDefiner != null)
            {
                theDefiner.mServiceDefiner = mServiceDefiner;
                theDefiner.mSerializeOptions = mSerializeOptions;
                theDefiner.mOptions = mOptions.Clone();
            }
            return theCopy;
        }

        private const string ServiceDefinerName = "ServiceDefiner";
        private const string SerializeOptionsName = "SerializeOptions";
        private const string OptionsName = "Options";

        private IServiceDefiner mServiceDefiner;
        private bool mSerializeOptions = true;
        private OptionCollection mOptions = new OptionCollection();
    }
}
