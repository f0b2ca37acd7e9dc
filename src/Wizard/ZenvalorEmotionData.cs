namespace Wizard
{
	/// <summary>One emotion stamp of the emotion config: its id and the key of its description.</summary>
	public class ZenvalorEmotionData : ZenvalorCommonData
	{
		public int id { get; private set; }
		public string stamp_description { get; private set; }

		public ZenvalorEmotionData(string[] columns)
		{
			int i = 0;

			id = int.Parse(columns[i++]);
			stamp_description = columns[i++];
		}
	}
}
