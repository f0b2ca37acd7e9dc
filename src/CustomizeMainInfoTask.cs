/*
 * Reads the main-screen customization settings and exposes them as public fields on the task
 * itself rather than on a shared store. After a successful BaseTask.Parse, it fills options with
 * background and BGM id pairs, storyInfos with per-chapter progress, ntBgIds with the listed
 * background ids, and isRandom. On a non-OK result it returns early, so these fields keep their
 * earlier values.
 */
using System;
using Cute;
using Wizard;

public class CustomizeMainInfoTask:BaseTask
{
    public class CustomizeMainOption
    {
        public int bg_id;
        public int bgm_id;

    }

    public class CustomStoryInfo
    {
        public int section_id;
        public int chara_id;
        public int chapter_id;
        public bool is_finish;
    }

    public CustomizeMainOption[] options;
    public System.Collections.Generic.List<CustomStoryInfo> storyInfos;
    public System.Collections.Generic.List<int> ntBgIds;
    public bool isRandom;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CustomizeMainInfoTask() 
	{
		type = ApiType.Type.CustomizeMainInfo;
	}

	/// <summary>
	/// 取得したデータの変換
	/// </summary>
	override protected int Parse()
	{
		int result = base.Parse ();
		if (result != (int)Manager.Result.OK) 
		{
			return result;
		}

		LitJson.JsonData data = ResponseData["data"];

		LitJson.JsonData options = data["options"];
        // The array is sized from the JSON array, so an empty options list gives a zero-length
        // array, not null.
        this.options = new CustomizeMainOption[options.Count];
		for (int i = 0; i < options.Count; ++i)
		{
			this.options[i] = new CustomizeMainOption();
            this.options[i].bg_id = options[i]["bg_id"].ToInt();
            this.options[i].bgm_id = options[i]["bgm_id"].ToInt();
		}

		// ストーリー情報取得
        LitJson.JsonData storyInfos = data["story_info"];
        this.storyInfos = new System.Collections.Generic.List<CustomStoryInfo>();
		for (int i = 0; i < storyInfos.Count; ++i)
		{
			CustomStoryInfo info = new CustomStoryInfo();
			info.section_id = storyInfos[i]["section_id"].ToInt();
            info.chara_id = storyInfos[i]["chara_id"].ToInt();
            info.chapter_id = storyInfos[i]["chapter_id"].ToInt();
            // is_finish and is_random arrive as integers, and only the value 1 counts as true; 0
            // and 2 both become false.
            info.is_finish = storyInfos[i]["is_finish"].ToInt() == 1 ? true : false;
            this.storyInfos.Add(info);
		}

		// 背景情報取得
        this.ntBgIds = new System.Collections.Generic.List<int>();
        LitJson.JsonData bgIds = data["customize_bgs"];
		for (int i = 0; i < bgIds.Count; ++i)
		{
            this.ntBgIds.Add(bgIds[i].ToInt());
		}

        // ランダム情報取得
        isRandom = data["is_random"].ToInt() == 1 ? true : false;

		return result;
	}
}
