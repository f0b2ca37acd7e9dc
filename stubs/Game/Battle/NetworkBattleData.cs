// Stand-in for the game's battle engine (not the real engine): a network battle's received data.
public class NetworkBattleData
{
	private readonly NetworkReceiveData _receiveData = new NetworkReceiveData();

	public NetworkReceiveData GetReceiveData()
	{
		return _receiveData;
	}
}
