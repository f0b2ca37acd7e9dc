/*
 * Scenario command that loads a prefab by name from the 3dObject resource folder and hands it to
 * the scenario view; any value other than SHOW.ON does nothing, so this command only adds objects.
 */
namespace Wizard.ScenarioCommand
{
	/// <summary>
	/// Adds the named 3D object under the 3D camera.
	/// </summary>
	public class _3dObjectCommand : CommandBase
	{
		public DisplayCommandArgs Args { get; }

		public _3dObjectCommand( CommandCtorParam param ) :
			base( param, typeof( DisplayCommandArgs ) )
		{
			Args = ( DisplayCommandArgs )this.BaseArgs;
		}

		protected override void DerivedExecute( CommandExecutionMode mode )
		{
			if( Args.IsDisplay != ScenarioFormat.SHOW.ON ) return;
			var prefab = UnityEngine.Resources.Load( "UI/LayoutParts/Scenario/3dObject/" + Args.Name ) as UnityEngine.GameObject;
			ScenarioView.Add3dObjectPrefab( prefab );
		}
	}
}
