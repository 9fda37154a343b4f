/*
 * Builds a .NET Remoting proxy for the server's stream list from a base URL.
 */
using System;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.Shared.PublicStreams
{
    public class RemotingPublicStreamObjectFactory
    {
        public const string PublicStreamListObject = "PublicStreamRemotingObject";
        protected string mUrl;
        public string Url
        {
            get
            {
                return mUrl;
            }
            set
            {
                mUrl = value;
            }
        }

        public RemotingPublicStreamObjectFactory(string theUrl)
        {
            mUrl = theUrl;
        }

        public IPublicStreamList GetPublicStreamList()
        {
            return (IPublicStreamList)Activator.GetObject(typeof(IPublicStreamList), mUrl + PublicStreamListObject);
        }
    }
}
