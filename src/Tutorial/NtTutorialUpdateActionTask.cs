/*
 * Builds the request that reports one guidance step's state. Its URL is the application server
 * address plus the TutorialUpdateAction path, and SetParameter fills the parameters it sends.
 */
using Cute;

namespace Tutorial
{
    /// <summary>Reports the state of a guidance step to the server.</summary>
    public class NtTutorialUpdateActionTask : NetworkTask
    {
        public override string Url {
            get { return CustomPreference.GetApplicationServerURL() + ApiType.ApiList[ApiType.Type.TutorialUpdateAction]; }
        }

        public void SetParameter(int tutorialId, NtTutoiralState state, float startTime)
        {
            var param = new NtTutorialUpdateActionTaskParam();
            param.tutorial_id = tutorialId;
            // The state is sent as its integer, so None is 0 and Finished is 1.
            param.state = (int)state;
            param.start_time = startTime;
            Params = param;
        }

        public class NtTutorialUpdateActionTaskParam : BaseParam
        {
            public int tutorial_id;
            public int state;
            /// <summary>
            /// Widened from the float passed in.
            /// </summary>
            public double start_time;
        }
    }
}
