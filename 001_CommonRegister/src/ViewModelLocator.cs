using CommonRegister.Helpers;
using CommonRegister.Models;
using TS.MvvmLight;

namespace CommonRegister
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator : BindBase
    {
        /// <summary>
        /// Set once by the static constructor and never replaced.
        /// </summary>
        static ViewModelLocator _instance;

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        static ViewModelLocator()
        {
            // The instance is created before the design-mode check, so Instance is never null,
            // even in the designer.
            _instance = new ViewModelLocator();

            // In the designer, setup is skipped and only the bare instance exists.
            if (TS.MvvmLight.ViewModelBase.IsInDesignModeStatic)
            {
                return;
            }

            ConfigPage();
        }

        public static ViewModelLocator Instance
        {
            get
            {
                return _instance;
            }
        }

        static void ConfigPage()
        {

        }

        /// <summary>
        /// This reads through to the helper's current logon view model on every get, so bindings
        /// see whichever logon data is current rather than a copy held here.
        /// </summary>
        internal LogonViewData LoginUserVM
        {
            get { return Helpers.NewRegisterBuyHelper.LogonViewModel.ViewData; }
        }

        public void Clear()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
        }
    }
}
