/*
 * Shared base for the Twitter activities. It passes each operation name and a placement constraint
 * to the WCF invoker, and it binds Proxy by default to a workflow variable named twitterProxy. It
 * also adds a RateLimitException handler to the invoker's catch list. When auto-retry is enabled
 * in the registered TwitterExtension, the handler waits the configured delay; otherwise it
 * rethrows.
 */
using System;
using System.Activities;
using System.Activities.Statements;
using System.Activities.Validation;
using System.Collections.Generic;
using System.ComponentModel;
using WFExtended.Activities;
using WFExtended.Activities.Designers;
using WFExtended.Framework.Constraints;
using WFExtended.Framework.ServiceModel;

namespace WFExtended.Twitter.Activities
{
	public abstract class TwitterOperationInvoker<T> : WcfOperationInvoker<T>, ITwitterOperationActivity
	{
		public TwitterOperationInvoker(string operationName) :
			base(operationName, GetDefaultConstraints())
		{
			// The expression only resolves if an enclosing scope declares a variable called
			// twitterProxy.
			Proxy = new InArgument<AWcfProxy>(new Microsoft.CSharp.Activities.CSharpValue<AWcfProxy>("twitterProxy"));

			// Both values are read from TwitterExtension when the handler's Sequence starts, so a
			// TwitterExtension must be registered with the workflow host.
			var enableRateLimitAutoRetry = new Variable<bool>("enableRateLimitAutoRetry", c => c.GetExtension<TwitterExtension>().EnableRateLimitAutoRetry);
			var rateLimitDelay = new Variable<TimeSpan>("rateLimitAutoRetryDelay", c => c.GetExtension<TwitterExtension>().RateLimitAutoRetryDelay);

			// Each subclass instance gets its own Catch, because the handler is built inside this
			// constructor.
			_invokercatches.Add(new Catch<RateLimitException>
			{
				Action = new ActivityAction<RateLimitException>
				{
					Handler = new Sequence
					{
						Variables =
						{
							enableRateLimitAutoRetry,
							rateLimitDelay
						},
						Activities =
						{
							new If(enableRateLimitAutoRetry)
							{
								Then = new Sequence
								{
									Activities =
									{
										new Delay
										{
											// On a rate-limit error with auto-retry enabled, the
											// Catch completes normally after the delay instead of
											// letting the exception escape.
											Duration = rateLimitDelay
										}
									}
								},
								Else = new Rethrow()
							}
						},
					}
				}
			});
		}

		/// <summary>
		/// This method is static because it runs in the base-constructor call, before the instance
		/// exists.
		/// </summary>
		static Constraint[] GetDefaultConstraints()
		{
			return new[]
			{
				new BeInsideConstraint<TwitterOperationInvoker<T>>(false, "Proxy", new[] { typeof(TwitterProxy) }).GetConstraint()
			};
		}

		/// <summary>
		/// Returning an empty array means the cache step adds no constraints of its own for Twitter
		/// activities.
		/// </summary>
		protected override Constraint[] GetCacheConstraints()
		{
			return new Constraint[0];
		}

		/// <summary>
		/// These three members are hidden from the property grid; subclasses set Parameters in
		/// Execute and pass OperationName through the constructor.
		/// </summary>
		[Browsable(false)]
		public override InArgument<AWcfProxy> Proxy { get; set; }

		[Browsable(false)]
		public override string OperationName { get; set; }
		[Browsable(false)]
		public override System.Collections.Generic.IDictionary<string, InArgument> Parameters { get; set; }
	}
}
