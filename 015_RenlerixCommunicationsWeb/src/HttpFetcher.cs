/*
 * Fetches a resource over HTTP with a blocking request, keeps the response open so its body stream
 * stays readable through the base fetcher, and copies the reported length and content type into
 * fields. Dispose closes that response.
 */
using System;
using System.Runtime.CompilerServices;
using System.Net;
using System.IO;


namespace Renlerix.Communications.Web
{
	public class HttpFetcher : Fetcher
	{
		private Renlerix.Logging.ILogger logger;

		protected long _contentLength;

		protected string _contentType;

		protected NetworkCredential _credentials;

		protected Uri _uri;

		/// <summary>
		/// Held until Dispose because the body stream in base._stream belongs to this response.
		/// </summary>
		private HttpWebResponse ws;

		public long ContentLength
		{
			get
			{
				return this._contentLength;
			}
		}

		public string ContentType
		{
			get
			{
				return this._contentType;
			}
		}

		public NetworkCredential Credentials
		{
			get
			{
				return this._credentials;
			}
			set
			{
				this._credentials = value;
			}
		}

		public Uri Uri
		{
			get
			{
				return this._uri;
			}
			set
			{
				this._uri = value;
			}
		}

		public HttpFetcher(Uri uri, NetworkCredential credentials, object extraInfo)
		{
			this._uri = uri;
			this._credentials = credentials;
			this.ExtraInfo = extraInfo;
			this.logger = Renlerix.Logging.DefaultLoggingFactory.GetFromMORepo().CreateNewLogger("HttpFetcher", "HttpFetcher");
		}

		/// <summary>
		/// Passes an empty NetworkCredential rather than null.
		/// </summary>
		public HttpFetcher(Uri uri, object extraInfo) : this(uri, new NetworkCredential(), extraInfo)
		{
		}

		public override void Dispose()
		{
			base.Dispose();
			if (this.ws != null)
			{
				this.ws.Close();
			}
		}

		/// <summary>
		/// Failures are logged, not thrown, and onDone still runs, so the callback must cope with
		/// an unset stream and zero length.
		/// </summary>
		public override void Fetch(Fetcher.FetchDoneCallback onDone)
		{
			try
			{
				HttpWebRequest webRequest = (HttpWebRequest)System.Net.WebRequest.Create(this._uri);
				webRequest.KeepAlive = false;
				webRequest.Credentials = this._credentials;
				// In milliseconds, so GetResponse gives up after two seconds.
				webRequest.Timeout = 2000;
				this.ws = (HttpWebResponse)webRequest.GetResponse();
				base._stream = this.ws.GetResponseStream();
				// HttpWebResponse reports -1 when the server sends no length.
				this._contentLength = this.ws.ContentLength;
				this._contentType = this.ws.ContentType;
			}
			catch (Exception exception)
			{
				this.logger.LogException(exception);
			}
			if (onDone != null)
			{
				onDone(this);
			}
		}
	}
}
