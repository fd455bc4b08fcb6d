/*
 * Returns trend locations as a List<TrendLocation>, switching between two remote operations
 * depending on whether coordinates are supplied. CacheMetadata picks the operation name from the
 * two argument expressions. Execute applies the same test to decide whether to add the coordinates
 * to Parameters, which keeps the chosen operation and its parameters in step.
 */
using System.Activities;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
    [ToolboxBitmap(typeof(EntryPoint), "Resources.TrendToolbox.bmp")]
    [Designer(typeof(GetTrendLocationsDesigner))]
    [Description("Returns the locations that Twitter has trending topic information for.")]
    public class GetTrendLocations : TwitterOperationInvoker<List<TrendLocation>>
    {
        public GetTrendLocations()
            : base("GetTrendLocations")
        {
            // Both arguments start out non-null with no expression, so the Expression check in
            // Execute can read them without a null test.
            this.Latitude = new InArgument<string>();
            this.Longitude = new InArgument<string>();
        }

        [Category("Parameters")]
        [Browsable(true)]
        [Description("The latitude to search around.")]
        public InArgument<string> Latitude { get; set; }

        [Category("Parameters")]
        [Browsable(true)]
        [Description("The longitude to search around. ")]
        public InArgument<string> Longitude { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            if (this.Latitude != null && this.Longitude != null)
            {
                // Both expressions must be present to pick the options variant. For example, with
                // Latitude bound and Longitude left empty, the plain GetTrendLocations name is
                // used and Execute adds no coordinates. If either property is null, the name stays
                // as it was.
                if (this.Latitude.Expression != null && this.Longitude.Expression != null)
                {
                    OperationName = "GetTrendLocationsWithOptions";
                }
                else
                {
                    OperationName = "GetTrendLocations";
                }
            }

            // Both arguments are optional, so either path validates.
            RuntimeArgument latitudeArg = new RuntimeArgument("Latitude", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(Latitude, latitudeArg);
            metadata.AddArgument(latitudeArg);

            RuntimeArgument longitudeArg = new RuntimeArgument("Longitude", typeof(string), ArgumentDirection.In, false);
            metadata.Bind(Longitude, longitudeArg);
            metadata.AddArgument(longitudeArg);
            
             
            base.CacheMetadata(metadata);
        }


        protected override void Execute(NativeActivityContext context)
        {
            this.Parameters.Clear();

            // This is the same test as in CacheMetadata, and it must stay identical, or the
            // parameters would not fit the operation chosen there.
            if (this.Latitude.Expression != null && this.Longitude.Expression != null)
            {
                this.Parameters.Add("latitude", Latitude);
                this.Parameters.Add("longitude", Longitude);
            }
            
            base.Execute(context);
        }
    }
}
