/*
 * Extends StreamConfiguration so proxying reads as enabled only when both a locally kept flag and
 * remote access are on, and writes that local flag through serialization next to the base fields.
 */
using System;
using System.Runtime.Serialization;

namespace Renlerix.Solsavel.Shared.ElementEngineCommon
{
  [Serializable]
  public class RemoteStreamConfiguration : StreamConfiguration, ISerializable
  {
    public RemoteStreamConfiguration()
    {
    }

    public override bool ProxyEnabled
    {
      get
      {
        // Local true with RemoteAccessEnabled false reads as false, so a value set here can read
        // back differently.
        return mProxyEnabledLocally && RemoteAccessEnabled;
      }
      set
      {
        mProxyEnabledLocally = value;
        UpdateConfiguration();
      }
    }

    #region Serialization Constructor
    private RemoteStreamConfiguration(SerializationInfo info, StreamingContext context) : 
      base(info, context)
    {
      mProxyEnabledLocally = info.GetBoolean("mProxyEnabledLocally");
    }
    #endregion

    public override void GetObjectData(
      SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      info.AddValue("mProxyEnabledLocally", mProxyEnabledLocally);
    }

    private bool mProxyEnabledLocally;
  }
}
