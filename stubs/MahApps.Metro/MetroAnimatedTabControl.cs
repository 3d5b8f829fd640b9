// Stand-in for the MahApps.Metro library, written from this project's callers: a plain tab control.
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class MetroAnimatedTabControl : TabControl
    {
    }
}
