/*
 * Supplies design-time behaviour for a CCWin push panel item. The item is locked in place on the
 * design surface. A left click inside its caption area tells the owning panel about the caption
 * click and puts the item into the designer's selection. A long list of properties is hidden from
 * the property grid. Every window message still goes on to the base designer afterwards.
 */
namespace PushPanelDesign {
    using System.Windows.Forms.Design;
    using System.Drawing;
    using CCWin.SkinControl;
    using System.Windows.Forms;
    using System;
    using System.Collections;
    using System.ComponentModel.Design;
    
    
    /// <summary>
    /// Designer attached to each push panel item, built on the skin library's own control designer.
    /// </summary>
    internal class PushPanelItemDesigner : SkinControlDesigner {
        
        /// <summary>
        /// Locked keeps the designer from showing move or resize handles, so the item's bounds stay
        /// under the owning panel's control.
        /// </summary>
        public override System.Windows.Forms.Design.SelectionRules SelectionRules {
            get {
                return System.Windows.Forms.Design.SelectionRules.Locked;
            }
        }
        
        protected override void WndProc(ref System.Windows.Forms.Message m) {
            // 513 is the Win32 left-button-down message, so only left clicks are inspected here.
            if ((m.Msg == 513)) {
                // The cursor is read in screen coordinates and mapped into the item's client space
                // so it can be tested against CaptionRect.
                System.Drawing.Point point = this.Control.PointToClient(System.Windows.Forms.Cursor.Position);
                CCWin.SkinControl.PushPanelItem item = (this.Control as CCWin.SkinControl.PushPanelItem);
                if (item != null) {
                    System.Drawing.Rectangle captionRect = item.CaptionRect;
                    if (captionRect.Contains(point)) {
                        // An item not yet hosted in a panel has no owner, so the caption-click
                        // notification is skipped and only the selection step runs.
                        if ((item.GetOwner() != null)) {
                            item.GetOwner().OnItemCaptionClick(new CCWin.SkinControl.PushPanelItemCaptionClickEventArgs(item));
                        }
                        System.ComponentModel.Design.ISelectionService selectionService = ((System.ComponentModel.Design.ISelectionService)(this.GetService(typeof(System.ComponentModel.Design.ISelectionService))));
                        System.Collections.ArrayList selection = new System.Collections.ArrayList();
                        selection.Add(item);
                        selectionService.SetSelectedComponents(selection, System.ComponentModel.Design.SelectionTypes.Add | System.ComponentModel.Design.SelectionTypes.Remove);
                    }
                }
            }
            // Called for every message, whether or not the caption was hit, so the default
            // designer handling still runs after the custom work.
            base.WndProc(ref m);
        }
        
        /// <summary>
        /// Removing a key hides that property from the designer's property grid, and removing a
        /// name that isn't present leaves the dictionary unchanged.
        /// </summary>
        protected override void PostFilterProperties(System.Collections.IDictionary properties) {
            this.PreFilterAttributes(properties);
            properties.Remove("SelectionRules");
            properties.Remove("Action");
            properties.Remove("AccessibleDescription");
            properties.Remove("AccessibleName");
            properties.Remove("AccessibleRole");
            properties.Remove("AllowDrop");
            properties.Remove("ContextMenuStrip");
            properties.Remove("Anchor");
            properties.Remove("AutoScrollOffset");
            properties.Remove("AutoSize");
            properties.Remove("AutoSizeMode");
            properties.Remove("BackColor");
            properties.Remove("BackgroundImage");
            properties.Remove("BackgroundImageLayout");
            properties.Remove("BorderStyle");
            properties.Remove("CaptionClickButton");
            properties.Remove("CaptionHeight");
            properties.Remove("Dock");
            properties.Remove("Enabled");
            properties.Remove("Font");
            properties.Remove("ForeColor");
            properties.Remove("Key");
            properties.Remove("Margin");
            properties.Remove("MinimumSize");
            properties.Remove("Name");
            properties.Remove("Padding");
            properties.Remove("RightToLeft");
            properties.Remove("Size");
            properties.Remove("Tag");
            properties.Remove("Text");
            properties.Remove("TitleFore");
            properties.Remove("Visible");
            properties.Remove("Width");
            properties.Remove("Location");
            properties.Remove("Lines");
            properties.Remove("Height");
            properties.Remove("Offset");
            properties.Remove("Caption");
            properties.Remove("DrawMode");
            properties.Remove("Image");
        }
    }
}
