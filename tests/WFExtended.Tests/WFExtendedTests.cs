/*
 * Tests WF workflows and WCF proxies against a calculator service. Proxy, Invoker and Param build
 * each workflow: a WcfUriProxy over a Sequence of WcfOperationInvoker children, whose results go
 * through lambda out arguments into Box values that the assertions read after the run. Other tests
 * check validation of misplaced or mismatched invokers and a ContainConstraint on a small test
 * activity. The rest call WcfProxy directly over standard, web and configured endpoints, and
 * against an address with no listener to count retries seen by an error observer.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.Activities.Validation;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Microsoft.CSharp.Activities;
using WFExtended.Activities;
using WFExtended.Framework.Constraints;
using WFExtended.Framework.ServiceModel;
using Xunit;

namespace WFExtended.Tests
{
    public class WFExtendedTests
    {
        /// <summary>
        /// Every call gets a new BasicHttpBinding, and the activities in body run in the given
        /// order inside one Sequence.
        /// </summary>
        private static WcfUriProxy<ICalculator> Proxy(Uri address, params Activity[] body)
        {
            var sequence = new Sequence();
            foreach (var activity in body)
                sequence.Activities.Add(activity);
            return new WcfUriProxy<ICalculator>
            {
                Binding = new InArgument<Binding>(ctx => new BasicHttpBinding()),
                Uri = new InArgument<Uri>(ctx => address),
                Body = sequence
            };
        }

        private static WcfOperationInvoker<T> Invoker<T>(string operation, Expression<Func<ActivityContext, T>> result, params KeyValuePair<string, InArgument>[] parameters)
        {
            // The Proxy argument is the C# expression "proxy", so the invoker only resolves when
            // an enclosing activity makes that name visible; outside one, validation reports an
            // error on the Proxy property.
            var invoker = new WcfOperationInvoker<T>
            {
                OperationName = operation,
                Proxy = new InArgument<AWcfProxy>(new CSharpValue<AWcfProxy>("proxy")),
                Result = new OutArgument<T>(result)
            };
            foreach (var parameter in parameters)
                invoker.Parameters.Add(parameter);
            return invoker;
        }

        /// <summary>
        /// The argument is typed by T, which validation compares with the operation's parameter
        /// type, so Param("b", "2") gives an InArgument&lt;string&gt; and a wrong-type error for an
        /// int parameter.
        /// </summary>
        private static KeyValuePair<string, InArgument> Param<T>(string name, T value)
        {
            return new KeyValuePair<string, InArgument>(name, new InArgument<T>(value));
        }

        [Fact]
        public void WorkflowCallsOperationsAndFaultReachesCaller()
        {
            using (var host = new CalculatorHost())
            {
                var difference = new Box<int>();
                var echo = new Box<string>();
                // Parameters reach the operation by name, whatever their order.
                WorkflowInvoker.Invoke(Proxy(host.Address,
                    Invoker<int>("Subtract", ctx => difference.Value, Param("b", 2), Param("a", 44)),
                    Invoker<string>("Echo", ctx => echo.Value, Param("text", "hello"))));
                // Subtract got b=2 before a=44 and still returned 44 - 2 = 42, so the values were
                // matched by name, not position.
                Assert.Equal(42, difference.Value);
                Assert.Equal("echo:hello", echo.Value);

                // The result lambda writes into a fresh box that is never read; only the fault
                // matters here, and its string detail comes through unchanged as
                // FaultException<string>.
                var fault = Assert.Throws<FaultException<string>>(() => WorkflowInvoker.Invoke(Proxy(host.Address,
                    Invoker<object>("Fail", ctx => new Box<object>().Value, Param("reason", "no way")))));
                Assert.Equal("no way", fault.Detail);
            }
        }

        private static IList<ValidationError> Validate(Activity activity)
        {
            return ActivityValidationServices.Validate(activity).Errors;
        }

        [Fact]
        public void ValidationReportsMisplacedAndMismatchedInvokers()
        {
            var address = new Uri("http://127.0.0.1:1/calculator");
            var outside = Validate(Invoker<int>("Add", ctx => new Box<int>().Value, Param("a", 1), Param("b", 2)));
            // The message must match exactly, including the generic type name
            // WcfOperationInvoker`1.
            Assert.Contains(outside, e => e.PropertyName == "Proxy" && e.Message == "WcfOperationInvoker`1 must be inside activity of Type IWcfProxyActivity");

            var invoker = Invoker<int>("Multiply", ctx => new Box<int>().Value, Param("a", 1), Param("b", 2));
            var workflow = Proxy(address, invoker);
            var unknown = Validate(workflow);
            Assert.Equal("There is no Operation Contract Multiply", Assert.Single(unknown).Message);
            Assert.Equal("Operation", unknown[0].PropertyName);
            // WorkflowInvoker runs the same constraints first and refuses to start.
            var refused = Assert.Throws<InvalidWorkflowException>(() => WorkflowInvoker.Invoke(workflow));
            Assert.Contains("There is no Operation Contract Multiply", refused.Message);
            // A corrected name is no longer reported on the next pass.
            invoker.OperationName = "Add";
            Assert.Empty(Validate(workflow));

            // Leaving out b yields one error that names both the parameter and its expected type,
            // System.Int32.
            var missing = Validate(Proxy(address, Invoker<int>("Add", ctx => new Box<int>().Value, Param("a", 1))));
            Assert.Equal("You must define the parameter b with System.Int32 Type", Assert.Single(missing).Message);

            var wrongType = Validate(Proxy(address, Invoker<int>("Add", ctx => new Box<int>().Value, Param("a", 1), Param("b", "2"))));
            Assert.Equal("Wrong Type for parameter b", Assert.Single(wrongType).Message);

            // With both parameters present and both int, the same Add invoker passes validation
            // with no errors.
            Assert.Empty(Validate(Proxy(address, Invoker<int>("Add", ctx => new Box<int>().Value, Param("a", 1), Param("b", 2)))));
        }

        /// <summary>
        /// A caller's activity that must hold a Delay somewhere below it.
        /// </summary>
        private class NeedsDelay : NativeActivity
        {
            public NeedsDelay()
            {
                // The constraint looks for a Delay under the Body property, and the test below
                // shows a Delay two Sequences deep satisfies it, so the search goes past direct
                // children.
                Constraints.Add(new ContainConstraint<NeedsDelay>(false, "Body", typeof(Delay)).GetConstraint());
            }

            public Activity Body { get; set; }

            protected override void CacheMetadata(NativeActivityMetadata metadata)
            {
                // Body must be registered as a child so that validation can walk into it; Execute
                // never schedules it, since this activity is only ever validated.
                metadata.AddChild(Body);
            }

            protected override void Execute(NativeActivityContext context)
            {
            }
        }

        [Fact]
        public void ContainConstraintReportsMissingChildType()
        {
            var missing = Validate(new NeedsDelay { Body = new Sequence { Activities = { new Sequence() } } });
            // The assertion compares the full text exactly, doubled spaces included, so any change
            // to the constraint's message breaks it.
            Assert.Equal("NeedsDelay doesn't contains no  activities of type  Delay", Assert.Single(missing).Message);
            Assert.Empty(Validate(new NeedsDelay { Body = new Sequence { Activities = { new Sequence { Activities = { new Delay { Duration = TimeSpan.Zero } } } } } }));
        }

        /// <summary>
        /// An observer attached to an endpoint, as its behaviors carry it.
        /// </summary>
        private class CountingObserver : IEndpointBehavior, IServiceErrorObserver
        {
            /// <summary>
            /// One entry is added per OnError call, so the retry test can count attempts.
            /// </summary>
            public List<Exception> Errors = new List<Exception>();
            /// <summary>
            /// When set, OnError throws after recording the error, which stops the proxy's retries.
            /// </summary>
            public bool Throw;

            public void OnError(Exception exception)
            {
                Errors.Add(exception);
                if (Throw)
                    throw new InvalidOperationException("observer stopped it");
            }

            /// <summary>
            /// These behavior members do nothing; the type is an IEndpointBehavior only so it can
            /// be placed in an endpoint's EndpointBehaviors, where the proxy finds it as an
            /// observer.
            /// </summary>
            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime) { }
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }

        [Fact]
        public void WcfProxyCallsStandardWebAndConfiguredEndpoints()
        {
            using (var host = new CalculatorHost(18731))
            {
                using (var proxy = new WcfProxy<ICalculator> { ChannelType = ChannelType.Standard, EndPoint = host.Endpoint(host.Address) })
                {
                    Assert.Equal(5, proxy.CallOperation<int>("Add", 2, 3));
                    // After Dispose the next call opens a fresh factory.
                    proxy.Dispose();
                    Assert.Equal("echo:again", proxy.CallOperation("Echo", "again"));
                }

                var web = new WcfProxy<ICalculator>
                {
                    ChannelType = ChannelType.Web,
                    EndPoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(ICalculator)), new WebHttpBinding(), new EndpointAddress(host.WebAddress))
                };
                // The web channel reaches the host's separate web address over WebHttpBinding and
                // gives the same Add result, 3 + 4 = 7.
                Assert.Equal(7, web.CallOperation<int>("Add", 3, 4));

                // The endpoint is looked up by the name calculator instead of being built in code.
                var configured = new WcfProxy<ICalculator> { ChannelType = ChannelType.Standard, EndPoint = new ServiceEndpointConfiguration("calculator") };
                Assert.Equal("echo:configured", configured.CallOperation<string>("Echo", "configured"));

                var duplex = new WcfProxy<ICalculator> { ChannelType = ChannelType.Duplex, EndPoint = host.Endpoint(host.Address) };
                // A duplex channel type is refused with NotSupportedException when an operation is
                // called.
                Assert.Throws<NotSupportedException>(() => duplex.CallOperation("Echo", "x"));
            }
        }

        [Fact]
        public void WcfProxyRetriesCommunicationFailuresUntilAnObserverStopsIt()
        {
            // No host is opened in this test, so every call to this address fails with a
            // CommunicationException.
            var nowhere = new Uri(string.Format("http://127.0.0.1:{0}/calculator", CalculatorHost.FreePort()));
            var observer = new CountingObserver();
            var endpoint = new ServiceEndpoint(ContractDescription.GetContract(typeof(ICalculator)), new BasicHttpBinding(), new EndpointAddress(nowhere));
            endpoint.EndpointBehaviors.Add(observer);
            // With 2 retries the call is tried three times: 1 first attempt + 2 retries gives the
            // 3 errors asserted below, and the exception thrown to the caller is the last one
            // observed.
            var proxy = new WcfProxy<ICalculator>(2, TimeSpan.FromMilliseconds(10)) { ChannelType = ChannelType.Standard, EndPoint = endpoint };
            var failure = Assert.ThrowsAny<CommunicationException>(() => proxy.CallOperation<int>("Add", 1, 1));
            Assert.Equal(3, observer.Errors.Count);
            Assert.Same(failure, observer.Errors.Last());

            observer.Errors.Clear();
            observer.Throw = true;
            // The observer's own exception replaces the communication failure and ends the call
            // after one attempt, so exactly one error is recorded.
            var stopped = Assert.Throws<InvalidOperationException>(() => proxy.CallOperation<int>("Add", 1, 1));
            Assert.Equal("observer stopped it", stopped.Message);
            Assert.Single(observer.Errors);
        }
    }
}
