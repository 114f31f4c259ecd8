/*
 * Adds nothing to BaseVM: the constructor is empty and the class declares no members of its own.
 */
using Jalmevia.Common;
using Jalmevia.Models;
using Jalmevia.Services;
using Xamarin.Forms;

namespace Jalmevia.ViewModels
{
    public class JalmeviaContactPageVM : BaseVM
    {
        public JalmeviaContactPageVM()
        {
            
        }
    }
}
