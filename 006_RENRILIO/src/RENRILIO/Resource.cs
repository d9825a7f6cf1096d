/*
 * Exposes the generated Android resource designer class under the RENRILIO namespace.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace RENRILIO
{
	public class Resource : _Microsoft.Android.Resource.Designer.Resource
	{

	}
}
