using Cute;

namespace Wizard
{
	/// <summary>Asks the server for an opponent (a do_matching API of type) for the deck chosen; the reply names the opponent's leader.</summary>
	public class DoMatchingTask : BaseTask
	{
		/// <summary>The class character the matched opponent leads.</summary>
		public int EnemyCharaId { get; private set; }

		public DoMatchingTask(ApiType.Type matchingType)
		{
			type = matchingType;
		}

		protected override int Parse()
		{
			int result = base.Parse();
			if (result == (int)Manager.Result.OK) {
				EnemyCharaId = ResponseData["data"]["enemy_chara_id"].ToInt();
			}
			return result;
		}

		public void SetParameter(DeckData deck)
		{
			Params = new DoMatchingParam { deck_no = deck.GetDeckID() };
		}

		public class DoMatchingParam : BaseParam
		{
			public int deck_no;
		}
	}
}
