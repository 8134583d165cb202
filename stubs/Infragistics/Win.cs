// Replacement for Infragistics.Win, the shared part of the commercial control suite: appearances
// and the value lists that give grid cells their drop-down entries. Only what MainForm uses.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win
{
	public enum DefaultableBoolean { Default, True, False }

	public enum ValueListDisplayStyle { DisplayText, DisplayTextAndPicture }

	public class Appearance
	{
		/// <summary>An index into the owner's image list.</summary>
		public object Image { get; set; }
		public Color ForeColorDisabled { get; set; }
	}

	public class ValueListItem
	{
		public ValueListItem(object dataValue, string displayText)
		{
			DataValue = dataValue;
			DisplayText = displayText;
		}

		public object DataValue { get; private set; }
		public string DisplayText { get; private set; }
	}

	/// <summary>A binding list, so that a drop-down showing it follows its changes.</summary>
	public class ValueListItemsCollection : BindingList<ValueListItem>
	{
		public ValueListItem Add(object dataValue, string displayText)
		{
			ValueListItem item = new ValueListItem(dataValue, displayText);
			Add(item);
			return item;
		}
	}

	public class ValueList
	{
		/// <summary>The id links the list to the grid columns constructed with the same number.</summary>
		public ValueList(int id)
		{
			Id = id;
			ValueListItems = new ValueListItemsCollection();
		}

		internal int Id { get; private set; }
		public string Key { get; set; }
		public ValueListDisplayStyle DisplayStyle { get; set; }
		public ValueListItemsCollection ValueListItems { get; private set; }
	}

	/// <summary>A list whose items are found by their key too.</summary>
	public abstract class KeyedList<T> : Collection<T>
	{
		protected abstract string KeyOf(T item);

		public void AddRange(T[] items)
		{
			foreach (T item in items)
				Add(item);
		}

		public T this[string key]
		{
			get
			{
				foreach (T item in this)
					if (KeyOf(item) == key)
						return item;
				return default(T);
			}
		}
	}

	public class ValueListsCollection : KeyedList<ValueList>
	{
		protected override string KeyOf(ValueList item)
		{
			return item.Key;
		}
	}
}
