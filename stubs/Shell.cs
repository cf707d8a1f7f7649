// Stand-in for the Code Expert shell, which is not to be had here: the part of its bootstrapper that builds the Unity container,
// with each stand-in service registered as a single instance.
using CodeExpert.Shared.Services;

using Editor.NCConfiguration;
using Editor.Services.Encoding;
using Editor.Services.FileCompare;
using Editor.Services.MultiStreamDisplay;

using Machine.Services.Documentation;
using Machine.Services.MachineAssembler;
using Machine.Services.MachineCompare;
using Machine.Services.MachineHistoryViewer;
using Machine.Services.MachineManagement;

using MastercamExtensions.ImportExport;
using MastercamExtensions.Infrastructure.Services;
using MastercamExtensions.Infrastructure.Services.ApplicationOptions;
using MastercamExtensions.Infrastructure.Services.DocumentManagement;
using MastercamExtensions.Infrastructure.Services.FileSystem;
using MastercamExtensions.Infrastructure.Services.FindReplace;
using MastercamExtensions.Infrastructure.Services.ProgressDisplay;
using MastercamExtensions.Infrastructure.Services.WorkspaceManagement;

using Prism.Events;
using Prism.Logging;
using Prism.Regions;

using Unity;

namespace CodeExpert.Shell
{
  /// <summary>
  /// Builds the shell's container.
  /// </summary>
  public static class Bootstrapper
  {
    /// <summary>
    /// Creates the Unity container with the shell's services, each a single instance.
    /// </summary>
    public static IUnityContainer CreateContainer()
    {
      var container = new UnityContainer();
      container.RegisterSingleton<IRegionManager, RegionManager>();
      container.RegisterSingleton<IEventAggregator, EventAggregator>();
      container.RegisterSingleton<ILoggerFacade, EmptyLogger>();
      container.RegisterSingleton<IRoleManagementService, RoleManagementService>();
      container.RegisterSingleton<IFileImportExportService, FileImportExportService>();
      container.RegisterSingleton<IDocumentWorkspaceManager, DocumentWorkspaceManager>();
      container.RegisterSingleton<IApplicationOptionsManager, ApplicationOptionsManager>();
      container.RegisterSingleton<IMessageBoxService, MessageBoxService>();
      container.RegisterSingleton<IFindReplaceService, FindReplaceService>();
      container.RegisterSingleton<IProgressDisplaySessionFactory, ProgressDisplaySessionFactory>();
      container.RegisterSingleton<IWorkspaceFileManager, WorkspaceFileManager>();
      container.RegisterSingleton<IFileSystemBrowser, FileSystemBrowser>();
      container.RegisterSingleton<IMultiStreamViewer, MultiStreamViewer>();
      container.RegisterSingleton<IMachineCompareLauncher, MachineCompareLauncher>();
      container.RegisterSingleton<IMachineAssemblerLauncher, MachineAssemblerLauncher>();
      container.RegisterSingleton<IMachineHistoryViewerLauncher, MachineHistoryViewerLauncher>();
      container.RegisterSingleton<IActiveMachineApplicationGuideLauncher, ActiveMachineApplicationGuideLauncher>();
      container.RegisterSingleton<INCConfigurationManager, NCConfigurationManager>();
      container.RegisterSingleton<IFileComparer, FileComparer>();
      container.RegisterSingleton<IReloadActiveDocumentWithEncoding, ReloadActiveDocumentWithEncoding>();
      container.RegisterSingleton<IActiveMachineManager, ActiveMachineManager>();
      return container;
    }
  }
}
