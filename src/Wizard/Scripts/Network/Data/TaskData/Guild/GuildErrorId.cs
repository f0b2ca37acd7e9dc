/*
 * Integer error codes returned for guild actions, to be compared against response codes.
 * ALREADY_CANCEL_INVITE_ERROR_ID and ALREADY_REJECT_INVITED_ERROR_ID both equal 4475, so comparing
 * a code against either one also matches the other. All the other codes are distinct values in the
 * 4453 to 4470 range.
 */
namespace Wizard.Scripts.Network.Data.TaskData.Guild
{
    /// <summary>
    /// A static class of const ints, so each value is compiled into the code that uses it.
    /// </summary>
    public static class GuildErrorId
    {
        // ギルド入会エラー
        public const int NOT_JOINING_ERROR_ID                       = 4467; // ギルドに入会していないのに実行しようとした

        // ギルド勧誘取消エラー
        public const int ALREADY_CANCEL_INVITE_ERROR_ID             = 4475; // すでに取り消し済みである場合のエラー

        // ギルド参加申請取消エラー
        public const int ALREADY_CANCEL_JOIN_REQUEST_ERROR_ID       = 4470; // すでに取り消し済みである場合のエラー

        // ギルド勧誘拒否エラー
        public const int ALREADY_REJECT_INVITED_ERROR_ID            = 4475; // すでに拒否済みである場合のエラー

        // ギルド参加申請拒否エラー
        public const int ALREADY_REJECT_JOIN_REQUEST_ERROR_ID       = 4469; // すでに拒否済みである場合のエラー

        // ギルド副ギルドマス承認かリーダーからの申請受け入れ編集エラー
        public const int NOT_SUBLEADER_INVITE_ERROR_ID              = 4468; // 副ギルドマスでは無い場合のエラー

        // ギルド脱退エラー
        public const int ALREADY_LEAVE_GUILD_INVITE_ERROR_ID        = 4453; // すでにギルドへの所属が無い場合のエラー
    }
}
