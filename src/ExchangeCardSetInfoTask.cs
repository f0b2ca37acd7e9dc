/*
 * Fetches the exchangeable cards of one card set and groups them by class. Parse stores the user's
 * currency in UserCount. It then builds ExchangCardDict with one list per ClanType, from ALL up to
 * but excluding MAX, so every class in that range has an entry even when it is empty.
 */
using System;
using System.Collections.Generic;
using Cute;
using Wizard;
public class ExchangeCardSetInfoTask : BaseTask
{
    public Dictionary<CardBasePrm.ClanType, List<NtCardExchangeInfo>> ExchangCardDict { get; private set; }
    public int UserCount { get; private set; }

    public ExchangeCardSetInfoTask()
    {
        this.type = ApiType.Type.ExchangeCardSetInfo;
    }

    public void SetParameter(int card_set_id)
    {
        ExchangeCardSetInfoTaskParam param = new ExchangeCardSetInfoTaskParam();
        param.card_set_id = card_set_id;
        this.Params = param;
    }

    override protected int Parse()
    {
        int result = base.Parse();
        if (result != (int)Manager.Result.OK) { return result; }

        UserCount = ResponseData["data"]["user_currency"].ToInt();
        ExchangCardDict = new Dictionary<CardBasePrm.ClanType, List<NtCardExchangeInfo>>();
        // Each class pass scans the whole tokuten_card_list and keeps entries whose class matches,
        // so 5 classes over 40 cards makes 200 checks. A card whose class lies outside ALL to MAX
        // minus one is never added.
        for (CardBasePrm.ClanType i = CardBasePrm.ClanType.ALL; i < CardBasePrm.ClanType.MAX; i++)
        {
            ExchangCardDict[i] = new List<NtCardExchangeInfo>();
            LitJson.JsonData exchgJd = ResponseData["data"]["tokuten_card_list"];
            for (int j = 0; j < exchgJd.Count; j++)
            {
                CardBasePrm.ClanType clan = (CardBasePrm.ClanType)exchgJd[j]["class"].ToInt();
                if (i == clan)
                {
                    NtCardExchangeInfo exInfo = new NtCardExchangeInfo();
                    exInfo.CardId = exchgJd[j]["card_id"].ToInt();
                    exInfo.Class = clan;
                    exInfo.ExchangePoint = exchgJd[j]["exchange_point"].ToInt();
                    exInfo.IsExchanged = exchgJd[j]["is_exchanged"].ToBoolean();
                    ExchangCardDict[i].Add(exInfo);
                }
            }
        }

        return result;
    }

    public class ExchangeCardSetInfoTaskParam : BaseParam
    {
        public int card_set_id;
    }
}
