/*
 * Hosts the XAML-defined page; the constructor only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace HyperDodgeSpaceStuff
{
    public partial class Page : UserControl
    {
        public Page()
        {
            InitializeComponent();
        }
    }
}
