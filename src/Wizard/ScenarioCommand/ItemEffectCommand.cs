/*
 * Shows or hides a named effect through the item window's effect manager. Unlike ItemCommand, it
 * behaves the same way in skip mode.
 */
using Wizard.ScenarioItemWindow;

namespace Wizard.ScenarioCommand
{
	using Format = ScenarioFormat;

	public class ItemEffectCommand : CommandBase
	{
		public ItemEffectCommandArgs Args { get; }

		public ItemEffectCommand( CommandCtorParam param ) :
			base( param, typeof( ItemEffectCommandArgs ) )
		{
			Args = ( ItemEffectCommandArgs)this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var effectManager = ScenarioView.ItemWindow.EffectManager;
			SetActive( effectManager, Args.FileName, Args.IsDisplay );
		}

		private void SetActive( EffectManager effectManager, string fileName, Format.SHOW isDisplay )
		{
			// Any value other than ON hides the effect; when argument 1 is absent, IsDisplay holds
			// the enum value 0.
			if( isDisplay == Format.SHOW.ON )
			{
				effectManager.Show( fileName );
			}
			else
			{
				effectManager.Hide( fileName );
			}
		}
	}
}
