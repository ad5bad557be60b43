using System;
using System.ServiceModel;
using PrivaRen.Communication;

namespace ZenroVelConfigurator.Tools
{
    /// <summary>
    /// Channel to the running PrivaRen engine, over the same named pipe the desktop program uses.
    /// </summary>
    public static class EngineProxy
    {
        public static string EngineUrl = "net.pipe://localhost/BRITELINPipe";

        public static IGMSTService CreateService()
        {
            NetNamedPipeBinding binding = new NetNamedPipeBinding()
            {
                ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas()
                {
                    MaxArrayLength = int.MaxValue,
                    MaxStringContentLength = int.MaxValue,
                    MaxDepth = int.MaxValue,
                    MaxBytesPerRead = int.MaxValue,
                    MaxNameTableCharCount = int.MaxValue
                },
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferPoolSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                TransferMode = TransferMode.Streamed,
                SendTimeout = new TimeSpan(1, 0, 0),
                ReceiveTimeout = new TimeSpan(1, 0, 0)
            };
            return (IGMSTService)new PipeCallRetry(new ChannelFactory<IGMSTService>(binding, new EndpointAddress(EngineUrl))).GetTransparentProxy();
        }
    }

    public class MessangeEventArg : EventArgs
    {
        public string Messange { get; private set; }

        public MessangeEventArg(string messange)
        {
            Messange = messange;
        }
    }

    /// <summary>
    /// Kinds of engine measurements (the engine's Measurment.Type: Electrical 1, Medical 2, Manual 3).
    /// </summary>
    public enum TestType
    {
        ELECTRICAL = 1,
        MEDICAL,
        OTHER
    }
}
