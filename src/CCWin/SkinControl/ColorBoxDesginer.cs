/*
 * Designer attached to ColorBox through its Designer attribute. Each read of ActionLists builds a
 * new collection that holds one ColorBoxActionList, and the base designer paints the adornments.
 */
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Design;

namespace CCWin.SkinControl
{
	public class ColorBoxDesginer : System.Windows.Forms.Design.ControlDesigner
	{
		private DesignerVerbCollection verbs;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorBoxDesginer()
		{
			verbs = new DesignerVerbCollection();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnPaintAdornments(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaintAdornments(e);
		}

		public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
		{
			get
			{
				DesignerActionListCollection designerActionListCollection = new DesignerActionListCollection();
				// A fresh action list is built on every read, bound to the component this designer
				// was initialized with.
				designerActionListCollection.Add(new ColorBoxActionList(base.Component));
				return designerActionListCollection;
			}
		}
	}
}
