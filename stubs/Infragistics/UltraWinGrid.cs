// Replacement for Infragistics.Win.UltraWinGrid: a grid of the rows of a bound table, built on
// DataGridView, whose columns come from the designer's band, show their value list's text and store
// the value of the entry picked.
// Only what MainForm uses.
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public enum Activation { AllowEdit, NoEdit }
	public enum ColumnStyle { Default, DropDownList }
	public enum AllowAddNew { Default, No }
	public enum AllowColMoving { Default, NotAllowed }
	public enum AllowColSwapping { Default, NotAllowed }
	public enum HeaderClickAction { Default, Select }
	public enum ScrollStyle { Deferred, Immediate }
	public enum TabNavigation { NextCell, NextControlOnLastCell }
	public enum ViewStyle { MultiBand, SingleBand }
	public enum UpdateMode { OnCellChangeOrLostFocus }

	public class ColumnHeader
	{
		public string Caption { get; set; }
	}

	public class UltraGridColumn
	{
		private readonly int _ValueListId;
		private bool _Hidden;
		private ValueList _ValueList;

		internal UltraGridBand Band;
		internal DataGridViewColumn GridColumn;

		public UltraGridColumn(string key) : this(key, -1, 0) { }

		/// <summary>The value list of the grid's layout with the same id is the column's.</summary>
		public UltraGridColumn(string key, int index, int valueListId)
		{
			Key = key;
			_ValueListId = valueListId;
			Header = new ColumnHeader();
		}

		public string Key { get; private set; }
		public ColumnHeader Header { get; private set; }
		public Activation CellActivation { get; set; }
		public ColumnStyle Style { get; set; }
		/// <summary>
		/// Width becomes only a FillWeight in EndInit, a share of the grid's width that counts only
		/// when AutoFitColumns is set, rather than a width in pixels as in the library.
		/// </summary>
		public int Width { get; set; }

		public bool Hidden
		{
			get { return _Hidden; }
			set
			{
				_Hidden = value;
				if (GridColumn != null)
					GridColumn.Visible = !value;
			}
		}

		public ValueList ValueList
		{
			get
			{
				if (_ValueList == null && _ValueListId != 0 && Band != null && Band.Layout != null)
					foreach (ValueList valueList in Band.Layout.ValueLists)
						if (valueList.Id == _ValueListId)
							_ValueList = valueList;
				return _ValueList;
			}
			set
			{
				_ValueList = value;
				DataGridViewComboBoxColumn comboColumn = GridColumn as DataGridViewComboBoxColumn;
				if (comboColumn != null)
					comboColumn.DataSource = value.ValueListItems;
			}
		}
	}

	/// <summary>
	/// A cell of a column with a value list: an entry picked from its drop-down is stored as the
	/// item's value, not as the text the drop-down shows.
	/// </summary>
	internal class ValueListCell : DataGridViewComboBoxCell
	{
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			foreach (ValueListItem item in ((UltraGridColumn) OwningColumn.Tag).ValueList.ValueListItems)
				if (object.Equals(item.DisplayText, formattedValue))
					return item.DataValue;
			return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
		}
	}

	public class ColumnsCollection : KeyedList<UltraGridColumn>
	{
		private readonly UltraGridBand _Band;

		internal ColumnsCollection(UltraGridBand band)
		{
			_Band = band;
		}

		public void AddRange(object[] columns)
		{
			foreach (UltraGridColumn column in columns)
				Add(column);
		}

		protected override string KeyOf(UltraGridColumn item)
		{
			return item.Key;
		}

		protected override void InsertItem(int index, UltraGridColumn item)
		{
			item.Band = _Band;
			base.InsertItem(index, item);
		}
	}

	public class UltraGridBand
	{
		internal UltraGridLayout Layout;

		/// <summary>
		/// parentIndex is ignored here, so bands form no hierarchy, unlike the library, where it
		/// ties the band to its parent band.
		/// </summary>
		public UltraGridBand(string key, int parentIndex)
		{
			Key = key;
			Columns = new ColumnsCollection(this);
		}

		public string Key { get; private set; }
		public ColumnsCollection Columns { get; private set; }
	}

	public class BandsCollection : KeyedList<UltraGridBand>
	{
		private readonly UltraGridLayout _Layout;

		internal BandsCollection(UltraGridLayout layout)
		{
			_Layout = layout;
		}

		protected override string KeyOf(UltraGridBand item)
		{
			return item.Key;
		}

		protected override void InsertItem(int index, UltraGridBand item)
		{
			item.Layout = _Layout;
			base.InsertItem(index, item);
		}
	}

	public class UltraGridOverride
	{
		public AllowAddNew AllowAddNew { get; set; }
		public AllowColMoving AllowColMoving { get; set; }
		public AllowColSwapping AllowColSwapping { get; set; }
		public DefaultableBoolean AllowDelete { get; set; }
		public HeaderClickAction HeaderClickAction { get; set; }
		public int MaxSelectedCells { get; set; }
		public int MaxSelectedRows { get; set; }
	}

	public class UltraGridLayout
	{
		public UltraGridLayout()
		{
			Bands = new BandsCollection(this);
			Override = new UltraGridOverride();
			ValueLists = new ValueListsCollection();
		}

		public BandsCollection Bands { get; private set; }
		public BandsCollection BandsSerializer { get { return Bands; } }
		public UltraGridOverride Override { get; private set; }
		public ValueListsCollection ValueLists { get; private set; }
		public bool AutoFitColumns { get; set; }
		public int MaxRowScrollRegions { get; set; }
		public ScrollStyle ScrollStyle { get; set; }
		public TabNavigation TabNavigation { get; set; }
		public ViewStyle ViewStyle { get; set; }
	}

	public class UltraGridCell
	{
		private readonly UltraGrid _Grid;
		private readonly DataGridViewCell _Cell;

		internal UltraGridCell(UltraGrid grid, DataGridViewCell cell)
		{
			_Grid = grid;
			_Cell = cell;
		}

		public UltraGridRow Row
		{
			get { return new UltraGridRow(_Grid, _Cell.OwningRow); }
		}

		public object Value
		{
			get { return _Cell.Value; }
		}
	}

	public class CellsCollection
	{
		private readonly UltraGrid _Grid;
		private readonly DataGridViewRow _Row;

		internal CellsCollection(UltraGrid grid, DataGridViewRow row)
		{
			_Grid = grid;
			_Row = row;
		}

		public UltraGridCell this[string key]
		{
			get { return new UltraGridCell(_Grid, _Row.Cells[key]); }
		}
	}

	public class UltraGridRow
	{
		private readonly UltraGrid _Grid;
		private readonly DataGridViewRow _Row;

		internal UltraGridRow(UltraGrid grid, DataGridViewRow row)
		{
			_Grid = grid;
			_Row = row;
		}

		public CellsCollection Cells
		{
			get { return new CellsCollection(_Grid, _Row); }
		}

		public bool Selected
		{
			get { return _Row.Selected; }
			set { _Row.Selected = value; }
		}

		/// <summary>Makes the row the active one, at its first visible cell.</summary>
		public void Activate()
		{
			foreach (DataGridViewCell cell in _Row.Cells)
			{
				if (cell.Visible)
				{
					_Row.DataGridView.CurrentCell = cell;
					return;
				}
			}
		}
	}

	public class SelectedItems
	{
		private readonly DataGridView _Grid;

		internal SelectedItems(DataGridView grid)
		{
			_Grid = grid;
		}

		public void Clear()
		{
			_Grid.ClearSelection();
		}
	}

	public class Selected
	{
		internal Selected(DataGridView grid)
		{
			// All three properties share one object, so clearing the selected rows here also
			// clears selected cells and columns, unlike the library, which keeps each selection
			// apart.
			Cells = Rows = Columns = new SelectedItems(grid);
		}

		public SelectedItems Cells { get; private set; }
		public SelectedItems Rows { get; private set; }
		public SelectedItems Columns { get; private set; }
	}

	public class UltraGrid : Control, ISupportInitialize
	{
		private readonly DataGridView _Grid = new DataGridView();
		private int _ActiveRowIndex = -1;

		public UltraGrid()
		{
			DisplayLayout = new UltraGridLayout();
			Selected = new Selected(_Grid);
			_Grid.Dock = DockStyle.Fill;
			_Grid.AutoGenerateColumns = false;
			// These settings fix the grid to no adding or deleting of rows and to single
			// selection; the DisplayLayout.Override values are only stored and never read here,
			// unlike the library, which applies them.
			_Grid.AllowUserToAddRows = false;
			_Grid.AllowUserToDeleteRows = false;
			_Grid.RowHeadersVisible = false;
			_Grid.MultiSelect = false;
			_Grid.CurrentCellChanged += new EventHandler(Grid_CurrentCellChanged);
			_Grid.CurrentCellDirtyStateChanged += new EventHandler(Grid_CurrentCellDirtyStateChanged);
			_Grid.DataError += new DataGridViewDataErrorEventHandler(Grid_DataError);
			_Grid.CellFormatting += new DataGridViewCellFormattingEventHandler(Grid_CellFormatting);
			_Grid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(Grid_EditingControlShowing);
			Controls.Add(_Grid);
		}

		public event EventHandler AfterRowActivate;
		public event EventHandler AfterCellActivate;

		/// <summary>
		/// Setting DataSource or DataMember only stores it; the grid binds once, in EndInit, unlike
		/// the library, which binds when the data source is set.
		/// </summary>
		public object DataSource { get; set; }
		public string DataMember { get; set; }
		public UltraGridLayout DisplayLayout { get; private set; }
		/// <summary>
		/// Only stored: this grid commits a cell's edit as soon as the cell turns dirty, whatever
		/// the mode, while in the library the mode decides when edits reach the data source.
		/// </summary>
		public UpdateMode UpdateMode { get; set; }
		public Selected Selected { get; private set; }

		public UltraGridRow ActiveRow
		{
			get { return _Grid.CurrentRow == null ? null : new UltraGridRow(this, _Grid.CurrentRow); }
		}

		public UltraGridCell ActiveCell
		{
			get { return _Grid.CurrentCell == null ? null : new UltraGridCell(this, _Grid.CurrentCell); }
		}

		public UltraGridRow[] Rows
		{
			get
			{
				UltraGridRow[] rows = new UltraGridRow[_Grid.Rows.Count];
				for (int i = 0; i < rows.Length; i++)
					rows[i] = new UltraGridRow(this, _Grid.Rows[i]);
				return rows;
			}
		}

		public void BeginInit()
		{
		}

		/// <summary>Makes the columns of the band that shows the DataMember table and binds the grid.</summary>
		public void EndInit()
		{
			UltraGridBand band = DisplayLayout.Bands[DataMember];
			DataTable table = ((DataSet) DataSource).Tables[DataMember];
			foreach (UltraGridColumn column in band.Columns)
			{
				DataGridViewColumn gridColumn;
				if (column.ValueList != null)
				{
					DataGridViewComboBoxColumn comboColumn = new DataGridViewComboBoxColumn();
					comboColumn.CellTemplate = new ValueListCell();
					comboColumn.DisplayMember = "DisplayText";
					comboColumn.ValueMember = "DataValue";
					comboColumn.DataSource = column.ValueList.ValueListItems;
					gridColumn = comboColumn;
				}
				else if (table.Columns[column.Key].DataType == typeof(bool))
					gridColumn = new DataGridViewCheckBoxColumn();
				else
					gridColumn = new DataGridViewTextBoxColumn();

				gridColumn.Tag = column;
				gridColumn.Name = column.Key;
				gridColumn.DataPropertyName = column.Key;
				gridColumn.HeaderText = column.Header.Caption ?? column.Key;
				gridColumn.ReadOnly = column.CellActivation == Activation.NoEdit;
				gridColumn.Visible = !column.Hidden;
				if (column.Width > 0)
					gridColumn.FillWeight = column.Width;
				column.GridColumn = gridColumn;
				_Grid.Columns.Add(gridColumn);
			}
			if (DisplayLayout.AutoFitColumns)
				_Grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			_Grid.DataMember = DataMember;
			_Grid.DataSource = DataSource;
		}

		/// <summary>Commits a pending cell edit to the bound row.</summary>
		public void UpdateData()
		{
			_Grid.EndEdit();
			BindingContext[DataSource, DataMember].EndCurrentEdit();
		}

		/// <summary>Reports rows and cells the user or the program moves to.</summary>
		private void Grid_CurrentCellChanged(object sender, EventArgs e)
		{
			if (_Grid.CurrentCell == null)
			{
				_ActiveRowIndex = -1;
				return;
			}
			if (_Grid.CurrentCell.RowIndex != _ActiveRowIndex)
			{
				_ActiveRowIndex = _Grid.CurrentCell.RowIndex;
				if (AfterRowActivate != null)
					AfterRowActivate(this, EventArgs.Empty);
			}
			if (AfterCellActivate != null)
				AfterCellActivate(this, EventArgs.Empty);
		}

		/// <summary>A value picked from a drop-down is taken at once.</summary>
		private void Grid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (_Grid.IsCurrentCellDirty)
				_Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>A cell of a column with a value list shows the item's text for its value.</summary>
		private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			ValueList valueList = ((UltraGridColumn) _Grid.Columns[e.ColumnIndex].Tag).ValueList;
			if (valueList == null)
				return;
			foreach (ValueListItem item in valueList.ValueListItems)
			{
				if (object.Equals(item.DataValue, e.Value))
				{
					e.Value = item.DisplayText;
					e.FormattingApplied = true;
				}
			}
		}

		/// <summary>A value list's drop-down opens at the cell's item.</summary>
		private void Grid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			ComboBox comboBox = e.Control as ComboBox;
			if (comboBox != null)
				comboBox.SelectedValue = _Grid.CurrentCell.Value;
		}

		/// <summary>A stored value that its value list lacks shows empty instead of failing.</summary>
		private void Grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			e.ThrowException = false;
		}
	}
}
