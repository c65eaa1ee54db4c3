// Stand-in for the MaterialDesignThemes package, which is not served here: just the Badged and
// PackIcon controls that MainWindow.xaml uses. PackIcon shows its Kind as text instead of a glyph.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        Magnify,
        Printer
    }

    public class Badged : ContentControl
    {
    }

    public class PackIcon : TextBlock
    {
        private PackIconKind kind;

        public PackIconKind Kind
        {
            get => kind;
            set
            {
                kind = value;
                Text = value.ToString();
            }
        }
    }
}
