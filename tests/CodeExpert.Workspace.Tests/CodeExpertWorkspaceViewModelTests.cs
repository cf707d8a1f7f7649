using System;
using System.Collections.Generic;

using ActiproSoftware.Windows.Controls.Ribbon.Input;

using CodeExpert.Shared.Services;
using CodeExpert.Shell;
using CodeExpert.Workspace.ViewModels;

using Editor.Models;
using Editor.NCConfiguration;
using Editor.Services.Encoding;
using Editor.Services.FileCompare;
using Editor.Services.MultiStreamDisplay;
using Editor.ViewModels;

using Machine.Models;
using Machine.Services.Documentation;
using Machine.Services.MachineAssembler;
using Machine.Services.MachineCompare;
using Machine.Services.MachineHistoryViewer;
using Machine.Services.MachineManagement;

using MastercamExtensions.Infrastructure.Events;
using MastercamExtensions.Infrastructure.Services.DocumentManagement;

using Prism.Events;

using Unity;

using Xunit;

namespace CodeExpert.Workspace.Tests
{
  /// <summary>
  /// Tests the workspace view model as the module registers it in the shell's container.
  /// </summary>
  public class CodeExpertWorkspaceViewModelTests
  {
    #region Constructors/Destructors

    /// <summary>
    /// Builds the shell's container, as the host does before it loads the module.
    /// </summary>
    public CodeExpertWorkspaceViewModelTests()
    {
      // xUnit creates a new instance of the test class for each test, so each test gets its own
      // container and its own singletons, and no service state carries over between tests.
      this.container = Bootstrapper.CreateContainer();
      // This is the same instance the view model receives, because the role service is registered
      // as a singleton; setting Role on it is how the tests switch the user role.
      this.roleManager = this.container.Resolve<IRoleManagementService>();
    }

    #endregion

    #region Tests

    [Fact]
    public void RoleChangeUpdatesCommandVisibility()
    {
      var assembler = (MachineAssemblerLauncher)this.container.Resolve<IMachineAssemblerLauncher>();
      // Availability is turned off before the view model is resolved, so the assembler command
      // starts hidden.
      assembler.IsAvailableValue = false;
      var viewModel = this.ResolveViewModel();
      var changed = new List<string>();
      viewModel.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
      Assert.False(viewModel.IsMachineCompareCommandVisible);
      Assert.False(viewModel.IsMachineHistoryViewerCommandVisible);
      Assert.False(viewModel.IsMachineAssemblerCommandVisible);

      // The exact list asserted below allows one notification for each property whose value
      // changed, in this order, and none for the history viewer, which stays hidden for Operator.
      assembler.IsAvailableValue = true;
      this.roleManager.Role = UserLevels.Operator;
      Assert.True(viewModel.IsMachineCompareCommandVisible);
      Assert.False(viewModel.IsMachineHistoryViewerCommandVisible);
      Assert.True(viewModel.IsMachineAssemblerCommandVisible);
      Assert.Equal(new[] { "IsMachineCompareCommandVisible", "IsMachineAssemblerCommandVisible" }, changed);

      // Administrator also shows the history viewer, which Operator does not.
      this.roleManager.Role = UserLevels.Administrator;
      Assert.True(viewModel.IsMachineCompareCommandVisible);
      Assert.True(viewModel.IsMachineHistoryViewerCommandVisible);

      // None hides both machine commands again.
      this.roleManager.Role = UserLevels.None;
      Assert.False(viewModel.IsMachineCompareCommandVisible);
      Assert.False(viewModel.IsMachineHistoryViewerCommandVisible);
    }

