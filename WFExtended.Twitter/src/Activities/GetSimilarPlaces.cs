/*
 * Looks up places with similar names near a given point, returning a GeoSearchResult. Latitude,
 * longitude and name are required arguments, and the containing place and street address are
 * optional. Execute passes all five argument objects into Parameters before the base invoker runs.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.GeoToolbox.bmp")]
    [Description("Locates places near the given coordinates which are similar in name.")]
    [Designer(typeof(GetSimilarPlacesDesigner))]
    public class GetSimilarPlaces : TwitterOperationInvoker<GeoSearchResult>
    {
        /// <summary>
        /// No defaults are set, so the three required arguments must be bound in the designer
        /// before the workflow validates.
        /// </summary>
        public GetSimilarPlaces()
            : base("GetSimilarPlaces")
        {
            
        }
       

        /// <summary>
        /// Coordinates are strings rather than numeric types, so nothing in this class checks their
        /// range or format.
        /// </summary>
        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The latitude to search around.")]
        public InArgument<string> Latitude { get; set; }

        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The longitude to search around. ")]
        public InArgument<string> Longitude { get; set; }

        [RequiredArgument]
        [Browsable(true)]
        [Category("Parameters")]
        [Description("The name a place is known as.")]
        public InArgument<string> Name { get; set; }

        /// <summary>
        /// Optional, and it holds a place_id according to its description. When unset it is still
        /// added to Parameters under containedWithin.
        /// </summary>
        [Browsable(true)]
        [Category("Parameters")]
        [Description("This is the place_id which you would like to restrict the search results to.")]
        public InArgument<string> ContainedWithin { get; set; }

        [Browsable(true)]
        [Category("Parameters")]
        [Description("This parameter searches for places which have this given street address.")]
        public InArgument<string> StreetAddress { get; set; }



        /// <summary>
        /// Three arguments are registered as required and two as optional, matching the
        /// RequiredArgument attributes on the properties.
        /// </summary>
        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            RuntimeArgument latitudeArg = new RuntimeArgument("Latitude", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Latitude, latitudeArg);
            metadata.AddArgument(latitudeArg);

            RuntimeArgument longitudeArg = new RuntimeArgument("Longitude", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Longitude, longitudeArg);
            metadata.AddArgument(longitudeArg);

            RuntimeArgument nameArg = new RuntimeArgument("Name", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(Name, nameArg);
            metadata.AddArgument(nameArg);

            RuntimeArgument containedWithinArg = new RuntimeArgument("ContainedWithin", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(this.ContainedWithin, containedWithinArg);
            metadata.AddArgument(containedWithinArg);

            RuntimeArgument streetAddressArg = new RuntimeArgument("StreetAddress", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(StreetAddress, streetAddressArg);
            metadata.AddArgument(streetAddressArg);
            
             
            base.CacheMetadata(metadata);
        }


        protected override void Execute(NativeActivityContext context)
        {
            // Cleared so each run holds just these five entries. The keys are the lower-camel
            // names the base receives, so renaming a property alone leaves them unchanged.
            this.Parameters.Clear();

            this.Parameters.Add("latitude", Latitude);
            this.Parameters.Add("longitude", Longitude);
            this.Parameters.Add("name", Name);
            this.Parameters.Add("containedWithin", this.ContainedWithin);
            this.Parameters.Add("streetAddress", StreetAddress);
            
            base.Execute(context);
        }
    }
}
