/*
 * Builds the search tweets designer from its XAML, then sets its icon to a drawing brush made from
 * the SearchTweetsDesigner bitmap resource, which ResourceHelper resolves against this.GetType().
 */
using System.Windows.Media;
using WFExtended.Framework;
using System.Activities.Presentation;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for SearchTweetsDesigner.xaml
    /// </summary>
    public partial class SearchTweetsDesigner : ActivityDesigner
    {
        public SearchTweetsDesigner()
        {
            InitializeComponent();
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/SearchTweetsDesigner.bmp"));
        }
    }
}
