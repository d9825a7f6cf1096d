/*
 * Item for one photo in the product gallery; it holds only the image path it was created with.
 */
#region Usings

using Assistant.ViewModel.Scan;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using Newtonsoft.Json;

#endregion

namespace Assistant.ViewModel.Product.Photo
{
    public class ProductPhotoItemViewModel : MvxItemViewModel
    {
        public ProductPhotoItemViewModel(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }
}
