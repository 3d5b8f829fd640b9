using System.Windows;

namespace ObriRio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public App()
        {
            // The weaver's module initializer used to attach the embedded-assembly resolver first.
            Costura.AssemblyLoader.Attach();
        }
    }
}
