/*
 * Defines a skinned form whose InitializeComponent sets caption colors, control-box sizes and
 * button images, while static helpers turn numeric ids into the type handle and resource keys used
 * to load them; the static constructor runs a startup routine before the type is first used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CCWin
{
	public class Skin_Mac : CCSkinMain
	{
		private IContainer components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// Owned components are released only on explicit disposal, not from a finalizer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Skin_Mac()
		{
			InitializeStatics();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(ResolveType(GetTypeHandle(33554499)));
			SuspendLayout();
			AutoScaleDimensions = new SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(240, 240, 240);
			BackRectangle = new Rectangle(5, 36, 5, 5);
			BorderColor = Color.FromArgb(87, 87, 87);
			CaptionBackColorBottom = Color.FromArgb(205, 205, 205);
			CaptionBackColorTop = Color.FromArgb(230, 230, 230);
			CaptionHeight = 28;
			ClientSize = new Size(292, 263);
			CloseBoxSize = new Size(19, 17);
			CloseDownBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(3260));
			CloseMouseBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(3302));
			CloseNormlBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(3346));
			ControlBoxOffset = new Point(6, 6);
			ControlBoxSpace = 4;
			InnerBorderColor = Color.White;
			MaxDownBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(2452));
			MaxMouseBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(2490));
			MaxNormlBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(2530));
			MaxSize = new Size(19, 17);
			MiniDownBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(3390));
			MiniMouseBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(3430));
			MiniNormlBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(3472));
			MiniSize = new Size(19, 17);
			Name = (string)GetResourceKey(3514);
			RestoreDownBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(2602));
			RestoreMouseBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(2648));
			RestoreNormlBack = (Image)componentResourceManager.GetObject((string)GetResourceKey(2696));
			StartPosition = FormStartPosition.CenterScreen;
			TitleCenter = true;
			TitleOffset = new Point(0, 2);
			ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle GetTypeHandle(int token)
		{
			return TypeHandles.TokenResolver.U1dG6AyUdFbA3(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type ResolveType(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetResourceKey(int id)
		{
			return ResourceStore.ResourceLookup.LookupResourceValue(id);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeStatics()
		{
			Bootstrap.StartupHelper.Initialize();
		}
	}
}
