/*
 * Scenario command that adds or removes a character's art by name in the scenario's character
 * table, ignoring the execution mode.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Shows a character's art (added to the scenario's characters in its group) or hides it.
	/// </summary>
	public class CharaCommand : CommandBase
	{
		public DisplayCommandArgs Args { get; }

		public CharaCommand( CommandCtorParam param ) :
			base( param, typeof( DisplayCommandArgs ) )
		{
			Args = ( DisplayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			var charaList = ScenarioSystem.CharaList;
			if( Args.IsDisplay == ScenarioFormat.SHOW.ON )
			{
				var prefab = UnityEngine.Resources.Load( "UI/LayoutParts/Scenario/Chara/" + Args.Name ) as UnityEngine.GameObject;
				// Showing a name that is already shown replaces its table entry with the newly
				// added object.
				charaList[Args.Name] = new ScenarioData.CharaData( Args.Group, ScenarioView.AddCharaPrefab( prefab ) );
			}
			else if( charaList.ContainsKey( Args.Name ) )
			{
				UnityEngine.Object.Destroy( charaList[Args.Name].Object );
				charaList.Remove( Args.Name );
			}
		}
	}
}
