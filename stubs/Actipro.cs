// Stand-in for Actipro's WPF controls (ActiproSoftware.Windows.Controls and its Ribbon), which are not to be had here:
// only the types and members that the module calls, as plain WPF controls.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

using ActiproSoftware.Windows.Controls.Ribbon.Input;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/ribbon", "ActiproSoftware.Windows.Controls.Ribbon")]
[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/ribbon", "ActiproSoftware.Windows.Controls.Ribbon.Controls")]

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
  /// The ribbon that a ribbon view holds: its tabs.
  /// </summary>
  public class Ribbon : TabControl
  {
  }
}

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
  /// <summary>
  /// A ribbon tab, holding groups.
  /// </summary>
  public class Tab : TabItem
  {
    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    public object Label
    {
      get { return this.Header; }
      set { this.Header = value; }
    }
  }

  /// <summary>
  /// A ribbon group, holding controls under its label.
  /// </summary>
  public class Group : HeaderedItemsControl
  {
    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    public object Label
    {
      get { return this.Header; }
      set { this.Header = value; }
    }
  }

  /// <summary>
  /// A ribbon button.
  /// </summary>
  public class Button : System.Windows.Controls.Button
  {
    /// <summary>
    /// Gets or sets the label.
    /// </summary>
    public object Label
    {
      get { return this.Content; }
      set { this.Content = value; }
    }
  }

  /// <summary>
  /// A ribbon radio button. When its command handles an <see cref="ICheckableCommandParameter"/> in CanExecute,
  /// the button takes IsChecked from that parameter.
  /// </summary>
  public class RadioButton : System.Windows.Controls.RadioButton
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RadioButton"/> class.
    /// </summary>
    public RadioButton()
    {
      this.commandCanExecuteChanged = (sender, e) => this.UpdateIsChecked();
    }

    /// <inheritdoc />
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
      base.OnPropertyChanged(e);
      if (e.Property == CommandProperty)
      {
        if (e.OldValue != null)
        {
          ((ICommand)e.OldValue).CanExecuteChanged -= this.commandCanExecuteChanged;
        }
        if (e.NewValue != null)
        {
          ((ICommand)e.NewValue).CanExecuteChanged += this.commandCanExecuteChanged;
        }
      }
      if (e.Property == CommandProperty || e.Property == CommandParameterProperty)
      {
        this.UpdateIsChecked();
      }
    }

    /// <inheritdoc />
    protected override void OnClick()
    {
      base.OnClick();
      this.UpdateIsChecked();
    }

    private void UpdateIsChecked()
    {
      var parameter = this.CommandParameter as ICheckableCommandParameter;
      if (this.Command != null && parameter != null)
      {
        parameter.Handled = false;
        this.Command.CanExecute(parameter);
        if (parameter.Handled)
        {
          this.IsChecked = parameter.IsChecked;
        }
      }
    }

    // Kept here, since WPF's requery holds its handlers weakly.
    private readonly EventHandler commandCanExecuteChanged;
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
