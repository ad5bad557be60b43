using System;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Threading;

namespace PrivaRen.Communication
{
    /// <summary>
    /// Client side of the named pipe under Mono: its pipe listener makes a new pipe after every call,
    /// and a call that connects in that moment is reset before its request is sent (IOException while
    /// the channel waits for the pipe's preamble answer). Such a call is made again. The listener serves
    /// one connection at a time and resets those that wait meanwhile, so the calls of one program, from
    /// all its channels (a window loading its trees on threads while the main window draws its tree),
    /// wait for each other: racing each other, one call lost every try.
    /// </summary>
    public class PipeCallRetry : RealProxy
    {
        private static readonly object Calls = new object();
        private readonly IGMSTService _channel;
        private readonly Uri _address;

        public PipeCallRetry(ChannelFactory<IGMSTService> factory) : base(typeof(IGMSTService))
        {
            _channel = factory.CreateChannel();
            _address = factory.Endpoint.Address.Uri;
        }

        /// <summary>
        /// Mono's pipe client waits without end for a pipe nobody serves, where .NET fails at once with
        /// EndpointNotFoundException; under Mono the pipe is a socket in the temporary folder.
        /// </summary>
        private bool IsServed()
        {
            string socket = Path.Combine(Path.GetTempPath(), "CoreFxPipe_" + _address.AbsolutePath.Substring(1).Replace('/', '\\'));
            return Environment.OSVersion.Platform == PlatformID.Win32NT || SpinWait.SpinUntil(() => File.Exists(socket), 2000);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            if (!IsServed())
                return new ReturnMessage(new EndpointNotFoundException("There was no endpoint listening at " + _address + "."), call);
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    object result;
                    lock (Calls) result = call.MethodBase.Invoke(_channel, call.Args);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (System.Reflection.TargetInvocationException e) when (e.InnerException is IOException && attempt < 5)
                {
                    Thread.Sleep(50);
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    return new ReturnMessage(e.InnerException, call);
                }
            }
        }
    }
}
