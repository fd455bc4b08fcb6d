/*
 * Hosts a two-operation greeter service over BasicHttpBinding in the same process, then runs a
 * workflow whose WcfUriProxy scope calls Greet and feeds its result into Length, and prints both
 * results. The ServiceHost is opened before the workflow runs and stays open until
 * WorkflowInvoker.Invoke returns, because the calls go to that host.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Microsoft.CSharp.Activities;
using WFExtended.Activities;
using WFExtended.Framework.ServiceModel;

namespace WFExtended.Example
{
    [ServiceContract]
    public interface IGreeter
    {
        [OperationContract]
        string Greet(string name);

        [OperationContract]
        int Length(string text);
    }

    public class Greeter : IGreeter
    {
        public string Greet(string name) { return "Hello, " + name + "!"; }
        public int Length(string text) { return text.Length; }
    }

    /// <summary>
    /// Hosts a tiny service on 127.0.0.1 and calls two of its operations from a workflow.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var address = new Uri("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8790") + "/greeter");
            using (var host = new ServiceHost(typeof(Greeter), address))
            {
                // An empty relative address puts the endpoint at the base address itself, which is
                // the Uri the workflow's proxy calls.
                host.AddServiceEndpoint(typeof(IGreeter), new BasicHttpBinding(), "");
                host.Open();

                var greeting = new Variable<string>("greeting");
                var length = new Variable<int>("length");
                var workflow = new Sequence
                {
                    Variables = { greeting, length },
                    Activities =
                    {
                        new WcfUriProxy<IGreeter>
                        {
                            // The client binding has to match the host's BasicHttpBinding, or the
                            // calls fail.
                            Binding = new InArgument<Binding>(ctx => new BasicHttpBinding()),
                            Uri = new InArgument<Uri>(ctx => address),
                            Body = new Sequence
                            {
                                Activities =
                                {
                                    new WcfOperationInvoker<string>
                                    {
                                        // The invoker finds the operation by this name on the
                                        // contract. The Parameters keys (name, text) match the
                                        // contract's parameter names, and "proxy" must match the
                                        // variable name the enclosing scope declares for its Body.
                                        OperationName = "Greet",
                                        Proxy = new InArgument<AWcfProxy>(new CSharpValue<AWcfProxy>("proxy")),
                                        Parameters = { { "name", new InArgument<string>("workflow") } },
                                        Result = greeting
                                    },
                                    new WcfOperationInvoker<int>
                                    {
                                        OperationName = "Length",
                                        Proxy = new InArgument<AWcfProxy>(new CSharpValue<AWcfProxy>("proxy")),
                                        Parameters = { { "text", new InArgument<string>(greeting) } },
                                        Result = length
                                    }
                                }
                            }
                        },
                        new InvokeMethod
                        {
                            TargetType = typeof(Console),
                            MethodName = "WriteLine",
                            Parameters =
                            {
                                new InArgument<string>(ctx => string.Format("Greet returned \"{0}\", Length returned {1}", greeting.Get(ctx), length.Get(ctx)))
                            }
                        }
                    }
                };
                // The Sequence runs the invokers in order, so Length reads greeting only after
                // Greet has set it. Greet("workflow") returns "Hello, workflow!", whose 16
                // characters make Length return 16.
                WorkflowInvoker.Invoke(workflow);
            }
        }
    }
}
