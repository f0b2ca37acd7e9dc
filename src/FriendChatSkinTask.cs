using System;
using Cute;
using Wizard;

public class FriendChatSkinTask : NetworkTask
{
	private ApiType.Type apiType = ApiType.Type.FriendChatSkin;

	public override string Url {
		get {
			return string.Format ("{0}{1}", CustomPreference.GetApplicationServerURL (), ApiType.ApiList [apiType]);
		}
	}

	/// <summary>
	/// API応答をEntityクラスに変換
	/// </summary>
	protected override int Parse()
	{
		int result = base.Parse ();

		if (result != (int)Manager.Result.OK) {
			return result;
		}

		var data = this.ResponseData ["data"];
		LoadDetail loadData = Wizard.Data.Load.data;

		// 更新ではない場合にスキン情報保存
		if (data.Keys.Contains ("chat_skin_id")) {
			loadData._playerChatSkinID = data ["chat_skin_id"].ToInt ();
		}

		return result;
	}

	public void SetParameter(int in_skin_id)
	{
		var param = new FriendChatSkinParam();
		param.skin_id = in_skin_id;

		this.Params = param;
	}

	private void Log(string msg)
	{
		#if UNITY_EDITOR
		UnityEngine.Debug.Log (msg);
		#endif
	}

	public class FriendChatSkinParam : BaseParam
	{
		public int skin_id;
	}
}
