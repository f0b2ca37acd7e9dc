/// <summary>A card detail panel of the battle.</summary>
public interface IDetailPanelControl
{
}
