/*
 * Empty interface; Home1ViewModel stores an instance but calls nothing on it.
 */
namespace TeldaNo.Interfaces
{
    public interface INumberPickerDialog
    {
    }
}
