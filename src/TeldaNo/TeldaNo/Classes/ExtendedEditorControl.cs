/*
 * Editor subclass that adds no members and behaves as an Editor.
 */
using Xamarin.Forms;

namespace TeldaNo.Classes
{
    public class ExtendedEditorControl : Editor
    {
    }
}
