/*
 * A shared Instance of a model that, like its constructor, adds nothing to PCUiModelBase; the
 * public constructor still allows other copies.
 */
using System.Windows.Controls;

namespace ObriRio
{
  public class PCUiUserControlDialogSetCarDefaultProfile : PCUiModelBase
  {
    public static PCUiUserControlDialogSetCarDefaultProfile Instance = new PCUiUserControlDialogSetCarDefaultProfile();

    public PCUiUserControlDialogSetCarDefaultProfile() : base()
    {

    }
  }
}
