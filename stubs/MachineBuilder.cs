// Stand-in for MachineBuilder, the host's machine model library, which is not to be had here: only the type that the module names.
namespace MachineBuilder.Models
{
  /// <summary>
  /// A machine model.
  /// </summary>
  public class MachineModel
  {
  }
}
