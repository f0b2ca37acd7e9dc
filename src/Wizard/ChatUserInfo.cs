namespace Wizard
{
	/// <summary>A user in a chat room: name and emblem.</summary>
	public class ChatUserInfo
	{
		public string Name { get; set; }
		public long EmblemId { get; set; }
	}
}
