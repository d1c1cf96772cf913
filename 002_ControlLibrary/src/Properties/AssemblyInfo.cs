using System.Windows;
using System.Windows.Markup;

// The default styles of the library's controls live in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

// Pages that use the library's xml namespace reach the Torritix.Clarity controls through it.
[assembly: XmlnsDefinition("http://schemas.torritix.com/openmanage/cctk/2020/02", "Torritix.Clarity.Controls")]
