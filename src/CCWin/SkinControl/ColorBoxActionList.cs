/*
 * Designer action list for a ColorBox; it keeps the component cast to ColorBox and the designer's
 * action UI service.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime.CompilerServices;

namespace CCWin.SkinControl
{
	public class ColorBoxActionList : System.ComponentModel.Design.DesignerActionList
	{
		private ColorBox colorBox;

		private DesignerActionUIService designerActionUIService;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ColorBoxActionList(IComponent component) : base(component)
		{
			colorBox = (ColorBox)component;
			// GetService returns null when no such service is registered, so this field may be
			// null.
			designerActionUIService = (DesignerActionUIService)this.GetService(typeof(DesignerActionUIService));
		}
	}
}