    [Fact]
    public void SetUserRoleCommandChecksTheCurrentRoleAndSwitchesIt()
    {
      var viewModel = this.ResolveViewModel();
      // The Tag carries the role that this ribbon item stands for, and the command compares it
      // with the current role.
      var operatorParameter = new CheckableCommandParameter { Tag = UserLevels.Operator };

      // CanExecute also marks the parameter Handled, and IsChecked stays false because the role
      // has not yet been set to Operator.
      Assert.True(viewModel.SetUserRoleCommand.CanExecute(operatorParameter));
      Assert.True(operatorParameter.Handled);
      Assert.False(operatorParameter.IsChecked);

      viewModel.SetUserRoleCommand.Execute(operatorParameter);
      Assert.Equal(UserLevels.Operator, this.roleManager.Role);
      // This call is made only to refresh IsChecked against the new role; its return value is not
      // needed.
      viewModel.SetUserRoleCommand.CanExecute(operatorParameter);
      Assert.True(operatorParameter.IsChecked);
    }

    [Fact]
    public void LaunchCommandsReachTheirServices()
    {
      var viewModel = this.ResolveViewModel();
      viewModel.LaunchMultiStreamCommand.Execute(null);
      viewModel.LaunchMachineCompareCommand.Execute(null);
      viewModel.LaunchMachineAssemblerCommand.Execute(null);
      viewModel.LaunchMachineHistoryViewerCommand.Execute(null);
      viewModel.LaunchActiveMachineApplicationGuideCommand.Execute(null);
      viewModel.LaunchFileCompareCommand.Execute(null);
      viewModel.ReloadActiveDocumentWithEncodingCommand.Execute(null);

      Assert.Equal(1, ((MultiStreamViewer)this.container.Resolve<IMultiStreamViewer>()).OpenCount);
      Assert.Equal(1, ((MachineCompareLauncher)this.container.Resolve<IMachineCompareLauncher>()).LaunchCount);
      Assert.Equal(1, ((MachineAssemblerLauncher)this.container.Resolve<IMachineAssemblerLauncher>()).LaunchCount);
      Assert.Equal(1, ((MachineHistoryViewerLauncher)this.container.Resolve<IMachineHistoryViewerLauncher>()).LaunchCount);
      Assert.Equal(1, ((ActiveMachineApplicationGuideLauncher)this.container.Resolve<IActiveMachineApplicationGuideLauncher>()).LaunchCount);
      Assert.Equal(1, ((FileComparer)this.container.Resolve<IFileComparer>()).ComparisonCount);
      Assert.Equal(1, ((ReloadActiveDocumentWithEncoding)this.container.Resolve<IReloadActiveDocumentWithEncoding>()).ReloadCount);
    }

    [Fact]
    public void LaunchCommandsCanExecuteFollowTheirServices()
    {
      var viewModel = this.ResolveViewModel();
      var historyViewer = (MachineHistoryViewerLauncher)this.container.Resolve<IMachineHistoryViewerLauncher>();
      var applicationGuide = (ActiveMachineApplicationGuideLauncher)this.container.Resolve<IActiveMachineApplicationGuideLauncher>();
      var reloader = (ReloadActiveDocumentWithEncoding)this.container.Resolve<IReloadActiveDocumentWithEncoding>();
      Assert.True(viewModel.LaunchMachineHistoryViewerCommand.CanExecute(null));
      Assert.True(viewModel.LaunchActiveMachineApplicationGuideCommand.CanExecute(null));
      Assert.True(viewModel.ReloadActiveDocumentWithEncodingCommand.CanExecute(null));

      // CanExecute is read from the services on every call, so changing these flags flips the
      // results without any other step.
      historyViewer.CanLaunchValue = false;
      applicationGuide.CanLaunchValue = false;
      reloader.CanReloadActiveDocumentValue = false;
      Assert.False(viewModel.LaunchMachineHistoryViewerCommand.CanExecute(null));
      Assert.False(viewModel.LaunchActiveMachineApplicationGuideCommand.CanExecute(null));
      Assert.False(viewModel.ReloadActiveDocumentWithEncodingCommand.CanExecute(null));

      // Execute also honours the reloader's flag: with it false, nothing is reloaded and the count
      // stays 0.
      viewModel.ReloadActiveDocumentWithEncodingCommand.Execute(null);
      Assert.Equal(0, reloader.ReloadCount);
    }

