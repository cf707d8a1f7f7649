// Stand-in for MastercamExtensions (Infrastructure and ImportExport), the host's framework, which is not to be had here:
// only the types and members that the module calls. Members that touch WPF are reached only from WPF code.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using MastercamExtensions.Infrastructure.ViewModels;

using Prism.Events;
using Prism.Regions;

namespace MastercamExtensions.Infrastructure
{
  /// <summary>
  /// Calls the handler registered for a property whenever the source raises <see cref="INotifyPropertyChanged.PropertyChanged"/> for it.
  /// </summary>
  public class PropertyObserver<TPropertySource> where TPropertySource : INotifyPropertyChanged
  {
    #region Constructors/Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="PropertyObserver{TPropertySource}"/> class.
    /// </summary>
    public PropertyObserver(TPropertySource propertySource)
    {
      this.propertySource = propertySource;
      this.propertySource.PropertyChanged += this.PropertySource_PropertyChanged;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Registers the handler to call when the property that the expression names changes.
    /// </summary>
    public PropertyObserver<TPropertySource> RegisterHandler(Expression<Func<TPropertySource, object>> expression, Action<TPropertySource> handler)
    {
      var body = expression.Body as UnaryExpression;
      var member = (MemberExpression)(body != null ? body.Operand : expression.Body);
      this.handlers[member.Member.Name] = handler;
      return this;
    }

    #endregion

    #region Private Methods

    private void PropertySource_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      Action<TPropertySource> handler;
      if (e.PropertyName != null && this.handlers.TryGetValue(e.PropertyName, out handler))
      {
        handler(this.propertySource);
      }
    }

    #endregion

    #region Fields

    private readonly TPropertySource propertySource;
    private readonly Dictionary<string, Action<TPropertySource>> handlers = new Dictionary<string, Action<TPropertySource>>();

    #endregion
  }

  /// <summary>
  /// Helps modules with the shell's application resources.
  /// </summary>
  public static class ShellHelper
  {
    /// <summary>
    /// Puts the application's name with the entry assembly's version into the application resource "ApplicationNameWithVersion".
    /// </summary>
    public static void InjectResourceForApplicationNameWithVersion(string applicationName)
    {
      var assembly = System.Reflection.Assembly.GetEntryAssembly();
      var version = assembly == null ? null : assembly.GetName().Version;
      Application.Current.Resources["ApplicationNameWithVersion"] = version == null ? applicationName : applicationName + " " + version;
    }
  }
}

namespace MastercamExtensions.Infrastructure.Commands
{
  /// <summary>
  /// A command that calls delegates, ignoring its parameter.
  /// </summary>
  public class DelegateCommand : DelegateCommand<object>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateCommand"/> class.
    /// </summary>
    public DelegateCommand(Action execute, Func<bool> canExecute = null)
      : base(parameter => execute(), canExecute == null ? null : new Func<object, bool>(parameter => canExecute()))
    {
    }
  }

  /// <summary>
  /// A command that calls delegates with its parameter. CanExecuteChanged follows WPF's requery.
  /// </summary>
  public class DelegateCommand<T> : ICommand
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DelegateCommand{T}"/> class.
    /// </summary>
    public DelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
    {
      this.execute = execute;
      this.canExecute = canExecute;
    }

    /// <inheritdoc />
    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    /// <inheritdoc />
    public bool CanExecute(object parameter)
    {
      return this.canExecute == null || this.canExecute((T)parameter);
    }

    /// <inheritdoc />
    public void Execute(object parameter)
    {
      this.execute((T)parameter);
    }

    private readonly Action<T> execute;
    private readonly Func<T, bool> canExecute;
  }

  /// <summary>
  /// The shell's global commands.
  /// </summary>
  public static class GlobalCommands
  {
    /// <summary>
    /// Posts the active IOF.
    /// </summary>
    public static readonly RoutedCommand PostActiveIOFCommand = new RoutedCommand("PostActiveIOF", typeof(GlobalCommands));
  }
}

namespace MastercamExtensions.Infrastructure.Collections
{
  /// <summary>
  /// Holds a source collection's items through a selector, following the source's changes.
  /// </summary>
  public class ObservableWrapperCollection<TSource, TTarget> : ObservableCollection<TTarget>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ObservableWrapperCollection{TSource, TTarget}"/> class.
    /// </summary>
    public ObservableWrapperCollection(ReadOnlyObservableCollection<TSource> source, Func<TSource, TTarget> selector)
    {
      this.source = source;
      this.selector = selector;
      ((INotifyCollectionChanged)source).CollectionChanged += (sender, e) => this.Fill();
      this.Fill();
    }

    private void Fill()
    {
      this.Clear();
      foreach (var item in this.source)
      {
        this.Add(this.selector(item));
      }
    }

    private readonly ReadOnlyObservableCollection<TSource> source;
    private readonly Func<TSource, TTarget> selector;
  }
}

namespace MastercamExtensions.Infrastructure.Events
{
  /// <summary>
  /// Published when a file has been opened.
  /// </summary>
  public class FileOpenedEvent : PubSubEvent<FileOpenedEventArgs>
  {
  }

