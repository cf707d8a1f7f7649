using System;
using System.Windows;
using System.Windows.Controls;

using CodeExpert.Shell;

using Prism.Regions;

using Unity;

namespace CodeExpert.Workspace.Example
{
  /// <summary>
  /// Does the host's part: loads the workspace module and shows its ribbon above its workspace.
  /// </summary>
  public static class Program
  {
    /// <summary>
    /// Starts the application.
    /// </summary>
    [STAThread]
    public static void Main()
    {
      var application = new Application();
      var container = Bootstrapper.CreateContainer();
      container.Resolve<ModuleCodeExpertWorkspace>().Initialize();

      var regionManager = container.Resolve<IRegionManager>();
      var ribbon = new ItemsControl { ItemsSource = regionManager.Regions["RibbonRegion"].Views };
      DockPanel.SetDock(ribbon, Dock.Top);
      var workspace = new ItemsControl { ItemsSource = regionManager.Regions["WorkspaceRegion"].Views };
      var panel = new DockPanel();
      panel.Children.Add(ribbon);
      panel.Children.Add(workspace);

      application.Run(new Window { Title = "Code Expert", Content = panel });
    }
  }
}
