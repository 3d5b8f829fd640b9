/*
 * Holds the form state for adding a custom game in one shared Instance, and raises a change
 * notification on each property set so a bound view can follow it. Setting the title, image path,
 * launch value or exe list reruns a check that recomputes AddAllowed. Additions, removals and
 * clears in GameExePathList rerun it too, through the CollectionChanged handler hooked in the
 * constructor. AddAllowed becomes true once the title and launch value are not empty strings and
 * the exe list has at least one entry; the image plays no part. Reset returns the form to its
 * starting state.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ObriRio
{
  public class PCUserControlDialogAddCustomGame : PCUiModelBase
  {
    public static PCUserControlDialogAddCustomGame Instance = new PCUserControlDialogAddCustomGame();

    /// <summary>
    /// Private, so code outside reaches this model only through Instance. The field initializer for
    /// m_GameExePathList runs before this body, so the check fired by each string setter below can
    /// read Count. That check leaves AddAllowed false here because the list is empty.
    /// </summary>
    private PCUserControlDialogAddCustomGame()
    {
      IsSteamGame = true;
      AddAllowed = false; // block add button

      GameTitle = "";
      GameImagePath = "";
      GameLaunchSteamIdOrExePath = "";
      GameImageAvailable = false;

      // Hooked after the initial setters, so later additions, removals or clears in the list each
      // rerun the add check.
      GameExePathList.CollectionChanged += PrivateCollectionChanged;
    }

    //*********************************************************************************************
    //**
    //** Title
    //**
    //*********************************************************************************************

    private string m_GameTitle;
    public string GameTitle
    {
      get
      {
        return m_GameTitle;
      }
      set
      {
        m_GameTitle = value;
        OnPropertyChanged("GameTitle");
        // The check runs after the new value is stored. For example, title "Race", launch "12345"
        // and one exe in the list give AddAllowed true, and clearing the title turns it back to
        // false.
        PrivateCheckIfAddIsAllowed();
      }
    }

    //*********************************************************************************************
    //**
    //** Image
    //**
    //*********************************************************************************************

    private string m_GameImagePath;
    public string GameImagePath
    {
      get
      {
        return m_GameImagePath;
      }
      set
      {
        m_GameImagePath = value;
        OnPropertyChanged("GameImagePath");
        PrivateCheckIfAddIsAllowed();
      }
    }

    private bool m_GameImageAvailable;
    public bool GameImageAvailable
    {
      get
      {
        return m_GameImageAvailable;
      }
      set
      {
        // Not part of the add check; the view code sets it alongside the image path.
        m_GameImageAvailable = value;
        OnPropertyChanged("GameImageAvailable");
      }
    }

    //*********************************************************************************************
    //**
    //** Steam Id or Exe
    //**
    //*********************************************************************************************

    private string m_GameLaunchSteamIdOrExePath;
    public string GameLaunchSteamIdOrExePath
    {
      get
      {
        return m_GameLaunchSteamIdOrExePath;
      }
      set
      {
        m_GameLaunchSteamIdOrExePath = value;
        OnPropertyChanged("GameLaunchSteamIdOrExePath");
        PrivateCheckIfAddIsAllowed();
      }
    }

    private ObservableCollection<string> m_GameExePathList = new ObservableCollection<string>();
    public ObservableCollection<string> GameExePathList
    {
      get
      {
        return m_GameExePathList;
      }
      set
      {
        m_GameExePathList = value;
        OnPropertyChanged("GameExePathList");
        // A replacement list is checked at once by its Count.
        PrivateCheckIfAddIsAllowed();
      }
    }

    private bool m_IsSteamGame;
    public bool IsSteamGame
    {
      get
      {
        return m_IsSteamGame;
      }
      set
      {
        m_IsSteamGame = value;
        // Only the label shown next to the launch field changes; the stored launch value is kept
        // when switching between Steam and exe mode.
        if (m_IsSteamGame == true)
        {
          SteamOrExeLabel = "Via Steam ID:";
        }
        else
        {
          SteamOrExeLabel = "Via Exe Path:";
        }
        OnPropertyChanged("IsSteamGame");
      }
    }

    private string m_SteamOrExeLabel;
    public string SteamOrExeLabel
    {
      get
      {
        return m_SteamOrExeLabel;
      }
      set
      {
        m_SteamOrExeLabel = value;
        OnPropertyChanged("SteamOrExeLabel");
      }
    }

    //*********************************************************************************************
    //**
    //** Allowed to add
    //**
    //*********************************************************************************************

    private bool m_AddAllowed;
    public bool AddAllowed
    {
      get
      {
        return m_AddAllowed;
      }
      set
      {
        m_AddAllowed = value;
        OnPropertyChanged("AddAllowed");
      }
    }
    //*********************************************************************************************
    //**
    //** Functions
    //**
    //*********************************************************************************************

    public void Reset()
    {
      // Setting IsSteamGame first also restores the "Via Steam ID:" label.
      IsSteamGame = true;
      AddAllowed = false; // block add button

      GameTitle = "";
      GameImagePath = "";
      GameLaunchSteamIdOrExePath = "";
      GameImageAvailable = false;
      // Clearing fires CollectionChanged, which reruns the check; with the title already empty,
      // AddAllowed stays false.
      GameExePathList.Clear();
    }

    /// <summary>
    /// Assumes allowed, then withdraws it if any one of the three required inputs is missing.
    /// </summary>
    void PrivateCheckIfAddIsAllowed()
    {
      AddAllowed = true;
      // Only the empty string counts as missing here, and a list with zero entries blocks adding
      // even when both text fields are filled.
      if ((GameTitle == "") || (GameLaunchSteamIdOrExePath == "") || (GameExePathList.Count == 0))
      {
        AddAllowed = false;
      }
    }

    void PrivateCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      PrivateCheckIfAddIsAllowed();
    }
  }
}
