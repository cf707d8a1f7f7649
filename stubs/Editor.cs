// Stand-in for Editor, the host's NC editor library, which is not to be had here: only the types and members that the module calls.
// Its tools record what was asked of them in place of opening their windows.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using MastercamExtensions.ImportExport;
using MastercamExtensions.Infrastructure.Services;
using MastercamExtensions.Infrastructure.Services.DocumentManagement;
using MastercamExtensions.Infrastructure.Services.FileSystem;
using MastercamExtensions.Infrastructure.Services.FindReplace;
using MastercamExtensions.Infrastructure.Services.ProgressDisplay;
using MastercamExtensions.Infrastructure.Services.WorkspaceManagement;
using MastercamExtensions.Infrastructure.ViewModels;

using Prism.Events;
using Prism.Logging;

namespace Editor.Models
{
  /// <summary>
  /// An NC code document.
  /// </summary>
  public class NCCodeDocument
  {
  }

  /// <summary>
  /// A code document.
  /// </summary>
  public class CodeDocument
  {
  }
}

namespace Editor.ViewModels
{
  /// <summary>
  /// Defines the view model of an NC document.
  /// </summary>
  public interface INCDocumentViewModel
  {
    /// <summary>
    /// Gets the name of the document's NC configuration.
    /// </summary>
    string GetNCConfiguration();
  }

  /// <summary>
  /// The application-level view model of a document workspace.
  /// </summary>
  public class DocumentWorkspaceViewModel : INotifyPropertyChanged
  {
    #region Constructors/Destructors

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentWorkspaceViewModel"/> class.
    /// </summary>
    public DocumentWorkspaceViewModel(IDocumentWorkspaceManager documentWorkspaceManager, IEventAggregator eventAggregator, IFileImportExportService importExportService, IMessageBoxService messageBoxService, IFindReplaceService findReplaceService, IProgressDisplaySessionFactory progressDisplayService, IWorkspaceFileManager workspaceFileManager, IFileSystemBrowser fileSystemBrowser, ILoggerFacade logger)
    {
      this.DocumentWorkspaceManager = documentWorkspaceManager;
      this.EventAggregator = eventAggregator;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets the status bar's items.
    /// </summary>
    public ObservableCollection<StatusBarItemViewModel> StatusBarItems { get; } = new ObservableCollection<StatusBarItemViewModel>();

    #endregion

    #region Protected Properties

    /// <summary>
    /// Gets the manager of the documents and tool windows.
    /// </summary>
    protected IDocumentWorkspaceManager DocumentWorkspaceManager { get; }

    /// <summary>
    /// Gets the event aggregator.
    /// </summary>
    protected IEventAggregator EventAggregator { get; }

    #endregion

    /// <inheritdoc />
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises <see cref="PropertyChanged"/> for a property.
    /// </summary>
    protected void RaisePropertyChanged(string propertyName)
    {
      this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}

namespace Editor.NCConfiguration
{
  /// <summary>
  /// Defines the editor of the NC configurations.
  /// </summary>
  public interface INCConfigurationManager
  {
    /// <summary>
    /// Edits the NC configurations, starting at the one named.
    /// </summary>
    void EditConfigurations(string configurationName);
  }

  /// <summary>
  /// Records which configuration each edit started at.
  /// </summary>
  public class NCConfigurationManager : INCConfigurationManager
  {
    /// <summary>
    /// Gets the configuration names that edits started at, in order.
    /// </summary>
    public List<string> EditedConfigurations { get; } = new List<string>();

    /// <inheritdoc />
    public void EditConfigurations(string configurationName)
    {
      this.EditedConfigurations.Add(configurationName);
    }
  }
}

namespace Editor.Services.FileCompare
{
  /// <summary>
  /// Defines the file comparer.
  /// </summary>
  public interface IFileComparer
  {
    /// <summary>
    /// Asks for two files and shows their comparison.
    /// </summary>
    void ConfigureAndShowComparison();
  }

  /// <summary>
  /// Records how often a comparison was shown.
  /// </summary>
  public class FileComparer : IFileComparer
  {
    /// <summary>
    /// Gets how often a comparison was shown.
    /// </summary>
    public int ComparisonCount { get; private set; }

    /// <inheritdoc />
    public void ConfigureAndShowComparison()
    {
      this.ComparisonCount++;
    }
  }
}

namespace Editor.Services.Encoding
{
  /// <summary>
  /// Defines the reloading of the active document with another encoding.
  /// </summary>
  public interface IReloadActiveDocumentWithEncoding
  {
    /// <summary>
    /// Gets whether the active document can be reloaded.
    /// </summary>
    bool CanReloadActiveDocument();

    /// <summary>
    /// Reloads the active document with another encoding.
    /// </summary>
    void ReloadActiveDocument();
  }

  /// <summary>
  /// Records how often the active document was reloaded.
  /// </summary>
  public class ReloadActiveDocumentWithEncoding : IReloadActiveDocumentWithEncoding
  {
    /// <summary>
    /// Gets or sets what <see cref="CanReloadActiveDocument"/> answers.
    /// </summary>
    public bool CanReloadActiveDocumentValue { get; set; } = true;

    /// <summary>
    /// Gets how often the active document was reloaded.
    /// </summary>
    public int ReloadCount { get; private set; }

    /// <inheritdoc />
    public bool CanReloadActiveDocument()
    {
      return this.CanReloadActiveDocumentValue;
    }

    /// <inheritdoc />
    public void ReloadActiveDocument()
    {
      this.ReloadCount++;
    }
  }
}

namespace Editor.Services.MultiStreamDisplay
{
  /// <summary>
  /// Defines the multi-stream viewer.
  /// </summary>
  public interface IMultiStreamViewer
  {
    /// <summary>
    /// Asks for the streams and opens them as a document.
    /// </summary>
    void ConfigureAndOpenDocument();
  }

  /// <summary>
  /// Records how often a multi-stream document was opened.
  /// </summary>
  public class MultiStreamViewer : IMultiStreamViewer
  {
    /// <summary>
    /// Gets how often a multi-stream document was opened.
    /// </summary>
    public int OpenCount { get; private set; }

    /// <inheritdoc />
    public void ConfigureAndOpenDocument()
    {
      this.OpenCount++;
    }
  }
}
