/*
 * Code-behind for the set-car-default-profile view, whose constructor just loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;

namespace ObriRio
{

  public partial class UserControlDialogSetCarDefaultProfile
  {

    //*********************************************************************************************
    //**
    //** Constructor
    //**
    //*********************************************************************************************

    public UserControlDialogSetCarDefaultProfile()
    {
      InitializeComponent();


    }
  }
}
