/*
 * A flyout panel that lets the user switch logging categories on and off. When it loads, each
 * checkbox is ticked from the logger's current level mask. When the user clicks a checkbox, the
 * number in its Tag goes to LOGGER.LevelIncrease or LevelDecrease. Each checkbox's Tag must match
 * its LOG_LEVEL constant, or what the panel shows will differ from what a click changes.
 */
using MahApps.Metro.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ObriRio
{
    /// <summary>
    /// Logique d'interaction pour UserControlFlyoutLoggingFilters.xaml
    /// </summary>
    public partial class UserControlFlyoutLoggingFilters : UserControl
    {
        public UserControlFlyoutLoggingFilters()
        {
            InitializeComponent();
        }


        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            CheckBox playersChoiceCheckbox = (CheckBox)sender;
            // The Tag is read as decimal text. A null Tag, or text that is not an unsigned 32-bit
            // integer, throws here.
            UInt32 logLevel = Convert.ToUInt32(playersChoiceCheckbox.Tag.ToString());
            // IsChecked is a nullable bool, so an indeterminate (null) state takes the decrease
            // branch.
            if (true == playersChoiceCheckbox.IsChecked)
            {
                LOGGER.LevelIncrease(logLevel);
            }
            else
            {
                LOGGER.LevelDecrease(logLevel);
            }
        }

        private void FlyoutSettingsLoggingContent_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked in code does not raise Click, so filling in the boxes here never
            // calls back into the logger.
            UInt32 logLevel = LOGGER.LevelGet();
            // A box is ticked when any bit of its constant is set in the mask.
            this.CheckboxThreadDeviceWheel.IsChecked = 0 != (logLevel & LOG_LEVEL.THREAD_DEVICE_WHEEL);
            this.CheckboxThreadGameTelemetry.IsChecked = 0 != (logLevel & LOG_LEVEL.THREAD_GAME_TELEMETRY);
            this.CheckboxThreadGameDetector.IsChecked = 0 != (logLevel & LOG_LEVEL.THREAD_GAME_DETECTOR);
            this.CheckboxThreadNetGameTelemetry.IsChecked = 0 != (logLevel & LOG_LEVEL.THREAD_NET_GAME_TELEMETRY);
            this.CheckboxThreadNetListener.IsChecked = 0 != (logLevel & LOG_LEVEL.THREAD_NET_LISTENER);
            this.CheckboxThreadNetReceiver.IsChecked = 0 != (logLevel & LOG_LEVEL.THREAD_NET_RECEIVER);
            this.CheckboxThreadNetTransmitter.IsChecked = 0 != (logLevel & LOG_LEVEL.THREAD_NET_TRANSMITTER);
            this.CheckboxClientConnectionManager.IsChecked = 0 != (logLevel & LOG_LEVEL.CLIENT_CONNECTION_MANAGER);
            this.CheckboxUiListboxGames.IsChecked = 0 != (logLevel & LOG_LEVEL.UI_LISTBOX_GAMES);
            this.CheckboxXml.IsChecked = 0 != (logLevel & LOG_LEVEL.XML);
            this.CheckboxRegistry.IsChecked = 0 != (logLevel & LOG_LEVEL.REGISTRY);
            this.CheckboxDirectory.IsChecked = 0 != (logLevel & LOG_LEVEL.DIRECTORY);
            this.CheckboxSteam.IsChecked = 0 != (logLevel & LOG_LEVEL.STEAM_GAMES);
            this.CheckboxInfo.IsChecked = 0 != (logLevel & LOG_LEVEL.INFO);
            this.CheckboxITM.IsChecked = 0 != (logLevel & LOG_LEVEL.ITM);
            this.CheckboxCDALP.IsChecked = 0 != (logLevel & LOG_LEVEL.CDALP);
        }



    }
}
