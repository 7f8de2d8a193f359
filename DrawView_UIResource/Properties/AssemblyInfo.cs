using System.Reflection;
using System.Windows;

[assembly: AssemblyTitle("DrawView_UIResource")]
[assembly: AssemblyVersion("1.0.0.0")]
// Default control styles live in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
