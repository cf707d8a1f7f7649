using System.Windows.Controls;

using ActiproSoftware.Windows.Controls.Ribbon;

using MastercamExtensions.Infrastructure.Views;

namespace CodeExpert.Workspace.Views
{
  /// <summary>
  /// Implements a documents ribbon view with an available categories/tabs for providing document commands.
  /// </summary>
  public partial class RibbonView : UserControl, IRibbonView
  {
    #region Constructors/Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonView"/> class.
    /// </summary>
    public RibbonView()
    {
      // Must run first: it loads the XAML markup and assigns the generated ribbon field, so Ribbon
      // would return null before this call.
      InitializeComponent();
    }

    #endregion


    #region Public Properties

    public Ribbon Ribbon
    {
      get { return ribbon; }
    }

    #endregion
  }
}
