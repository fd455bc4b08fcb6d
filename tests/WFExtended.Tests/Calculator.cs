/*
 * A small WCF calculator service for tests, hosted twice on loopback: once over SOAP with
 * BasicHttpBinding at Address, and once over REST through WebServiceHost at WebAddress, on a
 * second port. Endpoint builds a client-side endpoint that matches the SOAP host, and FreePort
 * supplies ports for both the hosts and other tests. Box gives a workflow's out argument a place
 * to land.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;

namespace WFExtended.Tests
{
    [ServiceContract]
    public interface ICalculator
    {
        [OperationContract, WebGet(UriTemplate = "add?a={a}&b={b}")]
        int Add(int a, int b);

        [OperationContract]
        int Subtract(int a, int b);

        [OperationContract, WebGet(UriTemplate = "echo?text={text}")]
        string Echo(string text);

        [OperationContract, FaultContract(typeof(string))]
        void Fail(string reason);
    }

    public class Calculator : ICalculator
    {
        public int Add(int a, int b) { return a + b; }
        public int Subtract(int a, int b) { return a - b; }
        public string Echo(string text) { return "echo:" + text; }
        /// <summary>
        /// The detail and the reason are both the given text; since Fail declares
        /// FaultContract(typeof(string)), a SOAP client can catch it as
        /// FaultException&lt;string&gt;.
        /// </summary>
        public void Fail(string reason) { throw new FaultException<string>(reason, reason); }
    }

    /// <summary>
    /// The calculator hosted on 127.0.0.1, over SOAP (Address) and REST (WebAddress).
    /// </summary>
    public sealed class CalculatorHost : IDisposable
    {
        private readonly ServiceHost _host;
        private readonly WebServiceHost _webHost;

        public CalculatorHost(int port = 0)
        {
            // Port 0 asks FreePort for an unused loopback port; any other value is used as given
            // for the SOAP host.
            Address = new Uri(string.Format("http://127.0.0.1:{0}/calculator", port == 0 ? FreePort() : port));
            _host = new ServiceHost(typeof(Calculator), Address);
            _host.AddServiceEndpoint(typeof(ICalculator), new BasicHttpBinding(), "");
            _host.Open();
            // The REST host always gets its own free port, so WebAddress differs from Address in
            // the port even when a port was passed in.
            WebAddress = new Uri(string.Format("http://127.0.0.1:{0}/calculator", FreePort()));
            _webHost = new WebServiceHost(typeof(Calculator), WebAddress);
            _webHost.Open();
        }

        public Uri Address { get; private set; }

        public Uri WebAddress { get; private set; }

        public ServiceEndpoint Endpoint(Uri address)
        {
            // Any address is paired with the same contract and BasicHttpBinding as the SOAP host,
            // so a client built from it can call Address.
            return new ServiceEndpoint(ContractDescription.GetContract(typeof(ICalculator)), new BasicHttpBinding(), new EndpointAddress(address));
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the OS pick a free port; the listener is stopped at once so
            // that the caller can bind the port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // The SOAP host is closed first; if its Close throws, the REST host stays open.
            _host.Close();
            _webHost.Close();
        }
    }

    /// <summary>
    /// Where a workflow's out argument lands, read by the test after the run.
    /// </summary>
    public class Box<T>
    {
        public T Value;
    }
}
