// Stand-in for TS.MvvmLight: the view-model bases that CommonRegister derives from, handed on to
// the MvvmLightLibs package (change notification and design-mode detection).
namespace TS.MvvmLight
{
    public class BindBase : GalaSoft.MvvmLight.ObservableObject
    {
    }

    public class ViewModelBase : GalaSoft.MvvmLight.ViewModelBase
    {
    }
}
