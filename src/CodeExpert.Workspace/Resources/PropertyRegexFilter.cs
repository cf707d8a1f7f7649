/*
 * Filters property-grid items by testing each item's display name against a case-insensitive
 * regular expression taken from the Pattern dependency property. Each change to Pattern recompiles
 * the expression in OnPatternChanged, updates the read-only HasValidPattern flag and raises the
 * filter-changed event so that Filter is applied again.
 */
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
		/// <summary>
		/// Only this class can write HasValidPattern through this key; outside code reads it via
		/// HasValidPatternProperty.
		/// </summary>
		private static readonly DependencyPropertyKey HasValidPatternPropertyKey;

		/// <summary>
		/// Null when Pattern is null or empty, and Filter then lets every item through.
		/// </summary>
		private Regex regex;

		static PropertyRegexFilter()
		{
			PropertyRegexFilter.PatternProperty = DependencyProperty.Register("Pattern", typeof(string), typeof(PropertyRegexFilter), new PropertyMetadata(string.Empty, OnPatternChanged));
			// Defaults to true, which agrees with the empty default Pattern.
			PropertyRegexFilter.HasValidPatternPropertyKey = DependencyProperty.RegisterReadOnly("HasValidPattern", typeof(bool), typeof(PropertyRegexFilter), new PropertyMetadata(true));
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
				this.SetValue(PatternProperty, value);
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
				this.SetValue(PropertyRegexFilter.HasValidPatternPropertyKey, value);
			}
		}

		public override DataFilterResult Filter(object item, object context)
		{
			if (this.regex == null)
				return DataFilterResult.Included;
			// Items that are not IDataModel, or have no DisplayName, are kept rather than
			// excluded.
			IDataModel dataModel = item as IDataModel;
			if (dataModel == null || dataModel.DisplayName == null)
				return this.IncludedFilterResult;
			// IsMatch searches anywhere in the name, so the pattern "wid" matches "Width" without
			// anchors or wildcards.
			if (!this.regex.IsMatch(dataModel.DisplayName))
				return DataFilterResult.Excluded;
			return this.IncludedFilterResult;
		}

		private static void OnPatternChanged(DependencyObject sender, DependencyPropertyChangedEventArgs eventArgs)
		{
			PropertyRegexFilter propertyRegexFilter = (PropertyRegexFilter)sender;
			bool hasValidPattern = true;
			if (string.IsNullOrEmpty(propertyRegexFilter.Pattern))
			{
				propertyRegexFilter.regex = null;
			}
			else
			{
				try
				{
					propertyRegexFilter.regex = new Regex(propertyRegexFilter.Pattern, RegexOptions.IgnoreCase);
				}
				catch (ArgumentException)
				{
					// A pattern that fails to parse only clears HasValidPattern; regex keeps
					// whatever expression was compiled before.
					hasValidPattern = false;
				}
			}
			propertyRegexFilter.HasValidPattern = hasValidPattern;
			propertyRegexFilter.RaiseFilterChangedEvent();
		}
	}
}
