/*
 * Updates the item window from optional arguments. An absent argument leaves that aspect
 * unchanged, so one command can change only the image, only the visibility or only the x position.
 * The image is set before visibility and position.
 */
using UnityEngine;
using Wizard.ScenarioItemWindow;

namespace Wizard.ScenarioCommand
{
	using Format = ScenarioFormat;

	public class ItemCommand : CommandBase
	{
		public ItemCommandArgs Args { get; }

		public ItemCommand( CommandCtorParam param ) :
			base( param, typeof( ItemCommandArgs ) )
		{
			Args = ( ItemCommandArgs)this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var itemWindow = ScenarioView.ItemWindow;
			SetImage( itemWindow, Args.FileName );
			SetActive( mode, itemWindow, Args.IsDisplay );
			SetPosX( itemWindow, Args.PosX );
		}

		private void SetImage( ItemWindow itemWindow, string fileName )
		{
			if( fileName == null ) return;

			itemWindow.SetItemImage( fileName );
		}

		private void SetActive( CommandExecutionMode mode, ItemWindow itemWindow, Format.SHOW? isDisplay )
		{
			if( isDisplay == null ) return;

			if( isDisplay == Format.SHOW.ON )
			{
				// The flag is true except in skip mode, and any SHOW value other than ON hides the
				// window.
				itemWindow.Show( mode != CommandExecutionMode.Skip );
			}
			else
			{
				itemWindow.Hide( mode != CommandExecutionMode.Skip );
			}
		}

		private void SetPosX( ItemWindow itemWindow, float? x )
		{
			if( x == null ) return;

			// Only the x component of the converted position is used.
			var pos = ScenarioView.ConvAbsolutePos( ( float )x, 0, 0 );
			itemWindow.SetPosX( pos.x );
		}
	}
}
