// What Silverlight's XAML build generates from Page.xaml: InitializeComponent loads the file into
// this page, which puts Game1 on it, and sets the fields of its named elements.
namespace HyperDodgeSpaceStuff
{
    public partial class Page : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Grid LayoutRoot;
        internal HyperDodgeSpaceStuff.Game1 game;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded) return;
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/HyperDodgeSpaceStuff;component/Page.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.game = ((HyperDodgeSpaceStuff.Game1)(this.FindName("game")));
        }
    }
}
