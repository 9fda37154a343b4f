using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using GENERICGPILib;
using Renlerix.Solsavel.BackEnd.GPI;
using Renlerix.Solsavel.Shared.ElementEngineCommon;
using Xunit;

namespace Renlerix.Tests
{
	/// <summary>The clip server's GPI adapter: inputs on the GPI card command the streams.</summary>
	public class GPIAdapterTests
	{
		/// <summary>An IStream that notes the methods called on it; members answer their type's default.</summary>
		class CommandedStream : RealProxy
		{
			public readonly List<string> Calls = new List<string>();

			public CommandedStream() : base(typeof(IStream)) { }

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage call = (IMethodCallMessage)msg;
				Type type = ((MethodInfo)call.MethodBase).ReturnType;
				if (!call.MethodName.StartsWith("get_"))
					Calls.Add(call.MethodName);
				object value = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
				return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
			}
		}

		[Fact]
		public void AnInputBitCommandsItsChannelsStream()
		{
			CommandedStream first = new CommandedStream(), second = new CommandedStream();
			GPIAdapter adapter = new GPIAdapter(0);
			adapter.BitSense = true;
			adapter.Add(new GPIChannel { Strm = (IStream)first.GetTransparentProxy() });
			adapter.Add(new GPIChannel { Strm = (IStream)second.GetTransparentProxy() });

			// Bits 8-15 belong to the second channel: bit 8 cues it, bit 12 stops it.
			GenericGPI card = new GenericGPI();
			card.SetInput(0, 8, true);
			card.SetInput(0, 12, true);
			card.SetInput(1, 8, false);

			Assert.Equal(new[] { "PlayCue", "Stop" }, second.Calls);
			Assert.Empty(first.Calls);
		}
	}
}
