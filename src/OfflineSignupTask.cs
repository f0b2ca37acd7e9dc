/*
 * Submits an offline event sign-up with mobile number, SMS code, name and address. Parse clears
 * OfflineRaceData.SignUpTaskBackMsg first on every call. It then fills that message from the
 * response's err_msg only for result 98402, so after any other result the message is an empty
 * string. The result code is returned unchanged.
 */
using System;
using Cute;
using Wizard;
using static Wizard.Data;
public class OfflineSignupTask:BaseTask
{
	public OfflineSignupTask ()
	{
		type = ApiType.Type.OfflineSignup;
		this.AddSkipCuteCheckResultCode(99704);
        this.AddSkipCuteCheckResultCode(99705);
        this.AddSkipCuteCheckResultCode(98402);
    }

	public void SetParameter(int offline_id,string mobile_number,string sms_code,string name,string address)
	{
		OfflineSignupTaskParam param = new OfflineSignupTaskParam ();
		param.offline_id = offline_id;
		param.mobile_number = mobile_number;
		param.sms_code = sms_code;
		param.name = name;
		param.address = address;
		this.Params = param;
	}

	override protected int Parse()
	{
		int result = base.Parse ();
		
		// Clearing before the switch keeps a message from an earlier attempt from surviving into
		// this one.
		Data.ArenaData.OfflineRaceData.SignUpTaskBackMsg = "";
		switch (result)
		{
			case (int)Manager.Result.OK:
				break;
			case 99704:
				break;
			case 99705:
				break;
			case 98402:
				Data.ArenaData.OfflineRaceData.SignUpTaskBackMsg = ResponseData["data"]["err_msg"].ToString();
				break;
			default:
				break;
		}
		
		return result;
	}

	public class OfflineSignupTaskParam:BaseParam
	{
		public int offline_id;
		public string mobile_number;
		public string sms_code;
		public string name;
		public string address;
	}
}
