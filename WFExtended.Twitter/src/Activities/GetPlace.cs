/*
 * Defines an activity that fetches a single place by its string ID and returns a Place result.
 * CacheMetadata registers PlaceID as a required argument, and Execute passes it under the placeID
 * key before calling the base Execute.
 */
using System.Activities;
using System.ComponentModel;
using System.Drawing;
using WFExtended.Twitter.Activities.Designers;

namespace WFExtended.Twitter.Activities
{
     [ToolboxBitmap(typeof(EntryPoint), "Resources.GeoToolbox.bmp")]
    [Designer(typeof(GetPlaceDeisgner))]
    [Description("Returns all the information about a known place.")]
    public class GetPlace : TwitterOperationInvoker<Place>
    {
        public GetPlace() : base("GetPlace")
       {

       }

        /// <summary>
        /// No default is set, so a workflow must bind a place ID before validation passes.
        /// </summary>
        [RequiredArgument]
        [Category("Parameters"),Browsable(true), Description("A place in the world. These IDs can be retrieved from ReverseGeoCode")]
        public InArgument<string> PlaceID { get; set; }

        protected override void CacheMetadata(NativeActivityMetadata metadata)
        {
            var placeIDArgument = new RuntimeArgument("PlaceID", typeof(string), ArgumentDirection.In, true);
            metadata.Bind(PlaceID, placeIDArgument);
            metadata.AddArgument(placeIDArgument);

            base.CacheMetadata(metadata);
        }

        protected override void Execute(NativeActivityContext context)
        {
            Parameters.Clear();
            Parameters.Add("placeID", PlaceID);
            base.Execute(context);
        }
    }
}
