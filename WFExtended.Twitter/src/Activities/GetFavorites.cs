/*
 * Defines a workflow activity that has the base invoker run the "GetFavorites" operation and
 * return a list of statuses. Its six inputs choose the user by ID or screen name, the page size
 * and an ID window. CacheMetadata registers them with the runtime, and Execute copies them into
 * the shared Parameters collection before handing off to the base Execute. Only Count and
 * IncludeEntities are required, and the constructor gives both a default.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.CSharp.Activities;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
	[ToolboxBitmap(typeof(EntryPoint), "Resources.FavoriteToolbox.bmp")]
	[Description("Returns the 20 most recent Tweets favorited by the authenticating or specified user.")]
	[Designer(typeof(GetFavoritesDesigner))]
	public class GetFavorites : TwitterOperationInvoker<List<Status>>
	{
		public GetFavorites()
			: base("GetFavorites")
		{
			// Count defaults to 20, matching the described 20 most recent tweets. Like
			// IncludeEntities it is a required argument, so these defaults keep an unedited
			// activity valid.
			Count = new InArgument<Int32>(new CSharpValue<Int32>("20"));
			IncludeEntities = new InArgument<Boolean>(new CSharpValue<Boolean>("true"));
		}

		[Category("Parameters"), Browsable(true)]
		[Description("The ID of the user for whom to return results for.")]
		public InArgument<String> UserID { get; set; }

		[Category("Parameters"), Browsable(true)]
		[Description("The screen name of the user for whom to return results for.")]
		public InArgument<String> Username { get; set; }

		[Category("Navigation"), Browsable(true)]
		[Description("Number of tweets per page")]
		[RequiredArgument]
		public InArgument<Int32> Count { get; set; }

		/// <summary>
		/// SinceID and MaxID are strings, so IDs pass through as text and no numeric parsing
		/// happens here.
		/// </summary>
		[Category("Navigation"), Browsable(true)]
		[Description("Results with an ID greater than")]
		public InArgument<String> SinceID { get; set; }

		[Category("Navigation"), Browsable(true)]
		[Description("Results with an ID less than")]
		public InArgument<String> MaxID { get; set; }

		[Category("Parameters"), Browsable(true)]
		[Description("The entities node will be disincluded when set to false")]
		[RequiredArgument]
		public InArgument<Boolean> IncludeEntities { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			// The identity arguments are optional (false), so neither UserID nor Username is
			// enforced, and this activity does not check that one of them is set.
			RuntimeArgument userIDArgument = new RuntimeArgument("UserID", typeof(String), ArgumentDirection.In, false);
			metadata.Bind(UserID, userIDArgument);
			metadata.AddArgument(userIDArgument);

			RuntimeArgument usernameArgument = new RuntimeArgument("Username", typeof(String), ArgumentDirection.In, false);
			metadata.Bind(Username, usernameArgument);
			metadata.AddArgument(usernameArgument);

			RuntimeArgument countArgument = new RuntimeArgument("Count", typeof(Int32), ArgumentDirection.In, true);
			metadata.Bind(Count, countArgument);
			metadata.AddArgument(countArgument);

			RuntimeArgument sinceIDArgument = new RuntimeArgument("SinceID", typeof(string), ArgumentDirection.In, false);
			metadata.Bind(SinceID, sinceIDArgument);
			metadata.AddArgument(sinceIDArgument);

			RuntimeArgument maxIDArgument = new RuntimeArgument("MaxID", typeof(string), ArgumentDirection.In, false);
			metadata.Bind(MaxID, maxIDArgument);
			metadata.AddArgument(maxIDArgument);

			RuntimeArgument includeEntitiesArgument = new RuntimeArgument("IncludeEntities", typeof(bool), ArgumentDirection.In, true);
			metadata.Bind(IncludeEntities, includeEntitiesArgument);
			metadata.AddArgument(includeEntitiesArgument);

			base.CacheMetadata(metadata);
		}

		protected override void Execute(NativeActivityContext context)
		{
			// Every key is added on each run, including optional ones left unbound, so the
			// collection always holds six entries. Clearing first keeps a re-executed instance
			// from adding them again.
			Parameters.Clear();

			Parameters.Add("userID", UserID);
			Parameters.Add("username", Username);
			Parameters.Add("count", Count);
			Parameters.Add("sinceID", SinceID);
			Parameters.Add("maxID", MaxID);
			Parameters.Add("includeEntities", IncludeEntities);

			base.Execute(context);
		}
	}
}
