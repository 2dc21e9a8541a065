/*
 * Provides design-time support for SkinTabControl. Two designer verbs either add a SkinTabPage
 * created through the designer host or destroy the selected page. Each edit is wrapped in
 * component change notifications on the TabPages property so the host sees it, and afterwards the
 * delete verb is enabled only while pages exist. The designer also limits selection handles when
 * the control fills its parent, hides TabPages from the property grid, and hit-tests tabs only
 * while the control is the primary selection. Host and selection services are fetched on first use
 * and cached in fields.
 */
namespace SkinTabDesign;

using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CCWin.SkinControl;
using CCWin.Win32.Struct;

internal class SkinTabDesigner : ParentControlDesigner
{
    /// <summary>
    /// Built in the constructor with two verbs: index 0 runs AddClick and index 1 runs DeleteClick,
    /// which is the one Verbs and UpdateVerbs toggle.
    /// </summary>
    private readonly DesignerVerbCollection verbs;
    private IDesignerHost designerHost;
    private ISelectionService selectionService;

    public override SelectionRules SelectionRules
    {
        get
        {
            // A control docked to Fill gets only the visible rule, so no move or resize handles
            // are offered.
            var flag = ((ControlDesigner)this).Control.Dock == DockStyle.Fill;
            SelectionRules result;
            if (flag)
            {
                result = SelectionRules.Visible;
            }
            else
            {
                result = base.SelectionRules;
            }

            return result;
        }
    }

    public override DesignerVerbCollection Verbs
    {
        get
        {
            var skinTabControl = (SkinTabControl)((ControlDesigner)this).Control;
            bool flag = verbs.Count == 2;
            if (flag)
            {
                // Refreshed on every read so the delete verb is disabled whenever the control has
                // no tabs.
                verbs[1].Enabled = skinTabControl.TabCount != 0;
            }

            return verbs;
        }
    }

    public IDesignerHost GetDesignerHost()
    {
        if (designerHost == null)
        {
            designerHost = (IDesignerHost)GetService(typeof(IDesignerHost));
        }

        return designerHost;
    }

    public ISelectionService GetSelectionService()
    {
        if (selectionService == null)
        {
            selectionService = (ISelectionService)GetService(typeof(ISelectionService));
        }

        return selectionService;
    }

    public SkinTabDesigner()
    {
        verbs = new DesignerVerbCollection();
        var designerVerb = new DesignerVerb("添加选项卡", AddClick);
        var designerVerb2 = new DesignerVerb("删除当前选项卡", DeleteClick);
        verbs.AddRange(new[] { designerVerb, designerVerb2 });
    }

    private void DeleteClick(object sender, EventArgs e)
    {
        var skinTabControl = (SkinTabControl)((ControlDesigner)this).Control;
        var controlCollection = skinTabControl.Controls;
        // SelectedIndex is negative when no page is selected, leaving nothing to delete.
        if (skinTabControl.SelectedIndex < 0)
        {
            return;
        }

        // The changing and changed notifications bracket the destroy call so the host registers
        // the TabPages edit.
        RaiseComponentChanging(TypeDescriptor.GetProperties(skinTabControl)["TabPages"]);
        GetDesignerHost().DestroyComponent(skinTabControl.TabPages[skinTabControl.SelectedIndex]);
        RaiseComponentChanged(TypeDescriptor.GetProperties(skinTabControl)["TabPages"], controlCollection,
            skinTabControl.TabPages);
        // Reselecting the tab control moves the selection off the page that was just destroyed.
        GetSelectionService().SetSelectedComponents(new IComponent[] { skinTabControl }, SelectionTypes.Auto);
        UpdateVerbs();
    }

    private void AddClick(object sender, EventArgs e)
    {
        var skinTabControl = (SkinTabControl)((ControlDesigner)this).Control;
        var controlCollection = skinTabControl.Controls;
        RaiseComponentChanging(TypeDescriptor.GetProperties(skinTabControl)["TabPages"]);
        var tabPage = (SkinTabPage)GetDesignerHost().CreateComponent(typeof(SkinTabPage));
        // The caption starts out as the name the host assigned when creating the component.
        tabPage.Text = tabPage.Name;
        skinTabControl.TabPages.Add(tabPage);
        RaiseComponentChanged(TypeDescriptor.GetProperties(skinTabControl)["TabPages"], controlCollection,
            skinTabControl.TabPages);
        skinTabControl.SelectedTab = tabPage;
        UpdateVerbs();
    }

    private void UpdateVerbs()
    {
        var skinTabControl = (SkinTabControl)((ControlDesigner)this).Control;
        bool flag = skinTabControl.TabPages.Count != 0;
        if (flag)
        {
            Verbs[1].Enabled = true;
            return;
        }

        Verbs[1].Enabled = false;
    }

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        int msg = m.Msg;
        if (msg == 132)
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
        var skinTabControl = (SkinTabControl)((ControlDesigner)this).Control;
        // Until the tab control is the primary selection, clicks stay with the designer, so the
        // first click selects the control.
        if (GetSelectionService().PrimarySelection != (object)skinTabControl)
        {
            return false;
        }

        TCHITTESTINFO lParam = default(TCHITTESTINFO);
        lParam.Point = skinTabControl.PointToClient(point);
        lParam.Flags = 0;
        var message = default(Message);
        message.HWnd = skinTabControl.Handle;
        message.Msg = 4877;
        // The struct is copied into unmanaged memory to serve as the message's LParam, and the
        // buffer is freed right after the synchronous call returns.
        var intPtr = Marshal.AllocHGlobal(Marshal.SizeOf((object)lParam));
        Marshal.StructureToPtr((object)lParam, intPtr, false);
        message.LParam = intPtr;
        base.WndProc(ref message);
        Marshal.FreeHGlobal(intPtr);
        IntPtr result = message.Result;
        if (result.ToInt32() == -1)
        {
            return false;
        }

        return lParam.Flags != 1;
    }

    protected override void PreFilterProperties(IDictionary properties)
    {
        // Pages are managed through the verbs, so the TabPages collection is not offered as an
        // editable property.
        properties.Remove("TabPages");
        base.PreFilterProperties(properties);
    }
}
