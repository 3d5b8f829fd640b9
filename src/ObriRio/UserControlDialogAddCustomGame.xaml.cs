/*
 * Code-behind for the add-custom-game view, whose handlers write picked or cleared values straight
 * into the shared PCUserControlDialogAddCustomGame.Instance; that model's setters then recompute
 * whether adding is allowed. Image picking opens in a "background" folder beside the application
 * and logs an error and stops if that folder is missing. Exes picked for the list are stored as
 * bare file names, while the launch exe keeps its full path. CommandAddCustomPath offers the list
 * pick as a lazily built command, and the list button handler calls a separate parameterless
 * overload that does the same work.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;

namespace ObriRio
{

  public partial class UserControlDialogAddCustomGame
  {
    //*********************************************************************************************
    //**
    //** Constructor
    //**
    //*********************************************************************************************

    public UserControlDialogAddCustomGame()
    {
      InitializeComponent();
    }

    //*********************************************************************************************
    //**
    //** Add Path
    //**
    //*********************************************************************************************

    private ICommand m_AddCustomPath;
    public ICommand CommandAddCustomPath
    {
      get
      {
        // Built on first access and reused; its can-execute delegate always returns true, so the
        // command is never disabled.
        if (m_AddCustomPath == null)
        {
          m_AddCustomPath = new PCUiCommandRelay(param => this.PrivateChooseExePathList(param),
                                              param => true);
        }
        return m_AddCustomPath;
      }
    }
    //*********************************************************************************************
    //**
    //** Image Select
    //**
    //*********************************************************************************************

    private void PrivateChooseImage()
    {
      // BaseDirectory normally ends with a directory separator, so appending gives a folder such
      // as "...\background" next to the executable.
      string l_Path = AppDomain.CurrentDomain.BaseDirectory + "background";

      if (PCUtilDirectoriesAndFiles.PathExists(l_Path) == false)
      {
        LOGGER.Trace(LOG_LEVEL.ERROR, "PCUiUserControlFlyoutSettings::PrivateBackgroundChange | Background folder doesn't exist!");
        return;
      }

      OpenFileDialog openFileDlg = new OpenFileDialog();
      openFileDlg.Filter = "Images|*.jpg;*.jpeg;*.png;*.bmp";
      openFileDlg.InitialDirectory = l_Path;

      // ShowDialog returns a nullable bool that is true only when the user confirms a file; cancel
      // or close leaves the model untouched.
      var result = openFileDlg.ShowDialog();
      if (result == true)
      {
        // The path is stored before the flag so the image is set by the time GameImageAvailable
        // turns true.
        PCUserControlDialogAddCustomGame.Instance.GameImagePath = openFileDlg.FileName;
        PCUserControlDialogAddCustomGame.Instance.GameImageAvailable = true;
      }
      else
      {
        return;
      }

    }

    private void PrivateChooseExeLaunchPath()
    {
      OpenFileDialog openFileDlg = new OpenFileDialog();
      openFileDlg.Filter = "Executable|*.exe";

      var result = openFileDlg.ShowDialog();
      if (result == true)
      {
        // Stores the full path, unlike the exe list, and this setter reruns the add check.
        PCUserControlDialogAddCustomGame.Instance.GameLaunchSteamIdOrExePath = openFileDlg.FileName;
      }
      else
      {
        return;
      }

    }

    /// <summary>
    /// Contains no await, so it runs synchronously on the calling thread and returns an already
    /// completed task holding true, whether or not a file was picked.
    /// </summary>
    private async Task<bool> PrivateChooseExePathList(object Param)
    {
      OpenFileDialog openFileDlg = new OpenFileDialog();
      openFileDlg.Filter = "Executable|*.exe";
      var result = openFileDlg.ShowDialog();
      if (result == true)
      {
        // Only the file name is kept; for example "D:\Games\Foo\foo.exe" is stored as "foo.exe".
        // The add fires CollectionChanged, so the model rechecks AddAllowed.
        PCUserControlDialogAddCustomGame.Instance.GameExePathList.Add(Path.GetFileName(openFileDlg.FileName));
      }
      return true;

    }
    private void PrivateChooseExePathList()
    {
      OpenFileDialog openFileDlg = new OpenFileDialog();
      openFileDlg.Filter = "Executable|*.exe";
      var result = openFileDlg.ShowDialog();
      if (result == true)
      {
        PCUserControlDialogAddCustomGame.Instance.GameExePathList.Add(Path.GetFileName(openFileDlg.FileName));
      }
      else
      {
        return;
      }

    }
    private void PrivateRemoveExePathList(string ExeToBeRemoved)
    {
      // Removes the first entry equal to the name; nothing changes if there is no match, and a
      // real removal reruns the add check.
      PCUserControlDialogAddCustomGame.Instance.GameExePathList.Remove(ExeToBeRemoved);

    }
    private void PrivateCancelImageSelect()
    {
      // Clears both the path and the availability flag so the view drops the chosen image.
      PCUserControlDialogAddCustomGame.Instance.GameImagePath = "";
      PCUserControlDialogAddCustomGame.Instance.GameImageAvailable = false;

    }
    //*********************************************************************************************
    //**
    //** Content Events
    //**
    //*********************************************************************************************

    private void Grid_MouseLeftButtonDownGameImage(object sender, MouseButtonEventArgs e)
    {
      PrivateChooseImage();
    }
    private void Button_ClickGameImage(object sender, RoutedEventArgs e)
    {
      PrivateChooseImage();
    }
    private void Button_ClickGameExeLaunchPath(object sender, RoutedEventArgs e)
    {
      PrivateChooseExeLaunchPath();
    }
    private void Button_ClickGameExePathList(object sender, RoutedEventArgs e)
    {
      PrivateChooseExePathList();
    }
    private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The clicked TextBlock's Tag is expected to hold the exe name as stored in the list, so
      // Remove can match it.
      PrivateRemoveExePathList(((TextBlock)sender).Tag.ToString());
    }
    private void TextBlock_ClickImageSelectCancel(object sender, MouseButtonEventArgs e)
    {
      PrivateCancelImageSelect();
    }
  }
}
