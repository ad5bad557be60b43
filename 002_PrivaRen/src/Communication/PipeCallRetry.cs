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
    /// the channel waits for the pipe's preamble answer). Such a call is made again.
    /// </summary>
    public class PipeCallRetry : RealProxy
    {
        private readonly IGMSTService _channel;

        public PipeCallRetry(ChannelFactory<IGMSTService> factory) : base(typeof(IGMSTService))
        {
            _channel = factory.CreateChannel();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    object result = call.MethodBase.Invoke(_channel, call.Args);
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
