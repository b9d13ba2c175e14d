using System.Windows.Controls;

namespace CommonRegister.Views
{
    /// <summary>
    /// Content of the confirm box; ConfirmViewModel.Instance is its DataContext.
    /// </summary>
    public partial class ConfirmView : UserControl
    {
        public ConfirmView()
        {
            InitializeComponent();
        }
    }
}
