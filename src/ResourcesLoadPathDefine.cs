/// <summary>Paths of prefabs loaded from Resources.</summary>
public static class ResourcesLoadPathDefine
{
	public const string DECK_SELECTIION_CONFIRM_DIALOG = "UI/Dialog/DeckSelectionConfirmDialog";
}
