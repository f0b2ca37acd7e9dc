// Stand-in for the game's real-time battle connection (not the real one): one logged message.
public class NetworkLog
{
    public string Text;

    public override string ToString()
    {
        return Text;
    }
}
