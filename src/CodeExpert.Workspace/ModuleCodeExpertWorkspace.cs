/*
 * Wires the Code Expert workspace into the host shell when the module loads. Construction only
 * stores services and sets the options manager's help topic id. Initialize does the rest in a set
 * order: it registers the workspace view model, merges resources, registers the document
 * import/export types and subscribes to role changes. It then builds the workspace view with its
 * status bar, F5 binding, ribbon and tool windows. The machine model and IOF database
 * import/export types get permissions derived from the current role, set once at registration and
 * set again whenever the role manager reports a Role change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

using CodeExpert.Workspace.Resources.Strings;
using CodeExpert.Workspace.ViewModels;
using CodeExpert.Workspace.Views;

using Editor.Models;
using Editor.ViewModels;

using IOFAPI;

using MachineBuilder.Models;

using MastercamExtensions.Infrastructure;
using MastercamExtensions.Infrastructure.Commands;
using MastercamExtensions.Infrastructure.Services;
using MastercamExtensions.Infrastructure.Views;
using MastercamExtensions.ImportExport;
using MastercamExtensions.Infrastructure.ViewModels;
using MastercamExtensions.Infrastructure.Services.DocumentManagement;

using Machine.Models;

using Unity;

using Prism.Modularity;
using Prism.Regions;
using CodeExpert.Shared.Services;
using MastercamExtensions.Infrastructure.Services.ApplicationOptions;

namespace CodeExpert.Workspace
{

  /// <summary>
  /// Represents the Code Expert workspace module.
  /// </summary>
  public class ModuleCodeExpertWorkspace : IModule
  {
    #region Constructors/Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ModuleCodeExpertWorkspace"/> class.
    /// </summary>
    public ModuleCodeExpertWorkspace(IUnityContainer container, IRegionManager regionManager, IDocumentWorkspaceManager documentWorkspaceManager, IFileImportExportService importExportService, IRoleManagementService roleManager, IApplicationOptionsManager optionsManager)
    {
      // The services are kept for Initialize and for the role handlers; nothing is registered or
      // shown until Initialize runs.
      this.container = container;
      this.regionManager = regionManager;
      this.documentWorkspaceManager = documentWorkspaceManager;
      this.importExportService = importExportService;
      this.roleManager = roleManager;

      // The help topic id is pushed into the options manager as soon as the module is constructed,
      // before Initialize.
      optionsManager.HelpTopicId = 10660;
    }

    #endregion


    #region Public Properties

    /// <summary>
    /// Gets the name of the module.
    /// </summary>
    public static string ModuleName
    {
      get { return "CodeExpertWorkspaceModule"; }
    }

    #endregion


    #region Public Methods

    /// <summary>
    /// Registers type within the specified container.
    /// </summary>
    /// 
    /// <param name="container">The container.</param>
    public static void RegisterTypes(IUnityContainer container)
    {
      // Resolving the concrete type and registering that instance under the base type means every
      // later Resolve<DocumentWorkspaceViewModel> returns this same CodeExpertWorkspaceViewModel,
      // including the one in Initialize, instead of a fresh base instance.
      var viewModel = container.Resolve<CodeExpertWorkspaceViewModel>();
      container.RegisterInstance<DocumentWorkspaceViewModel>(viewModel);
    }

    #endregion


    #region Private Methods

    private void RoleManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only a Role change matters here; other property notifications from the role manager are
      // ignored. Both permission sets are re-derived so the registered import/export types follow
      // the new role.
      if (e.PropertyName == nameof(this.roleManager.Role))
      {
        this.UpdateMachineModelImportExportType();
        this.UpdateIOFDataBaseImportExportType();
      }
    }

    private void UpdateMachineModelImportExportType()
    {
      var machineModelImportExportType = this.importExportService.ImportExportTypes.First(t => t.Type == typeof(MachineModel));
      if (machineModelImportExportType != null)
      {
        // Only an Administrator may create, open and save machine models; every other role, None
        // included, gets all three flags set to false.
        bool isAdministrator = this.roleManager.Role == UserLevels.Administrator;
        machineModelImportExportType.CanCreateNew = isAdministrator;
        machineModelImportExportType.CanOpen = isAdministrator;
        machineModelImportExportType.CanSave = isAdministrator;
      }
    }

    private void UpdateIOFDataBaseImportExportType()
    {
      var importExportType = this.importExportService.ImportExportTypes.First(t => t.Type == typeof(IOFDataBase));
      if (importExportType != null)
      {
        // Any role other than None may open IOF databases. CanCreateNew stays false from
        // registration, and CanSave is not touched here.
        bool isAtLeastProgrammer = this.roleManager.Role != UserLevels.None;
        importExportType.CanOpen = isAtLeastProgrammer;
      }
    }

    private void RegisterImportExport()
    {
      // Each type pairs a model type with a localized name, a description and an icon looked up by
      // resource key. TryFindResource returns null for a missing key and the as cast gives null
      // for a non-image resource, so a type can still register without an icon.
      var machineImportExportType = new ImportExportType(typeof(MachineSolution), ModuleStrings.MachineImportExportTypeName, ModuleStrings.MachineImportExportTypeDescription, Application.Current.TryFindResource("ImageNewDocumentMachine64") as ImageSource)
        { CanCreateNew = false };
      this.importExportService.RegisterImportExportType(machineImportExportType);

      var iofDatabaseImportExportType = new ImportExportType(typeof(IOFDataBase), ModuleStrings.IOFDatabaseImportExportTypeName, ModuleStrings.IOFDatabaseImportExportTypeDescription, Application.Current.TryFindResource("ImageNewDocumentIOFDatabase64") as ImageSource)
        { CanCreateNew = false };
      this.importExportService.RegisterImportExportType(iofDatabaseImportExportType);
      // Role-based flags are applied right after registration, here and for machine models below,
      // because the update methods look the type up in ImportExportTypes and need it to be there
      // already.
      this.UpdateIOFDataBaseImportExportType();

      var machineModelImportExportType = new ImportExportType(typeof(MachineModel), ModuleStrings.MachineModelImportExportTypeName, ModuleStrings.MachineModelImportExportTypeDescription, Application.Current.TryFindResource("ImageNewDocumentMachineModel64") as ImageSource);
      this.importExportService.RegisterImportExportType(machineModelImportExportType);
      this.UpdateMachineModelImportExportType();

      // NC code and plain code documents share one icon key and keep their default flags, whatever
      // the role.
      var ncCodeImportExportType = new ImportExportType(typeof(NCCodeDocument), ModuleStrings.NCImportExportTypeName, ModuleStrings.NCImportExportTypeDescription, Application.Current.TryFindResource("ImageNewDocumentCode64") as ImageSource);
      this.importExportService.RegisterImportExportType(ncCodeImportExportType);

      var codeImportExportType = new ImportExportType(typeof(CodeDocument), ModuleStrings.CodeImportExportTypeName, ModuleStrings.CodeImportExportTypeDescription, Application.Current.TryFindResource("ImageNewDocumentCode64") as ImageSource);
      this.importExportService.RegisterImportExportType(codeImportExportType);
    }


    #endregion

    #region IModule Members

    /// <summary>
    /// Notifies the module that it has be initialized.
    /// </summary>
    public void Initialize()
    {
      // This must run before the Resolve<DocumentWorkspaceViewModel> below, so that call returns
      // the Code Expert view model.
      ModuleCodeExpertWorkspace.RegisterTypes(this.container);

      ShellHelper.InjectResourceForApplicationNameWithVersion("Code Expert");
      // The dictionary is merged before RegisterImportExport, so its TryFindResource lookups
      // search this dictionary as well.
      Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/CodeExpert.Workspace;component/Resources/Resources.xaml") });

      this.RegisterImportExport();
      
      // Subscribed only after registration, so the handler's lookups in ImportExportTypes find
      // both role-dependent types.
      this.roleManager.PropertyChanged += this.RoleManager_PropertyChanged;

      var view = container.Resolve<DocumentWorkspaceView>();
      var viewModel = container.Resolve<DocumentWorkspaceViewModel>();
      view.DataContext = viewModel;

      // Status bar items are placed in columns 0, 2 and 4. Each is resolved from the container and
      // added to the workspace view model's StatusBarItems.
      StatusBarItemViewModel sbiViewModel = container.Resolve<StatusBarMessageViewModel>();
      sbiViewModel.Column = 0;
      viewModel.StatusBarItems.Add(sbiViewModel);
      sbiViewModel = container.Resolve<StatusBarTextPositionViewModel>();
      sbiViewModel.Column = 2;
      viewModel.StatusBarItems.Add(sbiViewModel);
      sbiViewModel = container.Resolve<StatusBarDocumentScaleViewModel>();
      sbiViewModel.Column = 4;
      viewModel.StatusBarItems.Add(sbiViewModel);

      // Pressing F5 while the workspace view has focus runs the global post-active-IOF command.
      var postActiveIOFKeyBinding = new KeyBinding(GlobalCommands.PostActiveIOFCommand, new KeyGesture(Key.F5));
      view.InputBindings.Add(postActiveIOFKeyBinding);

      var ribbonRegion = regionManager.Regions["RibbonRegion"];
      var ribbonView = new RibbonView();
      // The switcher receives the ribbon view, the ribbon region, the workspace view and its view
      // model. Keeping it in a field holds a reference to it for the module's lifetime.
      this.ribbonSwitcher = new RibbonSwitcher(ribbonView, ribbonRegion, view, viewModel);

      regionManager.Regions["WorkspaceRegion"].Add(view);

      // The property grid tool item displays the workspace view model. Its Name,
      // "PropertyGridToolWindow", is the key that CodeExpertWorkspaceViewModel.ShowProperties
      // passes to ShowToolWindow.
      var propertyGridToolItem = new PropertyGridToolItemViewModel { Content = viewModel };
      this.documentWorkspaceManager.ToolItems.Add(propertyGridToolItem);

      this.documentWorkspaceManager.ToolItems.Add(this.container.Resolve<FindReplaceToolItemViewModel>());

      this.documentWorkspaceManager.SetStartPage(this.container.Resolve<StartPageViewModel>());
    }

    #endregion


    #region Fields

    private readonly IRegionManager regionManager;
    private readonly IUnityContainer container;
    private readonly IDocumentWorkspaceManager documentWorkspaceManager;
    private readonly IFileImportExportService importExportService;
    private readonly IRoleManagementService roleManager;

    private RibbonSwitcher ribbonSwitcher;

    #endregion

  }
}
