/*
 * Pages through product photos that are passed in as a list of image paths. Prepare and
 * ReloadFromBundle both build Images through InitWithImages. The paths and PageIndex are saved to
 * the bundle, so a recreated page returns to the same photo. The two commands move PageIndex one
 * step at a time within the image range.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.ViewModel.Scan;
using Assistant.ViewModel.Scan.Items;
using RENRILIO.Commands;
using RENRILIO.ViewModel;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using RENRILIO.Extensions;
using RENRILIO.Reporting;

namespace Assistant.ViewModel.Product.Photo
{
    public class ProductPhotoViewModel : PageViewModel<IList<string>>
    {
        private int _pageIndex;
        private IList<string> _imagePaths;

        public ProductPhotoViewModel()
        {
            GoNextCommand = new SafeCommand(GoNext);
            GoPreviousCommand = new SafeCommand(GoPrevious);
			}

        public ISafeCommand GoNextCommand { get; }

        public ISafeCommand GoPreviousCommand { get; }

        public IList<ProductPhotoItemViewModel> Images { get; private set; }

        public int PageIndex
        {
            get => _pageIndex;
            set => SetProperty(ref _pageIndex, value);
        }
		
		public override void Prepare(IList<string> parameter)
		{
			InitWithImages(parameter);
		}

		protected override void SaveStateToBundle(IMvxBundle bundle)
		{
            base.SaveStateToBundle(bundle);
            // The paths are stored as JSON under the nameof key "_imagePaths", and
            // ReloadFromBundle reads the same key back.
            bundle.Data[nameof(_imagePaths)] = JsonConvert.SerializeObject(_imagePaths);
			bundle.Data[nameof(PageIndex)] = PageIndex.ToString();
		}

		protected override void ReloadFromBundle(IMvxBundle state)
		{
			base.ReloadFromBundle(state);
			
			var imagesJson = state.Data[nameof(_imagePaths)];
			if (imagesJson.IsNotEmpty())
			{
				var images = JsonConvert.DeserializeObject<IList<string>>(imagesJson);
				InitWithImages(images);
                // PageIndex is restored only when saved paths exist; it is parsed back from the
                // string written by SaveStateToBundle.
                PageIndex = int.Parse(state.Data[nameof(PageIndex)]);
            }
        }

        private void GoPrevious()
        {
            RenrilioLogger.Trace<ProductPhotoViewModel>("GoPrevious");

            if (PageIndex <= 0)
            {
                return;
            }

            PageIndex--;
        }

        private void GoNext()
        {
            RenrilioLogger.Trace<ProductPhotoViewModel>("GoNext");

            // Stops at the last image: with three images, index 2 stays at 2.
            if (PageIndex == Images.Count - 1)
            {
                return;
            }

            PageIndex++;
        }

		private void InitWithImages(IList<string> images)
		{
			_imagePaths = images;

			// On an empty list Images is not rebuilt and keeps its previous value.
			if (_imagePaths.IsEmpty())
			{
				return;
			}

            Images= new List<ProductPhotoItemViewModel>(_imagePaths.Select(i => new ProductPhotoItemViewModel(i)));
        }
    }
}
