/*
 * Code-behind for a page that loads its compiled XAML layout, then binds it to a view model built
 * around a number-picker dialog service.
 */
using TeldaNo.Classes;
using TeldaNo.Interfaces;
using TeldaNo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace TeldaNo.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Home1 : ContentPage
    {
        public Home1()
        {
            InitializeComponent();
            // The dialog service comes from the platform implementation registered with
            // Xamarin.Forms DependencyService.
            BindingContext = new Home1ViewModel(DependencyService.Get<INumberPickerDialog>());
        }
    }
}
