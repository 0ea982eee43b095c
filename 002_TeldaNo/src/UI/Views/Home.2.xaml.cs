using TeldaNo.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home : ContentPage
    {
        
    }
}
