// Stand-in for Actipro's WPF controls (ActiproSoftware.Windows.Controls and its Ribbon), which are not to be had here:
// only the types and members that the module calls, as plain WPF controls.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/ribbon", "ActiproSoftware.Windows.Controls.Ribbon")]

namespace ActiproSoftware.Windows.Controls
{
  /// <summary>
  /// Defines the side on which a tool window docks.
  /// </summary>
  public enum Side
  {
    /// <summary>
    /// The right side.
    /// </summary>
    Right
  }
}

namespace ActiproSoftware.Windows.Controls.Ribbon
{
  /// <summary>
  /// The ribbon that a ribbon view holds.
  /// </summary>
  public class Ribbon : ContentControl
  {
  }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
  /// <summary>
  /// A ribbon radio button.
  /// </summary>
  public class RadioButton : System.Windows.Controls.RadioButton
  {
  }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.Input
{
  /// <summary>
  /// Defines a command parameter through which a command tells a checkable control whether it is checked.
  /// </summary>
  public interface ICheckableCommandParameter
  {
    /// <summary>
    /// Gets or sets whether the command handled the parameter.
    /// </summary>
    bool Handled { get; set; }

    /// <summary>
    /// Gets or sets whether the control is checked.
    /// </summary>
    bool? IsChecked { get; set; }

    /// <summary>
    /// Gets or sets the data that the control hands to the command.
    /// </summary>
    object Tag { get; set; }
  }

  /// <summary>
  /// A command parameter through which a command tells a checkable control whether it is checked.
  /// </summary>
  public class CheckableCommandParameter : ICheckableCommandParameter
  {
    /// <inheritdoc />
    public bool Handled { get; set; }

    /// <inheritdoc />
    public bool? IsChecked { get; set; }

    /// <inheritdoc />
    public object Tag { get; set; }
  }
}
