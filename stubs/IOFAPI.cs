// Stand-in for IOFAPI, the host's IOF database library, which is not to be had here: only the type that the module names.
namespace IOFAPI
{
  /// <summary>
  /// An IOF database.
  /// </summary>
  public class IOFDataBase
  {
  }
}
