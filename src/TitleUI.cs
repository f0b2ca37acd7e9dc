using Cute;

/// <summary>The title screen; it registers in Toolbox while it is shown.</summary>
public class TitleUI : UIBase
{
	/// <summary>The title's start-up steps.</summary>
	public class GameSetup
	{
		/// <summary>True while the steps run.</summary>
		public bool IsRunning;
	}

	public GameSetup m_gameSetup = new GameSetup();

	void Awake()
	{
		Toolbox.TitleUI = this;
	}

	public override void OnDestroy()
	{
		if (Toolbox.TitleUI == this) {
			Toolbox.TitleUI = null;
		}
	}
}
