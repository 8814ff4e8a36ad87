// What Silverlight's XAML build generates from App.xaml: InitializeComponent loads the file into
// this application.
namespace HyperDodgeSpaceStuff
{
    public partial class App : System.Windows.Application
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/HyperDodgeSpaceStuff;component/App.xaml", System.UriKind.Relative));
        }
    }
}
