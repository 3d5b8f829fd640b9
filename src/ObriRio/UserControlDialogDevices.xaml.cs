/*
 * Code-behind for the devices dialog, where clicking an image forwards a fixed enum value to a
 * selection method on the shared PCUiUserControlGridDevices.Instance. Pedal images go to
 * WheelPedalAlternateSelected, or to UsbPedalAlternateSelected for the USB variants. Rim images go
 * to one method per rim family, each taking that family's type enum. The handlers are async void
 * because WPF event handler delegates return void; an exception from an awaited call therefore
 * reaches the dispatcher rather than the XAML that raised the event.
 */
using EndorFanatecSdkDll;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObriRio
{
  public partial class UserControlDialogDevices
  {
    public UserControlDialogDevices()
    {
      InitializeComponent();
    }

    private async void Image_MouseLeftButtonUpCSLEP(object sender, MouseButtonEventArgs e)
    {
      // Each pedal handler differs only in the PEDAL_TYPE value it passes; the selection logic
      // lives in PCUiUserControlGridDevices.
      await PCUiUserControlGridDevices.Instance.WheelPedalAlternateSelected(EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEP);
    }
    private async void Image_MouseLeftButtonUpCSLEPLC(object sender, MouseButtonEventArgs e)
    {
      // The value passed is PEDAL_TYPE.CSLEPLCK.
      await PCUiUserControlGridDevices.Instance.WheelPedalAlternateSelected(EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSLEPLCK);
    }
    private async void Image_MouseLeftButtonUpCSPV3(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelPedalAlternateSelected(EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3);
    }
    private async void Image_MouseLeftButtonUpCSPV3I(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelPedalAlternateSelected(EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I);
    }
    private async void Image_MouseLeftButtonUpUsbCSPV3(object sender, MouseButtonEventArgs e)
    {
      // The USB handlers reuse the same CSPV3 and CSPV3I values as the wheel handlers above, so
      // the connection is chosen by which method is called, not by the enum value.
      await PCUiUserControlGridDevices.Instance.UsbPedalAlternateSelected(EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3);
    }
    private async void Image_MouseLeftButtonUpUsbCSPV3I(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.UsbPedalAlternateSelected(EndorFanatecSdkLibAdaptor.PEDAL_TYPE.CSPV3I);
    }
    private async void Image_MouseLeftButtonUpAutoDetect(object sender, MouseButtonEventArgs e)
    {
      // The auto-detect image passes PEDAL_TYPE.MAX instead of a pedal model;
      // WheelPedalAlternateSelected decides what that value leads to.
      await PCUiUserControlGridDevices.Instance.WheelPedalAlternateSelected(EndorFanatecSdkLibAdaptor.PEDAL_TYPE.MAX);
    }
    private void Image_MouseLeftButtonUpCSSHIFTER(object sender, MouseButtonEventArgs e)
    {

    }
    private void Image_MouseLeftButtonUpCSSHIFTERSQ(object sender, MouseButtonEventArgs e)
    {

    }
    private void Image_MouseLeftButtonUpCSHANDBRAKE(object sender, MouseButtonEventArgs e)
    {

    }
    private async void Image_MouseLeftButtonUpRFORMV1Default(object sender, MouseButtonEventArgs e)
    {
      // The FormV1 default image maps to CARBON, and BLACK and ESPORTS follow with their own
      // values.
      await PCUiUserControlGridDevices.Instance.WheelRimFormV1AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.CARBON);
    }
    private async void Image_MouseLeftButtonUpRFORMBLACK(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV1AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.BLACK);
    }
    private async void Image_MouseLeftButtonUpRFORMESPORTS(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV1AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV1_TYPE.ESPORTS);
    }
    /// <summary>
    /// The FormV2 family starts here; its base image maps to ORIGINAL, and each variant image below
    /// passes its own RIM_FORMV2_TYPE member to the same method.
    /// </summary>
    private async void Image_MouseLeftButtonUpRFORMV2(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.ORIGINAL);
    }
    private async void Image_MouseLeftButtonUpRFORMV25(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25);
    }
    private async void Image_MouseLeftButtonUpRFORMV25X(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25X);
    }
    /// <summary>
    /// The PS5 image passes V25PS5, a member of the FormV2 enum, rather than a separate family.
    /// </summary>
    private async void Image_MouseLeftButtonUpRFORMV25PS5(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.V25PS5);
    }
    private async void Image_MouseLeftButtonUpRFORMV2PS4(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.PS4);
    }
    /// <summary>
    /// The F1 and LE images each map one to one onto a RIM_FORMV2_TYPE member named by the same
    /// suffix.
    /// </summary>
    private async void Image_MouseLeftButtonUpRFORMV2F12018(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12018);
    }
    private async void Image_MouseLeftButtonUpRFORMV2F12019(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.F12019);
    }
    private async void Image_MouseLeftButtonUpRFORMV2LE2020(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2020);
    }
    private async void Image_MouseLeftButtonUpRFORMV2LE2021(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2021);
    }
    private async void Image_MouseLeftButtonUpRFORMV2LE2023(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2023);
    }
    private async void Image_MouseLeftButtonUpRFORMV2LE2024(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimFormV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_FORMV2_TYPE.LE2024);
    }
    /// <summary>
    /// The CSLP1X family has two values: ALCANTARA here and ORIGINAL for the default image below.
    /// </summary>
    private async void Image_MouseLeftButtonUpCSLRP1XAlcantara(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimCSLP1XAlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLP1X_TYPE.ALCANTARA);
    }
    private async void Image_MouseLeftButtonUpCSLRP1XDefault(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimCSLP1XAlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLP1X_TYPE.ORIGINAL);
    }
    /// <summary>
    /// The V2 image goes to the CSLP1PS4 family method, not to a separate V2 family.
    /// </summary>
    private async void Image_MouseLeftButtonUpCSLRP1V2(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimCSLP1PS4AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.V2);
    }
    private async void Image_MouseLeftButtonUpCSLRP1V2BLACKFRIDAY(object sender, MouseButtonEventArgs e)
    {
      // Passes RIM_CSLP1PS4_TYPE.BLACKFFRIDAY, spelled as the enum member is spelled.
      await PCUiUserControlGridDevices.Instance.WheelRimCSLP1PS4AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BLACKFFRIDAY);
    }
    private async void Image_MouseLeftButtonUpCSLRP1BMW(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimCSLP1PS4AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.BMW);
    }
    private async void Image_MouseLeftButtonUpCSLRP1PS4(object sender, MouseButtonEventArgs e)
    {
      // The plain PS4 image is the ORIGINAL member of the same CSLP1PS4 enum used by the V2, Black
      // Friday and BMW images.
      await PCUiUserControlGridDevices.Instance.WheelRimCSLP1PS4AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLP1PS4_TYPE.ORIGINAL);
    }
    private async void Image_MouseLeftButtonUpCSUHV2(object sender, MouseButtonEventArgs e)
    {
      // CSUHV2 has two entries, ORIGINAL and XBOX, handled by one method.
      await PCUiUserControlGridDevices.Instance.WheelRimCSUHV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSUHV2_TYPE.ORIGINAL);
    }
    private async void Image_MouseLeftButtonUpCSUHV2XBOX(object sender, MouseButtonEventArgs e)
    {
      await PCUiUserControlGridDevices.Instance.WheelRimCSUHV2AlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSUHV2_TYPE.XBOX);
    }
    private async void Image_MouseLeftButtonUpCSLUHUB(object sender, MouseButtonEventArgs e)
    {
      // Passes RIM_CSLUHUB_TYPE.ORIGINAL to WheelRimCSLUHUBXAlternateSelected.
      await PCUiUserControlGridDevices.Instance.WheelRimCSLUHUBXAlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLUHUB_TYPE.ORIGINAL);
    }
    private async void Image_MouseLeftButtonUpCSLUHUBV2(object sender, MouseButtonEventArgs e)
    {
      // The same method name takes RIM_CSLUHUBV2_TYPE here, so the hub variant is carried by the
      // enum type rather than by a different method.
      await PCUiUserControlGridDevices.Instance.WheelRimCSLUHUBXAlternateSelected(EndorFanatecSdkLibAdaptor.RIM_CSLUHUBV2_TYPE.ORIGINAL);
    }
    private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {

    }
  }
}
