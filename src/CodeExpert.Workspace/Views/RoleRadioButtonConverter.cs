/*
 * Turns the role manager's read-only role collection into ribbon radio buttons, one for each role.
 * Each button carries its UserLevels value, which the workspace view model's set-role command
 * reads to check the button or apply the role. Conversion works one way only.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;

using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Input;

using CodeExpert.Shared.Services;

using MastercamExtensions.Infrastructure.Collections;

namespace CodeExpert.Workspace.Views
{
  /// <summary>
  /// Converts an <see cref="UserLevels"/> collection into a collection of radio buttons. 
  /// </summary>
  internal class RoleRadioButtonConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var availableRoles = (ReadOnlyObservableCollection<UserLevels>)value;
      Func<UserLevels, RadioButton> radioButtonSelector = level =>
      {
        // The level becomes both the DataContext and the command parameter's Tag.
        // CanSetUserRoleCommandExecute and OnSetUserRoleCommandExecute cast Tag back to
        // UserLevels.
        return new RadioButton { DataContext = level, CommandParameter = new CheckableCommandParameter { Tag = level } };
      };
      var roleRadioButtons = new ObservableWrapperCollection<UserLevels, RadioButton>(availableRoles, radioButtonSelector);
      return roleRadioButtons;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The conversion is one-way, so ConvertBack always throws.
      throw new NotSupportedException();
    }
  }
}
