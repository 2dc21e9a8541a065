/*
 * A Windows Forms control designer that lets the designed control be resized from every side,
 * limits that to one axis when a boolean property read through TypeDescriptor is true, and hides a
 * fixed set of properties and events. Property and event names are looked up by numeric id through
 * GetLocalizedString, not written inline. The static and instance constructors run helper setup
 * before the designer is used.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security;
using DesignTimeSupport;
using ResourceBundle;
using ComponentRegistry;

namespace App.Designers
{
    internal partial class ResizableControlDesigner : System.Windows.Forms.Design.ControlDesigner 
    {
		public override SelectionRules SelectionRules 
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get 
			{
				SelectionRules selectionRules = base.SelectionRules;
				object component = Component;
				// AllSizeable is added to whatever the base rules allow, and later steps only
				// remove edges.
				selectionRules |= SelectionRules.AllSizeable;
				PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component);
				PropertyDescriptor propertyDescriptor = properties[GetLocalizedString(7380)];
				if (propertyDescriptor == null)
				{
					// A component without the looked-up boolean property keeps all four edges
					// sizeable.
					return selectionRules;
				}
				// The cast assumes the property holds a bool, and any other value type throws
				// InvalidCastException.
				bool autoSize = (bool)propertyDescriptor.GetValue(component);
				PropertyDescriptor propertyDescriptor2 = properties[GetLocalizedString(15346)];
				Orientation orientation2;
				if (propertyDescriptor2 != null)
				{
					Orientation orientation = (Orientation)propertyDescriptor2.GetValue(component);
					orientation2 = orientation;
				}
				else
				{
					// A component with no orientation property is treated as horizontal.
					orientation2 = Orientation.Horizontal;
				}
				Orientation orientation3 = orientation2;
				if (autoSize)
				{
					Orientation orientation4 = orientation3;
					if (orientation4 == Orientation.Horizontal)
					{
						// For example, a horizontal control with the flag set keeps its left and
						// right handles, so only its width can be dragged.
						selectionRules &= ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
					}
					else if (orientation4 == Orientation.Vertical)
					{
						selectionRules &= ~(SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
					}
				}
				return selectionRules;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ResizableControlDesigner()
		{
			InitializeStatics();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ResizableControlDesigner()
		{
			RunSetup();
			InitializeDesigner(this);
			// Makes the base designer's resize handles depend on the control's AutoSize value.
			AutoResizeHandles = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void PostFilterProperties(IDictionary properties)
		{
			// Each removed name stops that property from appearing in the designer's property
			// grid.
			properties.Remove(GetLocalizedString(6980));
			properties.Remove(GetLocalizedString(7014));
			properties.Remove(GetLocalizedString(15372));
			properties.Remove(GetLocalizedString(15384));
			properties.Remove(GetLocalizedString(7140));
			properties.Remove(GetLocalizedString(15406));
			properties.Remove(GetLocalizedString(15424));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void PostFilterEvents(IDictionary events)
		{
			events.Remove(GetLocalizedString(15436));
			events.Remove(GetLocalizedString(15472));
			events.Remove(GetLocalizedString(15520));
			events.Remove(GetLocalizedString(15534));
			events.Remove(GetLocalizedString(15558));
			events.Remove(GetLocalizedString(15584));
			events.Remove(GetLocalizedString(15620));
			events.Remove(GetLocalizedString(15646));
			events.Remove(GetLocalizedString(15682));
			events.Remove(GetLocalizedString(15714));
			events.Remove(GetLocalizedString(15746));
			events.Remove(GetLocalizedString(15760));
			// The base filter runs after the removals, seeing only the remaining events.
			base.PostFilterEvents(events);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void RunSetup()
		{
			DependencyBootstrapper.RunDesignerSetup();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string GetLocalizedString(int id)
		{
			return StringResolver.AkW7StR7CY(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeStatics()
		{
			Initializer.InitializeDesignerStatics();
		}
	}
}
