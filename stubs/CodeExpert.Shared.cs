// Stand-in for CodeExpert.Shared, the host's shared library, which is not to be had here: only the members that the module calls.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace CodeExpert.Shared.Services
{
  /// <summary>
  /// The user roles, lowest first.
  /// </summary>
  public enum UserLevels
  {
    /// <summary>
    /// No role.
    /// </summary>
    None,

    /// <summary>
    /// An operator.
    /// </summary>
    Operator,

    /// <summary>
    /// An administrator.
    /// </summary>
    Administrator
  }

  /// <summary>
  /// Defines the service that keeps the current user's role.
  /// </summary>
  public interface IRoleManagementService : INotifyPropertyChanged
  {
    /// <summary>
    /// Gets or sets the current role.
    /// </summary>
    UserLevels Role { get; set; }

    /// <summary>
    /// Gets the roles a user can take.
    /// </summary>
    ReadOnlyObservableCollection<UserLevels> AvailableRoles { get; }
  }

  /// <summary>
  /// Keeps the current user's role, starting at <see cref="UserLevels.None"/>.
  /// </summary>
  public class RoleManagementService : IRoleManagementService
  {
    #region Public Properties

    /// <inheritdoc />
    public UserLevels Role
    {
      get { return this.role; }
      set
      {
        if (this.role != value)
        {
          this.role = value;
          this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Role)));
        }
      }
    }

    /// <inheritdoc />
    public ReadOnlyObservableCollection<UserLevels> AvailableRoles { get; } =
      new ReadOnlyObservableCollection<UserLevels>(new ObservableCollection<UserLevels>(Enum.GetValues(typeof(UserLevels)).Cast<UserLevels>()));

    #endregion

    /// <inheritdoc />
    public event PropertyChangedEventHandler PropertyChanged;

    #region Fields

    private UserLevels role;

    #endregion
  }
}
