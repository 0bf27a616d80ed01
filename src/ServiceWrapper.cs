/*
 * Creates a typed WCF client channel over unsecured net.tcp to host:port/KGnFvextWCF, the path the
 * AppServer stub listens on; the factory is not kept.
 */
using System.ServiceModel;

namespace KactusDiscovery
{

public class ServiceWrapper<T>
{
    public T Channel { get; private set; }

    public ServiceWrapper(string pServidor, string pPuerto)
    {
        ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
            new EndpointAddress("net.tcp://" + pServidor + ":" + pPuerto + "/KGnFvextWCF"));
        Channel = factory.CreateChannel();
    }
}

} // namespace KactusDiscovery
