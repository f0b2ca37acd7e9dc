using Cute;

namespace Wizard
{
	/// <summary>Reports the step the main tutorial reached; once the server took it, it is the player's step.</summary>
	public class TutorialUpdateTask : BaseTask
	{
		int _tutorialStep;

		public TutorialUpdateTask()
		{
			type = ApiType.Type.TutorialUpdate;
		}

		public void SetParameter(int tutorialStep)
		{
			_tutorialStep = tutorialStep;
			Params = new TutorialUpdateParam { tutorial_step = tutorialStep };
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				Data.Load.data._userTutorial.tutorial_step = _tutorialStep;
			}
			return result;
		}

		public class TutorialUpdateParam : BaseParam
		{
			public int tutorial_step;
		}
	}
}
