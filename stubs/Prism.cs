// Stand-in for Prism (Prism.Wpf), which is not to be had here: only the members that the module calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prism.Modularity
{
  /// <summary>
  /// Defines a module that the host loads and initializes.
  /// </summary>
  public interface IModule
  {
    /// <summary>
    /// Notifies the module that it has been initialized.
    /// </summary>
    void Initialize();
  }
}

namespace Prism.Regions
{
  /// <summary>
  /// Defines the regions of the shell.
  /// </summary>
  public interface IRegionManager
  {
    /// <summary>
    /// Gets the regions.
    /// </summary>
    IRegionCollection Regions { get; }
  }

  /// <summary>
  /// Defines the regions by name.
  /// </summary>
  public interface IRegionCollection
  {
    /// <summary>
    /// Gets the region of the specified name.
    /// </summary>
    IRegion this[string regionName] { get; }
  }

  /// <summary>
  /// Defines a region that holds views.
  /// </summary>
  public interface IRegion
  {
    /// <summary>
    /// Gets the views added to the region.
    /// </summary>
    ObservableCollection<object> Views { get; }

    /// <summary>
    /// Adds a view to the region.
    /// </summary>
    void Add(object view);
  }

  /// <summary>
  /// Keeps the shell's regions, each created when it is first asked for.
  /// </summary>
  public class RegionManager : IRegionManager, IRegionCollection
  {
    #region Public Properties

    /// <inheritdoc />
    public IRegionCollection Regions
    {
      get { return this; }
    }

    /// <inheritdoc />
    public IRegion this[string regionName]
    {
      get
      {
        Region region;
        if (!this.regions.TryGetValue(regionName, out region))
        {
          region = new Region();
          this.regions.Add(regionName, region);
        }
        return region;
      }
    }

    #endregion

    #region Fields

    private readonly Dictionary<string, Region> regions = new Dictionary<string, Region>();

    #endregion

    private class Region : IRegion
    {
      public ObservableCollection<object> Views { get; } = new ObservableCollection<object>();

      public void Add(object view)
      {
        this.Views.Add(view);
      }
    }
  }
}

namespace Prism.Events
{
  /// <summary>
  /// Defines the thread on which a subscriber is called.
  /// </summary>
  public enum ThreadOption
  {
    /// <summary>
    /// The subscriber is called on the thread that publishes the event.
    /// </summary>
    PublisherThread
  }

  /// <summary>
  /// Base class of the events that the <see cref="IEventAggregator"/> gives.
  /// </summary>
  public abstract class EventBase
  {
  }

  /// <summary>
  /// An event with a payload that subscribers receive when it is published.
  /// </summary>
  public class PubSubEvent<TPayload> : EventBase
  {
    #region Public Methods

    /// <summary>
    /// Subscribes an action to the event. The stand-in always keeps the subscriber alive.
    /// </summary>
    public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
    {
      this.subscribers.Add(action);
    }

    /// <summary>
    /// Publishes the event to its subscribers, on the publisher's thread.
    /// </summary>
    public void Publish(TPayload payload)
    {
      foreach (var subscriber in this.subscribers.ToArray())
      {
        subscriber(payload);
      }
    }

    #endregion

    #region Fields

    private readonly List<Action<TPayload>> subscribers = new List<Action<TPayload>>();

    #endregion
  }

  /// <summary>
  /// Defines the aggregator that hands out one event per type.
  /// </summary>
  public interface IEventAggregator
  {
    /// <summary>
    /// Gets the single instance of an event type.
    /// </summary>
    TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
  }

  /// <summary>
  /// Hands out one event per type.
  /// </summary>
  public class EventAggregator : IEventAggregator
  {
    /// <inheritdoc />
    public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
    {
      EventBase existing;
      if (!this.events.TryGetValue(typeof(TEventType), out existing))
      {
        existing = new TEventType();
        this.events.Add(typeof(TEventType), existing);
      }
      return (TEventType)existing;
    }

    private readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();
  }
}

namespace Prism.Logging
{
  /// <summary>
  /// Defines the logger that the host hands to its view models.
  /// </summary>
  public interface ILoggerFacade
  {
  }

  /// <summary>
  /// A logger that writes nothing.
  /// </summary>
  public class EmptyLogger : ILoggerFacade
  {
  }
}
