/*
 * Adds design-time support for SkinTabControl: two verbs add or remove SkinTabPage components
 * through the designer host, and each change is wrapped in component-changing and changed
 * notifications so the designer records it. The remove verb stays enabled only while pages exist.
 * Service references are fetched on first use and cached. Clicks reach the control only when it is
 * the primary selection, and one property is hidden from the property grid.
 */
using CCWin.SkinControl;
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CCWin.Win32.Struct;

namespace SkinTabControlDesign
{
	internal class SkinTabControlDesigner : ParentControlDesigner
	{
		/// <summary>
		/// Order is fixed: index 0 adds and index 1 removes, and both Verbs and UpdateVerbs rely on
		/// index 1.
		/// </summary>
		private readonly DesignerVerbCollection verbs = new DesignerVerbCollection();
		private IDesignerHost designerHost;
		private ISelectionService selectionService;

		public override SelectionRules SelectionRules
		{
			get
			{
				// A fill-docked control cannot be moved or resized, so only visibility is
				// reported.
				if (Control.Dock != DockStyle.Fill)
				{
					return base.SelectionRules;
				}
				return SelectionRules.Visible;
			}
		}

		public override DesignerVerbCollection Verbs
		{
			get
			{
				// Refreshes the remove verb on every request, so with zero pages it is greyed out.
				if (verbs.Count == 2)
				{
					SkinTabControl tabControl = (SkinTabControl)Control;
					verbs[1].Enabled = !(tabControl.TabCount == 0);
				}
				return verbs;
			}
		}

		public IDesignerHost DesignerHost
		{
			get
			{
				if (designerHost == null)
				{
					designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
				}
				return designerHost;
			}
		}

		public ISelectionService SelectionService
		{
			get
			{
				if (selectionService == null)
				{
					selectionService = (ISelectionService)GetService(typeof(ISelectionService));
				}
				return selectionService;
			}
		}

		public SkinTabControlDesigner()
		{
			DesignerVerb addVerb = new DesignerVerb(GetResourceString(14824), OnAddTab);
			DesignerVerb removeVerb = new DesignerVerb(GetResourceString(14838), OnRemoveTab);
			verbs.AddRange(new DesignerVerb[2] { addVerb, removeVerb });
		}

		private void OnAddTab(object sender, EventArgs e)
		{
			SkinTabControl tabControl = (SkinTabControl)Control;
			Control.ControlCollection controls = tabControl.Controls;
			PropertyDescriptor property = TypeDescriptor.GetProperties(tabControl)[GetResourceString(14852)];
			// The page is inserted between the changing and changed calls so the designer sees it
			// as a single edit to the looked-up property.
			RaiseComponentChanging(property);
			SkinTabPage page = (SkinTabPage)DesignerHost.CreateComponent(typeof(SkinTabPage));
			// The new page's caption starts as the name the host assigned when creating it.
			page.Text = page.Name;
			tabControl.TabPages.Add(page);
			RaiseComponentChanged(property, controls, tabControl.TabPages);
			tabControl.SelectedTab = page;
			UpdateVerbs();
		}

		private void OnRemoveTab(object sender, EventArgs e)
		{
			SkinTabControl tabControl = (SkinTabControl)Control;
			Control.ControlCollection controls = tabControl.Controls;
			// With no selected page there is nothing to remove.
			if (tabControl.SelectedIndex < 0)
			{
				return;
			}
			PropertyDescriptor property = TypeDescriptor.GetProperties(tabControl)[GetResourceString(14852)];
			RaiseComponentChanging(property);
			DesignerHost.DestroyComponent(tabControl.TabPages[tabControl.SelectedIndex]);
			RaiseComponentChanged(property, controls, tabControl.TabPages);
			// Selection moves back to the tab control because the destroyed page can no longer be
			// selected.
			SelectionService.SetSelectedComponents(new IComponent[1] { tabControl }, SelectionTypes.Auto);
			UpdateVerbs();
		}

		private void UpdateVerbs()
		{
			SkinTabControl tabControl = (SkinTabControl)Control;
			int count = tabControl.TabPages.Count;
			if (count != 0)
			{
				Verbs[1].Enabled = true;
			}
			else
			{
				Verbs[1].Enabled = false;
			}
		}

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == 132)
			{
				IntPtr result = m.Result;
				if (result.ToInt32() == -1)
				{
					m.Result = (IntPtr)1;
				}
			}
		}

		protected override bool GetHitTest(Point point)
		{
			// Until the control is the primary selection, every click stays with the designer.
			if (SelectionService.PrimarySelection != Control)
			{
				return false;
			}
			TCHITTESTINFO hitTestInfo = default(TCHITTESTINFO);
			hitTestInfo.Point = Control.PointToClient(point);
			hitTestInfo.Flags = 0;
			Message message = default(Message);
			message.HWnd = Control.Handle;
			message.Msg = 4877;
			// The message carries a pointer, so the struct is copied to unmanaged memory, which is
			// freed right after the call.
			IntPtr buffer = Marshal.AllocHGlobal(Marshal.SizeOf(hitTestInfo));
			Marshal.StructureToPtr(hitTestInfo, buffer, false);
			message.LParam = buffer;
			base.WndProc(ref message);
			Marshal.FreeHGlobal(buffer);
			IntPtr result = message.Result;
			if (result.ToInt32() == -1)
			{
				return false;
			}
			return !(hitTestInfo.Flags == 1);
		}

		protected override void PreFilterProperties(IDictionary properties)
		{
			// The property is named through a resource lookup and removed before the base
			// filtering runs.
			properties.Remove(GetResourceString(14872));
			base.PreFilterProperties(properties);
		}

		private static string GetResourceString(int id)
		{
			return ResourceStore.ResourceLookup.LookupResourceValue(id);
		}
	}
}
