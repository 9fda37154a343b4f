/*
 * Tests fetching thumbnails over HTTP through the provider registry. ThumbnailFrom builds the
 * options from a URL and checks that the registry picks the HTTP provider for them. It then runs
 * the fetch on a worker task with a 10 second guard. One test serves a red PNG once from an
 * HttpListener; the other points at a port that accepts connections but never answers.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Renlerix.Communications.Web;
using Renlerix.NorreNor;
using Renlerix.Utility;
using Renlerix.Utility.Options;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>
	/// A caller asks the thumbnail registry for the provider its options name and takes the
	/// thumbnail from a small HTTP server on 127.0.0.1.
	/// </summary>
	public class HttpThumbnailTests
	{
		private static byte[] ThumbnailFrom(string theUrl)
		{
			OptionCollection theOptions = new HttpThumbnailProvider().CreateProviderOptions(theUrl);
			IThumbnailProvider theProvider = ThumbnailProviderRegistry.Instance.GetThumbnailProvider(theOptions);
			Assert.IsType<HttpThumbnailProvider>(theProvider);
			// GetThumbnail waits on the fetch without a limit of its own; guard the test run.
			Task<byte[]> theCall = Task.Run(() => theProvider.GetThumbnail(theOptions));
			// Wait returns false after 10000 ms, which fails the test; Result is read only once
			// the task has finished.
			Assert.True(theCall.Wait(10000), "GetThumbnail hung");
			return theCall.Result;
		}

		[Fact]
		public void ThumbnailIsFetchedFromAnHttpServer()
		{
			byte[] thePng;
			using (Bitmap theBitmap = new Bitmap(40, 30))
			using (MemoryStream theStream = new MemoryStream())
			{
				using (Graphics theGraphics = Graphics.FromImage(theBitmap))
					theGraphics.Clear(Color.Red);
				theBitmap.Save(theStream, ImageFormat.Png);
				thePng = theStream.ToArray();
			}
			// Port 0 lets the system choose a free port. The listener is stopped again so that
			// HttpListener can take that port.
			TcpListener theProbe = new TcpListener(IPAddress.Loopback, 0);
			theProbe.Start();
			int thePort = ((IPEndPoint)theProbe.LocalEndpoint).Port;
			theProbe.Stop();
			HttpListener theServer = new HttpListener();
			theServer.Prefixes.Add("http://127.0.0.1:" + thePort + "/");
			theServer.Start();
			try
			{
				// Only one request is served; Close ends the response so the client receives the
				// whole body.
				theServer.BeginGetContext(theResult =>
				{
					HttpListenerContext theContext = theServer.EndGetContext(theResult);
					theContext.Response.ContentType = "image/png";
					theContext.Response.OutputStream.Write(thePng, 0, thePng.Length);
					theContext.Response.Close();
				}, null);

				using (Bitmap theThumb = (Bitmap)ImageProcessing.GetThumbnail(ThumbnailFrom("http://127.0.0.1:" + thePort + "/red.png")))
				{
					// The thumbnail keeps the 40 by 30 size, and its middle pixel (20, 15) must
					// still be red, within 15 of each channel's limit.
					Assert.Equal(new Size(40, 30), theThumb.Size);
					Color thePixel = theThumb.GetPixel(20, 15);
					Assert.True(thePixel.R > 240 && thePixel.G < 16 && thePixel.B < 16, thePixel.ToString());
				}
			}
			finally
			{
				theServer.Close();
			}
		}

		[Fact]
		public void ServerThatNeverAnswersGivesNullAfterTheFetchTimeout()
		{
			// This listener is started but never accepts, so the connection queues and the request
			// gets no reply.
			TcpListener theSilent = new TcpListener(IPAddress.Loopback, 0);
			theSilent.Start();
			try
			{
				DateTime theStart = DateTime.Now;
				Assert.Null(ThumbnailFrom("http://127.0.0.1:" + ((IPEndPoint)theSilent.LocalEndpoint).Port + "/none.png"));
				// The null must come from the provider's own timeout, between 1.5 and 6 seconds,
				// which is well short of the 10 second guard.
				Assert.InRange((DateTime.Now - theStart).TotalSeconds, 1.5, 6);
			}
			finally
			{
				theSilent.Stop();
			}
		}
	}
}