    [Fact]
    public void EditNCConfigurationCommandEditsTheActiveDocumentsElseTheActiveMachinesConfiguration()
    {
      var viewModel = this.ResolveViewModel();
      var documentManager = (DocumentWorkspaceManager)this.container.Resolve<IDocumentWorkspaceManager>();
      var machineManager = (ActiveMachineManager)this.container.Resolve<IActiveMachineManager>();
      var configurationManager = (NCConfigurationManager)this.container.Resolve<INCConfigurationManager>();

      // There is no active machine and no active document yet, so the editor receives null, the
      // first expected entry.
      viewModel.EditNCConfigurationCommand.Execute(null);
      machineManager.ActiveMachine = new MachineSolution { ActiveConfiguration = new MachineConfiguration { Name = "Mill" } };
      // A plain NCCodeDocument is not an INCDocumentViewModel, so the active machine's
      // configuration name, Mill, is used.
      documentManager.ActiveDocument = new NCCodeDocument();
      viewModel.EditNCConfigurationCommand.Execute(null);
      // A document view model that reports null also falls back to Mill.
      documentManager.ActiveDocument = new NCDocumentViewModel(null);
      viewModel.EditNCConfigurationCommand.Execute(null);
      // A document view model with its own configuration takes precedence over the machine, giving
      // Lathe.
      documentManager.ActiveDocument = new NCDocumentViewModel("Lathe");
      viewModel.EditNCConfigurationCommand.Execute(null);

      Assert.Equal(new[] { null, "Mill", "Mill", "Lathe" }, configurationManager.EditedConfigurations);
    }

    [Fact]
    public void MachineOpenedShowsThePropertiesWithoutActivatingThem()
    {
      var viewModel = this.ResolveViewModel();
      var documentManager = this.container.Resolve<IDocumentWorkspaceManager>();
      // The property grid tool item holds the view model as its content and is added to the shared
      // document manager's tool items before any event is published.
      var properties = new PropertyGridToolItemViewModel { Content = viewModel };
      documentManager.ToolItems.Add(properties);
      // The stub aggregator keeps one event per type, so this is the event the view model
      // subscribed to, and its Publish calls subscribers synchronously on this thread.
      var fileOpened = this.container.Resolve<IEventAggregator>().GetEvent<FileOpenedEvent>();

      // An NC document is not a machine, so the property grid stays closed.
      fileOpened.Publish(new FileOpenedEventArgs(new NCCodeDocument()));
      Assert.False(properties.IsOpen);

      // Opening a machine opens the grid but leaves it inactive.
      fileOpened.Publish(new FileOpenedEventArgs(new MachineSolution()));
      Assert.True(properties.IsOpen);
      Assert.False(properties.IsActive);

      // Subscribers run directly inside Publish, so the ArgumentNullException raised for a null
      // argument reaches the test.
      Assert.Throws<ArgumentNullException>(() => fileOpened.Publish(null));

      // Activation comes from ShowPropertiesCommand.
      viewModel.ShowPropertiesCommand.Execute(null);
      Assert.True(properties.IsActive);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Registers the module's types into this test's container, as the host does when it loads the
    /// module. It then requests the view model by its base type DocumentWorkspaceViewModel, so the
    /// cast throws if the module maps that type to anything else.
    /// </summary>
    private CodeExpertWorkspaceViewModel ResolveViewModel()
    {
      ModuleCodeExpertWorkspace.RegisterTypes(this.container);
      return (CodeExpertWorkspaceViewModel)this.container.Resolve<DocumentWorkspaceViewModel>();
    }

    #endregion

    #region Fields

    private readonly IUnityContainer container;
    private readonly IRoleManagementService roleManager;

    #endregion

    /// <summary>
    /// A minimal INCDocumentViewModel whose GetNCConfiguration returns the name it was given, null
    /// included. This lets the edit test cover a document that has its own configuration as well as
    /// one that has none.
    /// </summary>
    private class NCDocumentViewModel : INCDocumentViewModel
    {
      public NCDocumentViewModel(string configuration)
      {
        this.configuration = configuration;
      }

      public string GetNCConfiguration()
      {
        return this.configuration;
      }

      private readonly string configuration;
    }
  }
}
