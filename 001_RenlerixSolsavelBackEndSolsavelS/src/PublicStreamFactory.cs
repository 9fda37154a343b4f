/*
 * Hands out remotable wrappers around one server-side Stream. Info reads the wrapped stream's info
 * directly, and each CreatePublicStream call builds a new PublicStream over a new RemoteStream,
 * with its own RepositoryClient made from the shared repository factory.
 */
using System;
using Renlerix.Solsavel.Shared.PublicStreams;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Renlerix.Solsavel.Shared.RepositoryCommon;

namespace Renlerix.Solsavel.BackEnd.SolsavelServer
{
    /// <summary>
    /// Marked Serializable and not derived from MarshalByRefObject, so remoting passes this factory
    /// by value rather than by reference.
    /// </summary>
    [Serializable]
    public class PublicStreamFactory:IPublicStreamFactory
    {
        protected Stream mStream;
        protected RemotingRepositoryObjectFactory mRepoFactory;

        public PublicStreamFactory(Stream stream, RemotingRepositoryObjectFactory repoFactory)
        {
            mStream=stream;
            mRepoFactory=repoFactory;
        }
        
        public Renlerix.Solsavel.Shared.PublicStreams.StreamInfo Info
        {
            get
            {
                return mStream.Info;
            }
        }

        public IPublicStream CreatePublicStream()
        {
            PublicStream ps = new PublicStream(new RemoteStream(mStream));
            ps.RepoClient=new RepositoryClient(mRepoFactory,false);
            return ps;

        }
    }

}
