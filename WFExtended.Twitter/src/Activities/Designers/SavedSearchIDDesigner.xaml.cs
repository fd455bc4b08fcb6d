using System.Windows;
using System.Windows.Media;

using WFExtended.Framework;
using System.Activities.Presentation;
using WFExtended.Twitter;

namespace WFExtended.Twitter.Activities.Designers
{
    /// <summary>
    /// Interaction logic for SavedSearchIDDesigner.xaml
    /// </summary>
    public partial class SavedSearchIDDesigner : ActivityDesigner
    {
        public SavedSearchIDDesigner()
        {
            InitializeComponent();
            // Shares SavedSearchDesigner.bmp with SavedSearchesDesigner and AddSavedSearchDesigner,
            // so replacing the bitmap changes all three designer icons.
            this.Icon = new DrawingBrush(ResourceHelper.GetImageDrawingFromResource(this.GetType(), @"Resources/SavedSearchDesigner.bmp"));
        }
    }
}
