/*
 * Base class for argument parsers, which route each indexed string argument to a setter supplied
 * by the subclass.
 */
using System.Collections.Generic;

namespace Wizard.ScenarioCommand
{
	public abstract class CommandArgsBase
	{
		public float	DelayTimeSec		{ get; private set; }
		public bool		IsCancelDelayExec	{ get; private set; }

		protected void SetArgs( System.Action<string>[] setFuncs, Dictionary<int, string> argDatas )
		{
			foreach( var argData in argDatas )
			{
				// The key indexes the setter array, so an index past its end throws, and any index
				// that is absent leaves its property at the default.
				setFuncs[argData.Key]( argData.Value );
			}
		}

		protected void	SetDelayTime( string value )			{ DelayTimeSec		 = float.Parse( value ); }
		/// <summary>
		/// A value of "0" sets the flag true; any other integer sets it false.
		/// </summary>
		protected void	SetIsCancelDelayExec( string value )	{ IsCancelDelayExec	 = ( int.Parse( value ) == 0 ); }
	}
}
