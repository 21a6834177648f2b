/*
 * Presents an Item to .NET component-model consumers, such as property grids and data binding, as
 * properties built from layout information. Assigning Item rebuilds the descriptor collection.
 * FigureProps walks the common layout table and then the item type's table, and AddProps turns
 * each column into a call to the abstract AddProp, which ItemProps implements through
 * PropDescFactory. The ICustomTypeDescriptor members serve that collection and report no
 * attributes, events, editors or converter. ResetLang passes language changes on to each
 * descriptor.
 */
using System;
using System.Collections;
using System.ComponentModel;


namespace Galdero.Util
{
	public abstract class ItemPropsBase : ICustomTypeDescriptor
	{
		public AppRoot Root;
		protected Item _item;
		protected PropertyDescriptorCollection PDC;
		public Galdero.Util.Layout.SchemaDisp DispInfo;

		public abstract void AddProp(ArrayList proplist, string strtable, string strcol, Type t, Galdero.Util.Layout.Info info);
		public abstract void ResetLang();

		public Item Item
		{
			get { return _item; }
			set
			{
				_item = value;
				FigureProps(); 
			}
		}

		/// <summary>
		/// Root and DispInfo are assigned before Item because the Item setter runs FigureProps at
		/// once, which reads DispInfo and, through AddProp, Root.
		/// </summary>
		public ItemPropsBase(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo, Item item)
		{
			Root = root;
			DispInfo = dispinfo;
			this.Item = item;
		}

		/// <summary>
		/// The table name is the table info's ResText and each child's ResText names a column;
		/// columns with no known type are described as object.
		/// </summary>
		public void AddProps(ArrayList proplist, Galdero.Util.Layout.Info tableinfo)
		{
			try
			{
				if (proplist == null)
					return;
				if (tableinfo == null)
					return;
				if (Item == null)
					return;
				IDataStore box = Item.Container;
				if (box == null)
					return;

				string strtable = tableinfo.ResText;
				foreach(Galdero.Util.Layout.Info info in tableinfo.Items)
				{
					if (info == null)
						continue;
					string strcol = info.ResText;
					if (strcol == null || strcol.Length < 1)
						continue;
					Type t = box.GetAttrType(strtable, strcol);
					if (t == null)
						t = typeof(object);
					AddProp(proplist, strtable, strcol, t, info);
				}
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		/// <summary>
		/// Common properties come first, then those of the item's type. If either layout is missing
		/// or building fails, PDC keeps its earlier value. ToArray requires every entry to be a
		/// PropDescBase.
		/// </summary>
		public void FigureProps()
		{
			try
			{
				if (Item == null)
					return;

				ArrayList proplist = new ArrayList();
				Galdero.Util.Layout.Info table = DispInfo.GetInfo(Galdero.Util.keys.t_common_10);
				if (table == null)
					return;
				AddProps(proplist, table);

				table = DispInfo.GetInfo(Item.ItemType);
				if (table == null)
					return;
				AddProps(proplist, table);

				PDC = new PropertyDescriptorCollection((PropertyDescriptor[])proplist.ToArray(typeof(PropDescBase)));
			}
			catch(Exception e)
			{
				Diag.LogException(e);
			}
		}

		#region ICustomTypeDescriptor implementation

		public AttributeCollection GetAttributes()
		{
			if (Item == null)
				return AttributeCollection.Empty;
			return AttributeCollection.Empty;
		}

		public string GetClassName()
		{
			try
			{
				return typeof(ItemPropsBase).ToString();
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public string GetComponentName()
		{
			return null;
		}

		public TypeConverter GetConverter()
		{
			// no type converter because the client is supposed to know how
			// to deal with the data structures that we are using.
			return null;
		}

		public EventDescriptor GetDefaultEvent()
		{
			// don't have events
			return null;
		}

		/// <summary>
		/// Looks up the common primary-key property; before any descriptors exist the lookup throws
		/// and null is returned.
		/// </summary>
		public PropertyDescriptor GetDefaultProperty()
		{
			try
			{
				return PDC.Find(keys.guid_common_10_primkey, false);
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public object GetEditor(Type editorBaseType)
		{
			// don't know anything about editors
			return null;
		}

		public EventDescriptorCollection GetEvents()
		{
			// don't have events
			return EventDescriptorCollection.Empty;
		}

		public EventDescriptorCollection GetEvents(Attribute[] attrs)
		{
			// don't have events
			return EventDescriptorCollection.Empty;
		}

		/// <summary>
		/// Lookup by descriptor name is case-sensitive, and the result is false before any
		/// descriptors exist.
		/// </summary>
		public bool PropExists(string prop)
		{
			try
			{
				if (prop == null || prop.Length < 1)
					return false;
				if (PDC == null)
					return false;
				PropertyDescriptor desc = PDC.Find(prop, false);
				if (desc == null)
					return false;
				return true;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return false;
			}
		}

		public PropertyDescriptor FindProp(string prop)
		{
			try
			{
				if (prop == null || prop.Length < 1)
					return null;
				if (PDC == null)
					return null;
				PropertyDescriptor desc = PDC.Find(prop, false);
				return desc;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public PropertyDescriptorCollection GetProperties()
		{
			try
			{
				if (PDC == null)
					return PropertyDescriptorCollection.Empty;
				return PDC;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attrs)
		{
			try
			{
				if (PDC == null)
					return PropertyDescriptorCollection.Empty;
				return PDC;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Every descriptor is owned by the wrapped Item; the result is null until descriptors
		/// exist.
		/// </summary>
		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			try
			{
				if (PDC == null)
					return null;
				return Item;
			}
			catch(Exception e)
			{
				Diag.LogException(e);
				return null;
			}
		}

		#endregion
	}

	public class ItemProps : ItemPropsBase, ICustomTypeDescriptor
	{
		public ItemProps(AppRoot root, Galdero.Util.Layout.SchemaDisp dispinfo, Item item)
			: base(root, dispinfo, item)
		{
		}

		/// <summary>
		/// Each column gets its own PropDescParams tied to this root and item, and
		/// PropDescFactory.Create receives the list to fill.
		/// </summary>
		public override void AddProp(ArrayList proplist, string strtable, string strcol, Type t, Galdero.Util.Layout.Info info)
		{
			PropDescParams pdp;
			pdp = new PropDescParams(Root, Item, strtable, strcol, t, info);
			PropDescFactory.Create(proplist, pdp);
		}

		/// <summary>
		/// Lets each descriptor refresh its language-dependent parts; dynamic enums rebake here.
		/// </summary>
		public override void ResetLang()
		{
			if (PDC == null)
				return;
			foreach(PropDescBase pd in PDC)
			{
				pd.ResetLang();
			}
		}

	}

}
