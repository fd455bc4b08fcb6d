/*
 * Workflow activity that creates a place through the AddGeoPlace operation and returns a Place.
 * CacheMetadata binds six string arguments. Name, ContainedWithin, Token, Latitude and Longitude
 * are required; StreetAddress is optional. Execute copies all six into Parameters under camel-case
 * keys and then defers to the base invoker. No defaults are set, so every required value must come
 * from the workflow.
 */
using System.Activities;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows;
using WFExtended.Framework;

using System.Activities.Validation;

using WFExtended.Twitter.Activities.Designers;
using WFExtended.Activities.Designers;
using System.Drawing;

namespace WFExtended.Twitter.Activities
{
	[Description("Creates a new place object at the given latitude and longitude.")]
	[Designer(typeof(AddGeoPlaceDesigner))]
	[ToolboxBitmap(typeof(EntryPoint), "Resources.GeoToolbox.bmp")]
	public class AddGeoPlace : TwitterOperationInvoker<Place>
	{
		public AddGeoPlace() : base("AddGeoPlace") 
		{ 

		}

		[Description("The name a place is known as.")]
		[RequiredArgument]
		[Browsable(true)]
		[Category("Parameters")]
		public InArgument<string> Name { get; set; }

		[Description("This is the place_id which you would like to restrict the search results to.")]
		[RequiredArgument]
		[Browsable(true)]
		[Category("Parameters")]
		public InArgument<string> ContainedWithin { get; set; }

		[Description("The token found in the response from GetSimilarPlaces")]
		[RequiredArgument]
		[Browsable(true)]
		[Category("Parameters")]
		public InArgument<string> Token { get; set; }

		/// <summary>
		/// Coordinates are strings, not numbers, and are forwarded unchanged; nothing here checks
		/// their format or range.
		/// </summary>
		[Description("The latitude to search around.")]
		[RequiredArgument]
		[Browsable(true)]
		[Category("Parameters")]
		public InArgument<string> Latitude { get; set; }

		[Description("The longitude to search around. ")]
		[RequiredArgument]
		[Browsable(true)]
		[Category("Parameters")]
		public InArgument<string> Longitude { get; set; }

		/// <summary>
		/// StreetAddress has no RequiredArgument attribute, matching the false required flag it
		/// gets in CacheMetadata.
		/// </summary>
		[Description("This parameter searches for places which have this given street address.")]
		[Browsable(true)]
		[Category("Parameters")]
		public InArgument<string> StreetAddress { get; set; }

		protected override void CacheMetadata(NativeActivityMetadata metadata)
		{
			var name = new RuntimeArgument( "Name", typeof (string), ArgumentDirection.In, true);
			metadata.Bind(this.Name, name);
			metadata.AddArgument(name);

			var containedWithin = new RuntimeArgument( "ContainedWithin", typeof(string), ArgumentDirection.In, true);
			metadata.Bind(ContainedWithin, containedWithin);
			metadata.AddArgument(containedWithin);

			var token = new RuntimeArgument( "Token", typeof (string), ArgumentDirection.In, true);
			metadata.Bind(this.Token, token);
			metadata.AddArgument(token);


			var latitude = new RuntimeArgument( "Latitude", typeof (string), ArgumentDirection.In, true);
			metadata.Bind(this.Latitude, latitude);
			metadata.AddArgument(latitude);

			var longitude = new RuntimeArgument( "Longitude", typeof (string), ArgumentDirection.In, true);
			metadata.Bind( this.Longitude, longitude);
			metadata.AddArgument(longitude);

			// The false flag lets validation pass when StreetAddress is unbound, unlike the other
			// five arguments.
			var streetAddress = new RuntimeArgument( "StreetAddress", typeof(string), ArgumentDirection.In, false);
			metadata.Bind(StreetAddress, streetAddress);
			metadata.AddArgument(streetAddress);

			base.CacheMetadata(metadata);
		}
		protected override void Execute(NativeActivityContext context)
		{
			// Reset so the six Add calls below start from an empty dictionary on every execution.
			Parameters.Clear();

			Parameters.Add("name", Name);
			Parameters.Add("containedWithin", ContainedWithin);
			Parameters.Add("token", Token);
			Parameters.Add("latitude", Latitude);
			Parameters.Add("longitude", Longitude);
			// StreetAddress is added even when the property was never set, in which case the
			// stored value is null.
			Parameters.Add("streetAddress", StreetAddress);

			base.Execute(context);
		}
	}
}
