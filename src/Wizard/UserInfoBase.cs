/*
 * Holds a listed player's id, name, emblem, country, rank, degree, friend flag and honour id. Only
 * a constructor sets them; they are read-only afterwards. Each source constructor chains into the
 * field-by-field one. A Player gives IsFriend false and a UserFriend gives true. Server JSON gives
 * true only when is_friend is present and equals 1, reads a missing country_code as empty and a
 * missing nt_honour_id as 0. Subclasses supply the textures and the list of assets those textures
 * read.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Wizard
{
	/// <summary>A player shown in a list: id, name, emblem, country, rank and degree, and the art of each.</summary>
	public abstract class UserInfoBase
	{
		public int ViewerId { get; private set; }
		public string Name { get; private set; }
		public long EmblemId { get; private set; }
		public string CountryCode { get; private set; }
		public int Rank { get; private set; }
		public int DegreeId { get; private set; }
		public bool IsFriend { get; private set; }
		public int NtHonourId { get; private set; }

		/// <summary>
		/// Every other constructor chains here, so this is the one place the properties are
		/// assigned.
		/// </summary>
		protected UserInfoBase(int viewerId, string name, long emblemId, string country, int rank, int degreeId, bool isFriend, int ntHonourId)
		{
			ViewerId = viewerId;
			Name = name;
			EmblemId = emblemId;
			CountryCode = country;
			Rank = rank;
			DegreeId = degreeId;
			IsFriend = isFriend;
			NtHonourId = ntHonourId;
		}

		/// <summary>
		/// A Player carries no friend flag, so IsFriend is false here.
		/// </summary>
		protected UserInfoBase(Player player)
			: this(player.ViewerId, player.Name, player.EmblemId, player.CountryCode, player.Rank, player.DegreeId, false, player.NtHonourId)
		{
		}

		/// <summary>Reads the player from the server's user data.</summary>
		protected UserInfoBase(JsonData json)
			: this(json["viewer_id"].ToInt(), json["name"].ToString(), json["emblem_id"].ToLong(),
				json.Keys.Contains("country_code") ? json["country_code"].ToString() : "",
				json["rank"].ToInt(), json["degree_id"].ToInt(), json.Keys.Contains("is_friend") && json["is_friend"].ToInt() == 1,
				json.Keys.Contains("nt_honour_id") ? json["nt_honour_id"].ToInt() : 0)
		{
		}

		/// <summary>
		/// IsFriend is set true for any UserFriend, whatever its other fields hold.
		/// </summary>
		protected UserInfoBase(UserFriend friend)
			: this(friend.ViewerId, friend.Name, friend.EmblemId, friend.CountryCode, friend.Rank, friend.DegreeId, true, friend.NtHonourId)
		{
		}

		public abstract Texture GetUserEmblemTexture();

		public abstract Texture GetUserRankTexture();

		public abstract Texture GetUserDegreeTexture();

		public abstract Texture GetUserCountryTexture();

		/// <summary>The assets the Get*Texture methods read.</summary>
		public abstract List<string> GetUserAssetPathList();
	}
}
