/*
 * Extends the shared document workspace view model with Code Expert ribbon commands for role
 * selection, tool windows, machine tools, NC configuration editing, file comparison and encoding
 * reload. Each command hands off to an injected service, and several also ask that service whether
 * they can run. Visibility flags for the machine compare, assembler and history viewer commands
 * are computed in the constructor. They are computed again whenever a property observer sees the
 * role manager's Role change. When the event aggregator reports that a machine solution was
 * opened, the machine explorer and property grid tool windows are shown without being activated.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using ActiproSoftware.Windows.Controls.Ribbon.Input;

using Editor.NCConfiguration;
using Editor.Services.FileCompare;
using Editor.Services.Encoding;
using Editor.Services.MultiStreamDisplay;
using Editor.ViewModels;

using Machine.Services.Documentation;
using Machine.Services.MachineAssembler;
using Machine.Services.MachineCompare;
using Machine.Services.MachineHistoryViewer;
using Machine.Services.MachineManagement;

using MastercamExtensions.Infrastructure;
using MastercamExtensions.Infrastructure.Commands;
using MastercamExtensions.Infrastructure.Events;
using MastercamExtensions.Infrastructure.Services;
using MastercamExtensions.Infrastructure.Services.FileSystem;
using MastercamExtensions.Infrastructure.Services.FindReplace;
using MastercamExtensions.Infrastructure.Services.ProgressDisplay;
using MastercamExtensions.Infrastructure.Services.WorkspaceManagement;
using MastercamExtensions.Infrastructure.ViewModels;
using MastercamExtensions.ImportExport;
using MastercamExtensions.Infrastructure.Services.DocumentManagement;

using Prism.Events;
using Prism.Logging;

using CodeExpert.Shared.Services;

namespace CodeExpert.Workspace.ViewModels
{
  /// <summary>
  /// Implements an application-level view model to manage a <see cref="CodeExpertWorkspaceViewModel"/> instance.
  /// </summary>
  public class CodeExpertWorkspaceViewModel : DocumentWorkspaceViewModel
  {
    #region Constructors/Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CodeExpertWorkspaceViewModel"/> class.
    /// </summary>
    public CodeExpertWorkspaceViewModel(IDocumentWorkspaceManager documentWorkspaceManager, IEventAggregator eventAggregator, IFileImportExportService importExportService, IMessageBoxService messageBoxService, IFindReplaceService findReplaceService, IProgressDisplaySessionFactory progressDisplayService, IWorkspaceFileManager workspaceFileManager, IFileSystemBrowser fileSystemBrowser, ILoggerFacade logger, IRoleManagementService roleManager, IMultiStreamViewer multiStreamViewer, IMachineCompareLauncher machineCompareLauncher, IMachineAssemblerLauncher machineAssemblerLauncher, IMachineHistoryViewerLauncher machineHistoryViewerLauncher, IActiveMachineApplicationGuideLauncher activeMachineApplicationGuideLauncher, INCConfigurationManager ncconfigurationManager, IActiveMachineManager activeMachineManager, IFileComparer fileComparer, IReloadActiveDocumentWithEncoding encodingReloader)
      : base(documentWorkspaceManager, eventAggregator, importExportService, messageBoxService, findReplaceService, progressDisplayService, workspaceFileManager, fileSystemBrowser, logger)
    {
      this.roleManager = roleManager;
      // The observer watches only the Role property and calls OnRoleChanged, which keeps the three
      // visibility flags in step with the current role.
      this.roleManagerObserver = new PropertyObserver<IRoleManagementService>(this.roleManager);
      this.roleManagerObserver.RegisterHandler(r => r.Role, r => this.OnRoleChanged());
      this.multiStreamViewer = multiStreamViewer;
      this.machineCompareLauncher = machineCompareLauncher;
      this.machineAssemblerLauncher = machineAssemblerLauncher;
      this.machineHistoryViewerLauncher = machineHistoryViewerLauncher;
      this.activeMachineApplicationGuideLauncher = activeMachineApplicationGuideLauncher;

      this.ncconfigurationManager = ncconfigurationManager;
      this.activeMachineManager = activeMachineManager;
      this.fileComparer = fileComparer;
      this.encodingReloader = encodingReloader;

      // Menu commands pass true so the tool window is activated; OnFileOpenedEvent passes false.
      this.ShowMachineExplorerCommand = new DelegateCommand(() => this.ShowMachineExplorer(true));
      this.ShowPropertiesCommand = new DelegateCommand(() => this.ShowProperties(true));
      this.LaunchMultiStreamCommand = new DelegateCommand(this.OnLaunchMultiStreamCommand);
      this.LaunchMachineCompareCommand = new DelegateCommand(this.OnLaunchMachineCompareCommand);
      this.LaunchMachineAssemblerCommand = new DelegateCommand(this.OnLaunchMachineAssemblerCommand);
      // The history viewer, application guide and encoding reload commands take a can-execute
      // check from their services; the commands built without one are always enabled.
      this.LaunchMachineHistoryViewerCommand = new DelegateCommand(this.OnLaunchMachineHistoryViewerCommand, this.CanLaunchMachineHistoryViewerCommand);
      this.LaunchActiveMachineApplicationGuideCommand = new DelegateCommand(this.OnLaunchActiveMachineApplicationGuideCommand, this.CanLaunchActiveMachineApplicationGuideCommand);
      this.EditNCConfigurationCommand = new DelegateCommand(this.OnEditNCConfigurationCommand);
      this.LaunchFileCompareCommand = new DelegateCommand(this.OnLaunchFileCompareCommand);
      this.ReloadActiveDocumentWithEncodingCommand = new DelegateCommand(this.OnReloadActiveDocumentWithEncodingCommand, this.CanReloadActiveDocumentWithEncodingCommand);
      // This typed command receives the role in the parameter's Tag. Its can-execute check also
      // writes the parameter's checked state; see CanSetUserRoleCommandExecute.
      this.SetUserRoleCommand = new DelegateCommand<ICheckableCommandParameter>(this.OnSetUserRoleCommandExecute, this.CanSetUserRoleCommandExecute);

      // The handler runs on the publishing thread. The final true makes Prism keep a strong
      // reference to this subscriber, so the subscription stays alive even if nothing else
      // references the view model.
      this.EventAggregator.GetEvent<FileOpenedEvent>().Subscribe(this.OnFileOpenedEvent, ThreadOption.PublisherThread, true);

      // Initial visibility is computed once here; OnRoleChanged recomputes the same three flags
      // later.
      this.UpdateIsMachineCompareCommandVisible();
      this.UpdateIsMachineAssemblerCommandVisible();
      this.UpdateIsMachineHistoryViewerCommandVisible();
    }

    #endregion


    #region Commands

    /// <summary>
    /// Gets the value of the command to load the machine explorer tool window.
    /// </summary>
    public ICommand ShowMachineExplorerCommand { get; }

    /// <summary>
    /// Gets the value of the command to load the properties tool.
    /// </summary>
    public ICommand ShowPropertiesCommand { get; }

    /// <summary>
    /// Gets the value of the command to load the multi-stream viewer.
    /// </summary>
    public ICommand LaunchMultiStreamCommand { get; }

    /// <summary>
    /// Gets the value of the command to launch the compare machine service.
    /// </summary>
    public ICommand LaunchMachineCompareCommand { get; }

    /// <summary>
    /// Gets the value of the command to launch the assemble machine service.
    /// </summary>
    public ICommand LaunchMachineAssemblerCommand { get; }

    /// <summary>
    /// Gets the value of the command to launch the machine history viewer service.
    /// </summary>
    public ICommand LaunchMachineHistoryViewerCommand { get; }

    /// <summary>
    /// Gets the value of the command to launch the active machine application guide service.
    /// </summary>
    public ICommand LaunchActiveMachineApplicationGuideCommand { get; }

    /// <summary>
    /// Gets the value of the command to edit the NC configurations.
    /// </summary>
    public ICommand EditNCConfigurationCommand { get; }

    /// <summary>
    /// Gets the value of the command to launch the file comparison service.
    /// </summary>
    public ICommand LaunchFileCompareCommand { get; }

    /// <summary>
    /// Gets the value of the command to set the user role.
    /// </summary>
    public DelegateCommand<ICheckableCommandParameter> SetUserRoleCommand { get; }
    
    /// <summary>
    /// Gets the value of the command to reload the active document with a new encoding.
    /// </summary>
    public ICommand ReloadActiveDocumentWithEncodingCommand { get; }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the available user roles.
    /// </summary>
    public ReadOnlyObservableCollection<UserLevels> AvailableRoles
    {
      // This returns the role manager's collection itself. RoleRadioButtonConverter casts its
      // input to exactly this collection type when building the role buttons.
      get { return this.roleManager.AvailableRoles; }
    }

    /// <summary>
    /// Gets whether the machine compare command should be visible.
    /// </summary>
    public bool IsMachineCompareCommandVisible
    {
      get { return this.isMachineCompareCommandVisible; }
      private set
      {
        // Change notification is raised only when the value really changes, here and in the two
        // setters below, so recomputing a flag for an unchanged role raises nothing.
        if (this.isMachineCompareCommandVisible != value)
        {
          this.isMachineCompareCommandVisible = value;
          this.RaisePropertyChanged(nameof(IsMachineCompareCommandVisible));
        }
      }
    }

    /// <summary>
    /// Gets whether the machine assembler command should be visible.
    /// </summary>
    public bool IsMachineAssemblerCommandVisible
    {
      get { return this.isMachineAssemblerCommandVisible; }
      private set
      {
        if (this.isMachineAssemblerCommandVisible != value)
        {
          this.isMachineAssemblerCommandVisible = value;
          this.RaisePropertyChanged(nameof(IsMachineAssemblerCommandVisible));
        }
      }
    }

    /// <summary>
    /// Gets whether the machine history viewer command should be visible.
    /// </summary>
    public bool IsMachineHistoryViewerCommandVisible
    {
      get { return this.isMachineHistoryViewerCommandVisible; }
      private set
      {
        if (this.isMachineHistoryViewerCommandVisible != value)
        {
          this.isMachineHistoryViewerCommandVisible = value;
          this.RaisePropertyChanged(nameof(IsMachineHistoryViewerCommandVisible));
        }
      }
    }

    #endregion

    #region EventAggregator

    private void OnFileOpenedEvent(FileOpenedEventArgs e)
    {
      // A null argument throws, and any opened model other than a MachineSolution is ignored.
      if (e == null)
      {
        throw new ArgumentNullException(nameof(e));
      }
      if (!(e.Model is Machine.Models.MachineSolution))
      {
        return;
      }
      // Passing false shows both tool windows without activating them, unlike the menu commands,
      // which pass true.
      this.ShowMachineExplorer(false);
      this.ShowProperties(false);
    }

    #endregion

    #region Executed

    private bool CanSetUserRoleCommandExecute(ICheckableCommandParameter parameter)
    {
      // The ribbon queries can-execute with each button's parameter, and this sets IsChecked on
      // the one whose Tag matches the current role. For example, if the role is Administrator,
      // only the Administrator radio button is checked. Handled reports that the checked state was
      // supplied. The command is always enabled.
      parameter.Handled = true;
      parameter.IsChecked = this.roleManager.Role == (UserLevels)parameter.Tag;
      return true;
    }

    private void OnSetUserRoleCommandExecute(ICheckableCommandParameter parameter)
    {
      // The new role goes only to the role manager. Its Role change notification then reaches the
      // constructor's observer, which recomputes command visibility.
      this.roleManager.Role = (UserLevels)parameter.Tag;
    }

    private void OnLaunchMultiStreamCommand()
    {
      this.multiStreamViewer.ConfigureAndOpenDocument();
    }

    private void OnLaunchMachineCompareCommand()
    {
      this.machineCompareLauncher.Launch();
    }

    private void OnLaunchMachineAssemblerCommand()
    {
      this.machineAssemblerLauncher.Launch();
    }

    private bool CanLaunchMachineHistoryViewerCommand()
    {
      // The history viewer button's enabled state simply reflects the launcher's answer each time
      // WPF asks.
      return this.machineHistoryViewerLauncher.CanLaunch();
    }
    private void OnLaunchMachineHistoryViewerCommand()
    {
      this.machineHistoryViewerLauncher.Launch();
    }

    private bool CanLaunchActiveMachineApplicationGuideCommand()
    {
      return this.activeMachineApplicationGuideLauncher.CanLaunch();
    }
    private void OnLaunchActiveMachineApplicationGuideCommand()
    {
      this.activeMachineApplicationGuideLauncher.Launch();
    }

    private void OnEditNCConfigurationCommand()
    {
      // The configuration name comes first from the active document, but only when that document
      // is an INCDocumentViewModel.
      string configurationName = null;
      if (this.DocumentWorkspaceManager.ActiveDocument != null)
      {
        var ncDocument = this.DocumentWorkspaceManager.ActiveDocument as INCDocumentViewModel;
        if (ncDocument != null)
        {
          configurationName = ncDocument.GetNCConfiguration();
        }
      }
      // Falls back to the active machine's active configuration when there is no active document,
      // when the document is not an NC document, or when it reports null. For example, with a
      // plain code document open and a machine whose active configuration is named A, A is passed
      // on.
      if (configurationName == null)
      {
        if (this.activeMachineManager.ActiveMachine != null)
        {
          configurationName = this.activeMachineManager.ActiveMachine.ActiveConfiguration.Name;
        }
      }
      // May receive null when neither the document nor an active machine supplies a name.
      this.ncconfigurationManager.EditConfigurations(configurationName);
    }

    private void OnLaunchFileCompareCommand()
    {
      this.fileComparer.ConfigureAndShowComparison();
    }

    private bool CanReloadActiveDocumentWithEncodingCommand()
    {
      return encodingReloader.CanReloadActiveDocument();
    }
    private void OnReloadActiveDocumentWithEncodingCommand()
    {
      // The can-reload check is repeated at execution, so the reload runs only if the reloader
      // still allows it when the command fires.
      if (this.encodingReloader.CanReloadActiveDocument())
      {
        this.encodingReloader.ReloadActiveDocument();
      }
    }

    #endregion


    #region Private Methods

    /// <summary>
    /// Assembler visibility depends on the launcher rather than the role, but it is refreshed here
    /// along with the two role-based flags.
    /// </summary>
    private void OnRoleChanged()
    {
      this.UpdateIsMachineCompareCommandVisible();
      this.UpdateIsMachineAssemblerCommandVisible();
      this.UpdateIsMachineHistoryViewerCommandVisible();
    }

    private void ShowMachineExplorer(bool activate)
    {
      this.DocumentWorkspaceManager.ShowToolWindow("MachineExplorerToolWindow", activate);
    }

    private void ShowProperties(bool activate)
    {
      this.DocumentWorkspaceManager.ShowToolWindow("PropertyGridToolWindow", activate);
    }

    private void UpdateIsMachineCompareCommandVisible()
    {
      // This compares UserLevels by declared order, so Operator and every level declared after it
      // make machine compare visible.
      this.IsMachineCompareCommandVisible = this.roleManager.Role >= UserLevels.Operator;
    }

    private void UpdateIsMachineAssemblerCommandVisible()
    {
      // Visibility follows the launcher's availability, with no role check.
      this.IsMachineAssemblerCommandVisible = this.machineAssemblerLauncher.IsAvailable();
    }

    private void UpdateIsMachineHistoryViewerCommandVisible()
    {
      // Only Administrator, or any level declared after it, shows the history viewer command.
      this.IsMachineHistoryViewerCommandVisible = this.roleManager.Role >= UserLevels.Administrator;
    }

    #endregion

    #region Fields

    private readonly IRoleManagementService roleManager;
    private readonly PropertyObserver<IRoleManagementService> roleManagerObserver;
    private readonly IMultiStreamViewer multiStreamViewer;
    private readonly IMachineCompareLauncher machineCompareLauncher;
    private readonly IMachineAssemblerLauncher machineAssemblerLauncher;
    private readonly IMachineHistoryViewerLauncher machineHistoryViewerLauncher;
    private readonly IActiveMachineApplicationGuideLauncher activeMachineApplicationGuideLauncher;

    private readonly INCConfigurationManager ncconfigurationManager;
    private readonly IActiveMachineManager activeMachineManager;
    private readonly IFileComparer fileComparer;
    private readonly IReloadActiveDocumentWithEncoding encodingReloader;

    private bool isMachineCompareCommandVisible;
    private bool isMachineAssemblerCommandVisible;
    private bool isMachineHistoryViewerCommandVisible;

    #endregion
  }
}
