using MastercamExtensions.Infrastructure.ViewModels;
using MastercamExtensions.Infrastructure.Services.DocumentManagement;
using ActiproSoftware.Windows.Controls;
using CodeExpert.Workspace.Resources.Strings;

namespace CodeExpert.Workspace.ViewModels
{
  /// <summary>
  /// Represents the view model for the property grid tool item.
  /// </summary>
  public class PropertyGridToolItemViewModel : ToolItemViewModel, IHelpSource
  {
    #region Constructors/Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyGridToolItemViewModel"/> class.
    /// </summary>
    public PropertyGridToolItemViewModel()
    {
      this.Name = "PropertyGridToolWindow";
      this.Title = ModuleStrings.PropertyGridToolItemTitle;
      this.DockGroup = "Right";
      this.DefaultDockSide = Side.Right;
      this.DefaultGroupDockSide = Side.Right;
      // The tool window starts closed; it appears only once something sets IsOpen.
      this.IsOpen = false;
    }

    #endregion

    /// <summary>
    /// Explicit implementation: the help topic is reachable only through an IHelpSource reference.
    /// </summary>
    int IHelpSource.HelpTopicId => 10650;
  }
}
