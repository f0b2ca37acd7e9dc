// Stand-in for the game's comment (danmaku) server of watched competition battles (not the real
// server): a websocket listener on this machine that takes any number of viewers and sends each
// frame one of them sends back to every viewer connected, the sender included.
using System.Net.WebSockets;
using System.Threading.Tasks;

namespace GameServer
{
    public class CommentServerStandIn : WebSocketServerStandIn
    {
        protected override Task OnReceived(byte[] data, WebSocketMessageType type)
        {
            return SendToAll(data, type);
        }
    }
}
