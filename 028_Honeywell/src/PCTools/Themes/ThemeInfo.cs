using System.Windows;

// The default templates of this assembly's templated controls are in Themes/Generic.xaml.
// Under Mono (no WPF assemblies) an assembly attribute of a WPF type makes every ResourceManager of
// this assembly throw (ResourceManager reads the assembly's attributes), so the plug-in's strings
// would not load; the attribute stays out until the themes are needed where WPF runs.
//[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
