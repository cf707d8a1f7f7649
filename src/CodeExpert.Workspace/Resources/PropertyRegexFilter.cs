using System;
using System.Text.RegularExpressions;
using System.Windows;
using ActiproSoftware.Windows.Controls.Grids.PropertyData;
using ActiproSoftware.Windows.Data.Filtering;

namespace CodeExpert.Workspace.Resources
{
	internal class PropertyRegexFilter : DataFilterBase
	{
		public static readonly DependencyProperty PatternProperty;
		public static readonly DependencyProperty HasValidPatternProperty;
		private static readonly DependencyPropertyKey HasValidPatternPropertyKey;

		private Regex regex;

		static PropertyRegexFilter()
		{
			PropertyRegexFilter.PatternProperty = DependencyProperty.Register("Pattern", typeof(string), typeof(PropertyRegexFilter), new PropertyMetadata((object)string.Empty, new PropertyChangedCallback(OnPatternChanged)));
			PropertyRegexFilter.HasValidPatternPropertyKey = DependencyProperty.RegisterReadOnly("HasValidPattern", typeof(bool), typeof(PropertyRegexFilter), new PropertyMetadata((object)true));
			PropertyRegexFilter.HasValidPatternProperty = HasValidPatternPropertyKey.DependencyProperty;
		}

		public string Pattern
		{
			get
			{
				return (string)this.GetValue(PatternProperty);
			}
			set
			{
				this.SetValue(PatternProperty, (object)value);
			}
		}

		public bool HasValidPattern
		{
			get
			{
				return (bool)this.GetValue(HasValidPatternProperty);
			}
			private set
			{
				this.SetValue(PropertyRegexFilter.HasValidPatternPropertyKey, (object)value);
			}
		}

		public override DataFilterResult Filter(object item, object context)
		{
			if (this.regex == null)
				return DataFilterResult.Included;
			IDataModel dataModel = item as IDataModel;
			if (dataModel == null || dataModel.DisplayName == (string)null)
				return this.IncludedFilterResult;
			if (!this.regex.IsMatch(dataModel.DisplayName))
				return DataFilterResult.Excluded;
			return this.IncludedFilterResult;
		}

		private static void OnPatternChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
		{
			PropertyRegexFilter propertyRegexFilter = (PropertyRegexFilter)sender;
			bool flag = true;
			if (string.IsNullOrEmpty(propertyRegexFilter.Pattern))
			{
				propertyRegexFilter.regex = (Regex)null;
			}
			else
			{
				try
				{
					propertyRegexFilter.regex = new Regex(propertyRegexFilter.Pattern, RegexOptions.IgnoreCase);
				}
				catch (ArgumentException)
				{
					flag = false;
				}
			}
			propertyRegexFilter.HasValidPattern = flag;
			propertyRegexFilter.RaiseFilterChangedEvent();
		}
	}
}
