using System;
using System.Collections.Generic;
using System.IO;
using Cute;
using LitJson;
using UnityEngine;

namespace Wizard
{
	/// <summary>
	/// The card master: each card's parameters by card id, one master per card pool. The load API
	/// tells which version the server holds.
	/// </summary>
	public class CardMaster
	{
		public enum CardMasterId
		{
			Default,
		}

		private const string KEY_VERSION = "CardMaster_Version";

		private static readonly Dictionary<CardMasterId, CardMaster> instances = new Dictionary<CardMasterId, CardMaster>();

		private readonly Dictionary<int, CardParameter> cardParameters = new Dictionary<int, CardParameter>();

		/// <summary>The card master the coming battle reads its cards from.</summary>
		public static CardMasterId BattleCardMasterId { get; private set; }

		public static void SetBattleCardMasterId(CardMasterId id)
		{
			BattleCardMasterId = id;
		}

		/// <summary>The version the device holds.</summary>
		public static string Version {
			get { return PlayerPrefs.GetString(KEY_VERSION, ""); }
		}

		/// <summary>The device's copy of the cards the server last sent.</summary>
		private static string SavePath {
			get { return Path.Combine(Application.persistentDataPath, "card_master.json"); }
		}

		/// <summary>
		/// Reads the device's copy of the cards while it is of the server's version (updateInfo);
		/// else gets the cards from the server, then takes updateInfo as the version the device
		/// holds. Calls back once the cards are in.
		/// </summary>
		public static void InitializeCardMaster(string updateInfo, Action onFinish)
		{
			updateInfo = updateInfo ?? "";
			if (updateInfo == Version && File.Exists(SavePath)) {
				GetInstance().SetCards(JsonMapper.ToObject(File.ReadAllText(SavePath)));
				onFinish.Call();
				return;
			}
			Toolbox.NetworkManager.StartCoroutine(Toolbox.NetworkManager.Connect(new CardMasterTask(), result => {
				PlayerPrefs.SetString(KEY_VERSION, updateInfo);
				onFinish.Call();
			}, BaseTask.OnRequestFailed));
		}

		/// <summary>Keeps the server's card list on the device.</summary>
		public static void SaveCards(JsonData cards)
		{
			File.WriteAllText(SavePath, cards.ToJson());
		}

		/// <summary>Takes the card list (as the card master API sends it) as the master's cards.</summary>
		public void SetCards(JsonData cards)
		{
			cardParameters.Clear();
			for (int i = 0; i < cards.Count; i++) {
				AddCardParameter(ToCardParameter(cards[i]));
			}
		}

		/// <summary>One card; the ids it leaves out are its own id, the numbers it leaves out 0.</summary>
		private static CardParameter ToCardParameter(JsonData card)
		{
			int cardId = card["card_id"].ToInt();
			var param = new CardParameter {
				CardId = cardId,
				BaseCardId = Int(card, "base_card_id", cardId),
				NormalCardId = Int(card, "normal_card_id", cardId),
				ResourceCardId = Int(card, "resource_card_id", cardId),
				CardHashId = Text(card, "card_hash_id", ""),
				CardName = Text(card, "card_name", ""),
				Clan = (CardBasePrm.ClanType)Int(card, "clan", 0),
				CharType = (CardBasePrm.CharaType)Int(card, "char_type", 0),
				TribeName = Text(card, "tribe_name", "ALL"),
				Rarity = Int(card, "rarity", 0),
				Cost = Int(card, "cost", 0),
				Atk = Int(card, "atk", 0),
				Life = Int(card, "life", 0),
				EvoAtk = Int(card, "evo_atk", 0),
				EvoLife = Int(card, "evo_life", 0),
				ChantCount = Int(card, "chant_count", 0),
				SkillDescription = Text(card, "skill_description", ""),
				EvoSkillDescription = Text(card, "evo_skill_description", ""),
				SkillPreprocess = Text(card, "skill_preprocess", ""),
				CV = Text(card, "cv", ""),
				Illustrator = Text(card, "illustrator", ""),
			};
			if (card.Keys.Contains("skills")) {
				JsonData skills = card["skills"];
				for (int i = 0; i < skills.Count; i++) {
					JsonData skill = skills[i];
					param.SkillBuildInfos.Add(new SkillBuildInfo(Text(skill, "type", ""), Text(skill, "timing", ""), Text(skill, "target", ""), Text(skill, "option", ""), Text(skill, "condition", "")));
				}
			}
			return param;
		}

		private static int Int(JsonData json, string key, int missing)
		{
			return json.Keys.Contains(key) ? json[key].ToInt() : missing;
		}

		private static string Text(JsonData json, string key, string missing)
		{
			return json.Keys.Contains(key) ? json[key].ToString() : missing;
		}

		public static CardMaster GetInstance(CardMasterId id = CardMasterId.Default)
		{
			CardMaster master;
			if (!instances.TryGetValue(id, out master))
			{
				master = new CardMaster();
				instances[id] = master;
			}
			return master;
		}

		/// <summary>The master the battle reads.</summary>
		public static CardMaster GetInstanceForBattle()
		{
			return GetInstance();
		}

		public List<int> GetAllCardIds()
		{
			return new List<int>(cardParameters.Keys);
		}

		public IDictionary<int, CardParameter> GetCardParameters()
		{
			return cardParameters;
		}

		/// <summary>Puts a card's parameters in, as the card master data gives them.</summary>
		public void AddCardParameter(CardParameter param)
		{
			cardParameters[param.CardId] = param;
		}

		/// <summary>Null for a card the master does not hold.</summary>
		public CardParameter GetCardParameterFromId(int cardId)
		{
			CardParameter param;
			cardParameters.TryGetValue(cardId, out param);
			return param;
		}

		/// <summary>Null when no card has this hash.</summary>
		public CardParameter GetCardParamFromCardHashId(string cardHashId)
		{
			foreach (CardParameter param in cardParameters.Values)
			{
				if (param.CardHashId == cardHashId)
				{
					return param;
				}
			}
			return null;
		}

		/// <summary>A card whose base card is a follower counts as a follower card.</summary>
		public static bool IsMutationCardCheck(int baseCardId)
		{
			CardParameter baseCard = GetInstance().GetCardParameterFromId(baseCardId);
			return baseCard != null && baseCard.CharType == CardBasePrm.CharaType.NORMAL;
		}

		public bool CardExists(int cardId)
		{
			return cardParameters.ContainsKey(cardId);
		}
	}
}
