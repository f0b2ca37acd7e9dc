/*
 * Sends one contest vote. SetParameter packs the vote id, player id and vote count into
 * ContestQuizzesVoteTaskParam, which becomes the task's Params. Parse passes BaseTask's result
 * through without reading any response data.
 */
using System;
using Cute;
using Wizard;

public class ContestQuizzesVoteTask:BaseTask
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ContestQuizzesVoteTask() 
	{
		type = ApiType.Type.ContestQuizzesVote;
	}

	/// <summary>
	/// パラメーター設定
	/// </summary>
	public void SetParameter(int voteId, int playerId, int voteNum)
	{
		ContestQuizzesVoteTaskParam param = new ContestQuizzesVoteTaskParam ();
		param.vote_id = voteId;
		param.player_id = playerId;
		param.vote_num = voteNum;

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
	public class ContestQuizzesVoteTaskParam:BaseParam
	{
		public int vote_id;
		public int player_id;
		public int vote_num;
	}
}
