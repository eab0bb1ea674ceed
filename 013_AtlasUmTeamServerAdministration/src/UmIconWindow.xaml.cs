/*
 * Base window that sets the shared application icon from a pack resource in the TeamServer
 * assembly when it is constructed.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Atlas.Um.TeamServerAdministration
{
  public class UmIconWindow : Window
  {
      public UmIconWindow()
      {
          var uri = new Uri("pack://application:,,,/TeamServer;component/Underground_Manager.ico");
          Icon = new BitmapImage(uri);
      }
  }
}
