/*
 * A globally reachable Instance of a model that adds no members of its own beyond what
 * PCUiModelBase supplies.
 */
using EndorFanatecSdkDll;
using System.Windows.Controls;

namespace ObriRio
{
  public class PCUiUserControlDialogDevices: PCUiModelBase
  {
    public static PCUiUserControlDialogDevices Instance = new PCUiUserControlDialogDevices();

    public PCUiUserControlDialogDevices() : base()
    {
    }
  }
}