  /// <summary>
  /// The payload of the <see cref="FileOpenedEvent"/>.
  /// </summary>
  public class FileOpenedEventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="FileOpenedEventArgs"/> class.
    /// </summary>
    public FileOpenedEventArgs(object model)
    {
      this.Model = model;
    }

    /// <summary>
    /// Gets the model read from the file.
    /// </summary>
    public object Model { get; }
  }
}

namespace MastercamExtensions.Infrastructure.Views
{
  /// <summary>
  /// Defines a ribbon view that the <see cref="RibbonSwitcher"/> shows for a workspace.
  /// </summary>
  public interface IRibbonView
  {
    /// <summary>
    /// Gets or sets the view's data context.
    /// </summary>
    object DataContext { get; set; }
  }

  /// <summary>
  /// The view of a document workspace.
  /// </summary>
  public class DocumentWorkspaceView : UserControl
  {
  }

  /// <summary>
  /// Shows a workspace's ribbon view in the ribbon region, with the workspace's view model as its data context.
  /// </summary>
  public class RibbonSwitcher
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="RibbonSwitcher"/> class.
    /// </summary>
    public RibbonSwitcher(IRibbonView ribbonView, IRegion ribbonRegion, DocumentWorkspaceView view, object viewModel)
    {
      ribbonView.DataContext = viewModel;
      ribbonRegion.Add(ribbonView);
    }
  }
}

namespace MastercamExtensions.Infrastructure.Services
{
  /// <summary>
  /// Defines the shell's message boxes.
  /// </summary>
  public interface IMessageBoxService
  {
  }

  /// <summary>
  /// Shows no message box.
  /// </summary>
  public class MessageBoxService : IMessageBoxService
  {
  }
}

namespace MastercamExtensions.Infrastructure.Services.FileSystem
{
  /// <summary>
  /// Defines the shell's file system browser.
  /// </summary>
  public interface IFileSystemBrowser
  {
  }

  /// <summary>
  /// Browses nothing.
  /// </summary>
  public class FileSystemBrowser : IFileSystemBrowser
  {
  }
}

namespace MastercamExtensions.Infrastructure.Services.FindReplace
{
  /// <summary>
  /// Defines the shell's find and replace service.
  /// </summary>
  public interface IFindReplaceService
  {
  }

  /// <summary>
  /// Finds nothing.
  /// </summary>
  public class FindReplaceService : IFindReplaceService
  {
  }
}

namespace MastercamExtensions.Infrastructure.Services.ProgressDisplay
{
  /// <summary>
  /// Defines the factory of the shell's progress displays.
  /// </summary>
  public interface IProgressDisplaySessionFactory
  {
  }

  /// <summary>
  /// Makes no progress display.
  /// </summary>
  public class ProgressDisplaySessionFactory : IProgressDisplaySessionFactory
  {
  }
}

namespace MastercamExtensions.Infrastructure.Services.WorkspaceManagement
{
  /// <summary>
  /// Defines the shell's workspace file manager.
  /// </summary>
  public interface IWorkspaceFileManager
  {
  }

  /// <summary>
  /// Manages no workspace file.
  /// </summary>
  public class WorkspaceFileManager : IWorkspaceFileManager
  {
  }
}

namespace MastercamExtensions.Infrastructure.Services.ApplicationOptions
{
  /// <summary>
  /// Defines the application's options.
  /// </summary>
  public interface IApplicationOptionsManager
  {
    /// <summary>
    /// Gets or sets the help topic of the application.
    /// </summary>
    int HelpTopicId { get; set; }
  }

  /// <summary>
  /// Keeps the application's options.
  /// </summary>
  public class ApplicationOptionsManager : IApplicationOptionsManager
  {
    /// <inheritdoc />
    public int HelpTopicId { get; set; }
  }
}

namespace MastercamExtensions.Infrastructure.Services.DocumentManagement
{
  /// <summary>
  /// Defines something that has a help topic.
  /// </summary>
  public interface IHelpSource
  {
    /// <summary>
    /// Gets the help topic.
    /// </summary>
    int HelpTopicId { get; }
  }

  /// <summary>
  /// Defines the manager of the shell's documents and tool windows.
  /// </summary>
  public interface IDocumentWorkspaceManager
  {
    /// <summary>
    /// Gets the active document.
    /// </summary>
    object ActiveDocument { get; }

    /// <summary>
    /// Gets the tool windows.
    /// </summary>
    ObservableCollection<ToolItemViewModel> ToolItems { get; }

    /// <summary>
    /// Opens the tool window of the specified name, and activates it when asked to.
    /// </summary>
    void ShowToolWindow(string name, bool activate);

    /// <summary>
    /// Sets the start page.
    /// </summary>
    void SetStartPage(StartPageViewModel startPage);
  }

  /// <summary>
  /// Keeps the shell's documents and tool windows.
  /// </summary>
  public class DocumentWorkspaceManager : IDocumentWorkspaceManager
  {
    /// <inheritdoc />
    public object ActiveDocument { get; set; }

