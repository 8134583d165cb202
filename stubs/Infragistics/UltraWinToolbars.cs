// Replacement for Infragistics.Win.UltraWinToolbars: a toolbars manager whose keyed tools show as
// a menu bar (MenuStrip) and tool bars (ToolStrip). Every instance of a key shares the root tool
// of that key in Tools. Only what MainForm uses.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
	public enum ToolDisplayStyle { DefaultForToolType, ImageAndText, TextOnlyAlways }
	public enum StateButtonMenuDisplayStyle { DisplayCheckmark }
	public enum DropDownArrowStyle { Standard, Segmented }
	public enum PopupStyle { Menu }
	public enum DockedPosition { Top, Bottom, Left, Right }

	public class AppearancesSmall
	{
		public Appearance Appearance { get; set; }
	}

	/// <summary>The properties that every instance of a tool takes from its root tool.</summary>
	public class SharedProps
	{
		private string _Caption;
		private string _ToolTipText;
		private bool _Enabled = true;

		internal event EventHandler Changed;

		public string Category { get; set; }
		public Shortcut Shortcut { get; set; }
		public ToolDisplayStyle DisplayStyle { get; set; }
		public AppearancesSmall AppearancesSmall { get; private set; } = new AppearancesSmall();

		public string Caption
		{
			get { return _Caption; }
			set { _Caption = value; OnChanged(); }
		}

		public string ToolTipText
		{
			get { return _ToolTipText; }
			set { _ToolTipText = value; OnChanged(); }
		}

		public bool Enabled
		{
			get { return _Enabled; }
			set { _Enabled = value; OnChanged(); }
		}

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
	}

	public class InstanceProps
	{
		public bool IsFirstInGroup { get; set; }
		/// <summary>
		/// Never read: ApplyProps takes the display style from SharedProps only, whereas in the
		/// library an instance's own setting overrides the shared one.
		/// </summary>
		public ToolDisplayStyle DisplayStyle { get; set; }
	}

	public abstract class ToolBase
	{
		private readonly SharedProps _SharedProps = new SharedProps();

		/// <summary>The root tool of this key, once the instance is placed.</summary>
		internal ToolBase Root;
		internal UltraToolbarsManager Manager;

		protected ToolBase(string key)
		{
			Key = key;
			InstanceProps = new InstanceProps();
		}

		public string Key { get; private set; }

		public SharedProps SharedProps
		{
			get { return Root != null && Root != this ? Root.SharedProps : _SharedProps; }
		}

		public InstanceProps InstanceProps { get; private set; }
	}

	public class ToolsCollection : KeyedList<ToolBase>
	{
		internal event EventHandler ToolAdded;

		protected override string KeyOf(ToolBase item)
		{
			return item.Key;
		}

		protected override void InsertItem(int index, ToolBase item)
		{
			base.InsertItem(index, item);
			if (ToolAdded != null)
				ToolAdded(item, EventArgs.Empty);
		}
	}

	public class ButtonTool : ToolBase
	{
		public ButtonTool(string key) : base(key) { }
	}

	public class LabelTool : ToolBase
	{
		public LabelTool(string key) : base(key) { }
	}

	public class TextBoxTool : ToolBase
	{
		public TextBoxTool(string key) : base(key) { }

		public Appearance EditAppearance { get; set; }
	}

	public class StateButtonTool : ToolBase
	{
		private bool _Checked;

		/// <summary>
		/// optionSetKey is ignored, so checking one button leaves the others of its option set
		/// checked, unlike the library, where the buttons of a set exclude each other.
		/// </summary>
		public StateButtonTool(string key, string optionSetKey) : base(key) { }

		/// <summary>A change of a root tool's state is reported as a click.</summary>
		public bool Checked
		{
			get { return _Checked; }
			set
			{
				bool changed = _Checked != value;
				_Checked = value;
				if (changed && Manager != null)
					Manager.RaiseToolClick(this, null);
			}
		}
		public StateButtonMenuDisplayStyle MenuDisplayStyle { get; set; }
	}

	public class PopupMenuSettings
	{
		public PopupStyle PopupStyle { get; set; }
		public ToolDisplayStyle ToolDisplayStyle { get; set; }
	}

	public class PopupMenuTool : ToolBase
	{
		public PopupMenuTool(string key) : base(key)
		{
			Tools = new ToolsCollection();
			Settings = new PopupMenuSettings();
		}

		public ToolsCollection Tools { get; private set; }
		public PopupMenuSettings Settings { get; private set; }
		/// <summary>
		/// Only stored: a popup tool here always drops down from the whole item, whereas Segmented
		/// in the library splits it into a clickable button and an arrow.
		/// </summary>
		public DropDownArrowStyle DropDownArrowStyle { get; set; }
	}

	public class ListToolItem
	{
		public ListToolItem(string key)
		{
			Key = key;
			Text = key;
		}

		public string Key { get; private set; }
		public string Text { get; set; }
		public object Value { get; set; }
		public object Tag { get; set; }
	}

	public class ListToolItemsCollection : Collection<ListToolItem>
	{
		public ListToolItem Add(string key)
		{
			ListToolItem item = new ListToolItem(key);
			Add(item);
			return item;
		}
	}

	/// <summary>Shows its items as entries of the menu it stands in.</summary>
	public class ListTool : ToolBase
	{
		public ListTool(string key) : base(key)
		{
			ListToolItems = new ListToolItemsCollection();
		}

		public ListToolItemsCollection ListToolItems { get; private set; }
		public bool DisplayCheckmark { get; set; }
	}

	public class UltraToolbar
	{
		private bool _Visible = true;

		public UltraToolbar(string key)
		{
			Key = key;
			Tools = new ToolsCollection();
		}

		internal ToolStrip Strip;

		public string Key { get; private set; }
		public ToolsCollection Tools { get; private set; }
		/// <summary>
		/// DockedColumn and DockedRow are only stored: EndInit stacks every tool bar in the top
		/// area in the order of Toolbars, while the library places a bar by them.
		/// </summary>
		public int DockedColumn { get; set; }
		public int DockedRow { get; set; }
		public bool IsMainMenuBar { get; set; }
		public string Text { get; set; }

		public bool Visible
		{
			get { return _Visible; }
			set
			{
				_Visible = value;
				if (Strip != null)
					Strip.Visible = value;
			}
		}
	}

	public class UltraToolbarsCollection : KeyedList<UltraToolbar>
	{
		protected override string KeyOf(UltraToolbar item)
		{
			return item.Key;
		}
	}

	public class ToolbarSettings
	{
		public DefaultableBoolean AllowCustomize { get; set; }
		public DefaultableBoolean AllowDockLeft { get; set; }
		public DefaultableBoolean AllowDockRight { get; set; }
	}

	public class ToolClickEventArgs : EventArgs
	{
		public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem)
		{
			Tool = tool;
			ListToolItem = listToolItem;
		}

		public ToolBase Tool { get; private set; }
		public ListToolItem ListToolItem { get; private set; }
	}

	public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

	public class BeforeToolbarListDropdownEventArgs : CancelEventArgs
	{
		public bool ShowCustomizeMenuItem { get; set; }
	}

	public delegate void BeforeToolbarListDropdownEventHandler(object sender, BeforeToolbarListDropdownEventArgs e);

	public class BeforeDisplayCustomizeDialogEventArgs : CancelEventArgs
	{
	}

	public delegate void BeforeDisplayCustomizeDialogEventHandler(object sender, BeforeDisplayCustomizeDialogEventArgs e);

	/// <summary>An edge of the form that holds the tool bars docked there.</summary>
	public class UltraToolbarsDockArea : Control
	{
		private DockedPosition _DockedPosition;
		private UltraToolbarsManager _ToolbarsManager;

		public DockedPosition DockedPosition
		{
			get { return _DockedPosition; }
			set
			{
				_DockedPosition = value;
				Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom :
					value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
			}
		}

		public UltraToolbarsManager ToolbarsManager
		{
			get { return _ToolbarsManager; }
			set
			{
				_ToolbarsManager = value;
				value.DockAreas.Add(this);
			}
		}

		/// <summary>The area is as high (or wide) as the visible tool bars in it.</summary>
		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int extent = 0;
			foreach (Control control in Controls)
				if (control.Visible)
					extent += Dock == DockStyle.Top || Dock == DockStyle.Bottom ? control.Height : control.Width;
			if (Dock == DockStyle.Top || Dock == DockStyle.Bottom)
				Height = extent;
			else
				Width = extent;
		}
	}

	public class UltraToolbarsManager : Component, ISupportInitialize
	{
		private readonly List<ToolStripItem> _TopItems = new List<ToolStripItem>();
		internal readonly List<UltraToolbarsDockArea> DockAreas = new List<UltraToolbarsDockArea>();

		public UltraToolbarsManager(IContainer container)
		{
			container.Add(this);
			Tools = new ToolsCollection();
			Tools.ToolAdded += new EventHandler(Tools_ToolAdded);
			Toolbars = new UltraToolbarsCollection();
			ToolbarSettings = new ToolbarSettings();
		}

		public event ToolClickEventHandler ToolClick;
		/// <summary>
		/// Neither this event nor BeforeDisplayCustomizeDialog is ever raised, as this stub offers
		/// no toolbar list or customize dialog; the library raises them before showing those.
		/// </summary>
		public event BeforeToolbarListDropdownEventHandler BeforeToolbarListDropdown;
		public event BeforeDisplayCustomizeDialogEventHandler BeforeDisplayCustomizeDialog;

		public ToolsCollection Tools { get; private set; }
		public UltraToolbarsCollection Toolbars { get; private set; }
		public ToolbarSettings ToolbarSettings { get; private set; }
		public ImageList ImageListSmall { get; set; }
		public Control DockWithinContainer { get; set; }
		public bool AlwaysShowFullMenus { get; set; }
		public bool LockToolbars { get; set; }
		public int ShowFullMenusDelay { get; set; }
		public DefaultableBoolean ShowMenuShadows { get; set; }
		public bool ShowQuickCustomizeButton { get; set; }
		public bool ShowShortcutsInToolTips { get; set; }

		public void BeginInit()
		{
		}

		/// <summary>Builds the menu bar and tool bars into the top dock area.</summary>
		public void EndInit()
		{
			Control dockArea = DockWithinContainer;
			foreach (UltraToolbarsDockArea area in DockAreas)
				if (area.DockedPosition == DockedPosition.Top)
					dockArea = area;

			for (int i = Toolbars.Count - 1; i >= 0; i--)
			{
				UltraToolbar toolbar = Toolbars[i];
				ToolStrip strip = toolbar.IsMainMenuBar ? new MenuStrip() : new ToolStrip();
				strip.Name = toolbar.Key;
				strip.GripStyle = ToolStripGripStyle.Hidden;
				strip.Dock = DockStyle.Top;
				strip.Visible = toolbar.Visible;
				foreach (ToolBase instance in toolbar.Tools)
					AddTool(strip.Items, instance, toolbar.IsMainMenuBar, true);
				toolbar.Strip = strip;
				dockArea.Controls.Add(strip);
			}

			Form form = DockWithinContainer as Form;
			if (form != null)
			{
				form.MainMenuStrip = Toolbars.Count > 0 ? Toolbars[0].Strip as MenuStrip : null;
				form.KeyPreview = true;
				form.KeyDown += new KeyEventHandler(Form_KeyDown);
			}
		}

		/// <summary>Gives the control the popup menu tool of that key as its context menu.</summary>
		public void SetContextMenuUltra(Control control, string key)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			PopupMenuTool popup = (PopupMenuTool) Tools[key];
			FillMenu(menu.Items, popup);
			menu.Opening += delegate { FillMenu(menu.Items, popup); };
			control.ContextMenuStrip = menu;
		}

		private void Tools_ToolAdded(object sender, EventArgs e)
		{
			((ToolBase) sender).Manager = this;
			((ToolBase) sender).SharedProps.Changed += new EventHandler(SharedProps_Changed);
		}

		private void SharedProps_Changed(object sender, EventArgs e)
		{
			foreach (ToolStripItem item in _TopItems)
				ApplyProps(item, (ToolBase) item.Tag);
		}

		/// <summary>Adds the items that stand for one instance of a tool.</summary>
		private void AddTool(ToolStripItemCollection items, ToolBase instance, bool inMenu, bool topLevel)
		{
			ToolBase tool = Tools[instance.Key] ?? instance;
			instance.Root = tool;
			if (instance.InstanceProps.IsFirstInGroup && items.Count > 0 && !(items[items.Count - 1] is ToolStripSeparator))
				items.Add(new ToolStripSeparator());

			ListTool listTool = tool as ListTool;
			if (listTool != null)
			{
				foreach (ListToolItem listItem in listTool.ListToolItems)
				{
					ToolStripMenuItem entry = new ToolStripMenuItem(listItem.Text);
					entry.Name = listTool.Key;
					entry.Tag = listItem;
					entry.Enabled = tool.SharedProps.Enabled;
					entry.Click += new EventHandler(ListEntry_Click);
					items.Add(entry);
				}
				return;
			}

			ToolStripItem item;
			PopupMenuTool popup = tool as PopupMenuTool;
			if (popup != null)
			{
				ToolStripDropDownItem dropDownItem = inMenu ? (ToolStripDropDownItem) new ToolStripMenuItem() : new ToolStripDropDownButton();
				FillMenu(dropDownItem.DropDownItems, popup);
				dropDownItem.DropDownOpening += delegate { FillMenu(dropDownItem.DropDownItems, popup); };
				item = dropDownItem;
			}
			else if (tool is LabelTool)
				item = new ToolStripLabel();
			else if (tool is TextBoxTool)
				item = new ToolStripTextBox();
			else
			{
				item = inMenu ? (ToolStripItem) new ToolStripMenuItem() : new ToolStripButton();
				item.Click += new EventHandler(Item_Click);
			}

			item.Name = tool.Key;
			item.Tag = tool;
			ApplyProps(item, tool);
			if (topLevel)
				_TopItems.Add(item);
			items.Add(item);
		}

		/// <summary>Built anew each time the menu opens, so that it shows the tools as they are.</summary>
		private void FillMenu(ToolStripItemCollection items, PopupMenuTool popup)
		{
			items.Clear();
			foreach (ToolBase instance in popup.Tools)
				AddTool(items, instance, true, false);
			// an empty menu still opens, and is filled then
			if (items.Count == 0)
			{
				ToolStripMenuItem placeholder = new ToolStripMenuItem();
				placeholder.Visible = false;
				items.Add(placeholder);
			}
		}

		private void ApplyProps(ToolStripItem item, ToolBase tool)
		{
			SharedProps props = tool.SharedProps;
			item.Text = props.Caption;
			item.ToolTipText = props.ToolTipText;
			item.Enabled = props.Enabled;

			Appearance appearance = props.AppearancesSmall.Appearance;
			// Only an index into ImageListSmall gives an image here; an Image object in
			// Appearance.Image, which the library also accepts, is ignored.
			if (appearance != null && appearance.Image is int && ImageListSmall != null)
				item.Image = ImageListSmall.Images[(int) appearance.Image];
			if (!(item is ToolStripMenuItem))
				item.DisplayStyle = item.Image == null || props.DisplayStyle == ToolDisplayStyle.TextOnlyAlways ? ToolStripItemDisplayStyle.Text :
					props.DisplayStyle == ToolDisplayStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;

			ToolStripMenuItem menuItem = item as ToolStripMenuItem;
			if (menuItem != null && props.Shortcut != Shortcut.None)
				menuItem.ShortcutKeyDisplayString = new KeysConverter().ConvertToString((Keys) props.Shortcut);
			StateButtonTool stateButton = tool as StateButtonTool;
			if (menuItem != null && stateButton != null)
				menuItem.Checked = stateButton.Checked;
		}

		private void Item_Click(object sender, EventArgs e)
		{
			OnToolClick((ToolBase) ((ToolStripItem) sender).Tag, null);
		}

		private void ListEntry_Click(object sender, EventArgs e)
		{
			ToolStripItem entry = (ToolStripItem) sender;
			OnToolClick(Tools[entry.Name], (ListToolItem) entry.Tag);
		}

		/// <summary>A click on a state button toggles it, which reports the click.</summary>
		private void OnToolClick(ToolBase tool, ListToolItem listToolItem)
		{
			StateButtonTool stateButton = tool as StateButtonTool;
			if (!tool.SharedProps.Enabled)
				return;
			else if (stateButton != null)
				stateButton.Checked = !stateButton.Checked;
			else
				RaiseToolClick(tool, listToolItem);
		}

		internal void RaiseToolClick(ToolBase tool, ListToolItem listToolItem)
		{
			if (ToolClick != null)
				ToolClick(this, new ToolClickEventArgs(tool, listToolItem));
		}

		/// <summary>A shortcut clicks the first enabled tool of the bars that has it.</summary>
		private void Form_KeyDown(object sender, KeyEventArgs e)
		{
			foreach (ToolBase tool in Tools)
			{
				if (tool.SharedProps.Shortcut != Shortcut.None && (Keys) tool.SharedProps.Shortcut == e.KeyData &&
					tool.SharedProps.Enabled && IsPlaced(tool.Key))
				{
					e.Handled = true;
					OnToolClick(tool, null);
					return;
				}
			}
		}

		private bool IsPlaced(string key)
		{
			foreach (UltraToolbar toolbar in Toolbars)
				if (Contains(toolbar.Tools, key))
					return true;
			return false;
		}

		private bool Contains(ToolsCollection tools, string key)
		{
			foreach (ToolBase instance in tools)
			{
				PopupMenuTool popup = Tools[instance.Key] as PopupMenuTool;
				if (instance.Key == key || (popup != null && Contains(popup.Tools, key)))
					return true;
			}
			return false;
		}
	}
}
