/*
 * Provides a DataTemplateSelector for property-grid summaries that first asks a caller-supplied
 * MasterSelector and, when that yields nothing, falls back to DefaultTemplate or, for BitmapImage
 * properties, ImageTemplate. The nested TemplateSelector holds a reference back to its
 * SummaryTemplateSource and reads those properties each time a template is selected. Setting
 * MasterSelector replaces the exposed selector instance.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ActiproSoftware.Windows.Controls.Grids;
using MastercamExtensions.Infrastructure.PropertyGrid.DataModels;

namespace CodeExpert.Workspace.Resources
{
	public class SummaryTemplateSource : Freezable
	{
		public static readonly DependencyProperty MasterSelectorProperty;
		public static readonly DependencyProperty SummaryTemplateSelectorProperty;
		private static readonly DependencyPropertyKey SummaryTemplateSelectorPropertyKey;

		static SummaryTemplateSource()
		{
			SummaryTemplateSource.MasterSelectorProperty = DependencyProperty.Register("MasterSelector", typeof(DataTemplateSelector), typeof(SummaryTemplateSource), new PropertyMetadata(OnMasterSelectorChanged));
			SummaryTemplateSource.SummaryTemplateSelectorPropertyKey = DependencyProperty.RegisterReadOnly("SummaryTemplateSelector", typeof(DataTemplateSelector), typeof(SummaryTemplateSource), new PropertyMetadata());
			SummaryTemplateSource.SummaryTemplateSelectorProperty = SummaryTemplateSelectorPropertyKey.DependencyProperty;
		}

		public SummaryTemplateSource()
		{
			// Sets the selector here so SummaryTemplateSelector is usable before MasterSelector is
			// ever assigned.
			this.SummaryTemplateSelector = new SummaryTemplateSource.TemplateSelector(this);
		}

		public DataTemplateSelector MasterSelector
		{
			get
			{
				return (DataTemplateSelector)GetValue(MasterSelectorProperty);
			}
			set
			{
				this.SetValue(MasterSelectorProperty, value);
			}
		}

		public DataTemplateSelector SummaryTemplateSelector
		{
			get
			{
				return (DataTemplateSelector)GetValue(SummaryTemplateSelectorProperty);
			}
			private set
			{
				this.SetValue(SummaryTemplateSelectorPropertyKey, value);
			}
		}

		public DataTemplate ImageTemplate { get; set; }

		public DataTemplate DefaultTemplate { get; set; }

		protected override Freezable CreateInstanceCore()
		{
			return new SummaryTemplateSource();
		}

		private static void OnMasterSelectorChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			SummaryTemplateSource summaryTemplateSource = (SummaryTemplateSource)sender;
			// A new instance changes the read-only property's value, so bindings to
			// SummaryTemplateSelector get a change notification.
			summaryTemplateSource.SummaryTemplateSelector = new SummaryTemplateSource.TemplateSelector(summaryTemplateSource);
		}
	
		private class TemplateSelector : DataTemplateSelector
		{
			/// <summary>
			/// Read at selection time, so later changes to the source's templates take effect
			/// without rebuilding.
			/// </summary>
			private readonly SummaryTemplateSource selectorSource;

			public TemplateSelector(SummaryTemplateSource selectorSource)
			{
				this.selectorSource = selectorSource;
			}

			public override DataTemplate SelectTemplate(object item, DependencyObject container)
			{
				DataTemplate dataTemplate = null;
				DataTemplateSelector masterSelector = this.selectorSource.MasterSelector;
				if (masterSelector != null)
					dataTemplate = masterSelector.SelectTemplate(item, container);
				// A non-null template from the master selector is returned as is; the fallbacks
				// apply only otherwise.
				if (dataTemplate == null)
				{
					if (this.selectorSource.DefaultTemplate == null)
					{
						// Looks up the implicit PropertyGrid style in application resources and
						// takes the value of its first SummaryTemplate setter, caching it in
						// DefaultTemplate; when nothing is found it stays null and the lookup runs
						// again next call.
						this.selectorSource.DefaultTemplate = Application.Current.TryFindResource(typeof(PropertyGrid)) is Style style ? style.Setters.OfType<Setter>().FirstOrDefault(s => s.Property == PropertyGrid.SummaryTemplateProperty)?.Value as DataTemplate : null;
					}
					dataTemplate = this.selectorSource.DefaultTemplate;
					// BitmapImage-typed properties get ImageTemplate, even if that is null.
					if (item is IPropertyDescriptorModel descriptorModel && descriptorModel.PropertyDescriptor.PropertyType == typeof(System.Windows.Media.Imaging.BitmapImage))
					{
						dataTemplate = this.selectorSource.ImageTemplate;
					}
				}
				return dataTemplate;
			}
		}
	}
}
