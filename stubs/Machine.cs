// Stand-in for Machine, the host's machine library, which is not to be had here: only the types and members that the module calls.
// Its launchers record how often they were launched in place of opening their windows.
using Machine.Models;

namespace Machine.Models
{
  /// <summary>
  /// A machine with its configurations.
  /// </summary>
  public class MachineSolution
  {
    /// <summary>
    /// Gets or sets the active configuration.
    /// </summary>
    public MachineConfiguration ActiveConfiguration { get; set; }
  }

  /// <summary>
  /// A configuration of a machine.
  /// </summary>
  public class MachineConfiguration
  {
    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    public string Name { get; set; }
  }
}

namespace Machine.Services
{
  /// <summary>
  /// Records how often a tool was launched, and answers <see cref="CanLaunch"/> from a settable value.
  /// </summary>
  public abstract class Launcher
  {
    /// <summary>
    /// Gets or sets what <see cref="CanLaunch"/> answers.
    /// </summary>
    public bool CanLaunchValue { get; set; } = true;

    /// <summary>
    /// Gets how often the tool was launched.
    /// </summary>
    public int LaunchCount { get; private set; }

    /// <summary>
    /// Gets whether the tool can be launched.
    /// </summary>
    public bool CanLaunch()
    {
      return this.CanLaunchValue;
    }

    /// <summary>
    /// Launches the tool.
    /// </summary>
    public void Launch()
    {
      this.LaunchCount++;
    }
  }
}

namespace Machine.Services.Documentation
{
  /// <summary>
  /// Defines the launcher of the active machine's application guide.
  /// </summary>
  public interface IActiveMachineApplicationGuideLauncher
  {
    /// <summary>
    /// Gets whether the guide can be launched.
    /// </summary>
    bool CanLaunch();

    /// <summary>
    /// Launches the guide.
    /// </summary>
    void Launch();
  }

  /// <summary>
  /// Records how often the active machine's application guide was launched.
  /// </summary>
  public class ActiveMachineApplicationGuideLauncher : Launcher, IActiveMachineApplicationGuideLauncher
  {
  }
}

namespace Machine.Services.MachineAssembler
{
  /// <summary>
  /// Defines the launcher of the machine assembler.
  /// </summary>
  public interface IMachineAssemblerLauncher
  {
    /// <summary>
    /// Gets whether the assembler is installed.
    /// </summary>
    bool IsAvailable();

    /// <summary>
    /// Launches the assembler.
    /// </summary>
    void Launch();
  }

  /// <summary>
  /// Records how often the machine assembler was launched.
  /// </summary>
  public class MachineAssemblerLauncher : Launcher, IMachineAssemblerLauncher
  {
    /// <summary>
    /// Gets or sets what <see cref="IsAvailable"/> answers.
    /// </summary>
    public bool IsAvailableValue { get; set; } = true;

    /// <inheritdoc />
    public bool IsAvailable()
    {
      return this.IsAvailableValue;
    }
  }
}

namespace Machine.Services.MachineCompare
{
  /// <summary>
  /// Defines the launcher of the machine compare.
  /// </summary>
  public interface IMachineCompareLauncher
  {
    /// <summary>
    /// Launches the machine compare.
    /// </summary>
    void Launch();
  }

  /// <summary>
  /// Records how often the machine compare was launched.
  /// </summary>
  public class MachineCompareLauncher : Launcher, IMachineCompareLauncher
  {
  }
}

namespace Machine.Services.MachineHistoryViewer
{
  /// <summary>
  /// Defines the launcher of the machine history viewer.
  /// </summary>
  public interface IMachineHistoryViewerLauncher
  {
    /// <summary>
    /// Gets whether the viewer can be launched.
    /// </summary>
    bool CanLaunch();

    /// <summary>
    /// Launches the viewer.
    /// </summary>
    void Launch();
  }

  /// <summary>
  /// Records how often the machine history viewer was launched.
  /// </summary>
  public class MachineHistoryViewerLauncher : Launcher, IMachineHistoryViewerLauncher
  {
  }
}

namespace Machine.Services.MachineManagement
{
  /// <summary>
  /// Defines the manager of the active machine.
  /// </summary>
  public interface IActiveMachineManager
  {
    /// <summary>
    /// Gets the active machine.
    /// </summary>
    MachineSolution ActiveMachine { get; }
  }

  /// <summary>
  /// Keeps the active machine.
  /// </summary>
  public class ActiveMachineManager : IActiveMachineManager
  {
    /// <inheritdoc />
    public MachineSolution ActiveMachine { get; set; }
  }
}