    /// <inheritdoc />
    public ObservableCollection<ToolItemViewModel> ToolItems { get; } = new ObservableCollection<ToolItemViewModel>();

    /// <summary>
    /// Gets the start page.
    /// </summary>
    public StartPageViewModel StartPage { get; private set; }

    /// <inheritdoc />
    public void ShowToolWindow(string name, bool activate)
    {
      var toolItem = this.ToolItems.FirstOrDefault(t => t.Name == name);
      if (toolItem != null)
      {
        toolItem.IsOpen = true;
        if (activate)
        {
          toolItem.IsActive = true;
        }
      }
    }

    /// <inheritdoc />
    public void SetStartPage(StartPageViewModel startPage)
    {
      this.StartPage = startPage;
    }
  }
}

namespace MastercamExtensions.Infrastructure.ViewModels
{
  /// <summary>
  /// The view model of a tool window.
  /// </summary>
  public class ToolItemViewModel
  {
    /// <summary>
    /// Gets or sets the name by which the tool window is shown.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the dock group.
    /// </summary>
    public string DockGroup { get; set; }

    /// <summary>
    /// Gets or sets the side on which the tool window docks.
    /// </summary>
    public ActiproSoftware.Windows.Controls.Side DefaultDockSide { get; set; }

    /// <summary>
    /// Gets or sets the side on which the tool window's group docks.
    /// </summary>
    public ActiproSoftware.Windows.Controls.Side DefaultGroupDockSide { get; set; }

    /// <summary>
    /// Gets or sets whether the tool window is open.
    /// </summary>
    public bool IsOpen { get; set; }

    /// <summary>
    /// Gets or sets whether the tool window has been activated.
    /// </summary>
    public bool IsActive { get; set; }

    /// <summary>
    /// Gets or sets the content.
    /// </summary>
    public object Content { get; set; }
  }

  /// <summary>
  /// The tool window of find and replace.
  /// </summary>
  public class FindReplaceToolItemViewModel : ToolItemViewModel
  {
  }

  /// <summary>
  /// The view model of the start page.
  /// </summary>
  public class StartPageViewModel
  {
  }

  /// <summary>
  /// The view model of a status bar item.
  /// </summary>
  public class StatusBarItemViewModel
  {
    /// <summary>
    /// Gets or sets the status bar column.
    /// </summary>
    public int Column { get; set; }
  }

  /// <summary>
  /// The status bar's message.
  /// </summary>
  public class StatusBarMessageViewModel : StatusBarItemViewModel
  {
  }

  /// <summary>
  /// The status bar's text position.
  /// </summary>
  public class StatusBarTextPositionViewModel : StatusBarItemViewModel
  {
  }

  /// <summary>
  /// The status bar's document scale.
  /// </summary>
  public class StatusBarDocumentScaleViewModel : StatusBarItemViewModel
  {
  }
}

namespace MastercamExtensions.ImportExport
{
  /// <summary>
  /// A type of file that can be created, opened or saved.
  /// </summary>
  public class ImportExportType
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ImportExportType"/> class.
    /// </summary>
    public ImportExportType(Type type, string name, string description, ImageSource image)
    {
      this.Type = type;
      this.Name = name;
      this.Description = description;
      this.Image = image;
    }

    /// <summary>
    /// Gets the model type.
    /// </summary>
    public Type Type { get; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets the description.
    /// </summary>
    public string Description { get; }

    /// <summary>
    /// Gets the image, an <see cref="ImageSource"/> kept as an object so that the type loads without WPF.
    /// </summary>
    public object Image { get; }

    /// <summary>
    /// Gets or sets whether a new file can be created.
    /// </summary>
    public bool CanCreateNew { get; set; } = true;

    /// <summary>
    /// Gets or sets whether a file can be opened.
    /// </summary>
    public bool CanOpen { get; set; } = true;

    /// <summary>
    /// Gets or sets whether a file can be saved.
    /// </summary>
    public bool CanSave { get; set; } = true;
  }

  /// <summary>
  /// Defines the service that keeps the types of file that can be imported and exported.
  /// </summary>
  public interface IFileImportExportService
  {
    /// <summary>
    /// Gets the registered types.
    /// </summary>
    IEnumerable<ImportExportType> ImportExportTypes { get; }

    /// <summary>
    /// Registers a type.
    /// </summary>
    void RegisterImportExportType(ImportExportType importExportType);
  }

  /// <summary>
  /// Keeps the types of file that can be imported and exported.
  /// </summary>
  public class FileImportExportService : IFileImportExportService
  {
    /// <inheritdoc />
    public IEnumerable<ImportExportType> ImportExportTypes
    {
      get { return this.importExportTypes; }
    }

    /// <inheritdoc />
    public void RegisterImportExportType(ImportExportType importExportType)
    {
      this.importExportTypes.Add(importExportType);
    }

    private readonly List<ImportExportType> importExportTypes = new List<ImportExportType>();
  }
}
