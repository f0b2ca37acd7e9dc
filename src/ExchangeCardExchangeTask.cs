/*
 * Requests the exchange of one card from a card set. SetParameter sends the set id and card id. A
 * successful Parse passes the response's reward_list to
 * PlayerStaticData.UpdateHaveUserGoodsNumByJsonData so owned goods reflect the exchange.
 */
using System;
using Cute;
using Wizard;
public class ExchangeCardExchangeTask : BaseTask
{
    public ExchangeCardExchangeTask()
    {
        this.type = ApiType.Type.ExchangeCardExchange;
    }

    public void SetParameter(int card_set_id, int card_id)
    {
        ExchangeCardExchangeTaskParam param = new ExchangeCardExchangeTaskParam();
        param.card_set_id = card_set_id;
        param.card_id = card_id;
        this.Params = param;
    }

    override protected int Parse()
    {
        int result = base.Parse();
        if (result != (int)Manager.Result.OK) { return result; }

        PlayerStaticData.UpdateHaveUserGoodsNumByJsonData(ResponseData["data"]["reward_list"]);
        return result;
    }

    public class ExchangeCardExchangeTaskParam : BaseParam
    {
        public int card_set_id;
        public int card_id;
    }
}
