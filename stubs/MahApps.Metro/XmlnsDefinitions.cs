// Stand-in for the MahApps.Metro library, written from this project's callers: maps the XAML namespace URI.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]
