/*
 * Read-only login bonus data: background image name, title, reward list, this time's reward index,
 * flags for a next reward and next lap, and the start and end dates.
 */
using System;
using System.Collections.Generic;
using Wizard.Scripts.Network.Data.TaskData.Arena;

namespace Wizard.UI.LoginBonus
{
    // ログインボーナスクラス用の背景データ部のインターフェース
    public interface IBaseData
    {
        string BgImageName { get; }
        string Title { get; }
        List<Reward> RewardList { get; }
        int ThisTimeRewardIndex { get; }
        bool IsExistNextTimeReward { get; }
        bool IsExistNextLap { get; }
        DateTime StartDate { get; }
        DateTime EndDate { get; }
    }
}
