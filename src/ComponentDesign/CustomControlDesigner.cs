/*
 * A Windows Forms control designer that lets the control be resized on every side unless a boolean
 * property is true, in which case one axis is locked according to an Orientation property. It also
 * hides a fixed set of properties and events from the designer. Every property and event name is
 * fetched through GetLocalizedText by a numeric key. The static and instance constructors run
 * startup routines before the designer is used.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing.Design;
using System.Reflection;

namespace ComponentDesign {
	internal partial class CustomControlDesigner : ControlDesigner {
		public CustomControlDesigner() {
			Bootstrap2.Bootstrap.Run();
			PrepareDesigner(this);
			this.AutoResizeHandles = true;
		}

		public override SelectionRules SelectionRules {
			get {
				SelectionRules a = base.SelectionRules;
				object b = this.Component;
				a |= SelectionRules.AllSizeable;
				// If the component has no property by this name, it stays sizeable on every side,
				// plus any rules the base grants.
				PropertyDescriptor c = ((PropertyDescriptorCollection)TypeDescriptor.GetProperties(b))[(string)GetLocalizedText(7380)];
				if (c == null) {
					return a;
				}
				// The cast expects a bool value; a value of any other type throws
				// InvalidCastException.
				bool e = (bool)c.GetValue(b);
				PropertyDescriptor f = ((PropertyDescriptorCollection)TypeDescriptor.GetProperties(b))[(string)GetLocalizedText(15346)];
				// Horizontal is the default when the component has no orientation property.
				Orientation g = Orientation.Horizontal;
				if (f != null) {
					g = (Orientation)f.GetValue(b);
				}
				if (e) {
					Orientation h = g;
					switch (h) {
					case Orientation.Horizontal:
						// For horizontal, only left and right resizing stay, so the height cannot
						// be dragged.
						return a & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
					case Orientation.Vertical:
						return a & ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
					}
				}
				return a;
			}
		}

		protected override void PostFilterProperties(IDictionary a) {
			a.Remove(GetLocalizedText(6980));
			a.Remove(GetLocalizedText(7014));
			a.Remove(GetLocalizedText(15372));
			a.Remove(GetLocalizedText(15384));
			a.Remove(GetLocalizedText(7140));
			a.Remove(GetLocalizedText(15406));
			a.Remove(GetLocalizedText(15424));
		}

		protected override void PostFilterEvents(IDictionary a) {
			a.Remove(GetLocalizedText(15436));
			a.Remove(GetLocalizedText(15472));
			a.Remove(GetLocalizedText(15520));
			a.Remove(GetLocalizedText(15534));
			a.Remove(GetLocalizedText(15558));
			a.Remove(GetLocalizedText(15584));
			a.Remove(GetLocalizedText(15620));
			a.Remove(GetLocalizedText(15646));
			a.Remove(GetLocalizedText(15682));
			a.Remove(GetLocalizedText(15714));
			a.Remove(GetLocalizedText(15746));
			a.Remove(GetLocalizedText(15760));
			base.PostFilterEvents(a);
		}

		/// <summary>
		/// Each key is passed to the resource store, and the value it returns is used as a name or
		/// a dictionary key.
		/// </summary>
		internal static object GetLocalizedText(int a) {
			return ResourceStore.ResourceLookup.LookupResourceValue(a);
		}

		static CustomControlDesigner() {
			Bootstrap.StartupHelper.Initialize();
		}
	}
}
