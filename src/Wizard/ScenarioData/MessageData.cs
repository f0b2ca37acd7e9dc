namespace Wizard.ScenarioData
{
    /// <summary>One speaker line's speaker: the chara id ("-" for the player) and the id of the name text.</summary>
    public class MessageData
    {
        public string CharaId    { get; private set; }
        public string NameTextId { get; private set; }

        public MessageData(string charaId, string nameTextId)
        {
            CharaId    = charaId;
            NameTextId = nameTextId;
        }
    }
}
