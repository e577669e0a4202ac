using System.Windows.Controls;

namespace CommonRegister.Views.ViewControls
{
    /// <summary>
    /// Shown over a list whose data could not be loaded.
    /// </summary>
    public partial class CtlNoData : UserControl
    {
        public CtlNoData()
        {
            InitializeComponent();
        }
    }
}
