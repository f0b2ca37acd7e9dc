namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Adds the named character effect; hiding is the effect's own fade out.
	/// </summary>
	public class EffectCommand : CommandBase
	{
		public DisplayCommandArgs Args { get; }

		public EffectCommand( CommandCtorParam param ) :
			base( param, typeof( DisplayCommandArgs ) )
		{
			Args = ( DisplayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			if( Args.IsDisplay != ScenarioFormat.SHOW.ON ) return;
			var prefab = UnityEngine.Resources.Load( "UI/LayoutParts/Scenario/Effect/" + Args.Name ) as UnityEngine.GameObject;
			ScenarioView.AddCharaEffectPrefab( prefab );
		}
	}
}
