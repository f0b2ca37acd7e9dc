/*
 * Shows chat users as plates in an NGUI table and keeps a pool of plates between calls. The
 * template plate is the pool's first entry. ViewTable clones the template under the table only
 * when there are more users than plates, hides every plate, then shows and fills one plate per
 * user. GetViewHeight sizes the table for a given user count.
 */
using System.Collections.Generic;
using Cute;
using UnityEngine;

namespace Wizard
{
	//==============================================================================
	// ユーザー簡易テーブル.
	//==============================================================================
	public class ChatUserSimpleTable : MonoBehaviour
	{
		//==============================================================================
		//　変数.
		//==============================================================================
		[SerializeField]
		UITable _tableUserTable = null;
		[SerializeField]
		UserSimplePlate _userPlateOriginal = null;

		List<UserSimplePlate> _listUserPlate = null;

		public void ViewTable(IReadOnlyList<ChatUserInfo> chatUserInfoList)
		{
			if (_listUserPlate == null)
			{
				_listUserPlate = new List<UserSimplePlate>(chatUserInfoList.Count);
				// The template itself serves as the first plate, so it is hidden and shown like
				// the clones.
				_listUserPlate.Add(_userPlateOriginal);
			}

			foreach (var plate in _listUserPlate)
			{
				plate.gameObject.SetActive(false);
			}

			// The pool only grows, and plates left over from a larger earlier list stay hidden.
			// For example, 2 plates and 5 users add 3 clones.
			for (int index = _listUserPlate.Count; index < chatUserInfoList.Count; ++index)
			{
				var go = NGUITools.AddChild(_tableUserTable.gameObject, _userPlateOriginal.gameObject);
				var plate = go.GetComponent<UserSimplePlate>();
				_listUserPlate.Add(plate);
			}

			for (int index = 0; index < chatUserInfoList.Count; ++index)
			{
				var plate = _listUserPlate[index];
				plate.gameObject.SetActive(true);

				var info = chatUserInfoList[index];
				plate.SetData(info.Name, GetUserEmblemTexture(info.EmblemId), null);
			}

			_tableUserTable.Reposition();
		}

		//==============================================================================
		//　<summary>
		//　村ユーザーテーブルの高さを取得	
		//　</summary>
		//　<param name="userNum">ユーザー人数</param>
		//==============================================================================
		public int GetViewHeight(int userNum)
		{
			var tableColumn = _tableUserTable.columns;
			if (tableColumn == 0)
			{
				return 0;
			}

			// Rounds up to whole rows: 7 users in 3 columns gives 2 rows, and the remainder adds a
			// third.
			var verticalNum = userNum / tableColumn;
			if (userNum % tableColumn != 0)
			{
				verticalNum++;
			}

			// Each row counts the plate height plus the vertical padding twice.
			return (_userPlateOriginal.Height + (int)_tableUserTable.padding.y * 2) * verticalNum;
		}

		//==============================================================================
		//　<summary>
		//　エンブレムテクスチャ取得	
		//　</summary>
		//==============================================================================
		Texture GetUserEmblemTexture(long emblemId)
		{
			// Builds the emblem asset path from the id's decimal text.
			var text = Cute.Toolbox.ResourcesManager.GetAssetTypePath(emblemId.ToString(), Cute.ResourcesManager.AssetLoadPathType.Emblem_S, true);
			return Cute.Toolbox.ResourcesManager.LoadObject<Texture>(text, true, false);
		}
	}
}
