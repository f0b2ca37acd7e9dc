/*
 * Sends updated main-screen customization. SetParameter serializes the option array with
 * JsonMapper.ToJson, so options travels as a JSON text string next to the is_random flag. Parse
 * only returns BaseTask's result.
 */
using System;
using Cute;
using Wizard;

public class CustomizeMainUpdateTask:BaseTask
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CustomizeMainUpdateTask() 
	{
		type = ApiType.Type.CustomizeMainUpdate;
	}

	/// <summary>
	/// パラメーター設定
	/// </summary>
	public void SetParameter(CustomizeMainInfoTask.CustomizeMainOption[] options, bool isRandom)
	{
        CustomizeMainUpdateTaskParam param = new CustomizeMainUpdateTaskParam ();
        param.options = LitJson.JsonMapper.ToJson(options);
        param.is_random = isRandom;

        this.Params = param;
	}

	/// <summary>
	/// 取得したデータの変換
	/// </summary>
	override protected int Parse()
	{
		int result = base.Parse ();

		return result;
	}

	/// <summary>
	/// 送信パラメータ
	/// </summary>
	public class CustomizeMainUpdateTaskParam:BaseParam
	{
        public string options;
        public bool is_random;
	}
}
